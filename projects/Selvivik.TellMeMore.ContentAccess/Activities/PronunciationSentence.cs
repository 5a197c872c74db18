namespace Selvivik.TellMeMore.ContentAccess.Activities
{
    using System.Collections.ObjectModel;
    using Selvivik.Types;
    using Selvivik.TellMeMore.BusinessData.Content;
    using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
    using Selvivik.TellMeMore.BusinessData.Content.Global;
    using Selvivik.TellMeMore.BusinessData.Content.Pronunciation;
    using Selvivik.TellMeMore.BusinessData.Content.PronunciationSentence;
    using Selvivik.TellMeMore.ContentAccess.Exceptions;
    using Selvivik.TellMeMore.ContentAccess.Interfaces;
    using Selvivik.TellMeMore.Types;
    using Selvivik.EditorialContent.Exploitation;
    using Sentence = Selvivik.EditorialContent.Exploitation.Sentence;

    /// <summary>
    /// Implementation of the PronunciationSentence content reader
    /// </summary>
    internal sealed class PronunciationSentence : Core, IPronunciationSentence, IActivityReader, IContextualFormReader
    {
        /// <summary>
        /// Activity Id
        /// </summary>
        private SelvivikId _activityId;

        /// <summary>
        /// Translation languages
        /// </summary>
        private Collection<string> _translationLanguages;

        /// <summary>
        /// Sentence id
        /// </summary>
        private SelvivikId _sentenceId;

        private Sentence _sentence; /// This is set using the specific ISentenenceReader interface

        /// <summary>
        /// Initializes a new instance of the PronunciationSentence class.
        /// </summary>
        /// <param name="activityId">Id of the activity</param>
        /// <param name="translationLanguages">Languages to translate to. Null if no translations are needed</param>
        /// <param name="sentenceId">The ID of the sentence that must be returned back (passd by Factory class that is unaware of the ActivityType)</param>
        internal PronunciationSentence(SelvivikId activityId, Collection<string> translationLanguages, SelvivikId sentenceId)
        {
            // Only the first 20 characters identify the activity. The characters after them can
            // carry the sentence id when no explicit one is passed.
            _activityId = new SelvivikId(activityId.ToString().Substring(0, 20));
            _translationLanguages = translationLanguages;
            // Example: a 20-character activity id followed by "W2|1" gives the sentence id "W2|1".
            // An explicit sentenceId takes precedence over this suffix.
            if (sentenceId == null && activityId.ToString().Length > 20)
            {
                _sentenceId = new SelvivikId(activityId.ToString().Substring(20));
            }
            else
            {
                _sentenceId = sentenceId;
            }

            // Find the sentence
            try
            {
                // The full activity id, suffix included, is passed on so that the factory can
                // locate the owning activity and its sentence.
                ISentenceReader sentenceReader = SentenceReaderFactory.GetSentenceReader(activityId, translationLanguages);
                _sentence = sentenceReader.GetContentSentence();
            }
            catch (ContentAccessException)
            {
                // Content access errors propagate unchanged; every other failure is wrapped, so
                // callers only ever see ContentAccessException.
                throw; // Re-throw for correct specific access handling in future versions of the content
            }
            catch (System.Exception ex) {
                throw new ContentAccessException("Cannot find the activity containing the given sentence", ex);
            
            }
        }


        #region IActivityReader members
        /// <summary>
        /// Gets the information about the activity.
        /// </summary>
        /// <returns>
        /// PronunciationSentence.Activity object containing the information about the activity,
        /// null if no information found.
        /// </returns>
        Activity IActivityReader.GetActivity()
        {
            try
            {
                ActivityPronunciationSentence activity = new ActivityPronunciationSentence();
                // A single-sentence exercise always has exactly one subactivity and one item.
                activity.NumberOfSubActivities = 1;
                activity.NumberOfItems = 1;

                // Get the information for the activity
                if (_activityId != null && _activityId.ToString() != null)
                {
                    // An id shorter than two characters cannot reach this point, because the
                    // constructor already needs 20 of them.
                    activity.RecoLanguageId = GetRecoLanguageId(_activityId.ToString().Substring(0, 2));
                    activity.CourseLanguage = GetCultureFromDisciplineId(_activityId.ToString().Substring(0, 2));
                }
                else
                {
                    throw new ContentMappingException("Activity Id is null");
                }

                return activity;
            }
            catch (System.InvalidCastException ex)
            {
                throw new ContentMappingException("Cast error while mapping the content to the business classes", ex);
            }
            catch (System.Exception ex)
            {
                throw new ContentMappingException("Error while mapping the content to the business classes", ex);
            }
        }

        /// <summary>
        /// Gets the information about a specific subactivity.
        /// </summary>
        /// <param name="subActivityIndex">Index of the subactivity</param>
        /// <returns>
        /// PronunciationSentence.SubActivity object containing the information about the subactivity,
        /// null if no information found.
        /// </returns>
        SubActivity IActivityReader.GetSubActivity(int subActivityIndex)
        {
            try
            {
                int activityType = (int)ActivityType.PronunciationSentence;
                // Only index 0 is valid.
                if (subActivityIndex != 0)
                {
                    throw new ContentMappingException("Subactivity Index does not exist: " + subActivityIndex);
                }

                SubActivityPronunciationSentence subActivity = new SubActivityPronunciationSentence();
                subActivity.Index = 0;
                subActivity.ActivityId = new SelvivikId(_activityId.ToString() + activityType);
                subActivity.AudioGraph.GraphData = _sentence.CurvesData;
                string sentenceId = _activityId.ToString();
                if (_sentenceId != null)
                {
                    // The sentence id is appended without a separator, so the key differs for each
                    // sentence of the same activity.
                    sentenceId += _sentenceId.ToString();
                }

                subActivity.Sentence = GetBusinessSentence(_activityId, _sentence, sentenceId, true, _translationLanguages);
                return subActivity;
            }
            catch (System.InvalidCastException ex)
            {
                throw new ContentMappingException("Cast error while mapping the content to the business classes", ex);
            }
            catch (System.Exception ex)
            {
                throw new ContentMappingException("Error while mapping the content to the business classes", ex);
            }
        }
        #endregion


        /// <summary>
        /// Gets the positions of the glossarized form in the sentence.
        /// </summary>
        /// <returns>
        /// Collection of objects containing the positions of the glossarized forms in the sentence,
        /// empty collection if no forms found.
        /// </returns>
        Collection<ContextualFormPosition> IContextualFormReader.GetPositionsOfContextualForms()
        {
            // Glossary requests are passed on to the reader that owns the sentence, so form ids
            // follow that reader's numbering.
            IContextualFormReader formReader = FormReaderFactory.GetFormReader(_sentenceId, _translationLanguages);

            return formReader.GetPositionsOfContextualForms();
        }

        /// <summary>
        /// Gets the information about a glossarized contextual form.
        /// </summary>
        /// <param name="formId">Id of the contextual form (FormId returned by GetPositionOfContextualForms and CONTEXTUAL_FORM_ID of the old DB implementation)</param>
        /// <returns>
        /// Object containing the information about the contextual form,
        /// null if no information found.
        /// </returns>
        GlossarizedContextualForm IContextualFormReader.GetGlossarizedContextualForm(SelvivikId formId)
        {
            IContextualFormReader formReader = FormReaderFactory.GetFormReader(_sentenceId, _translationLanguages);

            return formReader.GetGlossarizedContextualForm(formId);
        }

        /// <summary>
        /// Gets a glossarized-form link given the positions of the contextual form in the sentence.
        /// </summary>
        /// <param name="formId">Id of the contextual form</param>
        /// <returns>
        /// Returns an object containing a glossarized-form link of the contextual form,
        /// null if no information found.
        /// </returns>
        GlossaryLink IContextualFormReader.GetGlossaryLink(SelvivikId formId)
        {
            IContextualFormReader formReader = FormReaderFactory.GetFormReader(_sentenceId, _translationLanguages);

            return formReader.GetGlossaryLink(formId);
        }
    }
}
