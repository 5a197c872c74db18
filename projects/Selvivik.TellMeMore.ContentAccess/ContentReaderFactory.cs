/*
 * Turns activity identifiers and culture names into content readers. GetActivityReader maps each
 * ActivityType value to its concrete reader class; some classes serve several types and tell them
 * apart by an extra constructor argument. It passes null wherever the sentence factories pass a
 * parent activity id. The Get...ActivityId methods each build a fixed activity id from the same
 * parts: the discipline id for the culture, CENTER_ID, one type-specific segment and, for the two
 * glossary ids, the numeric enum value. AreMapsAvailable and AreCulturalCardsAvailable build the
 * maps and cultural-cards ids this way, then look the content up through CommonAccess.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using Selvivik.Types;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.ContentAccess.Activities;
using Selvivik.TellMeMore.ContentAccess.Interfaces;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.ContentAccess.Exceptions;
using Selvivik.TellMeMore.DataAccess;
using Core = Selvivik.TellMeMore.ContentAccess.Core;

namespace Selvivik.TellMeMore.ContentAccess
{
    /// <summary>
    /// Entry point for instantiating data readers in an application.
    /// </summary>
    public static class ContentReaderFactory
    {
        #region Private constants
        /// <summary>
        /// Six-character segment placed right after the discipline id in every id this class
        /// builds.
        /// </summary>
        private const string CENTER_ID = "000000";
        /// <summary>
        /// Each of these twelve-character segments follows CENTER_ID in exactly one id builder. Two
        /// ids for the same culture therefore differ only from this segment on.
        /// </summary>
        private const string CONJUGATION_ID = "000000000000";
        private const string GLOSSARY_ID = "100100000000";
        private const string GRAMMAR_ID = "100200000000";
        private const string CULTURAL_ID = "101000000000";
        private const string MAP_ID = "100600000000";
        #endregion Private constants

        #region Public methods

        /// <summary>
        /// Returns an IActivityReader corresponding to the activity type given in the parameter.
        /// </summary>
        /// <param name="activityId">The Id of the activity</param>
        /// <param name="typeOfActivity">The type of the activity</param>
        /// <param name="translationLanguages">The translation languages of the hints.</param>
        /// <returns>An activity reader corresponding to the type of the exercices.</returns>
        public static IActivityReader GetActivityReader(SelvivikId activityId, ActivityType typeOfActivity, Collection<string> translationLanguages)
        {
            // Each case builds the reader for the requested activity. Where a constructor takes a
            // third argument, it gets null; the sentence and form factories put a parent activity
            // id in that place.
            switch (typeOfActivity)
            {
                case ActivityType.WordOrderWithoutReco:
                    return new WordOrderWithoutReco(activityId, translationLanguages, null);

                case ActivityType.WordOrderWithReco:
                    return new WordOrderWithReco(activityId, translationLanguages, null);

                case ActivityType.DialogueComprehensionWithoutReco:
                    return new DialogueComprehensionWithoutReco(activityId, translationLanguages,null);

                case ActivityType.DialogueComprehensionWithReco:
                    return new DialogueComprehensionWithReco(activityId, translationLanguages,null);

                case ActivityType.DialogueExpressionWithoutReco:
                    return new DialogueExpressionWithoutReco(activityId, translationLanguages, null);

                case ActivityType.DialogueExpressionWithReco:
                    return new DialogueExpressionWithReco(activityId, translationLanguages, null);

                case ActivityType.WordAssociation:
                    return new WordAssociation(activityId, translationLanguages, null);

                case ActivityType.PronunciationSentence:
                    return new PronunciationSentence(activityId, translationLanguages, null);

                case ActivityType.PronunciationPhoneme:
                    return new PronunciationPhoneme(activityId, translationLanguages, null);

                case ActivityType.SentencePractice:
                    return new SentencePractice(activityId, translationLanguages, null);

                case ActivityType.GrammarPractice:
                    return new GrammarPractice(activityId, translationLanguages, null);

                case ActivityType.TextTransformation:
                    return new TextTransformation(activityId, translationLanguages, null);

                // One CrossWords class serves both crossword types, and the last argument picks
                // the variant: 0 for CrosswordsAudioDiffusion and 1 for CrosswordsTranslation.
                case ActivityType.CrosswordsAudioDiffusion:
                    return new CrossWords(activityId, translationLanguages, null, 0);

                case ActivityType.CrosswordsTranslation:
                    return new CrossWords(activityId, translationLanguages, null, 1);

                case ActivityType.RightWordWithReco:
                    return new RightWordWithReco(activityId, translationLanguages, null);

                case ActivityType.RightWordWithoutReco:
                    return new RightWordWithoutReco(activityId, translationLanguages, null);

                case ActivityType.MysteryPhrase:
                    return new MysteryPhrase(activityId, translationLanguages, null);

                case ActivityType.Dictation:
                    return new Dictation(activityId, translationLanguages, null);

                case ActivityType.FillInTheBlanks:
                    return new FillInTheBlanks(activityId, translationLanguages, null);

                case ActivityType.FreeDialogue:
                    return new FreeDialogue(activityId, translationLanguages, null);

                case ActivityType.Patchwork:
                    return new Patchwork(activityId, translationLanguages, null);

                case ActivityType.MediumWordAssociationWithReco:
                    return new MediumWordAssociationWithReco(activityId, translationLanguages, null);

                case ActivityType.MediumWordAssociationWithoutReco:
                    return new MediumWordAssociationWithoutReco(activityId, translationLanguages, null);

                case ActivityType.Riddle:
                    return new Riddle(activityId, translationLanguages, null);
                // Writing is built from the id and languages only, with no third argument, like
                // the Conjugation, GrammarLink, GrammarExplanation and PronunciationWord readers
                // below.
                case ActivityType.Writing:              
                    return new Writing(activityId, translationLanguages);
                
                case ActivityType.Question:
                    return new Question(activityId, translationLanguages, null);
                case ActivityType.VideoSupport:
                    return new VideoSupport(activityId, translationLanguages,null);
                case ActivityType.RolePlayingVideoSupport:
                    return new RolePlayingVideoSupport(activityId, translationLanguages, null);
                case ActivityType.RolePlayingDubbing:
                    return new RolePlayingDubbing(activityId, translationLanguages, null);

                case ActivityType.ConjugatedVerbs:
                    return new Conjugation(activityId, translationLanguages);
                case ActivityType.GrammarLink:
                    return new GrammarLink(activityId, translationLanguages);
                case ActivityType.GrammarExplanation:
                    return new GrammarExplanation(activityId, translationLanguages);
                case ActivityType.PronunciationWord:
                    return new PronunciationWord(activityId, translationLanguages);

                case ActivityType.Glossary:
                    return new Glossary(activityId, translationLanguages, null);

                case ActivityType.WordAndThemes:
                    return new WordAndThemes(activityId, translationLanguages, null);

                case ActivityType.WordAndFunctions:
                    return new WordAndFunctions(activityId, translationLanguages, null);

                case ActivityType.MapPlacement:
                    return new MapPlacement(activityId, translationLanguages, null);

                // Cultural Themes
                case ActivityType.CulturalCards:
                    // CulturalCards handles both the plural and singular types: true is passed for
                    // CulturalCards and false for CulturalCard.
                    return new CulturalCards(activityId, translationLanguages, null, true);

                case ActivityType.CulturalCard:
                    return new CulturalCards(activityId, translationLanguages, null, false);

                case ActivityType.Maps:
                    // Maps uses Library mode for the Maps type and Guided mode for the Map type.
                    return new Maps(activityId, translationLanguages, null, Activities.Maps.Mode.Library);

                case ActivityType.Map:
                    return new Maps(activityId, translationLanguages, null, Activities.Maps.Mode.Guided);
				
				// Mixed word
				case ActivityType.MixedWordsAudioDiffusion:
				// Both mixed-word types share one reader, which receives typeOfActivity itself so
				// it can tell the variants apart.
				case ActivityType.MixedWordsText:
					return new MixedWords(activityId, translationLanguages, null, typeOfActivity);
					

                // Reached by every ActivityType with no case above, such as FreeModeGlossary, and
                // by integers cast to ActivityType that name no member.
                default:
                    throw new ContentMappingException("There is no mapping for activity type: " + typeOfActivity.ToString());
            }
        }

        /// <summary>
        /// Gets the conjugation's activity id.
        /// </summary>
        /// <param name="language">discipline culture</param>
        /// <returns>The conjugation Id</returns>
        public static SelvivikId GetConjugationActivityId(string language)
        {
            // The result is the discipline id for the culture, then CENTER_ID, then
            // CONJUGATION_ID, with nothing after it.
            StringBuilder id = new StringBuilder();

            id.Append(Core.GetDisciplineIdFromCulture(language));
            id.Append(CENTER_ID);
            id.Append(CONJUGATION_ID);

            return new SelvivikId(id.ToString());
        }

        /// <summary>
        /// Gets the grammar's activity id.
        /// </summary>
        /// <param name="language">discipline culture</param>
        /// <returns>The grammar Id</returns>
        public static SelvivikId GetGrammarActivityId(string language)
        {
            StringBuilder id = new StringBuilder();

            // Built the same way as the conjugation id, but with GRAMMAR_ID as the last segment.
            id.Append(Core.GetDisciplineIdFromCulture(language));
            id.Append(CENTER_ID);
            id.Append(GRAMMAR_ID);

            return new SelvivikId(id.ToString());
        }

        /// <summary>
        /// Gets the glossary's activity id.
        /// </summary>
        /// <param name="language">discipline culture</param>
        /// <returns>The glossary Id</returns>
        public static SelvivikId GetGlossaryActivityId(string language)
        {
            StringBuilder id = new StringBuilder();

            id.Append(Core.GetDisciplineIdFromCulture(language));
            id.Append(CENTER_ID);
            id.Append(GLOSSARY_ID);
            // The integer value of ActivityType.Glossary is appended in decimal. This suffix is
            // the only thing that separates this id from the free-mode glossary id, since both use
            // GLOSSARY_ID. Its length depends on how many digits the enum value has.
            id.Append((int)ActivityType.Glossary);

            return new SelvivikId(id.ToString());
        }

        /// <summary>
        /// Gets the free mode glossary's activity id.
        /// </summary>
        /// <param name="language">discipline culture</param>
        /// <returns>The free mode glossary Id</returns>
        public static SelvivikId GetFreeModeGlossaryActivityId(string language)
        {
            StringBuilder id = new StringBuilder();

            id.Append(Core.GetDisciplineIdFromCulture(language));
            id.Append(CENTER_ID);
            id.Append(GLOSSARY_ID);
            // The same prefix as GetGlossaryActivityId, ending in the FreeModeGlossary value
            // instead.
            id.Append((int)ActivityType.FreeModeGlossary);

            return new SelvivikId(id.ToString());
        }

        /// <summary>
        /// Gets the cultural cards activity id.
        /// </summary>
        /// <param name="language">discipline culture</param>
        /// <returns>The cultural cards Id</returns>
        public static SelvivikId GetCulturalCardsActivityId(string language)
        {
            StringBuilder id = new StringBuilder();

            id.Append(Core.GetDisciplineIdFromCulture(language));
            id.Append(CENTER_ID);
            // AreCulturalCardsAvailable builds its lookup id through this method.
            id.Append(CULTURAL_ID);

            return new SelvivikId(id.ToString());
        }

        /// <summary>
        /// Gets the maps activity id.
        /// </summary>
        /// <param name="language">discipline culture</param>
        /// <returns>The maps Id</returns>
        public static SelvivikId GetMapsActivityId(string language)
        {
            StringBuilder id = new StringBuilder();

            id.Append(Core.GetDisciplineIdFromCulture(language));
            id.Append(CENTER_ID);
            // AreMapsAvailable builds its lookup id through this method.
            id.Append(MAP_ID);

            return new SelvivikId(id.ToString());
        }

        /// <summary>
        /// Specify if the maps are installed in the current discipline.
        /// </summary>
        /// <param name="language">Ex: en-US</param>
        /// <returns>True if available</returns>
        public static bool AreMapsAvailable(string language)
        {
            // The id is built outside the try block, so an exception from
            // GetDisciplineIdFromCulture reaches the caller instead of becoming false.
            SelvivikId activityId = GetMapsActivityId(language);

            try
            {
                // Returns true only when at least one map is listed. An empty list falls through
                // to false. A null result or a null MapList throws NullReferenceException, which
                // the catch below turns into false.
                if (CommonAccess.GetMaps(activityId).MapList.Count > 0)
                {
                    return true;
                }
            }
            catch (Exception)
            { 
            }

            // Reached when the list is empty or when any exception was swallowed above, so the
            // method cannot tell the caller why maps are unavailable.
            return false;
        }

        /// <summary>
        /// Specify if the cultural cards are installed in the current discipline.
        /// </summary>
        /// <param name="language">Ex: en-US</param>
        /// <returns>True if available</returns>
        public static bool AreCulturalCardsAvailable(string language)
        {
            // As in AreMapsAvailable, an error while building the id is not caught.
            SelvivikId activityId = GetCulturalCardsActivityId(language);

            try
            {
                // True only for a non-empty Themes collection. Any exception here, including a
                // NullReferenceException on a null result, ends in false.
                if (CommonAccess.GetCulturalThemes(activityId).Themes.Count > 0)
                {
                    return true;
                }
            }
            catch (Exception)
            {
            }

            // Covers both an empty theme list and any failed lookup.
            return false;
        }

        #endregion Public methods
    }
}
