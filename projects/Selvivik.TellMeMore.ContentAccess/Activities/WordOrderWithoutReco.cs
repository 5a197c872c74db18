/*
 * Maps one word-ordering activity, read from the editorial content object held by the Core base,
 * into business objects. These are the activity header and links, a single sub-activity whose
 * words carry transcriptions, audio and positioned links, and glossary-based contextual forms for
 * one chosen word. The constructor fixes the 20-character activity id and calls
 * GenerateContentObject before any reader member can run, and every reader member reads
 * base.ContentObject as an AIWordOrder sentence. GetPositionsOfContextualForms produces form ids
 * that are positions in the sentence's glossary-link slice list, and GetGlossarizedContextualForm
 * and GetGlossaryLink parse those same ids back as indexes. Most reader methods wrap any failure
 * in ContentMappingException.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Globalization;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.WordOrder;
using Selvivik.TellMeMore.BusinessData.Content.WordOrderWithoutReco;
using Selvivik.TellMeMore.ContentAccess.Exceptions;
using Selvivik.TellMeMore.ContentAccess.Interfaces;
using Selvivik.Types;
using Editorial = Selvivik.EditorialContent;

namespace Selvivik.TellMeMore.ContentAccess.Activities
{
    /// <summary>
    /// Implements several reader interfaces over the same content object; the explicit interface
    /// members are reachable only through those interfaces, while GetContentSentence is also public
    /// on the class.
    /// </summary>
    internal sealed class WordOrderWithoutReco : Core, IWordOrderWithoutReco, IActivityReader, IContextualFormReader, ISentenceReader
    {
        #region data fields

        /// <summary>
        /// Holds the first 20 characters of the id given to the constructor; its first two
        /// characters are the discipline id used for language and culture lookups.
        /// </summary>
        private SelvivikId _activityId;
        /// <summary>
        /// Languages passed to grammar-link title lookups and to neutral-form translation lookups.
        /// </summary>
        private Collection<string> _translationLanguages;
        /// <summary>
        /// Parsed as an integer index into the word-zone slices to pick the word whose contextual
        /// forms are reported; also embedded in WordPronunciationId.
        /// </summary>
        private SelvivikId _sentenceId;

        #endregion

        #region constructors

        internal WordOrderWithoutReco(SelvivikId activityId, Collection<string> translationLanguages, SelvivikId sentenceId)
        {
            // Substring(0, 20) throws when the incoming id is shorter than 20 characters and drops
            // anything after the 20th, so later length checks against 20 see the truncated value.
            _activityId = new SelvivikId(activityId.ToString().Substring(0, 20));
            _translationLanguages = translationLanguages;
            _sentenceId = sentenceId;

            // Called with the truncated id before any reader member can run; every reader member
            // below reads base.ContentObject.
            GenerateContentObject(_activityId);

        }

        #endregion

        #region IActivityReader Members

        Activity IActivityReader.GetActivity()
        {
            try
            {
                ActivityWordOrderWithoutReco activity = new ActivityWordOrderWithoutReco();

                // Repeats the constructor's length rule, so only a ToString that does not yield
                // the truncated 20 characters reaches the else branch.
                if (_activityId != null && _activityId.ToString() != null && _activityId.ToString().Length == 20)
                {
                    // Both the recognition language and the course culture are looked up from the
                    // same first two characters of the id.
                    activity.RecoLanguageId = GetRecoLanguageId(_activityId.ToString().Substring(0, 2));
                    activity.CourseLanguage = GetCultureFromDisciplineId(_activityId.ToString().Substring(0, 2));
                }
                else
                {
                    if (_activityId == null || _activityId.ToString() == null)
                        throw new ContentMappingException("Activity Id is null");

                    throw new ContentMappingException("Invalid activity ID: " + _activityId);
                }

                // Fixed at one to match GetSubActivity, which builds a single sub-activity with
                // index 0.
                activity.NumberOfSubActivities = 1;
                activity.NumberOfItems = base.ContentObject.NumberOfItems;

                // Grammar links need the translation languages for their titles, so they go
                // through AddGrammarLink; all other activity types go through AddActivityLinks
                // along with their type.
                foreach (Editorial.Exploitation.Link link in base.ContentObject.Links)
                {
                    //if grammar link
                    if (link.ActivityType == Editorial.Exploitation.Enumerations.ActivityType.Grammar)
                    {
                        AddGrammarLink(activity.Links, link.ActivityId, link.SubActivityItemId, this._translationLanguages);
                    }
                    else
                    {
                        AddActivityLinks(activity.Links, link.ActivityId, link.SubActivityItemId, link.ActivityType);
                    }
                }

                return activity;
            }
            catch (InvalidCastException exception)
            {
                throw new ContentMappingException("Cast error while mapping the content to the business classes", exception);
            }
            catch (Exception exception)
            {
                throw new ContentMappingException("Error while mapping the content to the business classes", exception);
            }
        }

        /// <summary>
        /// Builds the one sub-activity from the sentence's word zones; each word gets its text,
        /// transcriptions, audio, an id and links positioned within the word.
        /// </summary>
        SubActivity IActivityReader.GetSubActivity(int subActivityIndex)
        {
            try
            {
                // Appended to the activity id to form the sub-activity id and the middle part of
                // each word id, giving "<activityId>5" and "<activityId>_5_0".
                int index = 5;

                // Slice table keyed by slice type; a null table is treated like missing word zones
                // by the check below.
                Hashtable slices = ((Editorial.Exploitation.AIWordOrder)base.ContentObject).Sentence.Slices;

                //creation of the sub activity object.
                SubActivityWordOrderWithoutReco subActivity = new SubActivityWordOrderWithoutReco();
                subActivity.ActivityId = new SelvivikId(_activityId.ToString() + index);
                // Always 0, matching NumberOfSubActivities = 1 in GetActivity.
                subActivity.Index = 0;

                // Counts words in zone order and becomes the last segment of each word id.
                int iWordIndex = 0;

                // A missing slice table or missing word-zone slice is a mapping error, thrown
                // below and rewrapped by the general catch.
                if (slices != null && slices.ContainsKey(Editorial.Exploitation.Enumerations.SliceType.AIWordOrderWordZone))
                {
                    // Each word zone yields one Sentence object, added in the order the zones are
                    // stored.
                    foreach (Editorial.Exploitation.Zone wordZone in ((Editorial.Exploitation.SliceCollection)((Editorial.Exploitation.AIWordOrder)base.ContentObject).Sentence.Slices[Editorial.Exploitation.Enumerations.SliceType.AIWordOrderWordZone]).Slices)
                    {
                        Sentence word = new Sentence();
                        // Zone bounds are inclusive, so the substring length is IndexEnd -
                        // IndexStart + 1; a zone from 4 to 8 takes the five characters at
                        // positions 4 through 8.
                        string wordText = string.Empty;

                        // Adding word text
                        wordText = ((Editorial.Exploitation.AIWordOrder)base.ContentObject).Sentence.Text.Substring(wordZone.IndexStart,
                                                                wordZone.IndexEnd - wordZone.IndexStart + 1);
                        word.Transcriptions.Add(TranscriptionType.Written, wordText);

                        // Each optional transcription slice type contributes every entry whose
                        // span lies wholly inside the word zone, bounds inclusive, so an entry
                        // straddling two words is attached to neither; the same test repeats below
                        // for the copy, long, grouping-string and tone slices.
                        if (slices.ContainsKey(Editorial.Exploitation.Enumerations.SliceType.AIWordOrderPhon))
                            foreach (Editorial.Exploitation.Transcription phonetic in ((Editorial.Exploitation.SliceCollection)slices[Editorial.Exploitation.Enumerations.SliceType.AIWordOrderPhon]).Slices)
                                if (phonetic.IndexStart >= wordZone.IndexStart && phonetic.IndexEnd <= wordZone.IndexEnd)
                                    word.Transcriptions.Add(TranscriptionType.PhoneticShort,
                                                            phonetic.Text);

                        if (slices.ContainsKey(Editorial.Exploitation.Enumerations.SliceType.AIWordOrderPhoneticCopy))
                            foreach (Editorial.Exploitation.Transcription phonetic in ((Editorial.Exploitation.SliceCollection)slices[Editorial.Exploitation.Enumerations.SliceType.AIWordOrderPhoneticCopy]).Slices)
                                if (phonetic.IndexStart >= wordZone.IndexStart && phonetic.IndexEnd <= wordZone.IndexEnd)
                                    word.Transcriptions.Add(TranscriptionType.PhoneticCopy,
                                                            phonetic.Text);

                        if (slices.ContainsKey(Editorial.Exploitation.Enumerations.SliceType.AIWordOrderPhoneticLong))
                            foreach (Editorial.Exploitation.Transcription phonetic in ((Editorial.Exploitation.SliceCollection)slices[Editorial.Exploitation.Enumerations.SliceType.AIWordOrderPhoneticLong]).Slices)
                                if (phonetic.IndexStart >= wordZone.IndexStart && phonetic.IndexEnd <= wordZone.IndexEnd)
                                    word.Transcriptions.Add(TranscriptionType.PhoneticLong,
                                                            phonetic.Text);

                        if (slices.ContainsKey(Editorial.Exploitation.Enumerations.SliceType.AIWordOrderString))
                            foreach (Editorial.Exploitation.Transcription phonetic in ((Editorial.Exploitation.SliceCollection)slices[Editorial.Exploitation.Enumerations.SliceType.AIWordOrderString]).Slices)
                                if (phonetic.IndexStart >= wordZone.IndexStart && phonetic.IndexEnd <= wordZone.IndexEnd)
                                    word.Transcriptions.Add(TranscriptionType.StringForGrouping,
                                                            phonetic.Text);

                        if (slices.ContainsKey(Editorial.Exploitation.Enumerations.SliceType.AIWordOrderToneLanguage))
                            foreach (Editorial.Exploitation.Transcription phonetic in ((Editorial.Exploitation.SliceCollection)slices[Editorial.Exploitation.Enumerations.SliceType.AIWordOrderToneLanguage]).Slices)
                                if (phonetic.IndexStart >= wordZone.IndexStart && phonetic.IndexEnd <= wordZone.IndexEnd)
                                    word.Transcriptions.Add(TranscriptionType.LanguageTone,
                                                            phonetic.Text);

                        // Adding word audio
                        word.Audio.MediumType = Types.MediumType.Sound;
                        // Every word gets the same audio reference, taken from the sentence-level
                        // medium.
                        word.Audio.Reference = GetMediumIdForPresentation(_activityId, ((Editorial.Exploitation.AIWordOrder)base.ContentObject).Sentence.Medium.Id, Editorial.Exploitation.Enumerations.ActivityType.AIWordOrder, Editorial.Exploitation.Enumerations.MediumType.Sound);

                        // Adding word id
                        word.Id = new SelvivikId(_activityId.ToString() + "_" + index + "_" + iWordIndex);
                        // Incremented only after the id is built, so the first word is
                        // "<activityId>_5_0", the second "<activityId>_5_1", and so on.
                        iWordIndex++;

                        // Link slices are matched to words with the same containment test as
                        // transcriptions; a link crossing a word boundary is attached to no word.
                        if (slices.ContainsKey(Editorial.Exploitation.Enumerations.SliceType.AIWordOrderLinkZone))
                        {
                            foreach (Editorial.Exploitation.Link link in ((Editorial.Exploitation.SliceCollection)slices[Editorial.Exploitation.Enumerations.SliceType.AIWordOrderLinkZone]).Slices)
                            {
                                if (link.IndexStart >= wordZone.IndexStart &&
                                    link.IndexEnd <= wordZone.IndexEnd)
                                {
                                    if (link.ActivityType == Editorial.Exploitation.Enumerations.ActivityType.Grammar)
                                    {
                                        LinkPosition linkPosition = new LinkPosition();

                                        Link grammarLink = new Link();
                                        grammarLink.ActivityType = Types.ActivityType.CTTParameterGrammar;
                                        grammarLink.ActivityId = new SelvivikId(link.ActivityId + 28);
                                        // For a negative SubActivityItemId AdditionalLinkData
                                        // stays unset; otherwise a sub-point list holding just
                                        // that id is attached.
                                        if (link.SubActivityItemId >= 0)
                                        {
                                            grammarLink.AdditionalLinkData = new BusinessData.Content.GrammarLink.GrammarLinkSubPoints();
                                            ((BusinessData.Content.GrammarLink.GrammarLinkSubPoints)grammarLink.AdditionalLinkData).SubPointList.Add(link.SubActivityItemId);
                                        }
                                        // Section and title are looked up from the link's own
                                        // ActivityId, not from the id built for
                                        // grammarLink.ActivityId above.
                                        grammarLink.ExtraData = GetGrammarLinkSection(new SelvivikId(link.ActivityId));
                                        grammarLink.Title = GetGrammarLinkTitle(this._translationLanguages, new SelvivikId(link.ActivityId));


                                        linkPosition.Link = grammarLink;
                                        // Positions are offsets from the word start and EndIndex
                                        // is inclusive, simplifying to link.IndexEnd -
                                        // wordZone.IndexStart; for a word spanning 10 to 17 and a
                                        // link spanning 12 to 14, BeginIndex is 2 and EndIndex is
                                        // 4.
                                        linkPosition.BeginIndex = link.IndexStart - wordZone.IndexStart;
                                        linkPosition.EndIndex = link.IndexEnd - link.IndexStart + linkPosition.BeginIndex;

                                        word.Links.Add(linkPosition);
                                    }
                                    else
                                    {
                                        // AddActivityLinks fills a collection and can add more
                                        // than one link, so each resulting link gets the same
                                        // position within the word.
                                        Collection<Link> links = new Collection<Link>();
                                        AddActivityLinks(links, link.ActivityId, link.SubActivityItemId, link.ActivityType);

                                        foreach (Link activityLink in links)
                                        {
                                            LinkPosition linkPosition = new LinkPosition();
                                            linkPosition.Link = activityLink;
                                            linkPosition.BeginIndex = link.IndexStart - wordZone.IndexStart;
                                            linkPosition.EndIndex = link.IndexEnd - link.IndexStart + linkPosition.BeginIndex;

                                            word.Links.Add(linkPosition);
                                        }
                                    }
                                }
                            }
                        }

                        subActivity.Words.Add(word);
                    }
                }
                else
                {
                    throw new ContentMappingException("There is no WordZone information in the content object");
                }

                return subActivity;
            }
            catch (InvalidCastException exception)
            {
                throw new ContentMappingException("Cast error while mapping the content to the business classes", exception);
            }
            catch (Exception exception)
            {
                throw new ContentMappingException("Error while mapping the content to the business classes", exception);
            }
        }

        #endregion

        #region IContextualFormReader Members

        Collection<ContextualFormPosition> IContextualFormReader.GetPositionsOfContextualForms()
        {
            try
            {            
                // Receives the chosen word's index, parsed from _sentenceId.
                int indexChoosenWord;
                int iFormIndex = 0;
                Collection<ContextualFormPosition> formPositions = new Collection<ContextualFormPosition>();
                
                Hashtable slices = ((Editorial.Exploitation.AIWordOrder)base.ContentObject).Sentence.Slices;

                if (_sentenceId != null && _sentenceId.ToString() != null)
                {
                    // Parsed with the invariant culture; a non-integer id such as "abc" raises the
                    // specific error, which the general catch then rewraps.
                    if (!int.TryParse(_sentenceId.ToString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out indexChoosenWord))
                    {
                        throw new ContentMappingException("Invalid sentence ID: " + _sentenceId);
                    }
                }
                else
                {
                    throw new ContentMappingException("Sentence ID is null");
                }


                // The index must be below the number of word zones; with 4 words, "3" picks the
                // last one and "4" ends in "Impossible to find corresponding word".
                if (slices.ContainsKey(Editorial.Exploitation.Enumerations.SliceType.AIWordOrderWordZone) && ((Editorial.Exploitation.SliceCollection)slices[Editorial.Exploitation.Enumerations.SliceType.AIWordOrderWordZone]).Slices != null && ((Editorial.Exploitation.SliceCollection)slices[Editorial.Exploitation.Enumerations.SliceType.AIWordOrderWordZone]).Slices.Count > indexChoosenWord)
                {
                    Editorial.Exploitation.Zone choosenWordZone = (Editorial.Exploitation.Zone)((Editorial.Exploitation.SliceCollection)slices[Editorial.Exploitation.Enumerations.SliceType.AIWordOrderWordZone]).Slices[indexChoosenWord];

                    // Getting zones and adding to ContextualFormPosition
                    if (slices.ContainsKey(Editorial.Exploitation.Enumerations.SliceType.AIWordOrderGlossaryLink))
                    {
                        // If the slice table has no glossary-link entry, this loop is skipped and
                        // an empty collection is returned for the found word.
                        foreach (Editorial.Exploitation.GlossaryLink glossaryZone in ((Editorial.Exploitation.SliceCollection)slices[Editorial.Exploitation.Enumerations.SliceType.AIWordOrderGlossaryLink]).Slices)
                        {
                            if (glossaryZone.IndexStart >= choosenWordZone.IndexStart &&
                                glossaryZone.IndexEnd <= choosenWordZone.IndexEnd)
                            {
                                ContextualFormPosition currentFormPosition = new ContextualFormPosition();
                                // Begin and end are offsets from the word start with the end
                                // inclusive; a glossary span from 12 to 14 in a word starting at
                                // 10 gives 2 and 4.
                                currentFormPosition.BeginIndex = glossaryZone.IndexStart -
                                                                 choosenWordZone.IndexStart;
                                currentFormPosition.EndIndex = glossaryZone.IndexEnd -
                                                               choosenWordZone.IndexStart;
                                // FormId is the glossary link's position in the full glossary
                                // slice list, which GetGlossarizedContextualForm and
                                // GetGlossaryLink use directly as an index.
                                currentFormPosition.FormId = new SelvivikId(iFormIndex.ToString(CultureInfo.InvariantCulture));

                                formPositions.Add(currentFormPosition);
                            }
                            // Counted for every glossary link, matched or not, so form ids stay
                            // aligned with slice positions: if links 0, 1 and 2 exist and only 1
                            // and 2 fall in the word, the ids are "1" and "2". Counting only
                            // matches would send the lookups that parse these ids to the wrong
                            // links.
                            iFormIndex++;
                        }
                    }
                }
                else
                {
                    throw new ContentMappingException("Impossible to find corresponding word");
                }

                return formPositions;
            }
            catch (InvalidCastException exception)
            {
                throw new ContentMappingException("Cast error while mapping the content to the business classes", exception);
            }
            catch (Exception exception)
            {
                throw new ContentMappingException("Error while mapping the content to the business classes", exception); 
            }
        }

        /// <summary>
        /// Builds the full glossary entry for one form id from GetPositionsOfContextualForms:
        /// written and phonetic forms, audio, the neutral form with translations, categories and
        /// comments, and a pronunciation id.
        /// </summary>
        GlossarizedContextualForm IContextualFormReader.GetGlossarizedContextualForm(SelvivikId formId)
        {
            try
            {
                Hashtable slices = ((Editorial.Exploitation.AIWordOrder)base.ContentObject).Sentence.Slices;

                int indexGlossaryLink = 0;
                // Uses the default int.TryParse, which follows the current culture, while the
                // sentence id above is parsed with the invariant culture.
                if (!int.TryParse(formId.ToString(), out indexGlossaryLink))
                {
                    throw new ContentMappingException("FormId is not valid");
                }

                // A missing glossary slice type, a null slice list or an index at or above the
                // slice count all end in "Impossible to find corresponding form".
                if (slices.ContainsKey(Editorial.Exploitation.Enumerations.SliceType.AIWordOrderGlossaryLink) && ((Editorial.Exploitation.SliceCollection)slices[Editorial.Exploitation.Enumerations.SliceType.AIWordOrderGlossaryLink]).Slices != null && ((Editorial.Exploitation.SliceCollection)slices[Editorial.Exploitation.Enumerations.SliceType.AIWordOrderGlossaryLink]).Slices.Count > indexGlossaryLink)
                {
                    Editorial.Exploitation.GlossaryLink glossaryLink =
                        (Editorial.Exploitation.GlossaryLink)((Editorial.Exploitation.SliceCollection)slices[Editorial.Exploitation.Enumerations.SliceType.AIWordOrderGlossaryLink]).Slices[indexGlossaryLink];

                    // Getting glossary's info and adding to GlossarizedContextualForm
                    GlossarizedContextualForm formInfo = new GlossarizedContextualForm();
                    formInfo.Transcriptions.Add(TranscriptionType.Written, glossaryLink.WritingText);
                    formInfo.Transcriptions.Add(TranscriptionType.Phonetic, glossaryLink.Transcription);
                    formInfo.Audio.MediumType = Types.MediumType.Sound;
                    // Audio is resolved from the glossary link's own sound id with the Sound
                    // activity type, while word audio in GetSubActivity uses the sentence medium.
                    formInfo.Audio.Reference = GetMediumIdForPresentation(_activityId, glossaryLink.IdSound, Editorial.Exploitation.Enumerations.ActivityType.Sound,
                                                                        Editorial.Exploitation.Enumerations.MediumType.Sound);

                    formInfo.NeutralForm = new NeutralForm();
                    formInfo.NeutralForm.Translations = GetTranslations(this._translationLanguages, glossaryLink.Translations);
                    formInfo.NeutralForm.Transcriptions.Add(TranscriptionType.Written, glossaryLink.NFWritingText);
                    // Joins the first 8 id characters, "0000", IdNF zero-padded to eight digits,
                    // and then "36" appended as text because the left side is already a string;
                    // IdNF 123 gives the prefix followed by "00000000012336".
                    formInfo.NeutralForm.ConjugationId = new SelvivikId(_activityId.ToString().Substring(0, 8) + string.Format(CultureInfo.InvariantCulture, "0000{0:00000000}", glossaryLink.IdNF) + 36);

                    int index = 5;

                    // Follows the word-id shape from GetSubActivity with the form id appended:
                    // activity id, "_5_", sentence id, "%", form id, as in "<activityId>_5_3%1".
                    formInfo.WordPronunciationId = new SelvivikId(_activityId + "_" + index + "_" + _sentenceId + "%" + formId);

                    // FillInGrammaticalCategories fills the neutral form's categories, and its
                    // return value decides whether the form can be conjugated; the raw editorial
                    // comments passed in here are mapped separately below.
                    formInfo.NeutralForm.CanBeConjugated = FillInGrammaticalCategories(formInfo.NeutralForm.GrammaticalCategories, glossaryLink.GrammarCategories, GetCultureFromDisciplineId(_activityId.ToString().Substring(0, 2)), _activityId, glossaryLink.NFWritingText, glossaryLink.Comments);

                    if (formInfo.NeutralForm.CanBeConjugated == false)
                    {
                        // The conjugation id is built above in every case and cleared here when
                        // the form cannot be conjugated.
                        formInfo.NeutralForm.ConjugationId = SelvivikId.Empty;
                    }

                    // Each editorial comment type is copied to the business type of the same name,
                    // and any other type is skipped; a comment value that is not a string fails
                    // the cast and surfaces as the cast error.
                    foreach (Editorial.Exploitation.Enumerations.CommentType type in glossaryLink.Comments.Keys)
                    {
                        switch (type)
                        {
                            case Editorial.Exploitation.Enumerations.CommentType.Account:
                                formInfo.NeutralForm.Comments.Add(Types.CommentType.Account, (string)glossaryLink.Comments[type]);
                                break;
                            case Editorial.Exploitation.Enumerations.CommentType.Culture:
                                formInfo.NeutralForm.Comments.Add(Types.CommentType.Culture, (string)glossaryLink.Comments[type]);
                                break;
                            case Editorial.Exploitation.Enumerations.CommentType.Definition:
                                formInfo.NeutralForm.Comments.Add(Types.CommentType.Definition, (string)glossaryLink.Comments[type]);
                                break;
                            case Editorial.Exploitation.Enumerations.CommentType.Grammar:
                                formInfo.NeutralForm.Comments.Add(Types.CommentType.Grammar, (string)glossaryLink.Comments[type]);
                                break;
                            case Editorial.Exploitation.Enumerations.CommentType.Reminder:
                                formInfo.NeutralForm.Comments.Add(Types.CommentType.Reminder, (string)glossaryLink.Comments[type]);
                                break;
                            case Editorial.Exploitation.Enumerations.CommentType.General:
                                formInfo.NeutralForm.Comments.Add(Types.CommentType.General, (string)glossaryLink.Comments[type]);
                                break;
                        }

                    }
                    return formInfo;
                }
                else
                {
                    throw new ContentMappingException("Impossible to find corresponding form");
                }
            }
            catch (InvalidCastException exception)
            {
                throw new ContentMappingException("Cast error while mapping the content to the business classes", exception);
            }
            catch (Exception exception)
            {
                throw new ContentMappingException("Error while mapping the content to the business classes", exception);
            }
        }

        Editorial.Exploitation.GlossaryLink IContextualFormReader.GetGlossaryLink(SelvivikId formId)
        {
            // Same lookup as GetGlossarizedContextualForm but without the try/catch, so parse and
            // not-found failures are ContentMappingException, while any other exception, such as a
            // failed cast, reaches the caller unwrapped.
            Hashtable slices = ((Editorial.Exploitation.AIWordOrder)base.ContentObject).Sentence.Slices;
            int indexGlossaryLink = 0;

            if (!int.TryParse(formId.ToString(), out indexGlossaryLink))
            {
                throw new ContentMappingException("FormId is not valid");
            }

            if (slices.ContainsKey(Editorial.Exploitation.Enumerations.SliceType.AIWordOrderGlossaryLink) && ((Editorial.Exploitation.SliceCollection)slices[Editorial.Exploitation.Enumerations.SliceType.AIWordOrderGlossaryLink]).Slices != null && ((Editorial.Exploitation.SliceCollection)slices[Editorial.Exploitation.Enumerations.SliceType.AIWordOrderGlossaryLink]).Slices.Count > indexGlossaryLink)
            {
                return (Editorial.Exploitation.GlossaryLink)((Editorial.Exploitation.SliceCollection)slices[Editorial.Exploitation.Enumerations.SliceType.AIWordOrderGlossaryLink]).Slices[indexGlossaryLink];
            }

            throw new ContentMappingException("Can not find glossary link.");
        }

        #endregion

        #region ISentenceReader Members

        public Editorial.Exploitation.Sentence GetContentSentence()
        {
            // Public and unwrapped: if the content object is not an AIWordOrder, the
            // InvalidCastException reaches the caller directly.
            return ((Editorial.Exploitation.AIWordOrder)base.ContentObject).Sentence;
        }

        #endregion

    }
}
