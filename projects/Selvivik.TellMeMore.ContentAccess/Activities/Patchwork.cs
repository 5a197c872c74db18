/*
 * Maps one patchwork activity from the editorial content into TellMeMore business objects. The
 * constructor cuts the activity id to 20 characters and loads the content object once. Every
 * reader method then reads from the inherited ContentObject. GetActivity builds the activity
 * header and its links, and GetSubActivity pairs each medium's image reference with that medium's
 * text sentence. The contextual form methods find glossary links inside one sentence, chosen by
 * the integer sentence id. Most reader methods wrap any failure in ContentMappingException and
 * keep cast errors apart from all other errors.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Globalization;

using Selvivik.EditorialContent.Exploitation;
using Selvivik.EditorialContent.Exploitation.Enumerations;
using Selvivik.TellMeMore.BusinessData.Content.Association;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.Patchwork;
using Selvivik.TellMeMore.ContentAccess.Exceptions;
using Selvivik.TellMeMore.ContentAccess.Interfaces;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

using Activity = Selvivik.TellMeMore.BusinessData.Content.Global.Activity;
using ActivityType = Selvivik.EditorialContent.Exploitation.Enumerations.ActivityType;
using GlossaryLink = Selvivik.EditorialContent.Exploitation.GlossaryLink;
using Medium = Selvivik.TellMeMore.Types.Medium;
using Sentence = Selvivik.EditorialContent.Exploitation.Sentence;
using Link = Selvivik.EditorialContent.Exploitation.Link;
using MediumType = Selvivik.TellMeMore.Types.MediumType;

namespace Selvivik.TellMeMore.ContentAccess.Activities
{
    /// <summary>
    /// This class gives access to the patchwork data from the data model
    /// </summary>
    sealed internal class Patchwork : Core, IPatchwork, IActivityReader, IContextualFormReader, ISentenceReader
    {
        /// <summary>
        /// Holds the first 20 characters of the id given to the constructor, and every generated
        /// business id starts with it.
        /// </summary>
        private SelvivikId _activityId;
        /// <summary>
        /// Passed unchanged to the sentence, grammar link and glossary builders so they can add
        /// translations.
        /// </summary>
        private Collection<string> _translationLanguages;
        /// <summary>
        /// Expected to hold the decimal text of a medium index, such as "2", and read by the
        /// sentence helpers below.
        /// </summary>
        private SelvivikId _sentenceId;
        
        /// <summary>
        /// Used if the content can be found in the model
        /// All the other parameters will be used only to set the corresponding 
        /// properties of the TellMeMore business objects
        /// </summary>
        internal Patchwork(SelvivikId activityId, Collection<string> translationLanguages, SelvivikId sentenceId)
        {
            // An id shorter than 20 characters makes Substring throw here, before any content is
            // loaded.
            _activityId = new SelvivikId(activityId.ToString().Substring(0, 20));
            _translationLanguages = translationLanguages;
            _sentenceId = sentenceId;
            // Loads the content that ContentObject returns to every reader method, so it must run
            // before any of them is called.
            GenerateContentObject(_activityId);
        }


        #region IActivityReader Members
        /// <summary>
        /// Return patchwork activity from patchwork ID 
        /// The patchwork is set with the linked medias with their translations
        /// </summary>
        /// <returns>A patchwork activity</returns>
        Activity IActivityReader.GetActivity()
        {
            try
            {
                ActivityPatchwork patchworkActivity = new ActivityPatchwork();

                // The first two characters of the 20-character id are passed to both the
                // recognition language lookup and the culture lookup.
                if (_activityId != null && _activityId.ToString() != null && _activityId.ToString().Length == 20)
                {
                    patchworkActivity.RecoLanguageId = GetRecoLanguageId(_activityId.ToString().Substring(0, 2));
                    patchworkActivity.CourseLanguage = GetCultureFromDisciplineId(_activityId.ToString().Substring(0, 2));
                }
                else if (_activityId == null || _activityId.ToString() == null)
                {
                    // This exception and the one below are raised inside the try, so the general
                    // catch wraps them again as the inner exception of a mapping error.
                    throw new ContentMappingException("Activity Id is null");
                }
                else
                {
                    throw new ContentMappingException("Invalid activity ID: " + _activityId.ToString());
                }
                
                // Matches GetSubActivity, which builds the one sub-activity of a patchwork.
                patchworkActivity.NumberOfSubActivities = 1;
                patchworkActivity.NumberOfItems = ContentObject.NumberOfItems;

                // Add all the links of this activity
                foreach (Link myLinkOfEditorialContent in ContentObject.Links)
                {
                    // RightWrong links are built as grammar links with translations. Every other
                    // activity type goes to the generic link builder along with its type.
                    if (myLinkOfEditorialContent.ActivityType == ActivityType.RightWrong)
                    {
                        AddGrammarLink(patchworkActivity.Links, myLinkOfEditorialContent.ActivityId, myLinkOfEditorialContent.SubActivityItemId, _translationLanguages);
                    }
                    else
                    {
                        AddActivityLinks(patchworkActivity.Links, myLinkOfEditorialContent.ActivityId, myLinkOfEditorialContent.SubActivityItemId, myLinkOfEditorialContent.ActivityType);
                    }
                }

                return patchworkActivity;
            }
            catch (InvalidCastException castException)
            {
                // This catch must come before the general Exception catch, because C# does not
                // allow a catch that an earlier, broader catch already covers.
                throw new ContentMappingException("Cast error while mapping the content to the business classes", castException);
            }
            catch (Exception anException)
            {
                throw new ContentMappingException("Error while mapping the content to the business classes", anException);
            }
        }
        
        /// <summary>
        /// Return patchwork subactivity from patchwork ID with default conditions.
        /// A patchwork activity consists of only one subactivity
        /// </summary>
        /// <returns>A patchwork subactivity</returns>
        SubActivity IActivityReader.GetSubActivity(int subActivityIndex)
        {
            try
            {
                //1. Transform Content object to Business object
                int patchworkSubactivityType = 25;

                SubActivityPatchwork patchworkSubactivity = new SubActivityPatchwork();

                // Adding the int to the string gives the 20 id characters followed by "25", 22
                // characters in all.
                patchworkSubactivity.ActivityId = new SelvivikId(_activityId.ToString() + patchworkSubactivityType);
                // The only sub-activity of a patchwork always has index 0.
                patchworkSubactivity.Index = 0;

                int sentenceIndex = 0;

                // The cast fails with InvalidCastException when the loaded content is not a
                // patchwork, and the first catch reports that case.
                foreach (MediumText patchworkMedium in ((AIPatchwork)ContentObject).Media)
                {
                    var mediumText = new Medium();
                    mediumText.MediumType = MediumType.Image;
                    mediumText.Reference = GetMediumIdForPresentation(_activityId, patchworkMedium.Id, ActivityType.Patchwork, patchworkMedium.TypeOfMedium);

                    // SourceList and DestinationList grow together, so the image at position i and
                    // the sentence at position i come from the same medium.
                    patchworkSubactivity.SourceList.Add(mediumText);

                    // The sentence id is the activity id, "_25_" and the running index. The third
                    // medium, for example, gets the activity id followed by "_25_2".
                    patchworkSubactivity.DestinationList.Add(GetBusinessSentence(_activityId, patchworkMedium.Text, _activityId + "_" + patchworkSubactivityType + "_" + sentenceIndex, false, _translationLanguages));
                    sentenceIndex++;
                }
                return patchworkSubactivity;
            }
            catch (InvalidCastException castException)
            {
                throw new ContentMappingException("Cast error while mapping the content to the business classes", castException);
            }
            catch (Exception anException)
            {
                throw new ContentMappingException("Error while mapping the content to the business classes", anException);
            }
        }
        #endregion
        
        #region IContextualFormReader Members
        /// <summary>
        /// Used to initiale contextual form collections.
        /// </summary>
        /// <returns>The positions of the glossary links of the sentence</returns>
        Collection<ContextualFormPosition> IContextualFormReader.GetPositionsOfContextualForms()
        {
            try
            {
                // Gets the slice table of the sentence chosen by _sentenceId, grouped by slice
                // type.
                Hashtable dictionaryOfSlices = GetDictionaryFromSentenceId();

                int currentFormId = 0;
                Collection<ContextualFormPosition> mappedSliceList = new Collection<ContextualFormPosition>();

                // A sentence with no glossary slices returns an empty collection and no error.
                if (dictionaryOfSlices.ContainsKey(SliceType.GlossaryLink))
                {
                    // Get all glossaries
                    foreach (GlossaryLink editorialSlice in ((SliceCollection)dictionaryOfSlices[SliceType.GlossaryLink]).Slices)
                    {
                        ContextualFormPosition mappedSlice = new ContextualFormPosition();
                        mappedSlice.BeginIndex = editorialSlice.IndexStart;
                        mappedSlice.EndIndex = editorialSlice.IndexEnd;
                        // Form ids are the decimal positions "0", "1", "2" and so on, in slice
                        // order. GetGlossaryLink and GetGlossarizedContextualForm parse these back
                        // into the same positions.
                        mappedSlice.FormId = new SelvivikId(currentFormId.ToString(CultureInfo.InvariantCulture));
                        mappedSliceList.Add(mappedSlice);
                        currentFormId++;
                    }
                }
                return mappedSliceList;
		    }
            catch (InvalidCastException castException)
            {
                throw new ContentMappingException("Cast error while mapping the content to the business classes", castException);
            }
            catch (Exception anException)
            {
                throw new ContentMappingException("Error while mapping the content to the business classes", anException);
            }
        }

        /// <summary>
        /// Return glossarized contextual form. Used to translate ("?") and to glossarized expressions.
        /// </summary>
        /// <param name="formId">formId from content server.</param>
        /// <returns>a glossary contextual form.</returns>
        GlossarizedContextualForm IContextualFormReader.GetGlossarizedContextualForm(SelvivikId formId)
        {
            try
            {
                var currentFormId = 0;
                
                // Only ids that parse as an Int32 are accepted, so "1" maps to the second glossary
                // link and a non-numeric id is refused.
                if (!Int32.TryParse((formId).ToString(), out currentFormId))
                {
                    throw new ContentMappingException("FormId is not valid");
                }

                Sentence editorialSentence = GetSentenceFromSentenceId();
                // Both the raw formId and its parsed position are passed on, together with the
                // activity, the sentence and the translation languages.
                return GetGlossarizedForm(_activityId, _sentenceId, formId, editorialSentence, currentFormId, _translationLanguages, TellMeMore.Types.ActivityType.Patchwork);
            }
            catch (InvalidCastException castException)
            {
                throw new ContentMappingException("Cast error while mapping the content to the business classes", castException);
            }
            catch (Exception anException)
            {
                throw new ContentMappingException("Error while mapping the content to the business classes", anException);
            }
        }

        /// <summary>
        /// Returns the glossary link given the form id
        /// </summary>
        /// <param name="formId">Index of the glossary link in the sentence</param>
        /// <returns>The glossary link from the editorial content</returns>
        GlossaryLink IContextualFormReader.GetGlossaryLink(SelvivikId formId)
        {
            // Unlike the other reader methods, this one has no try block, so exceptions from the
            // lookup or the parse reach the caller unwrapped.
            var sentence = GetSentenceFromSentenceId();
            var currentFormId = 0;

            if (!Int32.TryParse((formId).ToString(), out currentFormId))
            {
                throw new ContentMappingException("FormId is not valid");
            }

            // The slices must be present and non-null, and their count must be greater than the
            // parsed position. With three glossary links, form ids up to "2" succeed.
            if (sentence.Slices.ContainsKey(SliceType.GlossaryLink) &&
                ((SliceCollection)sentence.Slices[SliceType.GlossaryLink]).Slices != null &&
                ((SliceCollection)sentence.Slices[SliceType.GlossaryLink]).Slices.Count > currentFormId)
            {
                // The indexed slice is cast to GlossaryLink, the type that
                // GetPositionsOfContextualForms also reads from this collection.
                return (GlossaryLink)((SliceCollection)sentence.Slices[SliceType.GlossaryLink]).Slices[currentFormId];
            }
            else
            {
                throw new ContentMappingException("Can not find glossary link.");
            }
        }

        /// <summary>
        /// Get the content sentence
        /// </summary>
        /// <returns>the content sentence object</returns>
        public Sentence GetContentSentence()
        {
            // Public access to the same sentence lookup that the glossary methods use. Errors are
            // not wrapped here either.
            return GetSentenceFromSentenceId();
        }

        /// <summary>
        /// Private method to retrieve the content sentence object
        /// </summary>
        /// <returns>the content sentence object</returns>
        private Sentence GetSentenceFromSentenceId()
        {
            // A missing sentence id is reported before any parsing is tried.
            if (_sentenceId == null || _sentenceId.ToString() == null)
            {
                throw new ContentMappingException("Sentence ID is null");
            }

            int indexOfMedium;
            // The sentence id is read as an invariant-culture integer that indexes the patchwork's
            // Media list.
            var result = Int32.TryParse(_sentenceId.ToString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out indexOfMedium);
            if (!result) { throw new ContentMappingException("Invalid sentence ID: " + _sentenceId.ToString()); }
            // The sentence is the Text of the medium at that index. GetSubActivity places that
            // same text at that position in DestinationList.
            return ((AIPatchwork)ContentObject).Media[indexOfMedium].Text;            
        }

        /// <summary>
        /// private method to retrieve the slices table from the sentence id
        /// </summary>
        /// <returns>the slices table</returns>
        private Hashtable GetDictionaryFromSentenceId()
        {
            if (_sentenceId == null || _sentenceId.ToString() == null)
            {
                throw new ContentMappingException("Sentence ID is null");
            }

            int indexOfMedium;
            // Uses the same parse as GetSentenceFromSentenceId, so both helpers always resolve to
            // the same medium.
            var result = Int32.TryParse(_sentenceId.ToString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out indexOfMedium);

            if (result)
            {
                // Returns only the slice table of the medium's text, which
                // GetPositionsOfContextualForms searches for glossary links.
                return ((AIPatchwork)ContentObject).Media[indexOfMedium].Text.Slices;
            }

            // Reached when the sentence id is not a valid integer, for example "2a".
            throw new ContentMappingException("Invalid sentence ID: " + _sentenceId.ToString());
        }
        #endregion
    }
}
