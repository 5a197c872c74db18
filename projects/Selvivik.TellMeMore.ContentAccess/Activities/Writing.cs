/*
 * Maps a written-expression editorial content object into the activity and sub-activity business
 * classes, with contextual-form and sentence readers that return nothing usable. The constructor
 * trims the activity ID to 20 characters and loads ContentObject through the base class before any
 * reader runs. GetActivity adds links and the keyboard letters; GetSubActivity adds the
 * instruction label, at most one medium and the solution text. The contextual-form readers return
 * no positions and reject every form ID, and GetContentSentence always throws.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.Writing;
using Selvivik.TellMeMore.Cache.Exceptions;
using Selvivik.TellMeMore.ContentAccess.Exceptions;
using Selvivik.TellMeMore.ContentAccess.Interfaces;
using Selvivik.TellMeMore.DataAccess.Export;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.ContentAccess.Activities
{
    using EditorialContent = Selvivik.EditorialContent.Exploitation;

    /// <summary>
    /// Keeps no state beyond the trimmed ID and the translation languages; each call re-reads
    /// ContentObject, casting it to AIWrittenExpression where activity-specific data is needed.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Sentence")]
    internal sealed class Writing : Core, IWriting
    {
        #region Fields - Private

        /// <summary>
        /// Holds the activity ID
        /// </summary>
        private SelvivikId _activityId;

        /// <summary>
        /// Holds the list of languages of the translations we want to retrieve
        /// </summary>
        private Collection<string> _translationLanguages;

        #endregion

        #region .ctor

        /// <summary>
        /// Initializes a new instance of the Writing class.
        /// </summary>
        internal Writing(SelvivikId activityId, Collection<string> translationLanguages)
        {
            // 'Cut' the ID if this is a subactivity.
            _activityId = new SelvivikId(activityId.ToString().Substring(0, 20));
            _translationLanguages = translationLanguages;

            // Must follow the trim, because ContentObject is loaded from the 20-character ID and
            // every reader below reads it.
            GenerateContentObject(_activityId);
        }

        #endregion

        #region IActivityReader Members

        /// <summary>
        /// Returns the activity object.
        /// </summary>
        Activity IActivityReader.GetActivity()
        {
            // ContentMappingExceptions thrown inside this block are caught by the general clause
            // below and rewrapped, so their text appears only in the inner exception.
            try
            {
                ActivityWriting activity = new ActivityWriting();

                // Set Activity ID, Activity Type, Language
                if (_activityId != null && _activityId.ToString() != null && _activityId.ToString().Length == 20)
                {
                    // Both lookups use the first two characters of the ID.
                    activity.RecoLanguageId = GetRecoLanguageId(_activityId.ToString().Substring(0, 2));
                    activity.CourseLanguage = GetCultureFromDisciplineId(_activityId.ToString().Substring(0, 2));
                }
                else if (_activityId == null || _activityId.ToString() == null)
                {
                    throw new ContentMappingException("Activity Id is null");
                }
                else
                {
                    // Reached when the ID is non-null but not 20 characters long.
                    throw new ContentMappingException("Invalid activity ID: " + _activityId.ToString());
                }

                // Set the total number of Sub Activities of this Activity
                activity.NumberOfSubActivities = 1;

                //Set the maximum number of items of this activity.
                activity.NumberOfItems = ContentObject.NumberOfItems;

                // Map the Links
                foreach (EditorialContent.Link link in ContentObject.Links)
                {
                    // Grammar links need the translation languages; other links carry their
                    // editorial activity type.
                    if (link.ActivityType == EditorialContent.Enumerations.ActivityType.Grammar)
                    {
                        AddGrammarLink(activity.Links, link.ActivityId, link.SubActivityItemId, _translationLanguages);
                    }
                    else
                    {
                        AddActivityLinks(activity.Links, link.ActivityId, link.SubActivityItemId, link.ActivityType);
                    }
                }

                //Keyboard
                foreach (Char keys in ((EditorialContent.AIWrittenExpression)ContentObject).Letters)
                {
                    // Each letter from the content is added in order to KeyboardCharacters; the
                    // cast throws InvalidCastException when the content is not an
                    // AIWrittenExpression, which the first catch clause maps.
                    activity.KeyboardCharacters.Chars.Add(keys);
                }

                return activity;
            }
            catch (InvalidCastException ex)
            {
                throw new ContentMappingException("Cast error while mapping the content to the business classes", ex);
            }
            catch (Exception ex)
            {
                throw new ContentMappingException("Error while mapping the content to the business classes", ex);
            }
        }

        SubActivity IActivityReader.GetSubActivity(int subActivityIndex)
        {
            try
            {
                // Fixed sub-activity number, appended to the activity ID with no separator.
                int subActivityId = 37;

                SubActivityWriting subActivity = new SubActivityWriting();

                //Activity Id details.
                subActivity.ActivityId = new SelvivikId(_activityId.ToString() + subActivityId);

                //Sub Activity index
                subActivity.Index = subActivityIndex;

                //Instruction
                string instructionLabel = "STR_EXOS_T14_CONSIGNE_" + String.Format(CultureInfo.InvariantCulture, "{0:00}", ((EditorialContent.AIWrittenExpression)ContentObject).InstructionNum);
                // The label key ends in InstructionNum padded to at least two digits, e.g. 5 gives
                // the suffix '05' and 12 gives '12'; the key is then resolved in the translation
                // languages.
                subActivity.Instruction.SyntheticText = GetLanString(instructionLabel, _translationLanguages);

                //Medium
                if (((EditorialContent.AIWrittenExpression)ContentObject).Media.Count > 0)
                {
                    // Only the first medium is mapped; with no media the Medium object is left as
                    // the new sub-activity created it.
                    switch (((EditorialContent.AIWrittenExpression)ContentObject).Media[0].TypeOfMedium)
                    {
                        // Animation, image and video media get a reference from
                        // GetMediumIdForPresentation, built from the activity ID, the medium's own
                        // ID and its type.
                        case EditorialContent.Enumerations.MediumType.Animation:
                            subActivity.Medium.MediumType = Selvivik.TellMeMore.Types.MediumType.Animation;
                            subActivity.Medium.Reference = GetMediumIdForPresentation(_activityId, ((EditorialContent.AIWrittenExpression)ContentObject).Media[0].Id, EditorialContent.Enumerations.ActivityType.Writing, ((EditorialContent.AIWrittenExpression)ContentObject).Media[0].TypeOfMedium);
                            break;
                        case EditorialContent.Enumerations.MediumType.Image:
                            subActivity.Medium.MediumType = Selvivik.TellMeMore.Types.MediumType.Image;
                            subActivity.Medium.Reference = GetMediumIdForPresentation(_activityId, ((EditorialContent.AIWrittenExpression)ContentObject).Media[0].Id, EditorialContent.Enumerations.ActivityType.Writing, ((EditorialContent.AIWrittenExpression)ContentObject).Media[0].TypeOfMedium);
                            break;
                        // Text media have no stored reference: the type is set to Any, the
                        // reference to empty and the text itself goes into TextMedium. The cast
                        // throws if the medium object is not a MediumText.
                        case EditorialContent.Enumerations.MediumType.Text:
                            subActivity.Medium.MediumType = Selvivik.TellMeMore.Types.MediumType.Any;
                            subActivity.Medium.Reference = String.Empty;
                            subActivity.TextMedium = ((EditorialContent.MediumText)((EditorialContent.AIWrittenExpression)ContentObject).Media[0]).Text.Text;
                            break;
                        case EditorialContent.Enumerations.MediumType.Video:
                            subActivity.Medium.Reference = GetMediumIdForPresentation(_activityId, ((EditorialContent.AIWrittenExpression)ContentObject).Media[0].Id, EditorialContent.Enumerations.ActivityType.Writing, ((EditorialContent.AIWrittenExpression)ContentObject).Media[0].TypeOfMedium);
                            subActivity.Medium.MediumType = Selvivik.TellMeMore.Types.MediumType.Video;
                            break;
                        // Any other medium type is rejected, and the exception is rewrapped by the
                        // general catch clause.
                        default:
                            throw new ContentMappingException("Invalid medium type.");
                    }
                }

                //Solution
                subActivity.Solutions.Add(((EditorialContent.AIWrittenExpression)ContentObject).Solution.Text);

                // Solutions gets a single entry added: the content's solution text.
                return subActivity;
            }
            catch (InvalidCastException ex)
            {
                throw new ContentMappingException("Cast error while mapping the content to the business classes", ex);
            }
            catch (Exception ex)
            {
                throw new ContentMappingException("Error while mapping the content to the business classes", ex);
            }
        }

        #endregion

        #region IContextualFormReader Members

        /// <summary>
        /// Return the positions of the contextual forms in the sentence.
        /// </summary>
        /// <returns>Furigana positions collection</returns>
        Collection<ContextualFormPosition> IContextualFormReader.GetPositionsOfContextualForms()
        {
            try
            {
                // Always empty, so callers find no forms and no form ID is valid for the two
                // readers below.
                Collection<ContextualFormPosition> positions = new Collection<ContextualFormPosition>();

                //This activity does not have Furigana
                return positions;
            }
            catch (InvalidCastException ex)
            {
                throw new ContentMappingException("Cast error while mapping the content to the business classes", ex);
            }
            catch (Exception ex)
            {
                throw new ContentMappingException("Error while mapping the content to the business classes", ex);
            }
        }

        /// <summary>
        /// Get the contextual form.
        /// </summary>
        GlossarizedContextualForm IContextualFormReader.GetGlossarizedContextualForm(SelvivikId formId)
        {
            // Every form ID is rejected, matching the empty position list above.
            throw new ContentMappingException("Invalid form ID.");
        }

        /// <summary>
        /// Returns the glossary link that matches the supplied Formid
        /// </summary>
        /// <param name="formId">SelvivikId of the glossary link searched.</param>
        EditorialContent.GlossaryLink IContextualFormReader.GetGlossaryLink(SelvivikId formId)
        {
            // Same as GetGlossarizedContextualForm: no glossary link exists for any form ID.
            throw new ContentMappingException("Invalid form ID.");
        }

        #endregion

        #region ISentenceReader Members

        public EditorialContent.Sentence GetContentSentence()
        {
            // Always throws; callers must not ask this activity for a sentence.
            throw new ContentMappingException("There is no sentence in this activity.");
        }
        #endregion
    }
}
