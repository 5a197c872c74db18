using System;

namespace Selvivik.TellMeMore.Types
{
	[Serializable]
	public enum NavigationMode
	{
		Undefined = 0,
			Free = 1,
			Guided = 2,
			Link = 3,
			Library = 4
	}
}
