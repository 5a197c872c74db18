/*
 * Maps a pronunciation activity from the editorial content model, a list of sentences each
 * carrying curve data, into business objects. The constructor keeps the first 20 characters of the
 * activity id and passes them to GenerateContentObject. Every reader method then casts
 * ContentObject to AIPronunciationSentence. GetActivity describes the whole activity,
 * GetSubActivity maps one sentence by index, and the contextual-form methods work on the sentence
 * selected by the sentence id, using the first sentence when that id is null. Form ids from
 * GetPositionsOfContextualForms are zero-based positions that the other two form readers parse
 * back.
 */
using System;
using System.Collections.ObjectModel;
using Selvivik.Types;
using Selvivik.TellMeMore.ContentAccess.Interfaces;
using Selvivik.TellMeMore.BusinessData.Content.PronunciationSentence;
using Selvivik.TellMeMore.ContentAccess.Exceptions;

using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Activity = Selvivik.TellMeMore.BusinessData.Content.Global.Activity;
using SubActivity = Selvivik.TellMeMore.BusinessData.Content.Global.SubActivity;
using ActivityType = Selvivik.TellMeMore.Types.ActivityType;
using Sentence = Selvivik.EditorialContent.Exploitation.Sentence;
using Selvivik.TellMeMore.Internationalization;
using Selvivik.TellMeMore.Cache.Exceptions;
using Selvivik.Log;
using Selvivik.TellMeMore.BusinessData.Content;
using Selvivik.EditorialContent.Exploitation;
using Selvivik.TellMeMore.Types;
using Selvivik.EditorialContent.Exploitation.Enumerations;
using System.Globalization;
namespace Selvivik.TellMeMore.ContentAccess.Activities
{
    /// <summary>
    /// The reader members are explicit interface implementations; GetContentSentence is the one
    /// public method.
    /// </summary>
    internal sealed class PronunciationSentenceFile : Core, IPronunciationSentence, ISentenceReader
    {
        /// <summary>
        /// After construction this holds exactly 20 characters. Its first two characters select the
        /// recognition language and the course culture.
        /// </summary>
        private SelvivikId _activityId;
        private Collection<string> _translationLanguages;
        /// <summary>
        /// This is parsed as a zero-based index into Sentences. A null value selects the first
        /// sentence.
        /// </summary>
        private SelvivikId _sentenceId;
        
        internal PronunciationSentenceFile(SelvivikId activityId, Collection<string> translationLanguages, SelvivikId sentenceId)
        {
            // Substring throws when the given id is shorter than 20 characters. A longer id is cut
            // down to its first 20 characters.
            _activityId = new SelvivikId(activityId.ToString().Substring(0, 20));
            _translationLanguages = translationLanguages;
			_sentenceId = sentenceId;

			// This is called with the cut-down id so that ContentObject is set up before the
			// reader methods read it.
			GenerateContentObject(_activityId);
		}

    #region IActivityReader Members

        /// <summary>
        /// Returns the Activity, get all the information that you need to feed the activity.
        /// </summary>
		/// <TraceabilityKey>{31CEA9C9-4C69-49b1-8772-0CBDF8565149}</TraceabilityKey>
		Activity IActivityReader.GetActivity()
        {
            // There is a single activity class here and no grid data, so only the language
            // settings, the sentence count and the links are filled.
            ActivityPronunciationSentence Content;
            try
            {
                Content = new ActivityPronunciationSentence();
                // Set Logical Id
                if (_activityId != null && _activityId.ToString() != null && _activityId.ToString().Length == 20)
                {
                    // Both lookups use only the first two characters of the id, so two ids with
                    // the same prefix get the same recognition language and culture.
                    Content.RecoLanguageId = GetRecoLanguageId(_activityId.ToString().Substring(0, 2));
                    Content.CourseLanguage = GetCultureFromDisciplineId(_activityId.ToString().Substring(0, 2));
                }
                else
                {
                    if (_activityId == null || _activityId.ToString() == null)
                        throw new Exceptions.ContentMappingException("Activity Id is null");
                    else
                        throw new Exceptions.ContentMappingException("Invalid activity ID: " + _activityId.ToString());
                }
                // Set activity numbers
                Content.NumberOfSubActivities = ((AIPronunciationSentence)ContentObject).Sentences.Count;
                // NumberOfSubActivities is set from the sentence count on the line above. It
                // bounds the indexes that GetSubActivity accepts.
                Content.NumberOfItems = ContentObject.NumberOfItems;
                // Check and map educational point links (reco)
                foreach (EditorialContent.Exploitation.Link link in ContentObject.Links)
                {
                    // Grammar links also need the translation languages. Every other link is
                    // mapped by its activity type.
                    if (link.ActivityType == EditorialContent.Exploitation.Enumerations.ActivityType.Grammar)
                        AddGrammarLink(Content.Links, link.ActivityId, link.SubActivityItemId, _translationLanguages);
                    else
                        AddActivityLinks(Content.Links, link.ActivityId, link.SubActivityItemId, link.ActivityType);
                }
            }
            catch (InvalidCastException Exception)
            {
                throw new Exceptions.ContentMappingException("Cast error while mapping the content to the business classes", Exception);
            }
            catch (Exception Exception)
            {
                // This also catches the ContentMappingExceptions thrown inside the try and wraps
                // them as inner exceptions.
                throw new Exceptions.ContentMappingException("Error while mapping the content to the business classes", Exception);
            }
            return Content;
        }

        /// <summary>
        /// Returns the SubActivity, get all the information that you need to feed the activity.
        /// </summary>
        /// <param name="subActivityIndex">SubActivity index</param>
		/// <TraceabilityKey>{4DB8433E-21CC-4e1f-AB9E-CF7FA8B38630}</TraceabilityKey>
		SubActivity IActivityReader.GetSubActivity(int subActivityIndex)
        {
            // Maps one sentence, chosen by zero-based index, to a sub-activity holding its curve
            // data and its business sentence.
            SubActivityPronunciationSentence Content;
            int iUsageType = 0;
            try
            {
                // One fixed usage type is used here. It is appended to the sub-activity id and
                // also forms part of the sentence key.
                iUsageType = (int)EditorialContent.Exploitation.Enumerations.UsageType.PronunciationSentence;

                // Check subactivity index
                if (((AIPronunciationSentence)ContentObject).Sentences.Count <= subActivityIndex)
                    throw new Exceptions.ContentMappingException("Subactivity Index does not exist: " + subActivityIndex);
                // Only the upper bound of the index is checked above. With 4 sentences, index 4 is
                // rejected with the index message, and the general catch then wraps that error.
                Content = new SubActivityPronunciationSentence();
                // The usage value's digits follow the 20-character id directly. A usage value of 7
                // would give the 20 characters followed by "7".
                Content.ActivityId = new SelvivikId(_activityId.ToString() + iUsageType);
                Content.Index = subActivityIndex;
                // The curve data is assigned as it is stored.
                Content.AudioGraph.GraphData = ((AIPronunciationSentence)ContentObject).Sentences[subActivityIndex].CurvesData;
                // The sentence key joins the id, the usage value and the index with underscores.
                // For example, index 2 gives "<id>_<usage>_2".
                Content.Sentence = GetBusinessSentence(_activityId, ((AIPronunciationSentence)ContentObject).Sentences[subActivityIndex], _activityId + "_" + iUsageType + "_" + subActivityIndex, true, _translationLanguages);
            }
            catch (InvalidCastException Exception)
            {
                throw new Exceptions.ContentMappingException("Cast error while mapping the content to the business classes", Exception);
            }
            catch (Exception Exception)
            {
                throw new Exceptions.ContentMappingException("Error while mapping the content to the business classes", Exception);
            }
            return Content;
        }

    #endregion
    #region IContextualFormReader
        /// <TraceabilityKey>{92BF25C1-83C5-444f-AE52-46DD28CCC321}</TraceabilityKey>
        Collection<ContextualFormPosition> IContextualFormReader.GetPositionsOfContextualForms()
        {
            // No null check on the sentence id is made here, because GetSentenceFromId maps a null
            // id to the first sentence.
            Sentence sentence;
            Collection<ContextualFormPosition> positions;
            ContextualFormPosition position;

            try
            {
                positions = new Collection<ContextualFormPosition>();

                // Find the sentence.
                sentence = GetSentenceFromId(_sentenceId);

                // Parse the sentence slices.

                int iFormID = 0;
                // The result stays empty when the sentence has no glossary-link slices.
                if (sentence.Slices.ContainsKey(SliceType.GlossaryLink))
                {
                    // Each slice is cast to GlossaryLink by the foreach. A slice of another type
                    // is reported with the cast message.
                    foreach (GlossaryLink link in ((Selvivik.EditorialContent.Exploitation.SliceCollection)sentence.Slices[SliceType.GlossaryLink]).Slices)
                    {
                        position = new ContextualFormPosition();

                        //+v3.1.0
                        position.BeginIndex = link.IndexStart;
                        position.EndIndex = link.IndexEnd;
                        //-v3.1.0

                        position.FormId = new SelvivikId(iFormID.ToString(CultureInfo.InvariantCulture));
                        // Form ids are invariant-culture position numbers, which the form readers
                        // parse back with int.TryParse. The first link gets "0".
                        positions.Add(position);
                        iFormID++;
                    }
                }
            }
            catch (InvalidCastException Exception)
            {
                throw new ContentMappingException("Cast error while mapping the content to the business classes", Exception);
            }
            catch (Exception Exception)
            {
                throw new ContentMappingException("Error while mapping the content to the business classes", Exception);
            }
            return positions;
        }

        /// <TraceabilityKey>{1a0df029-5916-4993-be21-9f10cc033f86}</TraceabilityKey>
        GlossarizedContextualForm IContextualFormReader.GetGlossarizedContextualForm(SelvivikId formId)
        {
            // GetSentenceFromId runs first, so an invalid sentence id fails before the form id is
            // parsed.
            try
            {
                // Find the sentence.
                Sentence sentence = GetSentenceFromId(_sentenceId);
                int i_formId = 0;
                // A form id that is not an integer is rejected before GetGlossarizedForm is
                // called.
                if (!int.TryParse(formId.ToString(), out i_formId))
                {
                    throw new ContentMappingException("FormId is not valid");
                }
                else
                {
                    // PronunciationSentence is the only activity type passed from this class.
                    return GetGlossarizedForm(_activityId, _sentenceId, formId, sentence, i_formId, _translationLanguages, ActivityType.PronunciationSentence);
                }
            }
            catch (InvalidCastException Exception)
            {
                throw new ContentMappingException("Cast error while mapping the content to the business classes", Exception);
            }
            catch (Exception Exception)
            {
                throw new ContentMappingException("Error while mapping the content to the business classes", Exception);
            }
        }

        /// <TraceabilityKey>{164ED31E-1AFD-4062-912E-F8C0160322F1}</TraceabilityKey>
        GlossaryLink IContextualFormReader.GetGlossaryLink(SelvivikId formId)
        {
            // Find the sentence.
            Sentence sentence = GetSentenceFromId(_sentenceId);
            // There is no try/catch in this reader, so its exceptions reach the caller unwrapped.
            int i_formId = 0;
            if (!int.TryParse(formId.ToString(), out i_formId))
            {
                throw new ContentMappingException("FormId is not valid");
            }
            // The form id indexes the glossary-link slices directly. With two links, ids 0 and 1
            // succeed and id 2 falls through to the exception below.
            if (sentence.Slices.ContainsKey(SliceType.GlossaryLink) && ((Selvivik.EditorialContent.Exploitation.SliceCollection)sentence.Slices[SliceType.GlossaryLink]).Slices != null &&
                ((Selvivik.EditorialContent.Exploitation.SliceCollection)sentence.Slices[SliceType.GlossaryLink]).Slices.Count > i_formId)
            {
                // The as-cast yields null instead of throwing when the slice is not a
                // GlossaryLink.
                return (((Selvivik.EditorialContent.Exploitation.SliceCollection)sentence.Slices[SliceType.GlossaryLink]).Slices[i_formId] as GlossaryLink);
            }
            throw new ContentMappingException("Can not find glossary link.");
        }
    #endregion
    #region Public Methods

        /// <TraceabilityKey>{42DEDCEC-145D-4ffb-B3A6-A89F935DC893}</TraceabilityKey>
        public Sentence GetContentSentence()
        {
            // Returns the selected sentence, or the first sentence when the sentence id is null.
            return GetSentenceFromId(_sentenceId);
        }
    #endregion
    #region Private Methods

        /// <TraceabilityKey>{DC668891-1F31-440c-9F9B-5F2720712E90}</TraceabilityKey>
        private Sentence GetSentenceFromId(SelvivikId sentenceId)
        {
            // A null id returns the first sentence when at least one exists. Otherwise the id is
            // parsed as an index into Sentences.
            int i_sentenceId = 0;
            // Only one sentence in the activity.
            if (sentenceId == null && ((AIPronunciationSentence)ContentObject).Sentences.Count > 0)
                return ((AIPronunciationSentence)ContentObject).Sentences[0];
            // An id that is not numeric, or one at or past the sentence count, is rejected. With 3
            // sentences, "2" returns the last one and "3" throws.
            if (int.TryParse(sentenceId.ToString(), out i_sentenceId)
                && ((AIPronunciationSentence)ContentObject).Sentences.Count > i_sentenceId)
            {
                return ((AIPronunciationSentence)ContentObject).Sentences[i_sentenceId];
            }
            else
            {
                throw new ContentMappingException("Invalid Sentence ID");
            }
        }
    #endregion

    }
}
