/*
 * Maps one riddle activity from the editorial content object into the business classes: a
 * question, a solution, a list of clues and a set of keyboard letters. The constructor trims the
 * activity id to 20 characters and loads the content object, which every method then casts to
 * AIRiddle. GetActivity and GetSubActivity build the activity and its single sub-activity. The
 * contextual form and sentence reader methods act on one sentence chosen by the sentence id from
 * construction: "Q" for the question, "S" for the solution, or a number for a clue. Errors inside
 * the try blocks come back as ContentMappingException with the cause kept inside.
 */
#define DSIS_EXECUTION_TECHNOLOGY_CSHARP_DESKTOP_LIBRARY
#define DSIS_SOLUTION_EDITION_BRONZE
#define DSIS_SOLUTION_EDITION_SILVER
#define DSIS_SOLUTION_EDITION_GOLD
#define DSIS_OUTPUT_ASSEMBLY_LIBRARY
#define DSIS_OUTPUT_ASSEMBLY_DYNAMICLINKLIBRARY
#define DSIS_DEBUGGING_ENABLED

using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Globalization;
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.Riddle;
using Selvivik.TellMeMore.ContentAccess.Exceptions;
using Selvivik.TellMeMore.ContentAccess.Interfaces;
using Selvivik.EditorialContent.Exploitation.Enumerations;
using Selvivik.EditorialContent.Exploitation;

namespace Selvivik.TellMeMore.ContentAccess.Activities
{
    /// <summary>
    /// Reader class for Riddle activity
    /// </summary>
    internal sealed class Riddle : Core,
                                   IRiddle,
                                   IActivityReader,
                                   IContextualFormReader,
                                   ISentenceReader
    {
        #region Variables

        /// <summary>
        /// Only the first 20 characters of the given id; its first two characters feed the language
        /// lookups in GetActivity.
        /// </summary>
        SelvivikId _activityId;
        Collection<string> _translationLanguages;
        /// <summary>
        /// Expected to be "Q", "S" or an integer clue position, resolved by
        /// GetSentenceFromSentenceId and GetDictionaryFromSentenceId.
        /// </summary>
        SelvivikId _sentenceId;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the Riddle class
        /// </summary>
        /// <param name="activityId">Activity Id</param>
        /// <param name="translationLanguages">Translation languages</param>
        internal Riddle(SelvivikId activityId, Collection<string> translationLanguages, SelvivikId sentenceId)
        {
            // A shorter id makes Substring throw, so construction fails here. Longer ids, such as
            // those GetSubActivity builds, are cut back to the activity part.
            _activityId = new SelvivikId(activityId.ToString().Substring(0, 20));
            _translationLanguages = translationLanguages;
            _sentenceId = sentenceId;

            // Needs the trimmed _activityId, so it runs after the fields are set; all later
            // methods read the ContentObject it loads.
            GenerateContentObject(_activityId);
        }

        #endregion

        #region Methods

        #region IRiddle Members

        /// <summary>
        /// Gets the content of the activity
        /// </summary>
        /// <returns>
        /// A Riddle.ActivityRiddle object with all the code
        /// </returns>
        Selvivik.TellMeMore.BusinessData.Content.Global.Activity IActivityReader.GetActivity()
        {
            try
            {
                ActivityRiddle content = new ActivityRiddle();               

                // The first two characters go to both language lookups. The exceptions thrown in
                // the else branch are caught by the general handler below and wrapped once more.
                if (_activityId != null && _activityId.ToString() != null && _activityId.ToString().Length == 20)
                {
                    content.RecoLanguageId = GetRecoLanguageId(_activityId.ToString().Substring(0, 2));
                    content.CourseLanguage = GetCultureFromDisciplineId(_activityId.ToString().Substring(0, 2));
                }
                else
                {
                    if (_activityId == null || _activityId.ToString() == null)
                    {
                        throw new ContentMappingException("Activity Id is null");
                    }
                    else
                    {
                        throw new ContentMappingException("Invalid activity ID: " + _activityId.ToString());
                    }
                }

                content.NumberOfSubActivities = 1;
                content.NumberOfItems = ContentObject.NumberOfItems;

                // The riddle's letters are copied in content order into the keyboard characters of
                // the activity.
                foreach (char character in ((Selvivik.EditorialContent.Exploitation.AIRiddle)(ContentObject)).Letters)
                {
                    content.KeyboardCharacters.Chars.Add(character);
                }

                // Grammar introductions need the translation languages; other links go to
                // AddActivityLinks with their type. Both enumerations are compared through their
                // int values.
                foreach (Selvivik.EditorialContent.Exploitation.Link link in ContentObject.Links)
                {
                    if ((int)link.ActivityType == (int)Selvivik.TellMeMore.Types.ActivityType.GrammarIntroduction)
                    {
                        AddGrammarLink(content.Links, link.ActivityId, link.SubActivityItemId, _translationLanguages);
                    }
                    else
                    {
                        AddActivityLinks(content.Links, link.ActivityId, link.SubActivityItemId, link.ActivityType);
                    }
                }

                return content;
            }
            catch (InvalidCastException error)
            {
                throw new ContentMappingException("Cast error while mapping the content to the business classes", error);
            }
            catch (Exception error)
            {
                throw new ContentMappingException("Error while mapping the content to the business classes", error);
            }
        }

        /// <summary>
        /// Gets the subactivity of the activity
        /// </summary>
        /// <param name="subActivityIndex">Index of the subactivity</param>
        /// <returns>
        /// A Riddle.SubActivityRiddle object with the code
        /// </returns>
        Selvivik.TellMeMore.BusinessData.Content.Global.SubActivity IActivityReader.GetSubActivity(int subActivityIndex)
        {
            // The Riddle type value is appended to ids as its decimal digits.
            int subActivityTypeLetter = (int)Selvivik.TellMeMore.Types.ActivityType.Riddle;

            try
            {
                SubActivityRiddle content = new SubActivityRiddle();
                // The 20-character activity id followed by the type number, with no separator,
                // identifies the only sub-activity. Index is 0 whatever subActivityIndex holds.
                content.ActivityId = new SelvivikId(_activityId.ToString() + subActivityTypeLetter);
                content.Index = 0;
                // Question and solution sentence ids end in _Q and _S, the same strings
                // GetSentenceFromSentenceId accepts as sentence ids.
                content.Question = GetBusinessSentence(_activityId,
                                                       ((Selvivik.EditorialContent.Exploitation.AIRiddle)ContentObject).Question,
                                                       _activityId + "_" + subActivityTypeLetter + "_Q", false,
                                                       _translationLanguages);

                content.Solution = GetBusinessSentence(_activityId,
                                                       ((Selvivik.EditorialContent.Exploitation.AIRiddle)ContentObject).Solution,
                                                       _activityId + "_" + subActivityTypeLetter + "_S", false,
                                                       _translationLanguages);

                // Clue ids end in the clue's position alone, so the third clue gets _2; this
                // matches the numeric sentence ids that select Clues[n].
                int iRep = 0;

                // Only each clue's Text sentence is mapped into Hints.
                foreach (Selvivik.EditorialContent.Exploitation.MediumText clue in ((Selvivik.EditorialContent.Exploitation.AIRiddle)ContentObject).Clues)
                {
                    content.Hints.Add(GetBusinessSentence(_activityId, clue.Text, _activityId + "_" + subActivityTypeLetter + "_" + iRep, false, _translationLanguages));
                    iRep++;
                }

                return content;
            }
            catch (InvalidCastException error)
            {
                throw new ContentMappingException("Cast error while mapping the content to the business classes", error);
            }
            catch (Exception error)
            {
                throw new ContentMappingException("Error while mapping the content to the business classes", error);
            }
        }

        #endregion

        #region Methods

        #region IContextualFormReader Members

        /// <summary>
        /// Gets the positions of each contextual forms
        /// </summary>
        /// <returns>
        /// List of contextual form positions
        /// </returns>
        Collection<ContextualFormPosition> IContextualFormReader.GetPositionsOfContextualForms()
        {
            Hashtable currentHashTable;

            try
            {
                // Takes the glossary slices straight from the chosen sentence's Slices table; a
                // null or invalid sentence id raised there is wrapped by the catch below.
                currentHashTable = GetDictionaryFromSentenceId();

                // Form ids are positions in the glossary slice list, written as invariant strings
                // "0", "1" and so on; GetGlossarizedContextualForm and GetGlossaryLink parse them
                // back into the same positions.
                int formIdRepere = 0;

                Collection<ContextualFormPosition> contextualForms = new Collection<ContextualFormPosition>();

                // Without glossary slices the result is an empty list.
                if (currentHashTable.ContainsKey(SliceType.Glossary))
                {
                    foreach (GlossaryLink glossaryLink in ((SliceCollection)currentHashTable[SliceType.Glossary]).Slices)
                    {
                        ContextualFormPosition formPosition = new ContextualFormPosition();
                        formPosition.BeginIndex = glossaryLink.IndexStart;
                        formPosition.EndIndex = glossaryLink.IndexEnd;
                        formPosition.FormId = new SelvivikId(formIdRepere.ToString(CultureInfo.InvariantCulture));
                        contextualForms.Add(formPosition);
                        formIdRepere++;
                    }
                }

                return contextualForms;
            }
            catch (InvalidCastException error)
            {
                throw new ContentMappingException("Cast error while mapping the content to the business classes", error);
            }
            catch (Exception error)
            {
                throw new ContentMappingException("Error while mapping the content to the business classes", error);
            }
        }

        /// <summary>
        /// Gets the glossarized contextual form
        /// </summary>
        /// <param name="formId">
        /// Id of the form.
        /// </param>
        /// <returns>
        /// Contextual form with glossary definitions
        /// </returns>
        GlossarizedContextualForm IContextualFormReader.GetGlossarizedContextualForm(SelvivikId formId)
        {
            Selvivik.EditorialContent.Exploitation.Sentence clueMediumText;

            int currentFormIndex = 0;

            try
            {
                // The form id is parsed with the current culture and checked before the sentence
                // is fetched, so a non-numeric form id fails first even when the sentence id is
                // also wrong.
                if (!Int32.TryParse(formId.ToString(), out currentFormIndex))
                {
                    throw new ContentMappingException("FormId is not valid");
                }

                clueMediumText = GetSentenceFromSentenceId();

                return GetGlossarizedForm(_activityId, _sentenceId, formId, clueMediumText, currentFormIndex, _translationLanguages, Selvivik.TellMeMore.Types.ActivityType.Riddle);
            }
            catch (InvalidCastException error)
            {
                throw new ContentMappingException("Cast error while mapping the content to the business classes", error);
            }
            catch (Exception error)
            {
                throw new ContentMappingException("Error while mapping the content to the business classes", error);
            }
        }

        /// <summary>
        /// Not wrapped in a try block, so exceptions reach the caller as thrown. The sentence is
        /// fetched before the form id is parsed, the reverse of GetGlossarizedContextualForm.
        /// </summary>
        Selvivik.EditorialContent.Exploitation.GlossaryLink IContextualFormReader.GetGlossaryLink(SelvivikId formId)
        {
            Selvivik.EditorialContent.Exploitation.Sentence sentenceExploitation = GetSentenceFromSentenceId();

            int currentFormIndex = 0;

            if (!Int32.TryParse(formId.ToString(), out currentFormIndex))
            {
                throw new ContentMappingException("FormId is not valid");
            }

            // Example: form id "0" with one glossary link returns that link, while "1" throws
            // because the count must exceed the index.
            if (sentenceExploitation.Slices.ContainsKey(Selvivik.EditorialContent.Exploitation.Enumerations.SliceType.Glossary) &&
                ((SliceCollection)sentenceExploitation.Slices[Selvivik.EditorialContent.Exploitation.Enumerations.SliceType.Glossary]).Slices != null &&
                ((SliceCollection)sentenceExploitation.Slices[Selvivik.EditorialContent.Exploitation.Enumerations.SliceType.Glossary]).Slices.Count > currentFormIndex)
            {
                return (Selvivik.EditorialContent.Exploitation.GlossaryLink)((SliceCollection)sentenceExploitation.Slices[Selvivik.EditorialContent.Exploitation.Enumerations.SliceType.Glossary]).Slices[currentFormIndex];
            }
            else
            {
                throw new ContentMappingException("Can not find glossary link.");
            }
        }
	
        #endregion

        #region ISentenceReader Members

        /// <summary>
        /// Null and invalid sentence ids are checked inside GetSentenceFromSentenceId.
        /// </summary>
        public Selvivik.EditorialContent.Exploitation.Sentence GetContentSentence()
        {
            return GetSentenceFromSentenceId();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Matching is exact and case-sensitive: only "Q" and "S" pick the question and the
        /// solution. Any other id must parse as an invariant integer and selects Clues[n].Text, so
        /// "1" gives the second clue. The index is not range-checked here.
        /// </summary>
        Selvivik.EditorialContent.Exploitation.Sentence GetSentenceFromSentenceId()
        {
            if (_sentenceId == null || _sentenceId.ToString() == null)
            {
                throw new ContentMappingException("Sentence ID is null");
            }

            if (_sentenceId.ToString() == "Q")
            {
                return ((Selvivik.EditorialContent.Exploitation.AIRiddle)ContentObject).Question;
            }
            else if (_sentenceId.ToString() == "S")
            {
                return ((Selvivik.EditorialContent.Exploitation.AIRiddle)ContentObject).Solution;
            }
            else
            {
                int iIpsentenceId;

                if (!int.TryParse(_sentenceId.ToString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out iIpsentenceId))
                {
                    throw new ContentMappingException("Invalid sentence ID: " + _sentenceId.ToString());
                }

                return ((Selvivik.EditorialContent.Exploitation.AIRiddle)ContentObject).Clues[iIpsentenceId].Text;
            }
        }

        /// <summary>
        /// Follows the same id rules as GetSentenceFromSentenceId but returns the chosen sentence's
        /// Slices table. The two must stay in step so that form positions and glossary lookups
        /// refer to the same sentence.
        /// </summary>
        Hashtable GetDictionaryFromSentenceId()
        {
            if (_sentenceId == null || _sentenceId.ToString() == null)
            {
                throw new ContentMappingException("Sentence ID is null");
            }

            if (_sentenceId.ToString() == "Q")
            {
                return ((Selvivik.EditorialContent.Exploitation.AIRiddle)ContentObject).Question.Slices;
            }
            else if (_sentenceId.ToString() == "S")
            {
                return ((Selvivik.EditorialContent.Exploitation.AIRiddle)ContentObject).Solution.Slices;
            }
            else
            {
                int iIpsentenceId;

                if (!int.TryParse(_sentenceId.ToString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out iIpsentenceId))
                {
                    throw new ContentMappingException("Invalid sentence ID: " + _sentenceId.ToString());
                }

                return ((Selvivik.EditorialContent.Exploitation.AIRiddle)ContentObject).Clues[iIpsentenceId].Text.Slices;
            }
        }

        #endregion

        #endregion

        #endregion
    }
}
