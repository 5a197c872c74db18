using System;

namespace Selvivik.TellMeMore.Types
{
	[Serializable]
	public enum PresentationActivityBehaviorType
	{
		EnableConjugation = 0,
		EnableGrammar,
		EnableGlossary,
		EnableLinkToWordPronunciation,
		EnableCommentaryCard,
		EnableFormTranslation,
		UseChronometer,
		ChronometerDuration,
		RecoThreshold,
		SentencePronunciationEnableSETS,
		DialogueDisplayLocutions,
		DialogueDisplayQuestionAndComputerMessage,
		UserCanChangeRecoThreshold,
        FreeDialogueDisplayContextText,
        FreeDialogueDisplayBalloonsMode,
        FreeDialogueLoopSameQuestionMaxCount
	}
}
