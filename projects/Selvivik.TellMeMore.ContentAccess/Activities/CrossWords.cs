/*
 * Maps one crossword grid from the editorial content model into the business objects the player
 * reads, in one of two variants set by the type code: 0 gives audio diffusion and any other value
 * gives translation. The constructor keeps the first 20 characters of the activity id and passes
 * them to GenerateContentObject. Every reader method then casts the shared ContentObject to
 * AIWordsGrid. GetActivity describes the whole grid, GetSubActivity maps one word by index, and
 * the contextual-form methods work on the word whose index is held as the sentence id. The form
 * ids that GetPositionsOfContextualForms hands out are zero-based positions, and
 * GetGlossarizedContextualForm and GetGlossaryLink parse them back.
 */
using System;
using System.Collections.ObjectModel;
using Selvivik.Types;
using Selvivik.TellMeMore.ContentAccess.Interfaces;
using Selvivik.TellMeMore.BusinessData.Content.Crosswords;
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
using Selvivik.TellMeMore.Types;
using Selvivik.EditorialContent.Exploitation;
using Selvivik.EditorialContent.Exploitation.Enumerations;
using System.Globalization;

namespace Selvivik.TellMeMore.ContentAccess.Activities
{
    /// <summary>
    /// ContentObject and the mapping helpers come from the Core base. The reader members are
    /// explicit interface implementations, so callers reach them only through those interfaces;
    /// GetContentSentence is the one public method.
    /// </summary>
    internal sealed class CrossWords : Core, ICrosswords
    {
        /// <summary>
        /// After construction this always holds exactly 20 characters. Its first two characters
        /// select the recognition language and the course culture.
        /// </summary>
        private SelvivikId _activityId;
        private Collection<string> _translationLanguages;
        /// <summary>
        /// This is read as a zero-based index into the grid's Words, not as a content id. The
        /// contextual-form methods use the WordInfos of that word.
        /// </summary>
        private SelvivikId _sentenceId;
        /// <summary>
        /// 0 selects the audio-diffusion variant and every other value selects translation. The
        /// same rule applies to the business classes that are created, the usage type and the
        /// activity type passed for glossarized forms.
        /// </summary>
        private int _type;

        internal CrossWords(SelvivikId activityId, Collection<string> translationLanguages, SelvivikId sentenceId, int type)
        {
            // Substring throws when the given id is shorter than 20 characters, so construction
            // fails in that case. A longer id is cut down: a 24-character id keeps only its first
            // 20.
            _activityId = new SelvivikId(activityId.ToString().Substring(0, 20));
            _translationLanguages = translationLanguages;
			_sentenceId = sentenceId;
            _type = type;

			// This is called with the cut-down id so that ContentObject is set up before any
			// reader method reads it.
			GenerateContentObject(_activityId);
		}

    
        #region IActivityReader Members

        /// <summary>
        /// Returns the Activity, get all the information that you need to feed the activity.
        /// </summary>
		/// <TraceabilityKey>{58b7c898-cdc5-4619-b0dd-dd0168e3c4d8}</TraceabilityKey>
		Activity IActivityReader.GetActivity()
        {
            // Builds the activity-level description from the id's language prefix, the word count,
            // the educational links, the grid size and the keyboard letters.
            ActivityCrosswords Content;

            try
            {
                // Create type of activity
                if (_type == 0)
                    Content = new BusinessData.Content.CrosswordsAudioDiffusion.ActivityCrosswordsAudioDiffusion();
                else
                    Content = new BusinessData.Content.CrosswordsTranslation.ActivityCrosswordsTranslation();

                // Set Logical Id
                if (_activityId != null && _activityId.ToString() != null && _activityId.ToString().Length == 20)
                {
                    // Both the recognition-language lookup and the culture lookup take only the
                    // first two characters of the id.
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
                Content.NumberOfSubActivities = ((AIWordsGrid)ContentObject).Words.Count;
                // NumberOfSubActivities is set from the word count on the line above. It bounds
                // the indexes that GetSubActivity accepts, which run from 0 to count minus one.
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

                // Info for the Crosswords
                Content.Dimension = ((AIWordsGrid)ContentObject).Size;
                // Each character of the grid's Letters is added to the keyboard characters, in the
                // order Letters yields them.
                foreach (char character in ((AIWordsGrid)ContentObject).Letters)
                {
                    Content.KeyboardCharacters.Chars.Add(character);
                }

            }
            catch (InvalidCastException Exception)
            {
                // A cast failure, such as ContentObject not being an AIWordsGrid, gets its own
                // message.
                throw new Exceptions.ContentMappingException("Cast error while mapping the content to the business classes", Exception);
            }
            catch (Exception Exception)
            {
                // This also catches the ContentMappingExceptions thrown inside the try. Those
                // reach the caller as the inner exception of a generic mapping error.
                throw new Exceptions.ContentMappingException("Error while mapping the content to the business classes", Exception);
            }
            return Content;
        }

        /// <summary>
        /// Returns the SubActivity, get all the information that you need to feed the activity.
        /// </summary>
        /// <param name="subActivityIndex">SubActivity index</param>
		/// <TraceabilityKey>{D9860665-E6C3-47b6-96FD-E217B63517E2}</TraceabilityKey>
		SubActivity IActivityReader.GetSubActivity(int subActivityIndex)
        {
            // Maps one word of the grid, chosen by zero-based index, to a sub-activity holding the
            // word's position, length, orientation and word information. Only the upper bound of
            // the index is checked: with 5 words, index 5 is rejected.
            SubActivityCrosswords Content;
            int iUsageType = 0;
            try
            {
                // The usage type follows the same 0-or-other rule as the activity class. It feeds
                // both the sub-activity id and the word-information key.
                iUsageType = 0;
                // Set usage type
                if (_type == 0)
                    iUsageType = (int)EditorialContent.Exploitation.Enumerations.UsageType.CrosswordAudioDiffusion;
                else
                    iUsageType = (int)EditorialContent.Exploitation.Enumerations.UsageType.CrosswordTranslation;

                // Check subactivity index
                if (((AIWordsGrid)ContentObject).Words.Count <= subActivityIndex)
                    throw new Exceptions.ContentMappingException("Subactivity Index does not exist: " + subActivityIndex);

                // Create type of activity
                if (_type == 0)
                    Content = new BusinessData.Content.CrosswordsAudioDiffusion.SubActivityCrosswordsAudioDiffusion();
                else
                    Content = new BusinessData.Content.CrosswordsTranslation.SubActivityCrosswordsTranslation();

                // The usage value is appended as digits straight after the 20-character id. With a
                // usage value of 12, the id becomes those 20 characters followed by "12".
                Content.ActivityId = new SelvivikId(_activityId.ToString() + iUsageType);
                Content.Index = subActivityIndex;
                // Line, column and length are copied as stored. Orientation is cast from one
                // enumeration to the other, so the two enumerations' numeric values must line up.
                Content.Word.Column = ((AIWordsGrid)ContentObject).Words[subActivityIndex].Column;
                Content.Word.Line = ((AIWordsGrid)ContentObject).Words[subActivityIndex].Line;
                Content.Word.Length = ((AIWordsGrid)ContentObject).Words[subActivityIndex].Length;
                Content.Word.OrientationOfText = (Selvivik.TellMeMore.BusinessData.Content.Global.TextOrientation)((AIWordsGrid)ContentObject).Words[subActivityIndex].Orientation;
                // The third argument is a per-word key joined with underscores. For example, the
                // id with usage 12 and index 3 gives "<id>_12_3".
                Content.Word.WordInformation = GetBusinessSentence(_activityId, ((AIWordsGrid)ContentObject).Words[subActivityIndex].WordInfos
                    ,_activityId + "_" + iUsageType + "_" + subActivityIndex, true, _translationLanguages);
                // if Crossword Audio Diffusion, but no sound was recorded for this word, fail
                if (_type == 0)
                {
                    // An audio-diffusion word cannot be played without sound, so a null or empty
                    // audio reference rejects the sub-activity.
                    if (String.IsNullOrEmpty(Content.Word.WordInformation.Audio.Reference))
                        throw new Exceptions.ContentMappingException("Missing audio for word " + subActivityIndex + " in Crossword Audio Diffusion.");
                }
            }
            catch (InvalidCastException Exception)
            {
                throw new Exceptions.ContentMappingException("Cast error while mapping the content to the business classes", Exception);
            }
            catch (Exception Exception)
            {
                // As in GetActivity, the index and audio errors raised above are wrapped again
                // here.
                throw new Exceptions.ContentMappingException("Error while mapping the content to the business classes", Exception);
            }
            return Content;
        }

    #endregion
    #region IContextualFormReader
        /// <TraceabilityKey>{62b617d7-18d7-42b0-abe2-e7ceb069e8e5}</TraceabilityKey>
        Collection<ContextualFormPosition> IContextualFormReader.GetPositionsOfContextualForms()
        {
            // Lists the glossary links of the selected word's WordInfos sentence. Each entry gets
            // the link's start and end index and a form id equal to its zero-based position.
            Sentence sentence;
            Collection<ContextualFormPosition> positions;
            ContextualFormPosition position;

            try
            {
                // This stays empty when the sentence has no glossary-link slices.
                positions = new Collection<ContextualFormPosition>();

                // Find the sentence.
                if (_sentenceId != null && _sentenceId.ToString() != null)
                {
                    sentence = GetSentenceFromId(_sentenceId);
                }
                else
                {
                    throw new ContentMappingException("Sentence ID is null");
                }

                // Parse the sentence slices.

                int iFormID = 0;
                if (sentence.Slices.ContainsKey(SliceType.GlossaryLink))
                {
                    // The foreach casts each slice to GlossaryLink. Any other element type raises
                    // InvalidCastException, which is reported with the cast message.
                    foreach (GlossaryLink link in ((Selvivik.EditorialContent.Exploitation.SliceCollection)sentence.Slices[SliceType.GlossaryLink]).Slices)
                    {
                        position = new ContextualFormPosition();

                        //+v3.1.0
                        position.BeginIndex = link.IndexStart;
                        position.EndIndex = link.IndexEnd;
                        //-v3.1.0

                        position.FormId = new SelvivikId(iFormID.ToString(CultureInfo.InvariantCulture));
                        // Ids are written with the invariant culture, and the two form readers
                        // parse them back with int.TryParse. For example, the third link gets id
                        // "2".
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

        /// <TraceabilityKey>{61eb38ff-e444-4a5a-9527-e17b13d1c3dd}</TraceabilityKey>
        GlossarizedContextualForm IContextualFormReader.GetGlossarizedContextualForm(SelvivikId formId)
        {
            // Resolves one contextual form, named by an id from GetPositionsOfContextualForms,
            // through the base helper GetGlossarizedForm.
            try
            {
                // Find the sentence.
                Sentence sentence;
                if (_sentenceId != null && _sentenceId.ToString() != null)
                {
                    sentence = GetSentenceFromId(_sentenceId);
                }
                else
                {
                    throw new ContentMappingException("Sentence ID is null");
                }

                int i_formId = 0;
                // A form id that is not an integer, such as "a", is rejected before the lookup.
                if (!int.TryParse(formId.ToString(), out i_formId))
                {
                    throw new ContentMappingException("FormId is not valid");
                }
                else
                {
                    // The type code picks between the two crossword activity types, matching the
                    // class that GetActivity creates.
                    if(_type == 0)
                        return GetGlossarizedForm(_activityId, _sentenceId, formId, sentence, i_formId, _translationLanguages, ActivityType.CrosswordsAudioDiffusion);
                    else
                        return GetGlossarizedForm(_activityId, _sentenceId, formId, sentence, i_formId, _translationLanguages, ActivityType.CrosswordsTranslation);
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

        /// <TraceabilityKey>{126c2a7a-7860-416b-8aa7-b92f8cb7f9ee}</TraceabilityKey>
        GlossaryLink IContextualFormReader.GetGlossaryLink(SelvivikId formId)
        {
            // Find the sentence.
            Sentence sentence;
            // This reader has no try/catch, unlike the other readers, so its
            // ContentMappingExceptions and any other exception reach the caller unwrapped.
            if (_sentenceId != null && _sentenceId.ToString() != null)
            {
                sentence = GetSentenceFromId(_sentenceId);
            }
            else
            {
                throw new ContentMappingException("Sentence ID is null");
            }

            int i_formId = 0;
            if (!int.TryParse(formId.ToString(), out i_formId))
            {
                throw new ContentMappingException("FormId is not valid");
            }
            // The form id indexes the glossary-link slices directly. With three links, ids 0 to 2
            // succeed and id 3 falls through to the exception below.
            if (sentence.Slices.ContainsKey(SliceType.GlossaryLink) && ((Selvivik.EditorialContent.Exploitation.SliceCollection)sentence.Slices[SliceType.GlossaryLink]).Slices != null &&
                ((Selvivik.EditorialContent.Exploitation.SliceCollection)sentence.Slices[SliceType.GlossaryLink]).Slices.Count > i_formId)
            {
                // The as-cast returns null instead of throwing when the slice is not a
                // GlossaryLink.
                return (((Selvivik.EditorialContent.Exploitation.SliceCollection)sentence.Slices[SliceType.GlossaryLink]).Slices[i_formId] as GlossaryLink);
            }
            throw new ContentMappingException("Can not find glossary link.");
        }
    #endregion
    #region Public Methods

        /// <TraceabilityKey>{b3c13b7b-9dd2-4150-8b02-e0b1c77b7c75}</TraceabilityKey>
        public Sentence GetContentSentence()
        {
            // Returns the WordInfos of the word selected by the sentence id. Errors are not
            // wrapped here.
            return GetSentenceFromId(_sentenceId);
        }
    #endregion
    #region Private Methods

        /// <TraceabilityKey>{cf2e08f2-ad2c-4adb-bfd3-1e3fb6b9707c}</TraceabilityKey>
        private Sentence GetSentenceFromId(SelvivikId sentenceId)
        {
            // The sentence id is parsed as an integer index into Words. An id that is not numeric,
            // or one at or past the word count, is reported as an invalid sentence id.
            int i_sentenceId = 0;
            if (int.TryParse(sentenceId.ToString(), out i_sentenceId)
                && ((AIWordsGrid)ContentObject).Words.Count > i_sentenceId)
            {
                return ((AIWordsGrid)ContentObject).Words[i_sentenceId].WordInfos;
            }
            else
            {
                throw new ContentMappingException("Invalid Sentence ID");
            }
        }
    #endregion

    }
}
