using System;

namespace Selvivik.TellMeMore.Types
{
	[Serializable]
	public enum CommentType
	{
		PluralIrregular = 0,
		Article = 1,
		Conjugation = 2,
		Meaning = 3,
		Dialect = 4,
		Miscellaneous = 5
	}
}
