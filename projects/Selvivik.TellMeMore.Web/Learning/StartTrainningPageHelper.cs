using System;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.Web.Common;

namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// Defines the struct <see cref="ControlVirtualPath"/>.
    /// </summary>
    [Serializable]
    public struct ControlVirtualPath
    {
        /// <summary>
        /// Defines the SequenceDashboard.
        /// </summary>
        public const string SequenceDashboard = "~/Objects/UserControls/Learning/Training/MyTraining/SequenceUserControl.ascx";
        /// <summary>
        /// Defines the LearningPathDashboard.
        /// </summary>
        public const string LearningPathDashboard = "~/Objects/UserControls/Learning/Training/MyTraining/LearningPathUserControl.ascx";

        /// <summary>
        /// Defines the GrammarPractice.
        /// </summary>
        public const string GrammarPractice = "~/Objects/UserControls/Learning/Training/GrammarPractice/GrammarPracticeActivityControl.ascx";
        /// <summary>
        /// Defines the SentencePractice.
        /// </summary>
        public const string SentencePractice = "~/Objects/UserControls/Learning/Training/SentencePractice/SentencePracticeActivityControl.ascx";
        /// <summary>
        /// Defines the WordOrderWithReco.
        /// </summary>
        public const string WordOrderWithReco = "~/Objects/UserControls/Learning/Training/WordOrder/WordOrderWithRecoActivityControl.ascx";
        /// <summary>
        /// Defines the WordOrderWithoutReco.
        /// </summary>
        public const string WordOrderWithoutReco = "~/Objects/UserControls/Learning/Training/WordOrder/WordOrderWithoutRecoActivityControl.ascx";
        /// <summary>
        /// Defines the DialogueComprehensionWithReco.
        /// </summary>
        public const string DialogueComprehensionWithReco = "~/Objects/UserControls/Learning/Training/Dialogue/DialogueComprehensionWithRecoActivityControl.ascx";
        /// <summary>
        /// Defines the DialogueComprehensionWithoutReco.
        /// </summary>
        public const string DialogueComprehensionWithoutReco = "~/Objects/UserControls/Learning/Training/Dialogue/DialogueComprehensionWithoutRecoActivityControl.ascx";
        /// <summary>
        /// Defines the DialogueExpressionWithoutReco.
        /// </summary>
        public const string DialogueExpressionWithoutReco = "~/Objects/UserControls/Learning/Training/Dialogue/DialogueExpressionWithoutRecoActivityControl.ascx";
        /// <summary>
        /// Defines the DialogueExpressionWithReco.
        /// </summary>
        public const string DialogueExpressionWithReco = "~/Objects/UserControls/Learning/Training/Dialogue/DialogueExpressionWithRecoActivityControl.ascx";
        /// <summary>
        /// Defines the CrosswordsWithTranslation.
        /// </summary>
        public const string CrosswordsWithTranslation = "~/Objects/UserControls/Learning/Training/Crosswords/CrosswordsTranslationActivityControl.ascx";
        /// <summary>
        /// Defines the CrosswordsAudioDiffusion.
        /// </summary>
        public const string CrosswordsAudioDiffusion = "~/Objects/UserControls/Learning/Training/Crosswords/CrosswordsAudioDiffusionActivityControl.ascx";
        /// <summary>
        /// Defines the PronunciationSentence.
        /// </summary>
        public const string PronunciationSentence = "~/Objects/UserControls/Learning/Training/PronunciationSentence/PronunciationSentenceActivityControl.ascx";
        /// <summary>
        /// Defines the PronunciationPhoneme.
        /// </summary>
        public const string PronunciationPhoneme = "~/Objects/UserControls/Learning/Training/PronunciationPhoneme/PronunciationPhonemeActivityControl.ascx";
        /// <summary>
        /// Defines the WordAssociation.
        /// </summary>
        public const string WordAssociation = "~/Objects/UserControls/Learning/Training/WordAssociation/WordAssociationActivityControl.ascx";
        /// <summary>
        /// Defines the FillInTheBlanks.
        /// </summary>
        public const string FillInTheBlanks = "~/Objects/UserControls/Learning/Training/FillInTheBlanks/FillInTheBlanksActivityControl.ascx";
        /// <summary>
        /// Defines the Dictation.
        /// </summary>
        public const string Dictation = "~/Objects/UserControls/Learning/Training/Dictation/DictationActivityControl.ascx";
        /// <summary>
        /// Defines the MysteryPhrase.
        /// </summary>
        public const string MysteryPhrase = "~/Objects/UserControls/Learning/Training/MysteryPhrase/MysteryPhraseActivityControl.ascx";
        /// <summary>
        /// Defines the RightWordWithoutReco.
        /// </summary>
        public const string RightWordWithoutReco = "~/Objects/UserControls/Learning/Training/RightWord/RightWordWithoutRecoActivityControl.ascx";
        /// <summary>
        /// Defines the RightWordWithReco.
        /// </summary>
        public const string RightWordWithReco = "~/Objects/UserControls/Learning/Training/RightWord/RightWordWithRecoActivityControl.ascx";
        /// <summary>
        /// Defines the Patchwork.
        /// </summary>
        public const string Patchwork = "~/Objects/UserControls/Learning/Training/Patchwork/PatchworkActivityControl.ascx";
        /// <summary>
        /// Defines the MediaWordAssociationWithoutReco.
        /// </summary>
        public const string MediaWordAssociationWithoutReco = "~/Objects/UserControls/Learning/Training/MediaWordAssociation/MediaWordAssociationWithoutRecoActivityControl.ascx";
        /// <summary>
        /// Defines the MediaWordAssociationWithReco.
        /// </summary>
        public const string MediaWordAssociationWithReco = "~/Objects/UserControls/Learning/Training/MediaWordAssociation/MediaWordAssociationWithRecoActivityControl.ascx";
        /// <summary>
        /// Defines the Riddle.
        /// </summary>
        public const string Riddle = "~/Objects/UserControls/Learning/Training/Riddles/RiddlesActivityControl.ascx";
        /// <summary>
        /// Defines the WordPronunciation.
        /// </summary>
        public const string WordPronunciation = "~/Objects/UserControls/Learning/Training/WordPronunciation/WordPronunciationActivityControl.ascx";
        /// <summary>
        /// Defines the Question.
        /// </summary>
        public const string Question = "~/Objects/UserControls/Learning/Training/VideoQuestions/Questions/QuestionsActivityControl.ascx";
        /// <summary>
        /// Defines the VideoSupport.
        /// </summary>
        public const string VideoSupport = "~/Objects/UserControls/Learning/Training/VideoQuestions/VideoSupport/VideoSupportActivityControl.ascx";
        /// <summary>
        /// Defines the FreeDialogue.
        /// </summary>
        public const string FreeDialogue = "~/Objects/UserControls/Learning/Training/FreeDialogue/FreeDialogueActivityControl.ascx";
        /// <summary>
        /// Defines the ConjugatedVerbs.
        /// </summary>
        public const string ConjugatedVerbs = "~/Objects/UserControls/Learning/Training/ConjugatedVerbs/ConjugatedVerbsActivityControl.ascx";
        /// <summary>
        /// Defines the ConjugatedVerb.
        /// </summary>
        public const string ConjugatedVerb = "~/Objects/UserControls/Learning/Training/ConjugatedVerbs/ConjugatedVerbActivityControl.ascx";
        /// <summary>
        /// Defines the TextTransformation.
        /// </summary>
        public const string TextTransformation = "~/Objects/UserControls/Learning/Training/TextTransformation/TextTransformationActivityControl.ascx";
        /// <summary>
        /// Defines the GrammarExplanation.
        /// </summary>
        public const string GrammarExplanation = "~/Objects/UserControls/Learning/Training/GrammarExplanation/GrammarExplanationActivityControl.ascx";
        /// <summary>
        /// Defines the KeyGrammarExplanation.
        /// </summary>
        public const string KeyGrammarExplanation = "~/Objects/UserControls/Learning/Training/GrammarExplanation/KeyGrammarExplanationActivityControl.ascx";
        /// <summary>
        /// Defines the FreeModeGrammarExplanation.
        /// </summary>
        public const string FreeModeGrammarExplanation = "~/Objects/UserControls/Learning/Training/GrammarExplanation/FreeModeGrammarExplanationActivityControl.ascx";
        /// <summary>
        /// Defines the GrammarLinks.
        /// </summary>
        public const string GrammarLinks = "~/Objects/UserControls/Learning/Training/GrammarLinks/GrammarLinksActivityControl.ascx";
        /// <summary>
        /// Defines the CulturalCard.
        /// </summary>
        public const string CulturalCard = "~/Objects/UserControls/Learning/Training/CulturalCards/CulturalCardActivityControl.ascx";
        /// <summary>
        /// Defines the CulturalCards.
        /// </summary>
        public const string CulturalCards = "~/Objects/UserControls/Learning/Training/CulturalCards/CulturalCardsActivityControl.ascx";
        /// <summary>
        /// Defines the MixedWordsAudioDiffusion.
        /// </summary>
        public const string MixedWordsAudioDiffusion = "~/Objects/UserControls/Learning/Training/MixedWords/MixedWordsAudioDiffusionActivityControl.ascx";
        /// <summary>
        /// Defines the MixedWordsText.
        /// </summary>
        public const string MixedWordsText = "~/Objects/UserControls/Learning/Training/MixedWords/MixedWordsTextActivityControl.ascx";
        /// <summary>
        /// Defines the RolePlayingVideoSupport.
        /// </summary>
        public const string RolePlayingVideoSupport = "~/Objects/UserControls/Learning/Training/RolePlaying/RolePlayingVideoSupport/RolePlayingVideoSupportActivityControl.ascx";
        /// <summary>
        /// Defines the RolePlayingDubbing.
        /// </summary>
        public const string RolePlayingDubbing = "~/Objects/UserControls/Learning/Training/RolePlaying/RolePlayingDubbing/RolePlayingDubbingActivityControl.ascx";
        /// <summary>
        /// Defines the WordAndFunctions.
        /// </summary>
        public const string WordAndFunctions = "~/Objects/UserControls/Learning/Training/WordAndFunctions/WordAndFunctionsActivityControl.ascx";

        /// <summary>
        /// Defines the WordAndThemes.
        /// </summary>
        public const string WordAndThemes = "~/Objects/UserControls/Learning/Training/WordAndThemes/WordAndThemesActivityControl.ascx";

        /// <summary>
        /// Defines the Glossary.
        /// </summary>
        public const string Glossary = "~/Objects/UserControls/Learning/Training/Glossary/GlossaryActivityControl.ascx";
        /// <summary>
        /// Defines the KeyVocabulary.
        /// </summary>
        public const string KeyVocabulary = "~/Objects/UserControls/Learning/Training/Glossary/KeyVocabularyActivityControl.ascx";
        /// <summary>
        /// Defines the FreeModeGlossary.
        /// </summary>
        public const string FreeModeGlossary = "~/Objects/UserControls/Learning/Training/Glossary/FreeModeGlossaryActivityControl.ascx";
        /// <summary>
        /// Defines the MapPlacement.
        /// </summary>
        public const string MapPlacement = "~/Objects/UserControls/Learning/Training/MapPlacement/MapPlacementActivityControl.ascx";
        /// <summary>
        /// Defines the Writing.
        /// </summary>
        public const string Writing = "~/Objects/UserControls/Learning/Training/Writing/WritingActivityControl.ascx";
        /// <summary>
        /// Defines the Maps.
        /// </summary>
        public const string Maps = "~/Objects/UserControls/Learning/Training/Maps/MapsActivityControl.ascx";
        /// <summary>
        /// Defines the Map.
        /// </summary>
        public const string Map = "~/Objects/UserControls/Learning/Training/Maps/MapActivityControl.ascx";

        /// <summary>
        /// Gets the activity virtual path.
        /// </summary>
        /// <param name="activityType">Type of the activity.</param>
        /// <param name="parameter">The parameter.</param>
        /// <returns>a activity virtual path.</returns>
        public static string GetActivityVirtualPath(ActivityType activityType, StartActivityParameter parameter)
        {
            // Maps each activity type to the user control that runs it. Every case returns a
            // constant from this struct, so adding a new activity type needs both a path constant
            // and a case here. Any type without a case falls to the default and opens the learning
            // path dashboard instead of an exercise, with no error raised. The parameter is read
            // only for GrammarExplanation, so callers may pass it loosely for other types, but it
            // must not be null when the type is GrammarExplanation.
            switch (activityType)
            {
                // Pairs of "WithReco" and "WithoutReco" types map to separate controls. Each
                // variant has its own enum value and its own path, so they must be kept in step
                // when either side is renamed or moved.
                case ActivityType.GrammarPractice:
                    return GrammarPractice;
                case ActivityType.SentencePractice:
                    return SentencePractice;
                case ActivityType.WordOrderWithReco:
                    return WordOrderWithReco;
                case ActivityType.WordOrderWithoutReco:
                    return WordOrderWithoutReco;
                case ActivityType.DialogueComprehensionWithReco:
                    return DialogueComprehensionWithReco;
                case ActivityType.DialogueComprehensionWithoutReco:
                    return DialogueComprehensionWithoutReco;
                case ActivityType.DialogueExpressionWithReco:
                    return DialogueExpressionWithReco;
                case ActivityType.DialogueExpressionWithoutReco:
                    return DialogueExpressionWithoutReco;
                case ActivityType.CrosswordsTranslation:
                    return CrosswordsWithTranslation;
                case ActivityType.CrosswordsAudioDiffusion:
                    return CrosswordsAudioDiffusion;
                case ActivityType.PronunciationSentence:
                    return PronunciationSentence;
                case ActivityType.PronunciationPhoneme:
                    return PronunciationPhoneme;
                case ActivityType.WordAssociation:
                    return WordAssociation;
                case ActivityType.Dictation:
                    return Dictation;
                case ActivityType.FillInTheBlanks:
                    return FillInTheBlanks;
                case ActivityType.MysteryPhrase:
                    return MysteryPhrase;
                case ActivityType.RightWordWithoutReco:
                    return RightWordWithoutReco;
                case ActivityType.RightWordWithReco:
                    return RightWordWithReco;
                case ActivityType.Patchwork:
                    return Patchwork;
                case ActivityType.MediumWordAssociationWithoutReco:
                    return MediaWordAssociationWithoutReco;
                case ActivityType.MediumWordAssociationWithReco:
                    return MediaWordAssociationWithReco;
                case ActivityType.Riddle:
                    return Riddle;
                // Question and VideoSupport both live under the VideoQuestions folder but are
                // distinct activity types with distinct controls. The Question control builds its
                // own toolbar link to the full video rather than routing through VideoSupport
                // here.
                case ActivityType.Question:
                    return Question;
                case ActivityType.VideoSupport:
                    return VideoSupport;
                case ActivityType.ConjugatedVerbs:
                    return ConjugatedVerbs;
                case ActivityType.ConjugatedVerb:
                    return ConjugatedVerb;
                case ActivityType.FreeDialogue:
                    return ControlVirtualPath.FreeDialogue;
                case ActivityType.Glossary:
                    return Glossary;
                case ActivityType.PronunciationWord:
                    return WordPronunciation;
                // KeyGrammarExplanation always maps to one control. GrammarExplanation below
                // splits on the navigation mode instead.
                case ActivityType.KeyGrammarExplanations:
                    return KeyGrammarExplanation;
                case ActivityType.GrammarExplanation:
                    // The only case that depends on the parameter. Free mode gets its own
                    // explanation control, and every other mode gets the standard one.
                    // Dereferences parameter here, so a null parameter with this type throws.
                    return parameter.Mode == NavigationMode.Free ? FreeModeGrammarExplanation : GrammarExplanation;
                case ActivityType.GrammarLink:
                    return GrammarLinks;
                case ActivityType.KeyVocabulary:
                    return KeyVocabulary;
                case ActivityType.MixedWordsText:
                    return MixedWordsText;
                case ActivityType.CulturalCards:
                    return CulturalCards;
                case ActivityType.CulturalCard:
                    return CulturalCard;
                case ActivityType.MixedWordsAudioDiffusion:
                    return MixedWordsAudioDiffusion;
                case ActivityType.TextTransformation:
                    return TextTransformation;
                case ActivityType.RolePlayingVideoSupport:
                    return RolePlayingVideoSupport;
                case ActivityType.RolePlayingDubbing:
                    return RolePlayingDubbing;
                case ActivityType.WordAndFunctions:
                    return WordAndFunctions;
                // FreeModeGlossary is its own activity type, unlike GrammarExplanation. The free
                // mode choice for glossaries is made by the caller's activity type, not by
                // parameter.Mode.
                case ActivityType.FreeModeGlossary:
                    return FreeModeGlossary;
                case ActivityType.WordAndThemes:
                    return WordAndThemes;
                case ActivityType.MapPlacement:
                    return MapPlacement;
                case ActivityType.Writing:
                    return ControlVirtualPath.Writing;
                case ActivityType.Maps:
                    return Maps;
                case ActivityType.Map:
                    return Map;
                // Unknown or unhandled activity types land on the learning path dashboard. This
                // acts as the fallback screen instead of an exception.
                default:
                    return LearningPathDashboard;
            }
        }

        /// <summary>
        /// get activity virtual path
        /// </summary>
        /// <param name="pageIndex">the page index</param>
        /// <returns>a activity page</returns>
        public static string GetActivityVirtualPath(string pageIndex)
        {
            // Picks a dashboard from the page index string. Only the exact string "01" selects the
            // sequence dashboard. Null, empty, "1" or any other value yields the learning path
            // dashboard, because the match is an ordinal string comparison.
            switch (pageIndex)
            {
                case "01":
                    return SequenceDashboard;
                default:
                    return LearningPathDashboard;
            }
        }
    }

    /// <summary>
    /// Class <see cref="StartTrainningPageParameter"/>
    /// </summary>
    [Serializable]
    public class StartTrainningPageParameter
    {
        /// <summary>
        /// Gets or sets the index of the page.
        /// </summary>
        /// <value>the index of the page.</value>
        public string PageIndex { get; set; }
        
        /// <summary>
        /// Gets or sets the sequence id.
        /// </summary>
        /// <value>the sequence id.</value>
        public string SequenceId { get; set; }

        /// <summary>
        /// Gets or sets the learning path id.
        /// </summary>
        /// <value>the learning path id.</value>
        public string LearningPathId { get; set; }
    }
}
