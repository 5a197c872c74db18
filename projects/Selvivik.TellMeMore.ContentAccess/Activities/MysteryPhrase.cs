/*
 * Maps one mystery-phrase activity's editorial content into business objects, and looks up its two
 * sentences and their glossary links. The constructor keeps the first 20 characters of the
 * activity id and calls GenerateContentObject. The reader methods then cast the inherited
 * ContentObject to AIMysteryPhrase. The activity always has a single sub-activity, made of a
 * definition sentence and a solution sentence. The sentence id given at construction must be "D"
 * or "S" to pick one of them for the contextual-form readers and GetContentSentence. Most failures
 * surface as ContentMappingException.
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

namespace Selvivik.TellMeMore.ContentAccess.Activities
{
    #region MysteryPhrase
    
    /// <summary>
    /// The activity reader of type MysteryPhrase.
    /// </summary>
    internal sealed class MysteryPhrase : Core
        , IMysteryPhrase
    {
        #region Private Fields
        
        /// <summary>
        /// Activity id cut to 20 characters. Its first two characters are the discipline id for the
        /// language lookups, and it prefixes the sub-activity and sentence ids built in
        /// GetSubActivity.
        /// </summary>
        private SelvivikId _activityId;
        /// <summary>
        /// Translation languages passed on to grammar links, business sentences and glossarized
        /// forms.
        /// </summary>
        private Collection<String> _translationLanguages;
        /// <summary>
        /// Sentence id, expected to be "D" for the definition or "S" for the solution. When null,
        /// the contextual-form readers throw "Sentence ID is null".
        /// </summary>
        private readonly SelvivikId _sentenceId;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MysteryPhrase"/> class.
        /// </summary>
        /// <param name="activityId">The activity id.</param>
        /// <param name="translationLanguages">The translation languages.</param>
        /// <param name="sentenceId">The sentence id.</param>
        internal MysteryPhrase(SelvivikId activityId, 
            Collection<String> translationLanguages, 
            SelvivikId sentenceId)
        {
            // Substring(0, 20) throws, unwrapped, for an id shorter than 20 characters or for a
            // null activityId. A longer id keeps only its first 20 characters.
            _activityId = new SelvivikId(activityId.ToString().Substring(0, 20));
            _translationLanguages = translationLanguages;
            _sentenceId = sentenceId;

            // Must run before any reader method, since they all read ContentObject. It is loaded
            // with the truncated id.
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
            // InvalidCastException is reported with the cast message. Every other exception,
            // including the ContentMappingException from the id check below, is wrapped again with
            // the generic message.
            try
            {
                BusinessData.Content.MysteryPhrase.ActivityMysteryPhrase activity = new BusinessData.Content.MysteryPhrase.ActivityMysteryPhrase();

                //Activity Id et Course Language
                if (_activityId != null 
                    && _activityId.ToString() != null 
                    && _activityId.ToString().Length == 20)
                {
                    // The two leading characters of the id drive both the recognition language and
                    // the course culture.
                    activity.RecoLanguageId = GetRecoLanguageId(_activityId.ToString().Substring(0, 2));
                    activity.CourseLanguage = GetCultureFromDisciplineId(_activityId.ToString().Substring(0, 2));
                }
                else
                {
                    // A null id gives "Activity Id is null", and an id of another length puts the
                    // id in the message. The catch below wraps either one again.
                    throw (_activityId == null || _activityId.ToString() == null) 
                        ? new ContentMappingException("Activity Id is null") 
                        : new ContentMappingException(String.Concat("Invalid activity ID: ", _activityId));
                }
                // Fixed at one, matching GetSubActivity, which always builds sub-activity 0.
                activity.NumberOfSubActivities = 1;

                //NumberOfItems
                activity.NumberOfItems = ContentObject.NumberOfItems;

                //Links
                foreach (Link linkItem in ContentObject.Links)
                {
                    // WrittenExpected links become grammar links with the translation languages.
                    // All other link types go to AddActivityLinks with their own type.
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
                foreach (char key in ((AIMysteryPhrase)ContentObject).Letters)
                {
                    // Each entry of the content's Letters becomes a keyboard character, in content
                    // order.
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
                // Appended to the activity id, so a 20-character id becomes a 22-character
                // sub-activity id ending in "22". It also appears in both sentence ids.
                const int dataSubActivityType = 22;
                            
                BusinessData.Content.MysteryPhrase.SubActivityMysteryPhrase subActivity = new BusinessData.Content.MysteryPhrase.SubActivityMysteryPhrase();

                subActivity.ActivityId = new SelvivikId(String.Concat(_activityId, dataSubActivityType));
                // The index is always 0, whatever subActivityIndex is passed.
                subActivity.Index = 0;

                // The definition gets the id "<activityId>_22_D" and the solution
                // "<activityId>_22_S". The trailing letters are the same "D" and "S" that
                // GetSentenceFromId accepts.
                subActivity.Definition = GetBusinessSentence(_activityId, ((AIMysteryPhrase)ContentObject).Definition, String.Concat(_activityId, '_', dataSubActivityType, '_', 'D'), false, _translationLanguages);
                subActivity.Solution = GetBusinessSentence(_activityId, ((AIMysteryPhrase)ContentObject).Solution, String.Concat(_activityId, '_', dataSubActivityType, '_', 'S'), false, _translationLanguages);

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
            // Lists the glossary spans of the definition or solution chosen at construction,
            // giving each its list index as form id.
            try
            {
                Collection<Selvivik.TellMeMore.BusinessData.Content.Global.ContextualFormPosition> contextualFormPositionList = new Collection<Selvivik.TellMeMore.BusinessData.Content.Global.ContextualFormPosition>();
                Selvivik.EditorialContent.Exploitation.Sentence sentence;
                
                // The ContentMappingException thrown here is caught by the general catch and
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
                // A sentence without a glossary slice yields an empty list.
                if (sentence.Slices.ContainsKey(SliceType.Glossary))
                {
                    // Each slice is cast to GlossaryLink by the foreach. Any other slice type
                    // raises InvalidCastException, reported with the cast message.
                    foreach (GlossaryLink contextualFormItem in ((Selvivik.EditorialContent.Exploitation.SliceCollection)sentence.Slices[SliceType.Glossary]).Slices)
                    {
                        Selvivik.TellMeMore.BusinessData.Content.Global.ContextualFormPosition formPosition = new Selvivik.TellMeMore.BusinessData.Content.Global.ContextualFormPosition();

                        formPosition.BeginIndex = contextualFormItem.IndexStart;
                        formPosition.EndIndex = contextualFormItem.IndexEnd;
                        // The form id is the zero-based list position as invariant-culture text,
                        // such as "0" for the first link. GetGlossaryLink and
                        // GetGlossarizedContextualForm parse it back into that position.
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
                // The form id must parse as an integer, as produced by
                // GetPositionsOfContextualForms.
                if (!Int32.TryParse(formId.ToString(), out formNumber))
                {
                    throw new ContentMappingException("FormId is not valid");
                }

                // The shared helper receives the activity type MysteryPhrase, along with both the
                // raw and the parsed form id.
                return GetGlossarizedForm(_activityId, _sentenceId, formId, sentence, formNumber, _translationLanguages, Selvivik.TellMeMore.Types.ActivityType.MysteryPhrase);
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
            // Without a try/catch, exceptions from the lookup and casts below reach the caller
            // unwrapped, unlike the sibling readers.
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

            // The link number must be below the slice count. With two glossary links, "1" returns
            // the second one and "2" ends in the exception below.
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
            // No null check or wrapping here, so errors from GetSentenceFromId reach the caller as
            // thrown.
            return GetSentenceFromId(_sentenceId);
        }

        #endregion ISentenceReader

        #endregion Publiques Methodes

        #region Methodes privees

        /// <summary>
        /// Selects one of the content's two sentences by the exact ids "D" and "S". The comparison
        /// is case-sensitive, so "d" is rejected.
        /// </summary>
        private Selvivik.EditorialContent.Exploitation.Sentence GetSentenceFromId(SelvivikId sentenceId)
        {
            if (sentenceId.ToString() == "D")
            {
                return ((AIMysteryPhrase)ContentObject).Definition;
            }
            else if (sentenceId.ToString() == "S")
            {
                return ((AIMysteryPhrase)ContentObject).Solution;
            }
            else
            {
                // Any other id, for example a Dictation-style "0|0", ends here.
                throw new ContentMappingException("Error while mapping the Mystery Phrase: invalid sentence ID");
            }
        }

        #endregion Methodes privees
    }
    
    #endregion

}
