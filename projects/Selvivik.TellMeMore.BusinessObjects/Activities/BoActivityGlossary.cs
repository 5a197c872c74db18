using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;

using Selvivik.LanguageRules;
using Selvivik.Types;

using Selvivik.TellMeMore.BusinessExceptions;

using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.Glossary;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.ContentAccess.Interfaces;

namespace Selvivik.TellMeMore.BusinessObjects.Activities
{
    /// <summary>
    /// BoActivity for the glossaries.
    /// </summary>
    public class BoActivityGlossary : BoActivityConsultationById<ActivityGlossary, SubActivityGlossary>
    {
        /// <summary>
        /// Max number of words allowed to be displayed for the "All" letter.
        /// </summary>
        public const int MaxWordsAllowedForAll = 50;

        #region Constructors
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="activityId">ID of the activity we want the BO.</param>
        /// <param name="activityParameters">Parameters of the activity (not used here).</param>
        /// <param name="presentationActivityBehavior">How subactivities should be presented.</param>
        /// <param name="businessActivityBehavior">How the business layer should handle the activity (not used here).</param>
        /// <param name="translationLanguages">Languages for the translations the user asked for.</param>
        /// <param name="activityReader">IActivityReader object used to read the activity into the database (<b>needed</b> by the business layer).</param>
        public BoActivityGlossary(SelvivikId activityId,
                                  ActivityParameters activityParameters,
                                  PresentationActivityBehaviorDictionary presentationActivityBehavior,
                                  BusinessActivityBehaviorDictionary businessActivityBehavior,
                                  Collection<string> translationLanguages,
                                  IActivityReader activityReader) : base(activityId,
                                                                         activityParameters,
                                                                         presentationActivityBehavior,
                                                                         businessActivityBehavior,
                                                                         translationLanguages,
                                                                         activityReader)
        {
        }
        #endregion

        #region Static Initializer
        /// <summary>
        /// Type initializer.
        /// </summary>
        static BoActivityGlossary()
        {
            // This static setup declares a consultation activity with no expected answer,
            // presented integrally or as a slide show.
            TypeOfActivity = ActivityType.Glossary;
            HandlesNoAnswer = false;
            AddExpectedUserAnswerType(Selvivik.TellMeMore.BusinessData.Activities.UserAnswers.AnswerType.Consulted);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.Integral);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.SlideShow);
        }
        #endregion

        #region Activity Data Methods
        /// <summary>
        /// Fills the objects with data from other objects from content.
        /// </summary>
        protected override void ComputeActivityData()
        {
            FillInstruction(Activity.Instruction, "STR_GLOSSARY_CATCHPHRASE", "STR_GLOSSARY_INSTRUCTION", "STR_ACTIVITIES_ADVISE", "STR_GLOSSARY_ADVISE");
            FillActivityLevels(Activity.Levels, LibraryLevelsUsed.ShowAllLevels);
        }
        #endregion

        #region Static methods
        /// <summary>
        /// Updates the comments given (including adding special chars).
        /// </summary>
        /// <param name="comments">Collection to be updated.</param>
        internal static void UpdateGlossaryComments(Dictionary<CommentType, string> comments)
        {
            // An empty dictionary is left as it is; every other call rebuilds all entries, so
            // calling this twice on the same dictionary wraps the comments twice, e.g. "(cats)"
            // becomes "((cats))".
            if (comments.Count == 0)
            {
                return;
            }
            // Update comments (add special chars according to the type of the comment).
            Dictionary<CommentType, string> commentsToBeAdded = new Dictionary<CommentType, string>();
            // The rewritten values go into a second dictionary because assigning through the
            // indexer while enumerating Keys would invalidate the enumerator.
            foreach (CommentType type in comments.Keys)
            {
                string comment = comments[type];
                switch (type)
                {
                    // Literal, optional and plural comments are shown in round brackets, e.g.
                    // "cats" becomes "(cats)".
                    case CommentType.Literal:
                    case CommentType.Optional:
                    case CommentType.Plurals:
                        commentsToBeAdded.Add(type, "(" + comment + ")");
                        break;

                    // Phonetic comments use angle brackets, e.g. "kat" becomes "<kat>".
                    case CommentType.Phonetic:
                        commentsToBeAdded.Add(type, "<" + comment + ">");
                        break;

                    // Legal comments use square brackets.
                    case CommentType.Legal:
                        commentsToBeAdded.Add(type, "[" + comment + "]");
                        break;

                    case CommentType.FunctionalNote:
                        commentsToBeAdded.Add(type, "(" + comment + ")");
                        break;

                    // Types not listed here keep their text unchanged.
                    default:
                        commentsToBeAdded.Add(type, comment);
                        break;
                }
            }
            // The same dictionary instance is refilled rather than replaced, so the subactivity
            // that owns it sees the wrapped values.
            comments.Clear();
            foreach (CommentType type in commentsToBeAdded.Keys)
            {
                comments.Add(type, commentsToBeAdded[type]);
            }
        }

        /// <summary>
        /// Updates the glossary data for the given subactivity in the given languages.
        /// </summary>
        /// <param name="subActivityGlossary">Instance of subactivity data to be updated</param>
        /// <param name="courseLanguage">Language of the course.</param>
        /// <param name="translationLanguage">Language of the translations to be used.</param>
        internal static void UpdateSubActivityGlossaryData(SubActivityGlossary subActivityGlossary, string courseLanguage, string translationLanguage)
        {
            // Comments are decorated whatever the language pair; only translations depend on
            // immersion.
            UpdateGlossaryComments(subActivityGlossary.Comments);
            // Immersion is decided by CultureRules from the course language and the translation
            // language together.
            if(CultureRules.IsImmersion(courseLanguage, translationLanguage))
            {
                // In immersion, we do not give the translation.
                subActivityGlossary.Translations.Clear();
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Extract the data from subactivity metric for the given ID.
        /// <para>
        /// Takes care of translations (removes them in immersion).
        /// </para>
        /// </summary>
        /// <param name="subActivityId">ID of the subactivity to be updated.</param>
        /// <returns>The subactivity asked for.</returns>
        public override SubActivityGlossary ComputeSubActivityData(SelvivikId subActivityId)
        {
            SubActivityGlossary subActivityGlossary = GetSubActivityData(subActivityId);
            // Only the first requested translation language is used, so TranslationLanguages must
            // hold at least one entry or indexing throws.
            UpdateSubActivityGlossaryData(subActivityGlossary, Activity.CourseLanguage, TranslationLanguages[0]);
            return subActivityGlossary;
        }

        /// <summary>
        /// Gets the words in the glossary starting with the given pattern
        /// (the pattern is cleaned and the prefixes are computed according to the course language).
        /// </summary>
        /// <param name="pattern">The pattern the words should start with.</param>
        /// <returns>The list of words (as their SelvivikId) that start with the pattern.</returns>
        public Collection<SelvivikId> FindWordsStartingWith(string pattern)
        {
            // The pattern is passed by ref and is cleaned in place, so the reader receives the
            // cleaned pattern together with prefixes that match starts without accents.
            Collection<string> prefixesForNoAccentsStart = CultureRules.CleanSearchPatternAndGetGlossaryPrefixes(ref pattern, Activity.CourseLanguage);
            // The reader must implement IGlossary; any other reader makes this cast throw
            // InvalidCastException.
            return ((IGlossary)ActivityReader).FindWordsStartingWith(pattern, prefixesForNoAccentsStart);
        }

        /// <summary>
        /// Filters (by family and level) the words starting with the given letter.
        /// </summary>
        /// <param name="familyId">The family the words should belong to.</param>
        /// <param name="level">The level of the words.</param>
        /// <param name="letter">Letter the words should begin with.</param>
        /// <exception cref="BusinessException">If the letter is not in the alphabet of the activity.</exception>
        /// <returns>The list words (as their SelvivikId) starting with <c>letter</c> that fulfill the criteria above.</returns>
        public Collection<SelvivikId> FilterWordsByFamilyAndLevel(SelvivikId familyId, LibraryLevel level, string letter)
        {
            // The activity must be an ActivityGlossaryWithFamilies or this cast throws; letters
            // are checked against its alphabet before the reader is queried.
            if(!((ActivityGlossaryWithFamilies)Activity).Alphabet.Contains(letter))
            {
                throw new BusinessException("Asked for a letter that does not exists in the alphabet for this activity instance.");
            }
            return ((IGlossary)ActivityReader).GetWordsFilteredByLexicalFamilyAndLevel(familyId, level, letter);
        }

        /// <summary>
        /// Checks if all words of the filter (family and level) can be displayed by the client.
        /// </summary>
        /// <param name="familyId">The family the words should belong to.</param>
        /// <param name="level">The level of the words.</param>
        /// <returns><b>true</b> if able to display all words with a "manageable" amount of words (less or equal to <see cref="BoActivityGlossary.MaxWordsAllowedForAll"/> words).</returns>
        public bool CanDisplayAllWords(SelvivikId familyId, LibraryLevel level)
        {
            // The loop stops as soon as the running total passes the limit, so with 30 words under
            // A and 25 under B it returns false after B without reading the later letters.
            int wordsCount = 0;
            for (int i = 0; i < ((ActivityGlossaryWithFamilies)Activity).Alphabet.Count; i++)
            {
                wordsCount += ((IGlossary)ActivityReader).GetWordsFilteredByLexicalFamilyAndLevel(familyId, level, ((ActivityGlossaryWithFamilies)Activity).Alphabet[i]).Count;
                // The comparison is strict, so exactly 50 words can still be displayed.
                if (wordsCount > BoActivityGlossary.MaxWordsAllowedForAll)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns the exact number of words for a given filter (family and level).
        /// </summary>
        /// <param name="familyId">The family of words.</param>
        /// <param name="level">The level of words.</param>
        /// <returns>The number of words.</returns>
        public int GetWordsCountForFamilyAndLevelFilter(SelvivikId familyId, LibraryLevel level)
        {
            int wordsCount = 0;
            // Unlike CanDisplayAllWords, this always queries every letter to return the exact
            // total.
            for (int i = 0; i < ((ActivityGlossaryWithFamilies)Activity).Alphabet.Count; i++)
            {
                wordsCount += ((IGlossary)ActivityReader).GetWordsFilteredByLexicalFamilyAndLevel(familyId, level, ((ActivityGlossaryWithFamilies)Activity).Alphabet[i]).Count;
            }
            return wordsCount;
        }

        /// <summary>
        /// Filters (by family and level) the words for all the letters of the alphabet.
        /// </summary>
        /// <param name="familyId">The family the words should belong to.</param>
        /// <param name="level">The level of the words.</param>
        /// <exception cref="BusinessException">If there are more than <see cref="BoActivityGlossary.MaxWordsAllowedForAll"/> words.</exception>
        /// <returns>The list words (as their SelvivikId) that fulfill the criteria above.</returns>
        public Collection<SelvivikId> FilterWordsByFamilyAndLevel(SelvivikId familyId, LibraryLevel level)
        {
            // The same strict limit as in CanDisplayAllWords applies, so a caller that checked
            // that method first will not hit the exception.
            int wordsCount = 0;
            Collection<SelvivikId> wordsIDs = new Collection<SelvivikId>();
            for (int i = 0; i < ((ActivityGlossaryWithFamilies)Activity).Alphabet.Count; i++)
            {
                Collection<SelvivikId> wordsIdsForLetter = ((IGlossary)ActivityReader).GetWordsFilteredByLexicalFamilyAndLevel(familyId, level, ((ActivityGlossaryWithFamilies)Activity).Alphabet[i]);
                wordsCount += wordsIdsForLetter.Count;
                // The limit is checked before the letter's words are appended, so no partial list
                // is returned when it is exceeded.
                if (wordsCount > BoActivityGlossary.MaxWordsAllowedForAll)
                {
                    // Using correctly this method will avoid this exception.
                    throw new BusinessException("Too many words for all (check it before by calling CanDisplayAllWords).");
                }
                // Words are appended letter by letter in alphabet order.
                for (int j = 0; j < wordsIdsForLetter.Count; j++)
                {
                    wordsIDs.Add(wordsIdsForLetter[j]);
                }
            }
            return wordsIDs;
        }

        /// <summary>
        /// Gets the availabilities for this "family" afterwards used to compute rendering.
        /// </summary>
        /// <param name="familyId">The "family" (all, nouns, exercices...).</param>
        /// <param name="level">Level of the words we want to get.</param>
        /// <returns>The Computed availabilities.</returns>
        public Collection<LetterAvailability> GetAlphabetAvailabilitiesForFilter(SelvivikId familyId, LibraryLevel level)
        {
            return ((IGlossary)ActivityReader).GetAlphabetAvailability(familyId, level);
        }

        /// <summary>
        /// Trims <i>pattern</i>; removes the spaces at the beginning and the end of it.
        /// </summary>
        /// <param name="pattern">The pattern to consider.</param>
        /// <returns>Same pattern but "trimmed".</returns>
        public static string TrimPattern(string pattern)
        {
            // Only the characters in CultureRules.Spaces are stripped, not every whitespace
            // character.
            return pattern.Trim(CultureRules.Spaces);
        }
        #endregion
    }
}
