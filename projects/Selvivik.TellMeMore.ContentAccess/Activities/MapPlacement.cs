/*
 * Maps one map-placement activity's editorial content into business objects: the activity header,
 * a single sub-activity made of a background map, an instruction title and positioned text items,
 * and the glossary forms of one chosen item sentence. The constructor shortens the activity id and
 * calls GenerateContentObject, and every reader method afterwards reads ContentObject, most of
 * them cast to AIMapPlacement. The sentence id is a numeric index into the content's
 * ItemPositions. Contextual form ids are positions in that sentence's Glossary slice collection,
 * so the numbering made by GetPositionsOfContextualForms must match the lookups in GetGlossaryLink
 * and GetGlossarizedContextualForm. The four interface readers wrap their failures in
 * ContentMappingException, while GetGlossaryLink and GetContentSentence let exceptions pass
 * unwrapped.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using Selvivik.EditorialContent.Exploitation;
using Selvivik.EditorialContent.Exploitation.Enumerations;
using Selvivik.TellMeMore.BusinessData.Content.Association;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.MapPlacement;
using Selvivik.TellMeMore.Cache.Exceptions;
using Selvivik.TellMeMore.ContentAccess.Exceptions;
using Selvivik.TellMeMore.ContentAccess.Interfaces;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using ActivityType = Selvivik.TellMeMore.Types.ActivityType;
using MediumType = Selvivik.TellMeMore.Types.MediumType;
using Sentence = Selvivik.EditorialContent.Exploitation.Sentence;
using Link = Selvivik.EditorialContent.Exploitation.Link;

namespace Selvivik.TellMeMore.ContentAccess.Activities
{
    /// <summary>
    /// MapPlacement class.
    /// </summary>
    internal sealed class MapPlacement : Core, IMapPlacement
    {
        /// <summary>
        /// Holds only the first 20 characters of the id given to the constructor; an id shorter
        /// than 20 characters makes Substring throw ArgumentOutOfRangeException there, before any
        /// content is loaded.
        /// </summary>
        private SelvivikId _activityId;
        /// <summary>
        /// Kept as the reference passed in and handed on to every string, sentence and glossary
        /// lookup.
        /// </summary>
        private Collection<String> _translationLanguages;
        /// <summary>
        /// Must be the decimal text of an index into ItemPositions, because GetSentenceFromId
        /// parses it with Int32.TryParse.
        /// </summary>
        private SelvivikId _sentenceId;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of 
        /// </summary>
        /// <param name="activityId">the activity Id</param>
        /// <param name="translationLanguages">the translation languages</param>
        /// <param name="sentenceId">sentence Id</param>
        internal MapPlacement(SelvivikId activityId, Collection<string> translationLanguages, SelvivikId sentenceId)
        {
            //in this case we want the first 20 characters of the activity ID because there is the dilg number added to the Id.
            _activityId = new SelvivikId(activityId.ToString().Substring(0, 20));
            _translationLanguages = translationLanguages;
            _sentenceId = sentenceId;
            // Runs after the fields are set and loads content for the shortened id, not the id the
            // caller passed.
            GenerateContentObject(_activityId);
        }
        #endregion


        #region IActivityReader Members

        /// <summary>
        /// Reads the recognition language and the course culture from the first two characters of
        /// the 20-character id, e.g. an id starting "ab" passes "ab" to both lookups.
        /// </summary>
        Activity IActivityReader.GetActivity()
        {
            try {
                var activity = new ActivityMapPlacement();
            //The activity Id for all the content verify this form "zzaaaaaaaaaaannnnnn"
            //where zz = RecoLanguageId,  aaaaaaaaaa = Id activity , ... = dill number
            if (_activityId != null && _activityId.ToString() != null && _activityId.ToString().Length == 20)
            {
                activity.RecoLanguageId = GetRecoLanguageId(_activityId.ToString().Substring(0, 2));
                activity.CourseLanguage = GetCultureFromDisciplineId(_activityId.ToString().Substring(0, 2));
            }
            else
            {
                // Only chooses the error message; both branches end the mapping with a
                // ContentMappingException.
                if (_activityId == null || _activityId.ToString() == null)
                {
                    throw new ContentMappingException("Activity Id is null");
                }

                throw new ContentMappingException("Invalid activity ID: " + _activityId.ToString());
            }
                // One sub-activity is declared, and GetSubActivity builds it from the whole
                // content whatever index it receives.
                activity.NumberOfSubActivities = 1;
                activity.NumberOfItems = ContentObject.NumberOfItems;
           
            // add links
            foreach (Link link in ContentObject.Links)
            {
                // Grammar links also need the translation languages; every other link keeps its
                // own activity type.
                if (link.ActivityType == Selvivik.EditorialContent.Exploitation.Enumerations.ActivityType.Grammar)
                    AddGrammarLink(activity.Links, link.ActivityId, link.SubActivityItemId, _translationLanguages);
                else
                    AddActivityLinks(activity.Links, link.ActivityId, link.SubActivityItemId, link.ActivityType);


            }
            return activity;
            }
            catch(InvalidCastException e)
            {
                // Listed before the general catch because it is more specific; the
                // ContentMappingExceptions thrown above are caught by the general catch and
                // wrapped in a second one.
                throw new ContentMappingException("Cast error while mapping the content to the business classes", e);
            }
            catch (Exception e)
            {
                throw new ContentMappingException("Error while mapping the content to the business classes", e);
            }
        }
        
         
        SubActivity IActivityReader.GetSubActivity(int subActivityIndex)
        {
            SubActivity business;
            try {
                // Appended as text to the activity id, so a 20-character id gives a 22-character
                // sub-activity id ending in "44"; the same number appears in every item sentence
                // id.
                const int subActivtyIdLenth = 44;
                var subActivity = new SubActivityMapPlacement();

                subActivity.ActivityId = new SelvivikId(_activityId + subActivtyIdLenth.ToString());
                subActivity.Index = subActivityIndex;

                // Image...  
                subActivity.Image.MediumType = MediumType.Background;
                // The background image is found by the id of the content's map together with the
                // activity and medium types.
                subActivity.Image.Reference = GetMediumIdForPresentation(_activityId, ((AIMapPlacement)ContentObject).Map.Id, Selvivik.EditorialContent.Exploitation.Enumerations.ActivityType.MapPlacement, Selvivik.EditorialContent.Exploitation.Enumerations.MediumType.Background);
                
                // The instruction number is zero-padded to three digits, so instruction 7 looks up
                // "STR_EXO_19_CONSIGNE_007".
                subActivity.Title = GetLanString("STR_EXO_19_CONSIGNE_" +
                                                 String.Format(CultureInfo.InvariantCulture, "{0:000}",
                                                               ((AIMapPlacement)ContentObject).InstructionNumber),
                                                 _translationLanguages);
                // Each item adds one destination and one source, so DestinationList[i] and
                // SourceList[i] describe the same item.
                foreach (PositionText Item in ((AIMapPlacement)ContentObject).ItemPositions)
                {
                    var position = new MapPosition();
                    position.XPercent = Item.PosX;
                    position.YPercent = Item.PosY;
                    subActivity.DestinationList.Add(position);
                    // The suffix is the source count before this item is added, so the first three
                    // items get ids ending "_44_0", "_44_1" and "_44_2".
                    subActivity.SourceList.Add(GetBusinessSentence(_activityId, Item.Text,
                                                                       _activityId + "_" + subActivtyIdLenth + "_" +
                                                                       subActivity.SourceList.Count, false,
                                                                       _translationLanguages));
                }
            
            business = subActivity;
            }
            catch(InvalidCastException e)
            {
                throw new ContentMappingException("Cast error while mapping the content to the business classes", e);
            }
            catch (Exception e)
            {
                throw new ContentMappingException("Error while mapping the content to the business classes", e);
            }
            return business;
        }

        #endregion IActivityReader Members

        #region IContextualFormReader Members

        /// <summary>
        /// Lists the start and end index of each glossary slice in the selected sentence, numbering
        /// them in slice order.
        /// </summary>
        Collection<ContextualFormPosition> IContextualFormReader.GetPositionsOfContextualForms()
        {
            try
            {
            Sentence contentSentence;
            var contextualFormPositions = new Collection<ContextualFormPosition>();
            // The id must be present before GetSentenceFromId parses it; its absence is reported
            // as a mapping error.
            if (_sentenceId != null && _sentenceId.ToString() != null)
            {
                contentSentence = GetSentenceFromId(_sentenceId);
            }
            else
            {
                throw new ContentMappingException("Sentence ID is null");
            }
            var formIdValue = 0;
            // A sentence without a Glossary slice yields an empty collection, not an error.
            if (contentSentence.Slices.ContainsKey(SliceType.Glossary))
            {
                foreach (GlossaryLink glossaryLink in ((Selvivik.EditorialContent.Exploitation.SliceCollection)contentSentence.Slices[SliceType.Glossary]).Slices)
                {
                    var contextualFormPosition = new ContextualFormPosition();

                    contextualFormPosition.BeginIndex = glossaryLink.IndexStart;
                    contextualFormPosition.EndIndex = glossaryLink.IndexEnd;
                    //Form Id is just the index of the glossarized form (it needs to be numeric to be converted as an int afterwards);
                    contextualFormPosition.FormId = new SelvivikId(formIdValue.ToString(CultureInfo.InvariantCulture));

                    contextualFormPositions.Add(contextualFormPosition);
                    formIdValue++;
                }
            }
            return contextualFormPositions;
            }
            catch(InvalidCastException e)
            {
                throw new ContentMappingException("Cast error while mapping the content to the business classes", e);
            }
            catch (Exception e)
            {
                throw new ContentMappingException("Error while mapping the content to the business classes", e);
            }
        }

        /// <summary>
        /// Validates the sentence and the form id, then hands the parsed position to the base
        /// class's GetGlossarizedForm.
        /// </summary>
        GlossarizedContextualForm IContextualFormReader.GetGlossarizedContextualForm(SelvivikId formId)
        {
            try
            {
                Sentence contentSentence;
                if (_sentenceId != null && _sentenceId.ToString() != null)
                {
                    contentSentence = GetSentenceFromId(_sentenceId);
                }
                else
                {
                    throw new ContentMappingException("Sentence ID is null");
                }
                var formIdValue = 0;
                // A form id that is not a decimal integer, such as "a1", fails here instead of in
                // the base class.
                if (!Int32.TryParse(formId.ToString(), out formIdValue))
                {
                    throw new ContentMappingException("FormId is not valid");
                }

                return GetGlossarizedForm(_activityId, _sentenceId, formId, contentSentence, formIdValue,
                                          _translationLanguages,
                                          ActivityType.MapPlacement);
            }
            catch(InvalidCastException e)
            {
                throw new ContentMappingException("Cast error while mapping the content to the business classes", e);
            }
            catch (Exception e)
            {
                throw new ContentMappingException("Error while mapping the content to the business classes", e);
            }
         }

        /// <summary>
        /// Gets the GlossaryLink of a contextual form with it's formId
        /// </summary>
        /// <param name="formId">The id of a form that was pass by .GetGlossarizedForm(formId)</param>
        /// <returns>A Glossary link representing a contextual form</returns>
        GlossaryLink IContextualFormReader.GetGlossaryLink(SelvivikId formId)
        {
            // Same sentence and form id checks as GetGlossarizedContextualForm, but done outside
            // any try block, so failures here reach the caller unwrapped.
            Sentence contentSentence;
            if (_sentenceId != null && _sentenceId.ToString() != null)
            {
                contentSentence = GetSentenceFromId(_sentenceId);
            }
            else
            {
                throw new ContentMappingException("Sentence ID is null");
            }
            int formIdValue;
            if (!Int32.TryParse(formId.ToString(), out formIdValue))
            {
                throw new ContentMappingException("FormId is not valid");
            }
            // The position must be below the slice count; a form id of "3" on a sentence with
            // three glossary links fails the check.
            if (contentSentence.Slices.ContainsKey(SliceType.Glossary) &&
                ((Selvivik.EditorialContent.Exploitation.SliceCollection)contentSentence.Slices[SliceType.Glossary]).Slices != null &&
                ((Selvivik.EditorialContent.Exploitation.SliceCollection)contentSentence.Slices[SliceType.Glossary]).Slices.Count > formIdValue)
            {
                return (GlossaryLink)((Selvivik.EditorialContent.Exploitation.SliceCollection)contentSentence.Slices[SliceType.Glossary]).Slices[formIdValue];
            }

            // Reached when the sentence has no Glossary slice, its slice list is null or the
            // position is too large.
            throw new ContentMappingException("Can not find glossary link.");
        }
        #endregion

        /// <summary>
        /// Get Sentence
        /// </summary>
        /// <returns>Sentence</returns>
        public Sentence GetContentSentence()
        {
            // Unlike the interface readers, no null check is made on the sentence id before the
            // lookup.
            return GetSentenceFromId(this._sentenceId);
        }

        /// <summary>
        /// Get Sentence using sentenceId
        /// </summary>
        /// <param name="sentenceId">the sentence Id</param>
        /// <returns>Sentence</returns>
        private Sentence GetSentenceFromId(SelvivikId sentenceId)
        {
            int textArrayIndex = 0;

            // The sentence id is a position, e.g. "2" selects the text of ItemPositions[2];
            // non-numeric ids are rejected here.
            if (!Int32.TryParse(sentenceId.ToString(),out textArrayIndex))
            {
                throw new ContentMappingException("Error while mapping the Map Placement: invalid sentence ID");
            }

            return ((AIMapPlacement) ContentObject).ItemPositions[textArrayIndex].Text;
        }
    }
}
