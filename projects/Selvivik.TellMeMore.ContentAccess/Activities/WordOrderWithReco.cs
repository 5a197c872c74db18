/*
 * Maps one editorial word-order sentence into the business objects of a speech-recognition
 * word-order activity, reading it through ContentObject cast to AIWordOrder. The constructor trims
 * the activity id to 20 characters and builds the content object from it. GetActivity then reports
 * language, item count and links. GetSubActivity turns each RecoTranscription slice into a word
 * entry with its nested transcriptions, audio and link positions. GetPositionsOfContextualForms
 * hands out form ids that are indexes into the GlossaryLink slices, and
 * GetGlossarizedContextualForm and GetGlossaryLink take those ids back to look up the same slices.
 * Failures in the first four mapping methods surface as ContentMappingException.
 */
namespace Selvivik.TellMeMore.ContentAccess.Activities
{
    using System;
    using System.Collections;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using Selvivik.EditorialContent.Exploitation;
    using Selvivik.EditorialContent.Exploitation.Enumerations;
    using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
    using Selvivik.TellMeMore.BusinessData.Content.Global;
    using Selvivik.TellMeMore.BusinessData.Content.WordOrder;
    using Selvivik.TellMeMore.BusinessData.Content.WordOrderWithReco;
    using Selvivik.TellMeMore.ContentAccess.Exceptions;
    using Selvivik.TellMeMore.ContentAccess.Interfaces;
    using Selvivik.TellMeMore.Types;
    using Selvivik.Types;
    using ActivityType = Selvivik.EditorialContent.Exploitation.Enumerations.ActivityType;
    using CommentType = Selvivik.EditorialContent.Exploitation.Enumerations.CommentType;
    using Link = Selvivik.TellMeMore.BusinessData.Content.Global.Link;
    using MediumType = Selvivik.TellMeMore.Types.MediumType;
    using Sentence = Selvivik.TellMeMore.BusinessData.Content.Global.Sentence;
    using TranscriptionType = Selvivik.TellMeMore.BusinessData.Content.Global.TranscriptionType;

    /// <summary>
    /// Implements several reader interfaces over one content object, so a single instance answers
    /// activity, sub-activity and contextual-form queries for one activity.
    /// </summary>
    internal sealed class WordOrderWithReco : Core, IWordOrderWithReco, IActivityReader, IContextualFormReader, ISentenceReader
    {
        #region Private Properties

        /// <summary>
        /// Holds the first 20 characters of the id given to the constructor; its first two
        /// characters select language and culture, and its first eight are reused in conjugation
        /// ids.
        /// </summary>
        private SelvivikId _activityId;
        /// <summary>
        /// Languages used for grammar link titles and for neutral-form translations.
        /// </summary>
        private Collection<string> _translationLanguages;
        /// <summary>
        /// Parsed as an integer index into the RecoTranscription slices by
        /// GetPositionsOfContextualForms, and copied as text into word pronunciation ids.
        /// </summary>
        private SelvivikId _sentenceId;

        #endregion

        #region Constructors

        internal WordOrderWithReco(SelvivikId activityId, Collection<string> translationLanguages, SelvivikId sentenceId)
        {
            // Substring(0, 20) throws ArgumentOutOfRangeException when the incoming id has fewer
            // than 20 characters, so such ids fail here before any content is loaded.
            this._activityId = new SelvivikId(activityId.ToString().Substring(0, 20));
            this._translationLanguages = translationLanguages;
            this._sentenceId = sentenceId;
            // Loads content from the trimmed id; every reader method below reads ContentObject
            // afterwards.
            GenerateContentObject(this._activityId);
        }

        #endregion

        #region IActivityReader Members

        Activity IActivityReader.GetActivity()
        {
            Selvivik.TellMeMore.BusinessData.Content.WordOrderWithReco.ActivityWordOrderWithReco activityWordOrderWithReco = null;
            try
            {
                activityWordOrderWithReco = new Selvivik.TellMeMore.BusinessData.Content.WordOrderWithReco.ActivityWordOrderWithReco();
                // The two leading characters of the 20-character id are the discipline id that
                // selects both the recognition language and the course culture.
                if (this._activityId != null && this._activityId.ToString() != null && this._activityId.ToString().Length == 20)
                {
                    activityWordOrderWithReco.RecoLanguageId = GetRecoLanguageId(this._activityId.ToString().Substring(0, 2));
                    activityWordOrderWithReco.CourseLanguage = GetCultureFromDisciplineId(this._activityId.ToString().Substring(0, 2));
                }
                else
                {
                    // These throws sit inside the try block, so the catch-all below rewraps them
                    // and callers see this message only as the InnerException of a generic
                    // ContentMappingException.
                    if (this._activityId == null || this._activityId.ToString() == null)
                    {
                        throw new ContentMappingException("Activity Id is null");
                    }
                    throw new ContentMappingException("Invalid activity ID: " + this._activityId);
                }
                activityWordOrderWithReco.NumberOfSubActivities = 1; //Reco-WordOrder has only 1 subactivity
                activityWordOrderWithReco.NumberOfItems = ContentObject.NumberOfItems;
                // Grammar-point links receive the translation languages and go through
                // AddGrammarLink; every other activity type goes through AddActivityLinks, both
                // appending to the activity's Links collection.
                foreach (Selvivik.EditorialContent.Exploitation.Link link in ContentObject.Links)
                {
                    if (link.ActivityType == ActivityType.GrammarPoint)
                    {
                        AddGrammarLink(activityWordOrderWithReco.Links, link.ActivityId, link.SubActivityItemId, this._translationLanguages);
                    }
                    else
                    {
                        AddActivityLinks(activityWordOrderWithReco.Links, link.ActivityId, link.SubActivityItemId, link.ActivityType);

                    }
                }
            }
            catch (InvalidCastException exception)
            {
                // An element of ContentObject.Links that is not an editorial Link fails the
                // foreach cast and is reported here, apart from other errors.
                throw new ContentMappingException("Cast error while mapping the content to the business classes", exception);
            }
            catch (Exception exception)
            {
                throw new ContentMappingException("Error while mapping the content to the business classes", exception);
            }
            return activityWordOrderWithReco;
        }

        /// <summary>
        /// Builds the single sub-activity: each RecoTranscription slice becomes one word entry, and
        /// every other slice layer is attached to the word whose character range contains it.
        /// </summary>
        SubActivity IActivityReader.GetSubActivity(int subActivityIndex)
        {
            SubActivityWordOrderWithReco subActivityWordOrderWithReco = null;
            try
            {
                // Appended to the activity id to form the sub-activity id, and placed between
                // underscores in each word id.
                const int WORD_ORDER_WITH_RECO = 6;
                // Slice layers keyed by SliceType, each value a SliceCollection whose slices carry
                // inclusive IndexStart and IndexEnd character positions in the sentence text.
                Hashtable slices = ((AIWordOrder)ContentObject).Sentence.Slices;
                subActivityWordOrderWithReco = new SubActivityWordOrderWithReco();
                subActivityWordOrderWithReco.ActivityId = new SelvivikId(this._activityId.ToString() + WORD_ORDER_WITH_RECO);
                subActivityWordOrderWithReco.Index = 0;

                // Counts word entries in slice order to number their ids.
                int i = 0;

                // Without reco slices there are no words to build; this exception is rewrapped by
                // the generic catch below.
                if (slices == null || !slices.ContainsKey(SliceType.RecoTranscription))
                {
                    throw new ContentMappingException("There is no RecoTranscription information in the content object");
                }

                foreach (Transcription transcription in ((SliceCollection)((AIWordOrder)ContentObject).Sentence.Slices[SliceType.RecoTranscription]).Slices)
                {
                    Sentence sentence = new Sentence();

                    // Writing text
                    string writingText = String.Empty;
                    // Ranges are inclusive: a slice with IndexStart 4 and IndexEnd 8 takes 8 - 4 +
                    // 1 = 5 characters of the sentence text.
                    writingText = ((AIWordOrder)ContentObject).Sentence.Text.Substring(transcription.IndexStart, transcription.IndexEnd - transcription.IndexStart + 1);
                    sentence.Transcriptions.Add(TranscriptionType.WritingText, writingText);

                    // IntelliTranscription writing text
                    string intelliTranscription = String.Empty;
                    intelliTranscription = transcription.Text;
                    sentence.Transcriptions.Add(TranscriptionType.IntelliTranscription, intelliTranscription);

                    // Syllabification
                    if (slices.ContainsKey(SliceType.Syllabification))
                    {
                        // Only layer slices lying wholly inside the current reco slice are
                        // attached, so one crossing a word boundary reaches only an enclosing reco
                        // slice, such as one spanning the whole sentence. The same containment
                        // test repeats for intonation, IPA, X-SAMPA and liaison.
                        foreach (Transcription sylTranscription in ((SliceCollection)slices[SliceType.Syllabification]).Slices)
                        {
                            if (sylTranscription.IndexStart >= transcription.IndexStart && sylTranscription.IndexEnd <= transcription.IndexEnd)
                            {
                                sentence.Transcriptions.Add(TranscriptionType.Syllabification, sylTranscription.Text);
                            }
                        }
                    }
                    // Intonation
                    if (slices.ContainsKey(SliceType.Intonation))
                    {
                        foreach (Transcription intoTranscription in ((SliceCollection)slices[SliceType.Intonation]).Slices)
                        {
                            if (intoTranscription.IndexStart >= transcription.IndexStart && intoTranscription.IndexEnd <= transcription.IndexEnd)
                            {
                                sentence.Transcriptions.Add(TranscriptionType.Intonation, intoTranscription.Text);
                            }
                        }
                    }
                    // IPA transcription
                    if (slices.ContainsKey(SliceType.IPATranscription))
                    {
                        // IPA text is stored as the phonetic pronunciation, and X-SAMPA text below
                        // as the pronunciation-keyboard transcription.
                        foreach (Transcription ipaTranscription in ((SliceCollection)slices[SliceType.IPATranscription]).Slices)
                        {
                            if (ipaTranscription.IndexStart >= transcription.IndexStart && ipaTranscription.IndexEnd <= transcription.IndexEnd)
                            {
                                sentence.Transcriptions.Add(TranscriptionType.PhoneticPronunciation, ipaTranscription.Text);
                            }
                        }
                    }
                    // X-Sampa transcription
                    if (slices.ContainsKey(SliceType.X_SampaTranscription))
                    {
                        foreach (Transcription xTranscription in ((SliceCollection)slices[SliceType.X_SampaTranscription]).Slices)
                        {
                            if (xTranscription.IndexStart >= transcription.IndexStart && xTranscription.IndexEnd <= transcription.IndexEnd)
                            {
                                sentence.Transcriptions.Add(TranscriptionType.PronunciationKeyboard, xTranscription.Text);
                            }
                        }
                    }
                    // Liaison
                    if (slices.ContainsKey(SliceType.Liaison))
                    {
                        foreach (Transcription liaisonTranscription in ((SliceCollection)slices[SliceType.Liaison]).Slices)
                        {
                            if (liaisonTranscription.IndexStart >= transcription.IndexStart && liaisonTranscription.IndexEnd <= transcription.IndexEnd)
                            {
                                sentence.Transcriptions.Add(TranscriptionType.Liaison, liaisonTranscription.Text);
                            }
                        }
                    }

                    // Audio
                    sentence.Audio.MediumType = MediumType.Audio;
                    // Every word points at the same sentence-level sound medium, resolved as an
                    // interactive-script presentation medium.
                    sentence.Audio.Reference = GetMediumIdForPresentation(this._activityId, ((AIWordOrder)ContentObject).Sentence.Medium.Id, ActivityType.InteractiveScript, Selvivik.EditorialContent.Exploitation.Enumerations.MediumType.Sound);

                    // Id
                    sentence.Id = new SelvivikId(this._activityId + "_" + WORD_ORDER_WITH_RECO + "_" + i);
                    // Ids read activityId_6_n with n counted in slice order, so the whole-sentence
                    // entry moved to the front of Words below keeps the number of its original
                    // slice position.
                    i++;

                    // Links
                    if (slices.ContainsKey(SliceType.Link))
                    {
                        // Only links wholly inside the current reco slice are kept, with positions
                        // rebased to the start of that word's text.
                        foreach (Selvivik.EditorialContent.Exploitation.Link link in ((SliceCollection)slices[SliceType.Link]).Slices)
                        {
                            if (link.IndexStart >= transcription.IndexStart && link.IndexEnd <= transcription.IndexEnd)
                            {
                                // specific case for grammar point
                                if (link.ActivityType == ActivityType.GrammarPoint)
                                {
                                    LinkPosition linkPosition = new LinkPosition();
                                    Link linkToBeAdded = new Link();
                                    linkToBeAdded.ActivityType = Selvivik.TellMeMore.Types.ActivityType.GrammarPoint;
                                    // The business link id is the editorial activity id followed
                                    // by the numeric value of the GrammarPoint activity type.
                                    linkToBeAdded.ActivityId = new SelvivikId(link.ActivityId + ((int)Selvivik.TellMeMore.Types.ActivityType.GrammarPoint).ToString());

                                    // A non-negative SubActivityItemId names one grammar
                                    // sub-point; a negative value leaves AdditionalLinkData unset.
                                    if (link.SubActivityItemId >= 0)
                                    {
                                        linkToBeAdded.AdditionalLinkData = new Selvivik.TellMeMore.BusinessData.Content.GrammarLink.GrammarLinkSubPoints();
                                        ((Selvivik.TellMeMore.BusinessData.Content.GrammarLink.GrammarLinkSubPoints)linkToBeAdded.AdditionalLinkData).SubPointList.Add(link.SubActivityItemId);
                                    }

                                    linkToBeAdded.ExtraData = GetGrammarLinkSection(new SelvivikId(link.ActivityId));
                                    linkToBeAdded.Title = GetGrammarLinkTitle(this._translationLanguages, new SelvivikId(link.ActivityId));

                                    linkPosition.Link = linkToBeAdded;
                                    // Example: a word slice starting at 10 and a link spanning 12
                                    // to 15 give BeginIndex 2 and EndIndex 2 + (15 - 12) = 5,
                                    // keeping the inclusive width.
                                    linkPosition.BeginIndex = link.IndexStart - transcription.IndexStart;
                                    linkPosition.EndIndex = link.IndexEnd - link.IndexStart + linkPosition.BeginIndex;
                                    sentence.Links.Add(linkPosition);
                                }
                                else
                                {
                                    // Each link AddActivityLinks appends for this editorial link
                                    // gets the same rebased position in the word.
                                    Collection<Link> tempLinks = new Collection<Link>();
                                    AddActivityLinks(tempLinks, link.ActivityId, link.SubActivityItemId, link.ActivityType);
                                    foreach (Link link2 in tempLinks)
                                    {
                                        LinkPosition linkPosition2 = new LinkPosition();
                                        linkPosition2.Link = link2;
                                        linkPosition2.BeginIndex = link.IndexStart - transcription.IndexStart;
                                        linkPosition2.EndIndex = link.IndexEnd - link.IndexStart + linkPosition2.BeginIndex;
                                        sentence.Links.Add(linkPosition2);
                                    }
                                }
                            }
                        }
                    }

                    // A reco slice spanning the whole sentence text, from 0 to its last character,
                    // goes to the front of Words; all other slices follow in slice order.
                    if (transcription.IndexEnd + 1 == ((AIWordOrder)ContentObject).Sentence.Text.Length && transcription.IndexStart == 0)
                    {
                        subActivityWordOrderWithReco.Words.Insert(0, sentence);
                    }
                    else
                    {
                        subActivityWordOrderWithReco.Words.Add(sentence);
                    }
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
            return subActivityWordOrderWithReco;

        }

        #endregion

        #region IContextualFormReader Members
        /// <summary>
        /// Lists the glossary links inside one word, chosen by _sentenceId as an index into the
        /// RecoTranscription slices, with positions relative to that word's text.
        /// </summary>
        Collection<ContextualFormPosition> IContextualFormReader.GetPositionsOfContextualForms()
        {
            Collection<ContextualFormPosition> positions = null;
            try
            {
                int sentenceId = 0;
                positions = new Collection<ContextualFormPosition>();
                Hashtable slices = ((AIWordOrder)ContentObject).Sentence.Slices;
                if (this._sentenceId != null && this._sentenceId.ToString() != null)
                {
                    // Parsed with the invariant culture, so an id of 2 selects the third reco
                    // slice; a non-numeric id is rejected.
                    if (!int.TryParse(this._sentenceId.ToString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out sentenceId))
                    {
                        throw new ContentMappingException("Invalid sentence ID: " + this._sentenceId);
                    }
                }
                else
                {
                    throw new ContentMappingException("Sentence ID is null");
                }

                // Count must exceed the index, so index 3 needs at least four reco slices;
                // otherwise the word cannot be found.
                if(slices.ContainsKey(SliceType.RecoTranscription) && ((SliceCollection)slices[SliceType.RecoTranscription]).Slices != null && ((SliceCollection)slices[SliceType.RecoTranscription]).Slices.Count > sentenceId) 
                {
                    Transcription recoSlice = (Transcription)((SliceCollection)slices[SliceType.RecoTranscription]).Slices[sentenceId];

                    if (slices.ContainsKey (SliceType.GlossaryLink))
                    {
                        // Counts over all glossary links, not only matching ones, so each FormId
                        // is the link's absolute position in the GlossaryLink slices that the
                        // other two contextual-form methods index into.
                        int glossaryIndex =  0;
                        foreach (GlossaryLink gLink in ((SliceCollection)slices[SliceType.GlossaryLink]).Slices)
                        {
                            if (gLink.IndexStart >= recoSlice.IndexStart && gLink.IndexEnd <= recoSlice.IndexEnd)
                            {
                                ContextualFormPosition position = new ContextualFormPosition();
                                position.BeginIndex = gLink.IndexStart - recoSlice.IndexStart;
                                // Example: a word at 10..20 and a glossary link at 13..16 give
                                // BeginIndex 3 and EndIndex 6.
                                position.EndIndex = gLink.IndexEnd - recoSlice.IndexStart;
                                position.FormId = new SelvivikId(glossaryIndex.ToString(CultureInfo.InvariantCulture));
                                positions.Add(position);
                            }
                            glossaryIndex++;
                        }
                    }
                }
                else
                {
                    throw new ContentMappingException("Impossible to find corresponding word");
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
            return positions;
        }

        /// <summary>
        /// Turns the glossary link at the form id's index into a contextual form with its own text,
        /// transcription and sound, plus a neutral form carrying translations, grammatical
        /// categories, comments and a conjugation id.
        /// </summary>
        GlossarizedContextualForm IContextualFormReader.GetGlossarizedContextualForm(SelvivikId formId)
        {
            try
            {
                Hashtable slices = ((AIWordOrder)ContentObject).Sentence.Slices;
                int glossaryIndex = 0;
                // The form id must be the digit string produced by GetPositionsOfContextualForms.
                if (!int.TryParse(formId.ToString(), out glossaryIndex))
                {
                    throw new ContentMappingException("FormId is not valid");
                }

                if(slices.ContainsKey (SliceType.GlossaryLink) && ((SliceCollection)slices[SliceType.GlossaryLink]).Slices != null && ((SliceCollection)slices[SliceType.GlossaryLink]).Slices.Count > glossaryIndex)
                {
                    GlossaryLink gLink = (GlossaryLink)((SliceCollection)slices[SliceType.GlossaryLink]).Slices[glossaryIndex];

                    GlossarizedContextualForm contextualForm = new GlossarizedContextualForm();

                    // Glossary element items
                    contextualForm.Transcriptions.Add(TranscriptionType.WritingText, gLink.WritingText);
                    contextualForm.Transcriptions.Add(TranscriptionType.IntelliTranscription, gLink.Transcription);
                    contextualForm.Audio.MediumType = MediumType.Audio;
                    // The glossary link's own sound is resolved as a glossary-picture presentation
                    // medium.
                    contextualForm.Audio.Reference = GetMediumIdForPresentation(this._activityId, gLink.IdSound, ActivityType.GlossaryPicture, Selvivik.EditorialContent.Exploitation.Enumerations.MediumType.Sound);

                  
                    contextualForm.NeutralForm = new NeutralForm();
                    contextualForm.NeutralForm.Translations = GetTranslations(this._translationLanguages, gLink.Translations);
                    contextualForm.NeutralForm.Transcriptions.Add(TranscriptionType.WritingText, gLink.NFWritingText);
                    // Built from the first eight characters of the activity id, the text 0000, the
                    // neutral-form id zero-padded to eight digits, then the numeric Conjugator
                    // activity type; IdNF 42 contributes 000000000042.
                    contextualForm.NeutralForm.ConjugationId = new SelvivikId(this._activityId.ToString().Substring(0, 8) + string.Format(CultureInfo.InvariantCulture, "0000{0:00000000}", gLink.IdNF) + ((int)Selvivik.TellMeMore.Types.ActivityType.Conjugator).ToString());

                    // Id words
                    const int RECOID = 6;

                    // Joins the activity id, the value 6, the sentence id and the form id as
                    // activityId_6_sentenceId%formId, so the id records both the word and the
                    // glossary entry.
                    contextualForm.WordPronunciationId = new SelvivikId(
                                                             this._activityId +
                                                             "_" +
                                                             RECOID +
                                                             "_" +
                                                             this._sentenceId.ToString() +
                                                             "%" +
                                                             formId.ToString());

                    // The culture again comes from the two-character discipline prefix; a false
                    // result means the form cannot be conjugated, and the conjugation id built
                    // above is then cleared.
                    contextualForm.NeutralForm.CanBeConjugated = FillInGrammaticalCategories(
                                                                 contextualForm.NeutralForm.GrammaticalCategories, 
                                                                 gLink.GrammarCategories, 
                                                                 GetCultureFromDisciplineId(this._activityId.ToString().Substring(0, 2)),
                                                                 this._activityId, gLink.NFWritingText, 
                                                                 gLink.Comments);

                    if (!contextualForm.NeutralForm.CanBeConjugated)
                    {
                        contextualForm.NeutralForm.ConjugationId = SelvivikId.Empty;
                    }

                    // Each editorial comment type is mapped to the business comment type of the
                    // same name, with the value cast to string; keys matched by no case are not
                    // copied.
                    foreach (CommentType commentType in gLink.Comments.Keys)
                    {
                        switch (commentType)
                        {
                            case CommentType.Comment: contextualForm.NeutralForm.Comments.Add(Selvivik.TellMeMore.Types.CommentType.Comment, (string)gLink.Comments[commentType]);
                                break;
                            case CommentType.Need: contextualForm.NeutralForm.Comments.Add(Selvivik.TellMeMore.Types.CommentType.Need, (string)gLink.Comments[commentType]);
                                break;
                            case CommentType.Note: contextualForm.NeutralForm.Comments.Add(Selvivik.TellMeMore.Types.CommentType.Note, (string)gLink.Comments[commentType]);
                                break;
                            case CommentType.Remark: contextualForm.NeutralForm.Comments.Add(Selvivik.TellMeMore.Types.CommentType.Remark, (string)gLink.Comments[commentType]);
                                break;
                            case CommentType.Tip: contextualForm.NeutralForm.Comments.Add(Selvivik.TellMeMore.Types.CommentType.Tip, (string)gLink.Comments[commentType]);
                                break;
                            case CommentType.Warning: contextualForm.NeutralForm.Comments.Add(Selvivik.TellMeMore.Types.CommentType.Warning, (string)gLink.Comments[commentType]);
                                break;
                        }
                    }
                    return contextualForm;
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

        /// <summary>
        /// Returns the raw editorial glossary link at the given index. With no try block here, a
        /// non-numeric id or an out-of-range index raises ContentMappingException directly, and
        /// other failures are not rewrapped.
        /// </summary>
        EditorialContent.Exploitation.GlossaryLink IContextualFormReader.GetGlossaryLink(SelvivikId formId)
        {
            Hashtable slices = ((AIWordOrder)ContentObject).Sentence.Slices;
            int pos = 0;
                if (!int.TryParse(formId.ToString(), out pos))
                {
                    throw new ContentMappingException("FormId is not valid");
                }

                if (slices.ContainsKey(SliceType.GlossaryLink) &&
                    ((SliceCollection)slices[SliceType.GlossaryLink]).Slices != null &&
                    ((SliceCollection)slices[SliceType.GlossaryLink]).Slices.Count > pos)
                {
                    return (EditorialContent.Exploitation.GlossaryLink)((SliceCollection)slices[SliceType.GlossaryLink]).Slices[pos];
                }
                else
                {
                    throw new ContentMappingException("Can not find glossary link.");
                }
        }

        #endregion


        #region Public Methods

        /// <summary>
        /// Exposes the editorial sentence itself; an InvalidCastException escapes unwrapped if the
        /// content object is not an AIWordOrder.
        /// </summary>
        public EditorialContent.Exploitation.Sentence GetContentSentence()
        {
            return ((AIWordOrder)ContentObject).Sentence;
        }

        #endregion
    }
}
