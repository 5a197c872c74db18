/*
 * Numbers navigation modes from Undefined = 0 to Discovery = 34 with no gaps and no shared values.
 * It carries only Serializable, not a data contract, so formatters store the integer. ALL is a
 * plain value, not a combination of flags.
 */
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
			Library = 4,
		ALL = 5,
		AppliPath = 6,
		CuratedGuided = 7,
		FreeAccess = 8,
		FreeMode = 9,
		FreeModeGrammar = 10,
		FreeModeGrammarExplanation = 11,
		FreeModeSynthesis = 12,
		FreeSession = 13,
		Glossary = 14,
		GlossaryVocabulary = 15,
		GrammarExpl = 16,
		GrammarExplanationFromProgramme = 17,
		GuidedMode = 18,
		GuidedSession = 19,
		History = 20,
		InSequence = 21,
		KeyGrammarExplanation = 22,
		KeyGrammarExpls = 23,
		KeyVocabulary = 24,
		LinkMode = 25,
		LinkedData = 26,
		LinkedFreeMode = 27,
		LinkedMode = 28,
		MCQ = 29,
		PackagePath = 30,
		Portfolio = 31,
		ReadingCoaching = 32,
		Review = 33,
		Discovery = 34,
	}
}
