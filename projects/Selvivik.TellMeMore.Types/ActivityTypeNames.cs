/*
 * Maps each ActivityType to a fixed STR_ name string, held in a static dictionary that is filled
 * once and then only read. The static constructor fills the table through BuildActivityTypeNames
 * before any member of the class is used, so GetActivityTypeName can index it directly with no
 * initialization check. Several activity types share one string, so a name cannot be turned back
 * into a single type.
 */
using Selvivik.Types;

namespace Selvivik.TellMeMore.Types
{
	public static class ActivityTypeNames
	{
		#region Methods
		
		#region Static methods
		
		#region Public
		
        /// <summary>
        /// Returns the string registered for activityType by indexing the dictionary; for example
        /// ActivityType.Dictation yields "STR_DICTATION". A type that BuildActivityTypeNames did
        /// not add has no entry, and the lookup then does whatever the dictionary's indexer does
        /// with a missing key.
        /// </summary>
        public static string GetActivityTypeName(ActivityType activityType)
		{
			return _activityNames[activityType];
		}

		#endregion Public
		
		#endregion Static methods

		#endregion Methods

		#region Members

		/// <summary>
		/// Only BuildActivityTypeNames writes this, once, from the static constructor, so every
		/// later read sees the same content.
		/// </summary>
		private static SerializableDictionary<ActivityType, string> _activityNames;
		
		#endregion Members
		
		#region Constructors

		/// <summary>
		/// The runtime runs this once, before the first call to GetActivityTypeName, so the table
		/// always exists when it is read.
		/// </summary>
		static ActivityTypeNames()
		{
			BuildActivityTypeNames();
		}

		#endregion Constructors

		#region Methods

		/// <summary>
		/// Keys must be distinct while strings may repeat: ConjugatedVerbs and ConjugatedVerb both
		/// give "STR_CONJUGATION", Glossary and FreeModeGlossary both give "STR_GLOSSARY", and
		/// CulturalCards/CulturalCard and Maps/Map also share their strings.
		/// </summary>
		private static void BuildActivityTypeNames()
		{
			_activityNames = new SerializableDictionary<ActivityType, string>();
			_activityNames.Add(ActivityType.Undefined, "STR_xxxxxUndefined");
			_activityNames.Add(ActivityType.DialogueExpressionWithoutReco, "STR_DIALOG_EXPLORE");
			_activityNames.Add(ActivityType.DialogueExpressionWithReco, "STR_DIALOG_EXPRESSION");
			_activityNames.Add(ActivityType.DialogueComprehensionWithoutReco, "STR_DIALOGUE_COMPREHENSION");
			_activityNames.Add(ActivityType.DialogueComprehensionWithReco, "STR_DIALOGUE_COMPREHENSION_Reco");
			_activityNames.Add(ActivityType.WordOrderWithoutReco, "STR_WORD_ORDER");
			_activityNames.Add(ActivityType.WordOrderWithReco, "STR_WORD_ORDER_RECO");
			_activityNames.Add(ActivityType.PronunciationSentence, "STR_PRONONCIATION_PHRASES");
			_activityNames.Add(ActivityType.SentencePractice, "STR_EXO_TYPE12");
			_activityNames.Add(ActivityType.WordAssociation, "STR_WORD_ASSOCIATION");
			_activityNames.Add(ActivityType.GrammarPractice, "STR_GRAMMAR_PRACTICE");
			_activityNames.Add(ActivityType.PronunciationPhoneme, "STR_PRONONCIATION_PHONEMES");
			_activityNames.Add(ActivityType.PronunciationWord, "STR_WORD_PRONUNCIATION");
			_activityNames.Add(ActivityType.CrosswordsAudioDiffusion, "STR_CROSSWORD_AUDIO");
			_activityNames.Add(ActivityType.CrosswordsTranslation, "STR_CROSSWORD_TRANSLATE");
			_activityNames.Add(ActivityType.MediumWordAssociationWithReco, "STR_MEDIA_WORD_ASSOCIATION_RECO");
			_activityNames.Add(ActivityType.MediumWordAssociationWithoutReco, "STR_MEDIA_WORD_ASSOCIATION");
			_activityNames.Add(ActivityType.RightWordWithoutReco, "STR_RIGHT_WORD");
			_activityNames.Add(ActivityType.RightWordWithReco, "STR_RIGHT_WORD_AUDIO");
			_activityNames.Add(ActivityType.Dictation, "STR_DICTATION");
			_activityNames.Add(ActivityType.FillInTheBlanks, "STR_FILL_IN_THE_BLANKS");
			_activityNames.Add(ActivityType.MysteryPhrase, "STR_MYSTERY_PHRASE");
			_activityNames.Add(ActivityType.FreeDialogue, "STR_CONVERSATION");
			_activityNames.Add(ActivityType.Riddle, "STR_RIDDLE");
			_activityNames.Add(ActivityType.Patchwork, "STR_PATCHWORK");
			_activityNames.Add(ActivityType.Question, "STR_QUESTIONNAIRE");
			_activityNames.Add(ActivityType.VideoSupport, "STR_VIDEO_ACTIVITY");
			_activityNames.Add(ActivityType.GrammarLink, "STR_xxxx");
			_activityNames.Add(ActivityType.GrammarExplanation, "STR_EXPLANATIONS_ON_LANGUAGE");
			_activityNames.Add(ActivityType.ConjugatedVerbs, "STR_CONJUGATION");
			_activityNames.Add(ActivityType.KeyVocabulary, "STR_VOCABULARY_TO_KNOW");
			_activityNames.Add(ActivityType.KeyGrammarExplanations, "STR_EXPLANATIONS_TO_KNOW");
			_activityNames.Add(ActivityType.Glossary, "STR_GLOSSARY");
			_activityNames.Add(ActivityType.TextTransformation, "STR_TEXT_TRANSFORMATION");
			_activityNames.Add(ActivityType.RolePlayingDubbing, "STR_DUBB");
			_activityNames.Add(ActivityType.ConjugatedVerb, "STR_CONJUGATION");
			_activityNames.Add(ActivityType.Writing, "STR_WRITING");
			_activityNames.Add(ActivityType.RolePlayingVideoSupport, "STR_FILM_SESSION");
			_activityNames.Add(ActivityType.WordAndThemes, "STR_WORDS_AND_TOPICS");
			_activityNames.Add(ActivityType.WordAndFunctions, "STR_WORDS_AND_FUNCTIONS");
			_activityNames.Add(ActivityType.FreeModeGlossary, "STR_GLOSSARY");
			_activityNames.Add(ActivityType.MapPlacement, "STR_MAP_PLACEMENT");
			_activityNames.Add(ActivityType.CulturalCards, "STR_CULTURAL_CARDS");
			_activityNames.Add(ActivityType.Maps, "STR_MAP_CONSULTATION");
			_activityNames.Add(ActivityType.MixedWordsAudioDiffusion, "STR_MIXED_WORDS_AUDIO");
			_activityNames.Add(ActivityType.CulturalCard, "STR_CULTURAL_CARDS");
			_activityNames.Add(ActivityType.Map, "STR_MAP_CONSULTATION");
			_activityNames.Add(ActivityType.MixedWordsText, "STR_MIXED_WORDS");
		}
		
		#endregion Methods
	}
}
