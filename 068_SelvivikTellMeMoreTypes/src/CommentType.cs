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
		Miscellaneous = 5,
		Account = 6,
		Context = 7,
		Culture = 8,
		Definition = 9,
		Explanation = 10,
		FunctionalNote = 11,
		General = 12,
		Grammar = 13,
		Legal = 14,
		Literal = 15,
		Notes = 16,
		Optional = 17,
		Orientation = 18,
		Phonetic = 19,
		Plurals = 20,
		Reminder = 21,
		Use = 22,
		Useful = 23,
	}
}
