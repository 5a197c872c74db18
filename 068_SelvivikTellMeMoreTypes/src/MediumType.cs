using System;

namespace Selvivik.TellMeMore.Types
{
	[Serializable]
	public enum MediumType
	{
		Undefined = 0,
			Sound = 1, // Son only
			Image = 2, // Fixed image only
			Video = 3, // Video with sound or without sound
            Text = 4, // Text
		Any = 5,
		Audio = 6,
		Cell = 7,
		ImageJpg = 8,
		InternalVideo = 9,
		Movie = 10,
		None = 11,
		Normal = 12,
		Picture = 13,
		Portrait = 14,
		SoundWav = 15,
		StaticType = 16,
		ThumbNail = 17,
		Animation = 18,
		Background = 19,
		Flash = 20,
		NormalImage = 21,
		PrimaryWAV = 22,
		AudioVideo = 23,
	}
}
