/*
 * Maps a content object holding a list of words and one image medium into business objects: an
 * activity, its single sub-activity, and the glossary forms of one focused word. The constructor
 * trims the activity id to 20 characters and loads ContentObject through GenerateContentObject,
 * and every reader afterwards casts that object to the medium-words type. The contextual form
 * methods resolve the sentence id given at construction as a plain integer index into Words. Form
 * ids handed out by GetPositionsOfContextualForms are glossary link indexes, which GetGlossaryLink
 * and GetGlossarizedContextualForm parse back.
 */
namespace Selvivik.TellMeMore.ContentAccess.Activities
{
    using System;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Resources;

    using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
    using Selvivik.TellMeMore.BusinessData.Content.Global;
    using Selvivik.TellMeMore.BusinessData.Content.MediumWordAssociationWithoutReco;
    using Selvivik.TellMeMore.ContentAccess.Exceptions;
    using Selvivik.TellMeMore.ContentAccess.Interfaces;
    using Selvivik.Types;
    using Selvivik.TellMeMore.Types;

    using BusinessSentence = Selvivik.TellMeMore.BusinessData.Content.Global.Sentence;
    
    using ExploitationActivities = Selvivik.EditorialContent.Exploitation;
    using ExploitationEnumerations = Selvivik.EditorialContent.Exploitation.Enumerations;

    using QuizMediumWords = Selvivik.EditorialContent.Exploitation.AIMediumWordAssociation;

    /// <summary>
    /// Define the medium_word_association_without_reco activity.
    /// </summary>
    internal sealed class MediumWordAssociationWithoutReco : Core, IMediumWordAssociationWithoutReco, IActivityReader, IContextualFormReader, ISentenceReader
    {
        #region Private Readonly Members

        /// <summary>
        /// Activity id cut to 20 characters; its first two characters feed the language lookups,
        /// and its full string prefixes the sub-activity and word ids.
        /// </summary>
        private SelvivikId _activityId;

        /// <summary>
        /// Passed unchanged to the Core helpers that build sentences, grammar links and glossarized
        /// forms.
        /// </summary>
        private Collection<string> _translationLanguages;

        /// <summary>
        /// The focused word's index into Words, as a plain integer string. A prefixed id such as
        /// "W3" fails to parse and throws.
        /// </summary>
        private SelvivikId _sentenceId;
        #endregion
        
        #region Constructors and Destructor
        /// <summary>
        /// Initializes a new instance of the MediumWordAssociationWithoutReco class.
        /// </summary>
        /// <param name="activityId"> load activity id</param>
        /// <param name="translationLanguages">The translation languages for the selected UI language.</param>
        /// <param name="sentenceId">sentence to focus.</param>
        internal MediumWordAssociationWithoutReco(
            SelvivikId activityId,
            Collection<string> translationLanguages,
            SelvivikId sentenceId)
        {
            // Throws ArgumentOutOfRangeException for an id under 20 characters. This happens
            // outside any catch, so construction fails before any content is loaded.
            _activityId = new SelvivikId(activityId.ToString().Substring(0, 20));
            _translationLanguages = translationLanguages;
            _sentenceId = sentenceId;

            // Fills ContentObject, which every reader below casts and reads; nothing here reloads
            // it.
            this.GenerateContentObject(_activityId);
        }

        /// <summary>
        /// Builds the activity header from the id's two-character discipline prefix, a fixed count
        /// of one sub-activity, the content's item count, and its links.
        /// </summary>
        Activity IActivityReader.GetActivity()
        {
            try
            {
                ActivityMediumWordAssociationWithoutReco mediumWordAssociationWithoutReco = new ActivityMediumWordAssociationWithoutReco();

                // Only a 20-character id passes; a null id or any other length throws. The generic
                // catch wraps those exceptions, keeping them as inner exceptions.
                if (_activityId != null && _activityId.ToString() != null && _activityId.ToString().Length == 20)
                {
                    mediumWordAssociationWithoutReco.RecoLanguageId = Core.GetRecoLanguageId(this._activityId.ToString().Substring(0, 2));
                    mediumWordAssociationWithoutReco.CourseLanguage = Core.GetCultureFromDisciplineId(this._activityId.ToString().Substring(0, 2));
                }
                else if (_activityId == null || _activityId.ToString() == null)
                {
                    throw new ContentMappingException("Activity Id is null");
                }
                else
                {
                    throw new ContentMappingException("Invalid activity ID: " + _activityId.ToString());
                }

                // One, because GetSubActivity produces a single sub-activity with Index 0.
                mediumWordAssociationWithoutReco.NumberOfSubActivities = 1;
                mediumWordAssociationWithoutReco.NumberOfItems = this.ContentObject.NumberOfItems;
               
                // Each content link is dispatched by type: grammar page links go to AddGrammarLink
                // with the translation languages, and all others go to AddActivityLinks with their
                // activity type.
                foreach (ExploitationActivities.Link link in this.ContentObject.Links)
                {
                    if (link.ActivityType ==  ExploitationActivities.Enumerations.ActivityType.GrammarPageLink)
                    {
                        Core.AddGrammarLink(mediumWordAssociationWithoutReco.Links, link.ActivityId, link.SubActivityItemId, this._translationLanguages);
                    }
                    else
                    {
                        Core.AddActivityLinks(mediumWordAssociationWithoutReco.Links, link.ActivityId, link.SubActivityItemId, link.ActivityType);    
                    }
                }

                return mediumWordAssociationWithoutReco;
            }
            catch (InvalidCastException e)
            {
                // C# requires this more specific clause before the general one; it gives cast
                // failures their own message.
                throw new ContentMappingException("Cast error while mapping the content to the business classes", e);
            }
            catch (Exception e)
            {
                throw new ContentMappingException("Error while mapping the content to the business classes", e);
            }
        }
        /// <summary>
        /// Builds the single sub-activity from one business sentence per content word plus the
        /// image medium.
        /// </summary>
        SubActivity IActivityReader.GetSubActivity(int subActivityIndex)
        {
            try
            {
                int subActivityMediumWordAssociationWithoutRecoContentId = (int)ActivityType.MediumWordAssociationWithoutReco;
                SubActivityMediumWordAssociationWithoutReco contentMediumWordAssociationWithoutReco = new SubActivityMediumWordAssociationWithoutReco();
                // The activity type's integer value is appended to the activity id, with no
                // separator, to form the sub-activity id.
                contentMediumWordAssociationWithoutReco.ActivityId = new SelvivikId(this._activityId.ToString() + subActivityMediumWordAssociationWithoutRecoContentId);
                contentMediumWordAssociationWithoutReco.Index = 0;
                
                int wordIndex = 0;                
                foreach (ExploitationActivities.Sentence wordWithHighlight in ((QuizMediumWords)this.ContentObject).Words)
                {
                    // Each word gets the id activityId_typeValue_index, so the first word's id
                    // ends in "_0". The flag passed here is false, and no accessibility
                    // transcription is added to the sentence.
                    contentMediumWordAssociationWithoutReco.Words.Add(
                        Core.GetBusinessSentence(
                        this._activityId,
                        wordWithHighlight,
                        this._activityId + "_" + subActivityMediumWordAssociationWithoutRecoContentId + "_" + wordIndex,
                        false,
                        this._translationLanguages));

                    wordIndex++;
                }
                
                contentMediumWordAssociationWithoutReco.Medium.MediumType = MediumType.Image;

                // The reference uses the exploitation MediumWordAssociation type with the content
                // medium's id and medium type, while the business medium type is set to Image
                // above.
                contentMediumWordAssociationWithoutReco.Medium.Reference = Core.GetMediumIdForPresentation(
                    this._activityId,
                    ((QuizMediumWords)this.ContentObject).Medium.Id,
                    ExploitationEnumerations.ActivityType.MediumWordAssociation,
                    ((QuizMediumWords)this.ContentObject).Medium.TypeOfMedium);

                return contentMediumWordAssociationWithoutReco;
            }
            catch (InvalidCastException e)
            {
                throw new ContentMappingException("Cast error while mapping the content to the business classes", e);
            }
            catch (Exception e)
            {
                throw new ContentMappingException("Error while mapping the content to the business classes", e);
            }
        }

        /// <summary>
        /// Returns every glossary link of the focused word at its absolute offsets in the word
        /// text. FormId is the link's index in the GlossaryLink slice collection.
        /// </summary>
        Collection<ContextualFormPosition> IContextualFormReader.GetPositionsOfContextualForms()
        {
            try
            {
                System.Collections.Hashtable bubblesList = this.GetDictionaryFromSentenceId();
                int idCount = 0;
                
                Collection<ContextualFormPosition> positions =  new Collection<ContextualFormPosition>();

                // A word with no GlossaryLink entry yields an empty collection rather than an
                // exception, and no transcription slice is required.
                if (bubblesList.ContainsKey(ExploitationEnumerations.SliceType.GlossaryLink))
                {
                    foreach (ExploitationActivities.GlossaryLink glossaryLink in ((ExploitationActivities.SliceCollection)bubblesList[ExploitationEnumerations.SliceType.GlossaryLink]).Slices)
                    {
                        ContextualFormPosition position = new ContextualFormPosition();
                        // Offsets are copied unchanged, so they refer to the whole word text; a
                        // link spanning 12..15 stays 12..15.
                        position.BeginIndex = glossaryLink.IndexStart;
                        position.EndIndex = glossaryLink.IndexEnd;

                        // The form id is the link's zero-based position, so the third link gets
                        // "2"; GetGlossaryLink uses that number as its index.
                        position.FormId = new SelvivikId(idCount.ToString(CultureInfo.InvariantCulture));
                        positions.Add(position);

                        idCount++;
                    }
                }

                return positions;
            }           
            catch (InvalidCastException e)
            {
                throw new ContentMappingException("Cast error while mapping the content to the business classes", e);
            }
            catch (Exception e)
            {
                throw new ContentMappingException("Error while mapping the content to the business classes", e);
            }
        }

        /// <summary>
        /// Resolves a form id to a glossarized form. The id must parse as an integer, and both the
        /// raw id and its numeric value go to Core.GetGlossarizedForm, along with the focused word
        /// and this class's business activity type.
        /// </summary>
        Selvivik.TellMeMore.BusinessData.Content.Global.GlossarizedContextualForm IContextualFormReader.GetGlossarizedContextualForm(SelvivikId formId)
        {
            try
            {
                int contextFormId = 0;
                // This TryParse uses the current culture, unlike the invariant-culture parse of
                // the sentence id.
                if (!int.TryParse(formId.ToString(), out contextFormId))
                {
                    throw new ContentMappingException("FormId is not valid");
                }

                ExploitationActivities.Sentence sentence = this.GetSentenceFromSentenceId();

                return Core.GetGlossarizedForm(this._activityId, this._sentenceId, formId, sentence, contextFormId, this._translationLanguages, ActivityType.MediumWordAssociationWithoutReco);
            }
            catch (InvalidCastException e)
            {
                throw new ContentMappingException("Cast error while mapping the content to the business classes", e);
            }
            catch (Exception e)
            {
                throw new ContentMappingException("Error while mapping the content to the business classes", e);
            }
        }

        /// <summary>
        /// Returns the content glossary link at the index given by the form id. This method has no
        /// catch, so exceptions from GetSentenceFromSentenceId and the cast below reach the caller
        /// unwrapped.
        /// </summary>
        ExploitationActivities.GlossaryLink IContextualFormReader.GetGlossaryLink(SelvivikId formId)
        {
            ExploitationActivities.Sentence contentSentenceWithHighlight = this.GetSentenceFromSentenceId();

            int glossaryLinkIndex = 0;

            if (!int.TryParse(formId.ToString(), out glossaryLinkIndex))
            {
                throw new ContentMappingException("FormId is not valid");
            }

            // All three conditions must hold: a missing GlossaryLink entry, a null slice list, or
            // an index at or past the count each end in the same exception.
            if (contentSentenceWithHighlight.Slices.ContainsKey(ExploitationEnumerations.SliceType.GlossaryLink)
                    && ((ExploitationActivities.SliceCollection)contentSentenceWithHighlight.Slices[ExploitationEnumerations.SliceType.GlossaryLink]).Slices != null
                    && ((ExploitationActivities.SliceCollection)contentSentenceWithHighlight.Slices[ExploitationEnumerations.SliceType.GlossaryLink]).Slices.Count > glossaryLinkIndex)
            {
                return (ExploitationActivities.GlossaryLink)((ExploitationActivities.SliceCollection)contentSentenceWithHighlight.Slices[ExploitationEnumerations.SliceType.GlossaryLink]).Slices[glossaryLinkIndex];
            }
            else
            {
                throw new ContentMappingException("Can not find glossary link.");
            }           
        }

        /// <summary>
        /// Gets the content's sentence containing the glossarized form.
        /// </summary>
        public ExploitationActivities.Sentence GetContentSentence()
        {
            return this.GetSentenceFromSentenceId();
        }
        
        /// <summary>
        /// Parses the whole sentence id as an invariant-culture integer and returns that entry of
        /// Words. A null id or a non-numeric one throws ContentMappingException.
        /// </summary>
        private ExploitationActivities.Sentence GetSentenceFromSentenceId()
        {
            if (this._sentenceId == null || this._sentenceId.ToString() == null)
            {
                throw new ContentMappingException("Sentence ID is null");
            }
           
            int id;

            if (!int.TryParse(this._sentenceId.ToString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out id))
            {
                throw new ContentMappingException("Invalid sentence ID: " + this._sentenceId.ToString());
            }

            // The index is not range-checked here, so an out-of-range value fails in the Words
            // indexer; callers with a catch wrap that failure.
            return ((QuizMediumWords)this.ContentObject).Words[id];
        }

        /// <summary>
        /// Same parsing as GetSentenceFromSentenceId, but returns the word's Slices table, keyed by
        /// SliceType with SliceCollection values. GetPositionsOfContextualForms reads its
        /// GlossaryLink entry.
        /// </summary>
        private System.Collections.Hashtable GetDictionaryFromSentenceId()
        {
            if (this._sentenceId == null || this._sentenceId.ToString() == null)
            {
                throw new ContentMappingException("Sentence ID is null");
            }
                       
            int id;
            if (!int.TryParse(this._sentenceId.ToString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out id))
            {
                throw new ContentMappingException("Invalid sentence ID: " + this._sentenceId.ToString());
            }

            return ((QuizMediumWords)this.ContentObject).Words[id].Slices;
        }
        #endregion
    }
}
