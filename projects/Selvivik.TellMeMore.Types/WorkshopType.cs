/*
 * Numbers workshop kinds from Undefined = 0 to WritingWorkshop = 23 with no gaps or shared values.
 * Serializable formatters store each as its integer.
 */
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
		CulturalWorkshop = 10,
		OldBonus = 11,
		ThematicWorkshop = 12,
		VocabularyWorkshop = 13,
		WkAmz = 14,
		WkCulture = 15,
		WkGrammar = 16,
		WkHear = 17,
		WkSpeak = 18,
		WkTheme = 19,
		WkVocabulary = 20,
		WkWorkshopBonus = 21,
		WkWrite = 22,
		WritingWorkshop = 23,
	}
}
