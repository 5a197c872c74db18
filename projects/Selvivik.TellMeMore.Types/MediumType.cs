using System;

namespace Selvivik.TellMeMore.Types
{
	[Serializable]
	// Names that the callers give to one kind of medium point at it: a sound, a fixed image or a video
	// (MediumUtility builds the address of these three).
	public enum MediumType
	{
		Undefined = 0,
			Sound = 1, // Son only
			Image = 2, // Fixed image only
			Video = 3, // Video with sound or without sound
            Text = 4, // Text
		Any = 5,
		Audio = Sound,
		Cell = Image,
		ImageJpg = Image,
		InternalVideo = Video,
		Movie = Video,
		None = 11,
		Normal = Sound,
		Picture = Image,
		Portrait = Image,
		SoundWav = Sound,
		StaticType = Sound,
		ThumbNail = Image,
		Animation = 18,
		Background = 19,
		Flash = 20,
		NormalImage = Image,
		PrimaryWAV = 22,
		AudioVideo = 23,
	}
}
