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
	}
}
