/*
 * Maps one dictation activity's editorial content into business objects, and looks up sentences
 * and glossary links inside it. The constructor keeps the first 20 characters of the activity id
 * and calls GenerateContentObject. The reader methods then cast the inherited ContentObject to
 * AIDictation. GetActivity builds the activity-wide data and GetSubActivity builds the audio and
 * solution sentences of one dictated sentence. The contextual-form readers and GetContentSentence
 * resolve the sentence id given at construction to one alternative text of one sentence, then read
 * that text's glossary slices. Most failures surface as ContentMappingException.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

using Selvivik.EditorialContent.Exploitation;
using Selvivik.EditorialContent.Exploitation.Enumerations;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.ContentAccess.Exceptions;
using Selvivik.TellMeMore.ContentAccess.Interfaces;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using ActivityType = Selvivik.EditorialContent.Exploitation.Enumerations.ActivityType;
using MediumType = Selvivik.TellMeMore.Types.MediumType;

namespace Selvivik.TellMeMore.ContentAccess.Activities
{
    #region Dictation
    
    /// <summary>
    /// The activity reader of type Dictation.
    /// </summary>
    internal sealed class Dictation : Core
        , IDictation
    {
        #region Private Fields
        
        /// <summary>
        /// Activity id cut to 20 characters. Its first two characters are the discipline id used
        /// for the language lookups, and it prefixes every sub-activity and solution-sentence id
        /// built in GetSubActivity.
        /// </summary>
        private SelvivikId _activityId;
        /// <summary>
        /// Translation languages passed on to grammar links, business sentences and glossarized
        /// forms.
        /// </summary>
        private Collection<String> _translationLanguages;
        /// <summary>
        /// Sentence id in "sentenceIndex|alternativeIndex" form. For example "2|0" selects the
        /// first alternative text of the third sentence. It may be null, in which case the
        /// contextual-form readers throw "Sentence ID is null".
        /// </summary>
        private readonly SelvivikId _sentenceId;
        
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Dictation"/> class.
        /// </summary>
        /// <param name="activityId">The activity id.</param>
        /// <param name="translationLanguages">The translation languages.</param>
        /// <param name="sentenceId">The sentence id.</param>
        internal Dictation(SelvivikId activityId, 
            Collection<String> translationLanguages, 
            SelvivikId sentenceId)
        {
            // Substring(0, 20) throws for an id shorter than 20 characters, and a null activityId
            // fails on ToString. Neither is wrapped in ContentMappingException. A longer id is cut
            // back to its first 20 characters.
            _activityId = new SelvivikId(activityId.ToString().Substring(0, 20));
            _translationLanguages = translationLanguages;
            _sentenceId = sentenceId;

            // Must run before any reader method, because every one of them reads ContentObject.
            // The content is loaded with the truncated id, not the one passed in.
            GenerateContentObject(_activityId);
        }

        #endregion Constructors

        #region Publics Methodes

        #region IActivityReader

        /// <summary>
        /// Gets the current activity.
        /// </summary>
        /// <returns>Activity</returns>
        /// <exception cref="ContentMappingException"></exception>
        [SuppressMessage("Microsoft.Design" , "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "We catch exceptions to put it in the log")]
        BusinessData.Content.Global.Activity IActivityReader.GetActivity()
        {
            // InvalidCastException is caught first and gets the cast-specific message. Any other
            // exception, including the ContentMappingException thrown by the id check below, is
            // wrapped again with the generic message.
            try
            {
                BusinessData.Content.Dictation.ActivityDictation activity = new BusinessData.Content.Dictation.ActivityDictation();

                //Activity Id et Course Language
                if (_activityId != null 
                    && _activityId.ToString() != null 
                    && _activityId.ToString().Length == 20)
                {
                    // The same two leading characters feed both lookups. For example, an id
                    // starting with "12" passes "12" to GetRecoLanguageId and to
                    // GetCultureFromDisciplineId.
                    activity.RecoLanguageId = GetRecoLanguageId(_activityId.ToString().Substring(0, 2));
                    activity.CourseLanguage = GetCultureFromDisciplineId(_activityId.ToString().Substring(0, 2));
                }
                else
                {
                    // A null id, or one whose string is null, gives "Activity Id is null". A
                    // string of any other length puts the id in the message. Either way the catch
                    // below wraps it again.
                    throw (_activityId == null || _activityId.ToString() == null) 
                        ? new ContentMappingException("Activity Id is null") 
                        : new ContentMappingException(String.Concat("Invalid activity ID: ", _activityId));
                }
                // One sub-activity per dictated sentence. Valid subActivityIndex values for
                // GetSubActivity therefore run from 0 to this count minus one.
                activity.NumberOfSubActivities = ((AIDictation)ContentObject).Sentences.Count;

                //NumberOfItems
                activity.NumberOfItems = ContentObject.NumberOfItems;

                //Links
                foreach (Link linkItem in ContentObject.Links)
                {
                    // WrittenExpected links become grammar links that carry the translation
                    // languages. Every other link type goes to AddActivityLinks together with its
                    // own type.
                    if (linkItem.ActivityType == ActivityType.WrittenExpected)
                    {
                        AddGrammarLink(activity.Links, linkItem.ActivityId, linkItem.SubActivityItemId, _translationLanguages);
                    }
                    else
                    {
                        AddActivityLinks(activity.Links, linkItem.ActivityId, linkItem.SubActivityItemId, linkItem.ActivityType);
                    }
                }

                //Keyboard
                foreach (char key in ((AIDictation)ContentObject).Letters)
                {
                    // Each entry of the content's Letters is appended to the keyboard in the order
                    // the content lists them.
                    activity.KeyboardCharacters.Chars.Add(key);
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

        /// <summary>
        /// Gets the sub activity.
        /// </summary>
        /// <param name="subActivityIndex">Index of the sub activity.</param>
        /// <returns></returns>
        /// <exception cref="ContentMappingException"></exception>
        [SuppressMessage("Microsoft.Design" , "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "We catch exceptions to put it in the log")]
        BusinessData.Content.Global.SubActivity IActivityReader.GetSubActivity(int subActivityIndex)
        {
            try
            {
                // Appended to the activity id to form the sub-activity id, so a 20-character
                // activity id becomes 22 characters ending in "20". It also appears in each
                // solution-sentence id.
                const int dataSubActivityType = 20;

                BusinessData.Content.Dictation.SubActivityDictation subActivity = new BusinessData.Content.Dictation.SubActivityDictation();
                subActivity.ActivityId = new SelvivikId(String.Concat(_activityId, dataSubActivityType));
                subActivity.Index = subActivityIndex;
                subActivity.Audio.MediumType = MediumType.Audio;
                // The audio reference comes only from the medium of the first alternative text. A
                // sentence with no alternative texts, or an index beyond Sentences, throws here,
                // and the catch below wraps it.
                subActivity.Audio.Reference = GetMediumIdForPresentation(_activityId, ((AIDictation)ContentObject).Sentences[subActivityIndex].AlternativeTexts[0].Medium.Id, ActivityType.Dictation, Selvivik.EditorialContent.Exploitation.Enumerations.MediumType.Audio);

                // Counts alternatives so that each solution sentence gets the id
                // "<activityId>_20_<subActivityIndex>|<i>". For example, the second alternative of
                // sub-activity 3 ends in "_20_3|1". The part after the last underscore has the
                // same "i|j" shape that GetSentenceFromId parses.
                int i = 0;
                foreach (Selvivik.EditorialContent.Exploitation.Sentence alternativeTextItem in ((AIDictation)ContentObject).Sentences[subActivityIndex].AlternativeTexts)
                {
                    subActivity.SolutionSentences.Add(GetBusinessSentence(_activityId, alternativeTextItem, String.Concat(_activityId, '_', dataSubActivityType, '_', subActivityIndex, '|', i), false, _translationLanguages));
                    i++;
                }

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

        #endregion IActivityReader

        #region IContextualFormReader

#pragma warning disable 108

        /// <summary>
        /// Gets the positions of contextual forms.
        /// </summary>
        /// <returns></returns> 
        /// <exception cref="ContentMappingException"></exception>
        [SuppressMessage("Microsoft.Design" , "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "We catch exceptions to put it in the log")]
        Collection<Selvivik.TellMeMore.BusinessData.Content.Global.ContextualFormPosition> IContextualFormReader.GetPositionsOfContextualForms()
        {
            // Lists the glossary spans of the sentence chosen at construction. The list index of
            // each span becomes its form id.
            try
            {
                Collection<Selvivik.TellMeMore.BusinessData.Content.Global.ContextualFormPosition> contextualFormPositionList = new Collection<Selvivik.TellMeMore.BusinessData.Content.Global.ContextualFormPosition>();
                Selvivik.EditorialContent.Exploitation.Sentence sentence;
                
                // The ContentMappingException thrown here is caught by the general catch below and
                // wrapped again.
                if (_sentenceId != null && _sentenceId.ToString() != null)
                {
                    sentence = GetSentenceFromId(_sentenceId);
                }
                else
                {
                    throw new ContentMappingException("Sentence ID is null");
                }

                int i = 0;
                // A sentence without a glossary slice yields an empty list, not an exception.
                if (sentence.Slices.ContainsKey(SliceType.Glossary))
                {
                    // The foreach casts every slice to GlossaryLink. A slice of another type
                    // raises InvalidCastException, which is reported with the cast message.
                    foreach (GlossaryLink contextualFormItem in ((Selvivik.EditorialContent.Exploitation.SliceCollection)sentence.Slices[SliceType.Glossary]).Slices)
                    {
                        Selvivik.TellMeMore.BusinessData.Content.Global.ContextualFormPosition formPosition = new Selvivik.TellMeMore.BusinessData.Content.Global.ContextualFormPosition();

                        formPosition.BeginIndex = contextualFormItem.IndexStart;
                        formPosition.EndIndex = contextualFormItem.IndexEnd;
                        // The form id is the zero-based position of the link in the glossary slice
                        // list, written with the invariant culture. For example, the third link
                        // gets "2". GetGlossarizedContextualForm and GetGlossaryLink parse it back
                        // into that position.
                        formPosition.FormId = new SelvivikId(i.ToString(CultureInfo.InvariantCulture));
                        contextualFormPositionList.Add(formPosition);
                        i++;
                    }
                }

                return contextualFormPositionList;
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
        /// Gets the glossarized contextual form.
        /// </summary>
        /// <param name="formId">The form id.</param>
        /// <returns></returns> 
        /// <exception cref="ContentMappingException"></exception>
        [SuppressMessage("Microsoft.Design" , "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "We catch exceptions to put it in the log")]
        Selvivik.TellMeMore.BusinessData.Content.Global.GlossarizedContextualForm IContextualFormReader.GetGlossarizedContextualForm(SelvivikId formId)
        {
            // Resolves one form id from GetPositionsOfContextualForms into a glossarized form
            // through the inherited GetGlossarizedForm.
            try
            {
                Selvivik.EditorialContent.Exploitation.Sentence sentence;
                
                if (_sentenceId != null && _sentenceId.ToString() != null)
                {
                    sentence = GetSentenceFromId(_sentenceId);
                }
                else
                {
                    throw new ContentMappingException("Sentence ID is null");
                }

                int formNumber = 0;
                // The form id must be integer text, as produced by GetPositionsOfContextualForms.
                // A value such as "a" is rejected here.
                if (!Int32.TryParse(formId.ToString(), out formNumber))
                {
                    throw new ContentMappingException("FormId is not valid");
                }

                // Both the raw formId and its parsed number are passed. The activity type tells
                // the shared helper that this is a dictation.
                return GetGlossarizedForm(_activityId, _sentenceId, formId, sentence, formNumber, _translationLanguages, Selvivik.TellMeMore.Types.ActivityType.Dictation);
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
        /// Gets the glossary link.
        /// </summary>
        /// <param name="formId">The form id.</param>
        /// <returns></returns> 
        /// <exception cref="ContentMappingException"></exception>
        [SuppressMessage("Microsoft.Design" , "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "We catch exceptions to put it in the log")]
        EditorialContent.Exploitation.GlossaryLink IContextualFormReader.GetGlossaryLink(SelvivikId formId)
        {
            // No try/catch here, unlike the other readers. Exceptions from GetSentenceFromId or
            // from the casts below reach the caller unwrapped.
            Selvivik.EditorialContent.Exploitation.Sentence sentence;

            if (_sentenceId != null && _sentenceId.ToString() != null)
            {
                sentence = GetSentenceFromId(_sentenceId);
            }
            else
            {
                throw new ContentMappingException("Sentence ID is null");
            }

            int linkNumber = 0;
            if (!Int32.TryParse(formId.ToString(), out linkNumber))
            {
                throw new ContentMappingException("FormId is not valid");
            }

            // The link number must be below the slice count. For example, with three glossary
            // links, "2" returns the last one and "3" falls through to the exception.
            if (sentence.Slices.ContainsKey(SliceType.Glossary) 
                && ((Selvivik.EditorialContent.Exploitation.SliceCollection)sentence.Slices[SliceType.Glossary]).Slices != null 
                && ((Selvivik.EditorialContent.Exploitation.SliceCollection)sentence.Slices[SliceType.Glossary]).Slices.Count > linkNumber)
            {
                return (GlossaryLink)((Selvivik.EditorialContent.Exploitation.SliceCollection)sentence.Slices[SliceType.Glossary]).Slices[linkNumber];
            }

            throw new ContentMappingException("Can not find glossary link.");
        }

#pragma warning restore 108

        #endregion IContextualFormReader

        #region ISentenceReader

        /// <summary>
        /// Gets the content sentence.
        /// </summary>
        /// <returns></returns>
        public Selvivik.EditorialContent.Exploitation.Sentence GetContentSentence()
        {
            // No null check or wrapping precedes this lookup, so whatever GetSentenceFromId throws
            // reaches the caller as is.
            return GetSentenceFromId(_sentenceId);
        }

        #endregion ISentenceReader
       
        #endregion Publics Methodes

        #region Methodes privees
        
        /// <summary>
        /// Parses the "i|j" sentence id and returns alternative text j of sentence i from the
        /// dictation content.
        /// </summary>
        private Selvivik.EditorialContent.Exploitation.Sentence GetSentenceFromId(SelvivikId sentenceId)
        {
            // "2|1" splits into "2" and "1". "2" alone or "2|1|0" give the wrong number of parts
            // and are rejected.
            string[] splitSentenceId = sentenceId.ToString().Split('|');
            if (splitSentenceId.Length == 2)
            {
                int i = 0;
                if (Int32.TryParse(splitSentenceId[0], out i))
                {
                    int j = 0;
                    if (Int32.TryParse(splitSentenceId[1], out j))
                    {
                        // The parsed indexes are not range-checked here. An index past the end
                        // throws from the indexer rather than with the mapping message.
                        return ((AIDictation)ContentObject).Sentences[i].AlternativeTexts[j];
                    }
                    else
                    {
                        throw new ContentMappingException("Error while mapping the Dictation: invalid sentence ID");
                    }
                }
                else
                {
                    throw new ContentMappingException("Error while mapping the Dictation: invalid sentence ID");
                }
            }
            else
            {
                // Every malformed id, whatever part fails, raises the same message.
                throw new ContentMappingException("Error while mapping the Dictation: invalid sentence ID");
            }
        }

        #endregion Methodes privees
    }
    
    #endregion
}
