using System;

namespace Selvivik.TellMeMore.Types
{
	[Serializable]
	public enum WorkshopType
	{
		Undefined = 0,
		WorkshopGroup = 1,
		Thematic = 2,
		Bonus = 3,
		Grammar = 4,
		Vocabulary = 5,
		Speaking = 6,
		Listening = 7,
		Writing = 8,
        Cultural = 9,
	}
}
