/*
 * Maps a content object holding a list of words and one image medium into business objects: an
 * activity, its single sub-activity, and the glossary forms of one focused word. The constructor
 * trims the activity id to 20 characters and loads ContentObject through GenerateContentObject.
 * Every reader method afterwards works on that loaded object, cast to the medium-words type.
 * GetActivity and GetSubActivity need only the activity id and the translation languages. The
 * contextual form methods also resolve the sentence id given at construction, which may carry a
 * leading "W" before the word index. Form ids handed out by GetPositionsOfContextualForms are
 * glossary link indexes, which GetGlossaryLink and GetGlossarizedContextualForm parse back.
 */
namespace Selvivik.TellMeMore.ContentAccess.Activities
{
    using System;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Resources;

    using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
    using Selvivik.TellMeMore.BusinessData.Content.Global;
    using Selvivik.TellMeMore.BusinessData.Content.MediumWordAssociationWithReco;

    using Selvivik.TellMeMore.ContentAccess.Exceptions;
    using Selvivik.TellMeMore.ContentAccess.Interfaces;
    using Selvivik.Types;
    using Selvivik.TellMeMore.Types;

    using BusinessSentence = Selvivik.TellMeMore.BusinessData.Content.Global.Sentence;
    
    using ExploitationActivities = Selvivik.EditorialContent.Exploitation;
    using ExploitationEnumerations = Selvivik.EditorialContent.Exploitation.Enumerations;

    using QuizMediumWords = Selvivik.EditorialContent.Exploitation.AIMediumWordAssociation;

    /// <summary>
    /// Define the medium_word_association_with_reco activity.
    /// </summary>
    internal sealed class MediumWordAssociationWithReco : Core, IMediumWordAssociationWithReco, IActivityReader, IContextualFormReader, ISentenceReader
    {
        #region Private Readonly Members

        /// <summary>
        /// Activity id cut to its first 20 characters. Its first two characters are the discipline
        /// code for the language lookups in GetActivity, and its full string prefixes every
        /// sub-activity and word id.
        /// </summary>
        private SelvivikId _activityId;

        /// <summary>
        /// Passed unchanged to the Core helpers that build sentences, grammar links and glossarized
        /// forms.
        /// </summary>
        private Collection<string> _translationLanguages;

        /// <summary>
        /// Id of the focused word: an index into the content's Words, optionally prefixed with "W"
        /// in either case. "W3" and "3" both select Words[3], but only the prefixed form changes
        /// how GetPositionsOfContextualForms filters links.
        /// </summary>
        private SelvivikId _sentenceId;
        #endregion
        
        #region Constructors and Destructor
        /// <summary>
        /// Initializes a new instance of the MediumWordAssociationWithReco class.
        /// </summary>
        /// <param name="activityId"> load activity id</param>
        /// <param name="translationLanguages">The translation languages for the selected UI language.</param>
        /// <param name="sentenceId">sentence to focus.</param>
        internal MediumWordAssociationWithReco(
            SelvivikId activityId,
            Collection<string> translationLanguages,
            SelvivikId sentenceId)
        {
            // Substring(0, 20) throws ArgumentOutOfRangeException for an id shorter than 20
            // characters. The constructor has no catch, so that exception reaches the caller
            // unwrapped.
            _activityId = new SelvivikId(activityId.ToString().Substring(0, 20));
            _translationLanguages = translationLanguages;
            _sentenceId = sentenceId;

            // Loads ContentObject for the trimmed id; every reader below depends on it, so it must
            // run before any of them.
            this.GenerateContentObject(_activityId);
        }

        Activity IActivityReader.GetActivity()
        {
            try
            {
                ActivityMediumWordAssociationWithReco mediumWordAssociationWithReco = new ActivityMediumWordAssociationWithReco();

                // Only an id of exactly 20 characters passes. A null id and any other length throw
                // their own ContentMappingException. The generic catch below then wraps that
                // exception again, keeping it as the inner exception.
                if (_activityId != null && _activityId.ToString() != null && _activityId.ToString().Length == 20)
                {
                    // Both lookups receive the same two-character prefix; for an id starting "ab",
                    // both get "ab".
                    mediumWordAssociationWithReco.RecoLanguageId = Core.GetRecoLanguageId(this._activityId.ToString().Substring(0, 2));
                    mediumWordAssociationWithReco.CourseLanguage = Core.GetCultureFromDisciplineId(this._activityId.ToString().Substring(0, 2));
                }
                else if (_activityId == null || _activityId.ToString() == null)
                {
                    throw new ContentMappingException("Activity Id is null");
                }
                else
                {
                    throw new ContentMappingException("Invalid activity ID: " + _activityId.ToString());
                }

                // Fixed at one, matching GetSubActivity, which always sets its Index to 0.
                mediumWordAssociationWithReco.NumberOfSubActivities = 1;
                mediumWordAssociationWithReco.NumberOfItems = this.ContentObject.NumberOfItems;
               
                // Grammar page links go through AddGrammarLink, which also needs the translation
                // languages. Every other link type goes through AddActivityLinks with its own
                // activity type, and both append to the activity's Links.
                foreach (ExploitationActivities.Link link in this.ContentObject.Links)
                {
                    if (link.ActivityType ==  ExploitationActivities.Enumerations.ActivityType.GrammarPageLink)
                    {
                        Core.AddGrammarLink(mediumWordAssociationWithReco.Links, link.ActivityId, link.SubActivityItemId, this._translationLanguages);
                    }
                    else
                    {
                        Core.AddActivityLinks(mediumWordAssociationWithReco.Links, link.ActivityId, link.SubActivityItemId, link.ActivityType);    
                    }
                }

                return mediumWordAssociationWithReco;
            }
            catch (InvalidCastException e)
            {
                // This clause must precede the general one so that cast failures keep their own
                // message. Anything else, including the ContentMappingException thrown above,
                // falls to the next clause.
                throw new ContentMappingException("Cast error while mapping the content to the business classes", e);
            }
            catch (Exception e)
            {
                throw new ContentMappingException("Error while mapping the content to the business classes", e);
            }
        }
        /// <summary>
        /// Builds the one sub-activity: a list of word sentences, a parallel list of article
        /// variants, and the image medium.
        /// </summary>
        SubActivity IActivityReader.GetSubActivity(int subActivityIndex)
        {
            try
            {
                int subActivityMediumWordAssociationWithRecoContentId = (int)ActivityType.MediumWordAssociationWithReco;
                SubActivityMediumWordAssociationWithReco contentMediumWordAssociationWithReco = new SubActivityMediumWordAssociationWithReco();
                // The integer value of the activity type enum is appended directly to the activity
                // id, with no separator.
                contentMediumWordAssociationWithReco.ActivityId = new SelvivikId(this._activityId.ToString() + subActivityMediumWordAssociationWithRecoContentId);
                contentMediumWordAssociationWithReco.Index = 0;
                
                int wordIndex = 0;
                foreach (ExploitationActivities.Sentence wordWithHighlight in ((QuizMediumWords)this.ContentObject).Words)
                {
                    // Word ids follow activityId_typeValue_index, so the word at index 2 gets
                    // "<activityId>_<typeValue>_2". The next line's variant gets
                    // "<activityId>_<typeValue>_W2".
                    var sentence = Core.GetBusinessSentence(this._activityId, wordWithHighlight, this._activityId + "_" + subActivityMediumWordAssociationWithRecoContentId + "_" + wordIndex, true, this._translationLanguages);
                    // Built from the same content word and flag as the plain sentence; only the id
                    // differs.
                    var sentenceWithArticle = Core.GetBusinessSentence(this._activityId, wordWithHighlight, this._activityId + "_" + subActivityMediumWordAssociationWithRecoContentId + "_W" + wordIndex, true, this._translationLanguages);

                    if (wordWithHighlight.Slices.ContainsKey(ExploitationEnumerations.SliceType.Transcription))
                    {
                        // Only the first Transcription slice is used, and IndexEnd is inclusive,
                        // so the length is end - begin + 1. With IndexStart 4 and IndexEnd 8, the
                        // substring is the five characters Text[4..8].
                        int beginIndex = ((ExploitationActivities.SliceCollection)wordWithHighlight.Slices[ExploitationEnumerations.SliceType.Transcription]).Slices[0].IndexStart;
                        int endIndex = ((ExploitationActivities.SliceCollection)wordWithHighlight.Slices[ExploitationEnumerations.SliceType.Transcription]).Slices[0].IndexEnd;

                        // Stored only on the plain sentence, not on the article variant.
                        sentence.Transcriptions[TranscriptionType.Accessibility] = wordWithHighlight.Text.Substring(beginIndex, endIndex - beginIndex + 1);
                    }

                    // Both lists grow in the same iteration, so Words[i] and WordsWithArticle[i]
                    // always come from the same content word.
                    contentMediumWordAssociationWithReco.Words.Add(sentence);
                    contentMediumWordAssociationWithReco.WordsWithArticle.Add(sentenceWithArticle);
                    wordIndex++;
                }
                
                contentMediumWordAssociationWithReco.Medium.MediumType = MediumType.Image;

                // The reference is computed with the exploitation MediumWordAssociation activity
                // type, together with the content medium's id and its own medium type.
                contentMediumWordAssociationWithReco.Medium.Reference = Core.GetMediumIdForPresentation(
                    this._activityId,
                    ((QuizMediumWords)this.ContentObject).Medium.Id,
                    ExploitationEnumerations.ActivityType.MediumWordAssociation,
                    ((QuizMediumWords)this.ContentObject).Medium.TypeOfMedium);

                return contentMediumWordAssociationWithReco;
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
        /// Lists where glossary forms sit in the focused word; each position's FormId is the link's
        /// index in the word's GlossaryLink slice collection.
        /// </summary>
        Collection<ContextualFormPosition> IContextualFormReader.GetPositionsOfContextualForms()
        {
            try
            {
                System.Collections.Hashtable bubblesList = this.GetDictionaryFromSentenceId();
                int idCount = 0;
                // A W-prefixed sentence id keeps every glossary link at its absolute offsets in
                // the word text. Any other id keeps only links inside the transcription and
                // rebases their offsets.
                bool isWordFileStimulus = this._sentenceId.ToString().StartsWith("W", StringComparison.OrdinalIgnoreCase);
                
                Collection<ContextualFormPosition> positions =  new Collection<ContextualFormPosition>();

                if (bubblesList.ContainsKey(ExploitationEnumerations.SliceType.Transcription))
                {
                    // The first Transcription slice bounds the filter; without a Transcription
                    // entry the else branch throws, even if glossary links exist. A word with a
                    // transcription but no GlossaryLink entry yields an empty collection.
                    int startBeginIndex = ((ExploitationActivities.SliceCollection)bubblesList[ExploitationEnumerations.SliceType.Transcription]).Slices[0].IndexStart;
                    int startEndIndex = ((ExploitationActivities.SliceCollection)bubblesList[ExploitationEnumerations.SliceType.Transcription]).Slices[0].IndexEnd;

                    if (bubblesList.ContainsKey(ExploitationEnumerations.SliceType.GlossaryLink))
                    {
                        foreach (ExploitationActivities.GlossaryLink glossaryLink in ((ExploitationActivities.SliceCollection)bubblesList[ExploitationEnumerations.SliceType.GlossaryLink]).Slices)
                        {
                            // A link passes when it lies entirely within the inclusive
                            // transcription range. For a transcription of 10..20, a link at 12..15
                            // passes and one at 18..22 does not.
                            if (isWordFileStimulus || (glossaryLink.IndexStart >= startBeginIndex && glossaryLink.IndexEnd <= startEndIndex))
                            {
                                ContextualFormPosition position = new ContextualFormPosition();
                                position.BeginIndex = glossaryLink.IndexStart;
                                position.EndIndex = glossaryLink.IndexEnd;

                                if (!isWordFileStimulus)
                                {
                                    // Offsets become relative to the start of the same first
                                    // Transcription slice that GetSubActivity cuts out as the
                                    // accessibility text. A link at 12..15 in a transcription at
                                    // 10..20 becomes 2..5.
                                    position.BeginIndex -= startBeginIndex;
                                    position.EndIndex -= startBeginIndex;
                                }

                                position.FormId = new SelvivikId(idCount.ToString(CultureInfo.InvariantCulture));
                                positions.Add(position);
                            }

                            // The counter advances for skipped links too, so a FormId is always
                            // the link's position in the full collection, which is the index
                            // GetGlossaryLink looks up. If only the links at positions 0 and 2
                            // pass, their FormIds are "0" and "2".
                            idCount++;
                        }
                    }
                }
                else
                {
                    // Thrown inside the try, so callers receive it wrapped by the generic catch
                    // below.
                    throw new ContentMappingException("Can not find reco transcription in activity " + this._activityId.ToString());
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

                return Core.GetGlossarizedForm(this._activityId, this._sentenceId, formId, sentence, contextFormId, this._translationLanguages, ActivityType.MediumWordAssociationWithReco);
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
        /// Returns the content glossary link whose index equals the form id. Unlike the other
        /// readers, this method has no catch, so exceptions from GetSentenceFromSentenceId and the
        /// cast below reach the caller unwrapped.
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
            // an index at or past its count each end in the same exception.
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
        /// Strips one leading W or w from the sentence id, parses the rest as an invariant-culture
        /// integer, and returns that entry of Words.
        /// </summary>
        private ExploitationActivities.Sentence GetSentenceFromSentenceId()
        {
            if (this._sentenceId == null || this._sentenceId.ToString() == null)
            {
                throw new ContentMappingException("Sentence ID is null");
            }
            
            string wordIndex = string.Empty;
            if (this._sentenceId.ToString().StartsWith("W", StringComparison.OrdinalIgnoreCase))
            {
                wordIndex = this._sentenceId.ToString().Substring(1);
            }
            else
            {
                wordIndex = this._sentenceId.ToString();               
            }
            int id;

            // An id of "W" alone, or "Wx", fails here and throws with the stripped text in the
            // message.
            if (!int.TryParse(wordIndex, NumberStyles.Integer, CultureInfo.InvariantCulture, out id))
            {
                throw new ContentMappingException("Invalid sentence ID: " + wordIndex);
            }

            // The index is not range-checked here, so an out-of-range value fails in the Words
            // indexer; callers with a catch wrap that failure.
            return ((QuizMediumWords)this.ContentObject).Words[id];
        }

        /// <summary>
        /// Same parsing as GetSentenceFromSentenceId, but returns the word's Slices table, whose
        /// entries are keyed by SliceType and read as SliceCollection values.
        /// </summary>
        private System.Collections.Hashtable GetDictionaryFromSentenceId()
        {
            if (this._sentenceId == null || this._sentenceId.ToString() == null)
            {
                throw new ContentMappingException("Sentence ID is null");
            }

            string wordIndex = string.Empty;
            if (this._sentenceId.ToString().StartsWith("W", StringComparison.OrdinalIgnoreCase))
            {
                wordIndex = this._sentenceId.ToString().Substring(1);
            }
            else
            {
                wordIndex = this._sentenceId.ToString();
            }

            int id;
            if (!int.TryParse(wordIndex, NumberStyles.Integer, CultureInfo.InvariantCulture, out id))
            {
                throw new ContentMappingException("Invalid sentence ID: " + wordIndex);
            }

            return ((QuizMediumWords)this.ContentObject).Words[id].Slices;
        }
        #endregion
    }
}
