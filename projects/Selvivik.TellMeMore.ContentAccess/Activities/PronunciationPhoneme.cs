/*
 * Maps one pronunciation-phoneme activity from the content object loaded by the base class into
 * business objects. It builds the activity itself: its title with syllable highlights, its
 * phonetic animation and its links to other activities. It also builds one subactivity per word,
 * holding the word's audio curve and a link to each of its example sentences, and it returns the
 * glossary forms of one selected sentence. The constructor stores the ids and languages and loads
 * the content object, which every reader method then casts to AIPronunciationPhoneme. The stored
 * sentence id can point to the title, a word, or one of a word's sentences, and GetSentenceFromId
 * resolves it for the contextual-form and ISentenceReader methods.
 */
namespace Selvivik.TellMeMore.ContentAccess.Activities
{
    using System.Collections;
    using System.Collections.ObjectModel;
    using System.Collections.Generic;
    using System.Globalization;
    using Selvivik.Types;
    using Selvivik.TellMeMore.BusinessData.Content;
    using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
    using Selvivik.TellMeMore.BusinessData.Content.Global;
    using Selvivik.TellMeMore.BusinessData.Content.PronunciationPhoneme;
    using Selvivik.TellMeMore.ContentAccess.Exceptions;
    using Selvivik.TellMeMore.ContentAccess.Interfaces;
    using Selvivik.TellMeMore.Types;
    using Selvivik.EditorialContent.Exploitation;
    using Selvivik.EditorialContent.Exploitation.Enumerations;
    using ActivityType = Selvivik.TellMeMore.Types.ActivityType;
    using MediumType = Selvivik.TellMeMore.Types.MediumType;
    using Medium = Selvivik.TellMeMore.Types.Medium;
    using Link = Selvivik.TellMeMore.BusinessData.Content.Global.Link;
    using Sentence = Selvivik.EditorialContent.Exploitation.Sentence;
    using TranscriptionType = Selvivik.TellMeMore.BusinessData.Content.Global.TranscriptionType;

    /// <summary>
    /// Implementation of the Pronunciation Phoneme content reader
    /// </summary>
    internal sealed class PronunciationPhoneme : Core, IPronunciationPhoneme, IActivityReader, IContextualFormReader, ISentenceReader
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

        /// <summary>
        /// Initializes a new instance of the PronunciationPhoneme class.
        /// </summary>
        /// <param name="activityId">Id of the activity</param>
        /// <param name="translationLanguages">Languages to translate to. Null if no translations are needed</param>
        /// <param name="sentenceId">The ID of the sentence that must be returned back (passd by Factory class that is unaware of the ActivityType)</param>
        internal PronunciationPhoneme(SelvivikId activityId, Collection<string> translationLanguages, SelvivikId sentenceId)
        {
            // Only the first 20 characters of the id are kept, and the same truncated id is used
            // for loading and for every key built below. An id shorter than 20 characters makes
            // Substring throw an ArgumentOutOfRangeException before anything is stored.
            _activityId = new SelvivikId(activityId.ToString().Substring(0, 20));
            _translationLanguages = translationLanguages;
            _sentenceId = sentenceId;

            // Must run in the constructor because every reader method casts the base class's
            // ContentObject. Without it, those casts would have nothing loaded to work on.
            GenerateContentObject(_activityId);
        }

        #region IActivityReader members
        /// <summary>
        /// Gets the information about the activity.
        /// </summary>
        /// <returns>
        /// PronunciationPhoneme.Activity object containing the information about the activity,
        /// null if no information found.
        /// </returns>
        Activity IActivityReader.GetActivity()
        {
            try
            {
                // The numeric value of the activity type is built into the sentence keys. For an
                // activity id A and type number N, the title key is "A_N_T" and word 3's key is
                // "A_N_W3".
                int activityType = (int)ActivityType.PronunciationPhoneme;
                ActivityPronunciationPhoneme activity = new ActivityPronunciationPhoneme();

                // Get the information for the activity
                if (_activityId != null && _activityId.ToString() != null && _activityId.ToString().Length == 20)
                {
                    // The first two characters of the activity id select both the recognition
                    // language and the course culture.
                    activity.RecoLanguageId = GetRecoLanguageId(_activityId.ToString().Substring(0, 2));
                    activity.CourseLanguage = GetCultureFromDisciplineId(_activityId.ToString().Substring(0, 2));
                }
                else
                {
                    // This exception is thrown inside the try block, so the generic catch below
                    // wraps it again as the inner exception of a second ContentMappingException.
                    if (_activityId == null || _activityId.ToString() == null)
                    {
                        throw new ContentMappingException("Activity Id is null");
                    }
                    else
                    {
                        throw new ContentMappingException("Invalid activity ID: " + _activityId.ToString());
                    }
                }

                // There is one subactivity per word in the content. GetSubActivity accepts indexes
                // below this count.
                activity.NumberOfSubActivities = ((AIPronunciationPhoneme)ContentObject).Words.Count;
                activity.NumberOfItems = ContentObject.NumberOfItems;
                activity.Title = GetBusinessSentence(_activityId, ((AIPronunciationPhoneme)ContentObject).Title, _activityId + "_" + activityType + "_T", true, _translationLanguages);
                // Slices are grouped by SliceType. Only the syllabation group is used, and each of
                // its zones becomes a phonetic highlight spanning the zone's start and end indexes
                // on the title.
                Hashtable sortedZones = ((AIPronunciationPhoneme)ContentObject).Title.Slices;
                if (sortedZones.ContainsKey(SliceType.FromSyllabation))
                {
                    foreach (Zone zone in ((SliceCollection)sortedZones[SliceType.FromSyllabation]).Slices)
                    {
                        Highlighting highlight = new Highlighting();
                        highlight.BeginIndex = zone.IndexStart;
                        highlight.EndIndex = zone.IndexEnd;
                        highlight.TypeOfHighlighting = HighlightingType.Phonetic;
                        activity.Title.Highlighting.Add(highlight);
                    }
                }

                // Each content link is handled by its activity type. Grammar links and ordinary
                // activity links are added to activity.Links, while a phonetic-animation link
                // fills the IPA character, the animation and the explanation instead.
                foreach (Selvivik.EditorialContent.Exploitation.Link content in ContentObject.Links)
                {
                    if (content.ActivityType == Selvivik.EditorialContent.Exploitation.Enumerations.ActivityType.Grammar)
                    {
                        AddGrammarLink(activity.Links, content.ActivityId, content.SubActivityItemId, _translationLanguages);
                    }
                    else if (content.ActivityType == Selvivik.EditorialContent.Exploitation.Enumerations.ActivityType.PhoneticAnimation)
                    {
                        // If several phonetic-animation links are present, each one overwrites
                        // these fields, so the last one in ContentObject.Links is the one that
                        // stays.
                        AIPhoneticPoint point = GetPhoneticPoint(content.ActivityId);
                        activity.IPAChar = point.IpaChar;
                        activity.PhoneticAnimation = new Medium();
                        activity.PhoneticAnimation.Reference = GetMediumIdForPresentation(_activityId, point.Medium.Id, Selvivik.EditorialContent.Exploitation.Enumerations.ActivityType.PhoneticAnimation, Selvivik.EditorialContent.Exploitation.Enumerations.MediumType.Flash);
                        activity.PhoneticAnimation.MediumType = MediumType.Flash;
                        // Only the first translation returned is used. When there are none,
                        // PhoneticExplanation is left unset.
                        Collection<string> translations = GetTranslations(_translationLanguages, point.PhoneticExplanation.Translations);
                        if (translations.Count > 0)
                        {
                            activity.PhoneticExplanation = translations[0];
                        }
                    }
                    else
                    {
                        AddActivityLinks(activity.Links, content.ActivityId, content.SubActivityItemId, content.ActivityType);
                    }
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
        /// PronunciationPhoneme.SubActivity object containing the information about the subactivity,
        /// null if no information found.
        /// </returns>
        SubActivity IActivityReader.GetSubActivity(int subActivityIndex)
        {
            try
            {
                int activityType = (int)ActivityType.PronunciationPhoneme;

                // Only the upper bound is checked here. Any exception from indexing Words with the
                // given value is caught and wrapped below.
                if (((AIPronunciationPhoneme)ContentObject).Words.Count <= subActivityIndex)
                {
                    throw new ContentMappingException("Subactivity Index does not exist: " + subActivityIndex);
                }

                SubActivityPronunciationPhoneme subActivity = new SubActivityPronunciationPhoneme();
                // The type number is appended with no separator. For an activity id A and type
                // number N, the result is "AN".
                subActivity.ActivityId = new SelvivikId(_activityId.ToString() + activityType);
                subActivity.Index = subActivityIndex;
                // The word key follows the same scheme as the title key, with "_W" and the index
                // instead of "_T". The same key is then used for highlights and sentence links.
                subActivity.PhoneticWord = GetBusinessSentence(_activityId, ((AIPronunciationPhoneme)ContentObject).Words[subActivityIndex].Word, _activityId + "_" + activityType + "_W" + subActivityIndex, true, _translationLanguages);
                // Gives the word's curve data to the audio graph shown for this subactivity.
                subActivity.AudioGraph.GraphData = ((AIPronunciationPhoneme)ContentObject).Words[subActivityIndex].Word.CurvesData;

                Hashtable sortedZones = ((AIPronunciationPhoneme)ContentObject).Words[subActivityIndex].Word.Slices;
                if (sortedZones.ContainsKey(SliceType.FromSyllabation))
                {
                    foreach (Zone zone in ((SliceCollection)sortedZones[SliceType.FromSyllabation]).Slices)
                    {
                        Highlighting highlight = new Highlighting();
                        highlight.BeginIndex = zone.IndexStart;
                        highlight.EndIndex = zone.IndexEnd;
                        highlight.TypeOfHighlighting = HighlightingType.Phonetic;
                        subActivity.PhoneticWord.Highlighting.Add(highlight);
                    }
                }

                // Adds one link per example sentence of the word, each pointing to a
                // PronunciationSentence activity. For word 2 with three sentences, the link ids
                // end in "_W2|0", "_W2|1" and "_W2|2".
                for (int i = 0; i < ((AIPronunciationPhoneme)ContentObject).Words[subActivityIndex].Sentences.Count; i++)
                {
                    LinkPosition linkPosition = new LinkPosition();
                    Link link = new Link();
                    link.ActivityType = ActivityType.PronunciationSentence;
                    link.ActivityId = new SelvivikId(_activityId.ToString() + "_" + activityType + "_W" + subActivityIndex + "|" + i);
                    linkPosition.Link = link;
                    linkPosition.BeginIndex = 0;
                    // Every sentence link spans the whole IPA transcription of the word, from 0 to
                    // length minus 1. An empty transcription therefore gives an EndIndex of -1.
                    linkPosition.EndIndex = (subActivity.PhoneticWord.Transcriptions[TranscriptionType.IPA]).Length - 1;

                    subActivity.PhoneticWord.Links.Add(linkPosition);
                }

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
        #endregion IActivityReader members

        #region IContextualFormReader members
        /// <summary>
        /// Gets the positions of the glossarized form in the sentence.
        /// </summary>
        /// <returns>
        /// Collection of objects containing the positions of the glossarized forms in the sentence,
        /// empty collection if no forms found.
        /// </returns>
        Collection<ContextualFormPosition> IContextualFormReader.GetPositionsOfContextualForms()
        {
            try
            {
                Sentence sentence;
                Collection<ContextualFormPosition> forms = new Collection<ContextualFormPosition>();
                // A null sentence id is rejected here, before GetSentenceFromId tries to split it.
                if (_sentenceId != null && _sentenceId.ToString() != null)
                {
                    sentence = GetSentenceFromId(_sentenceId);
                }
                else
                {
                    throw new ContentMappingException("Sentence ID is null");
                }

                // The FormId is the zero-based position of the glossary slice in the Glossarize
                // group. For example, the third slice gets "2". GetGlossaryLink and
                // GetGlossarizedContextualForm parse this number back.
                int i = 0;
                // A sentence with no Glossarize group returns an empty collection, not an error.
                if (sentence.Slices.ContainsKey(SliceType.Glossarize))
                {
                    foreach (GlossaryLink glossaryLink in ((SliceCollection)sentence.Slices[SliceType.Glossarize]).Slices)
                    {
                        ContextualFormPosition contextualFormPosition = new ContextualFormPosition();
                        contextualFormPosition.BeginIndex = glossaryLink.IndexStart;
                        contextualFormPosition.EndIndex = glossaryLink.IndexEnd;
                        contextualFormPosition.FormId = new SelvivikId(i.ToString(CultureInfo.InvariantCulture));
                        forms.Add(contextualFormPosition);
                        i++;
                    }
                }

                return forms;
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
        /// Gets the information about a glossarized contextual form.
        /// </summary>
        /// <param name="formId">Id of the contextual form (FormId returned by GetPositionOfContextualForms, this is NOT the FormId used by the old implementation)</param>
        /// <returns>
        /// Object containing the information about the contextual form,
        /// null if no information found.
        /// </returns>
        GlossarizedContextualForm IContextualFormReader.GetGlossarizedContextualForm(SelvivikId formId)
        {
            try
            {
                Sentence sentence;
                if (_sentenceId != null && _sentenceId.ToString() != null)
                {
                    sentence = GetSentenceFromId(_sentenceId);
                }
                else
                {
                    throw new ContentMappingException("Sentence ID is null");
                }

                int linkPosition = 0;
                // The form id must parse as an integer, since it is the position assigned by
                // GetPositionsOfContextualForms. Text that does not parse, such as "x", is
                // rejected here.
                if (!int.TryParse(formId.ToString(), out linkPosition))
                {
                    throw new ContentMappingException("FormId is not valid");
                }

                // The base class does the lookup and translation, using the resolved sentence and
                // the parsed position within its glossary slices.
                return GetGlossarizedForm(_activityId, _sentenceId, formId, sentence, linkPosition, _translationLanguages, ActivityType.PronunciationPhoneme);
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
        /// Gets a glossarized-form link given the positions of the contextual form in the sentence.
        /// </summary>
        /// <param name="formId">Id of the contextual form</param>
        /// <returns>
        /// Returns an object containing a glossarized-form link of the contextual form,
        /// null if no information found.
        /// </returns>
        GlossaryLink IContextualFormReader.GetGlossaryLink(SelvivikId formId)
        {
            // This method has no try/catch block, unlike the other readers in this class. Errors
            // from GetSentenceFromId, from indexing or from the cast reach the caller without
            // being wrapped.
            Sentence sentence;
            if (_sentenceId != null && _sentenceId.ToString() != null)
            {
                sentence = GetSentenceFromId(_sentenceId);
            }
            else
            {
                throw new ContentMappingException("Sentence ID is null");
            }

            int link = 0;
            if (!int.TryParse(formId.ToString(), out link))
            {
                throw new ContentMappingException("FormId is not valid");
            }

            // The link is returned only when the Glossarize group exists, its slice list is not
            // null and the list has more entries than the parsed position. For example, position 2
            // needs at least three slices.
            if (sentence.Slices.ContainsKey(SliceType.Glossarize) && ((SliceCollection)sentence.Slices[SliceType.Glossarize]).Slices != null && ((SliceCollection)sentence.Slices[SliceType.Glossarize]).Slices.Count > link)
            {
                // Each slice in the Glossarize group is expected to be a GlossaryLink. Any other
                // slice type makes this cast throw.
                return (GlossaryLink)((SliceCollection)sentence.Slices[SliceType.Glossarize]).Slices[link];
            }

            throw new ContentMappingException("Can not find glossary link.");
        }
        #endregion

        /// <summary>
        /// Implements the sentence lookup used through ISentenceReader. Unlike the contextual-form
        /// methods, it passes _sentenceId on without checking it for null first.
        /// </summary>
        public Sentence GetContentSentence()
        {
            return GetSentenceFromId(_sentenceId);
        }

        /// <summary>
        /// The sentence id has one of three forms: "T" for the title, "W&lt;n&gt;" for word n, or
        /// "W&lt;n&gt;|&lt;m&gt;" for sentence m of word n. For example, "W2|1" splits into "W2"
        /// and "1" and returns Words[2].Sentences[1].
        /// </summary>
        private Sentence GetSentenceFromId(SelvivikId sentenceId)
        {
            string[] indices = sentenceId.ToString().Split('|');
            int subActivity = 0;
            int sentence = 0;

            // Is it title?
            if (indices.Length == 1 && indices[0] == "T")
            {
                return ((AIPronunciationPhoneme)ContentObject).Title;
            }
            else
            {
                // Remove W from W1:
                indices[0] = indices[0].Remove(0, 1);
                // The first character is dropped whatever it is, and the rest must be an
                // invariant-culture integer. An empty first part makes Remove throw before the
                // parse is reached.
                if (!int.TryParse(indices[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out subActivity))
                {
                    throw new ContentMappingException("Invalid sentence ID: " + sentenceId.ToString());
                }

                if (indices.Length == 1)
                {
                    return ((AIPronunciationPhoneme)ContentObject).Words[subActivity].Word;
                }
                else if (indices.Length == 2)
                {
                    if (!int.TryParse(indices[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out sentence))
                    {
                        throw new ContentMappingException("Invalid sentence ID: " + sentenceId.ToString());
                    }

                    // The word and sentence indexes are not range-checked here. Any error from
                    // indexing comes from the content collections themselves.
                    return ((AIPronunciationPhoneme)ContentObject).Words[subActivity].Sentences[sentence];
                }
                else
                {
                    // An id with more than one '|' separator, such as "W1|2|3", is rejected.
                    throw new ContentMappingException("Invalid sentence ID: " + sentenceId.ToString());
                }
            }
        }
    }
}
