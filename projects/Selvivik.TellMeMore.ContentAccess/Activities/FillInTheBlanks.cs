/*
 * Converts one fill-in-the-blanks editorial content object into business objects: the activity, a
 * sub-activity whose sentences are split into text parts and holes, and the glossary-based
 * contextual forms of one sentence. The constructor keeps the first 20 characters of the activity
 * id and passes them to GenerateContentObject. All readers then read ContentObject, and most of
 * them cast it to AIFillInTheBlanks. The contextual-form and sentence readers parse _sentenceId as
 * three '|'-separated parts. The form ids returned by GetPositionsOfContextualForms are gloss-link
 * indexes that GetGlossarizedContextualForm and GetGlossaryLink accept back. Every reader except
 * GetGlossaryLink and GetContentSentence rethrows its failures as ContentMappingException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;

using Selvivik.EditorialContent.Exploitation;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.FillInTheBlanks;
using Selvivik.TellMeMore.BusinessData.Content.GrammarLink;
using Selvivik.TellMeMore.ContentAccess.Exceptions;
using Selvivik.TellMeMore.ContentAccess.Interfaces;
using Link = Selvivik.TellMeMore.BusinessData.Content.Global.Link;
using Sentence = Selvivik.TellMeMore.BusinessData.Content.Global.Sentence;
using SliceType = Selvivik.EditorialContent.Exploitation.Enumerations.SliceType;

namespace Selvivik.TellMeMore.ContentAccess.Activities
{
    /// <summary>
    /// Implements four reader interfaces over a single content object. Each instance is bound to
    /// one activity and, for the contextual-form and sentence readers, to one sentence id fixed at
    /// construction.
    /// </summary>
    sealed class FillInTheBlanks : Core, IFillInTheBlanks, IActivityReader, IContextualFormReader, ISentenceReader
    {
        /// <summary>
        /// Holds only the first 20 characters of the constructor's id. Its first two characters
        /// serve as the discipline id for the language lookups, and its first eight begin the
        /// conjugation id.
        /// </summary>
        private SelvivikId _activityId;
        /// <summary>
        /// Passed on to the grammar link titles and to the translations of a contextual form's
        /// neutral form.
        /// </summary>
        private Collection<string> _translationLanguages;
        /// <summary>
        /// Expected to hold three '|'-separated parts. The first must parse as the sentence index;
        /// for the positions reader, the second and third give the inclusive character range of a
        /// part. It is only parsed when a reader needs it.
        /// </summary>
        private SelvivikId _sentenceId;

        internal FillInTheBlanks(SelvivikId activityId, Collection<string> translationLanguages, SelvivikId sentenceId)
        {
            // Substring(0, 20) throws ArgumentOutOfRangeException when the id string is shorter
            // than 20 characters, so construction fails for short ids. Longer ids lose everything
            // after character 20.
            _activityId = new SelvivikId(activityId.ToString().Substring(0, 20));
            _translationLanguages = translationLanguages;
            _sentenceId = sentenceId;
            // Receives the truncated id, not the caller's original value.
            GenerateContentObject(_activityId);
        }

        #region IActivityReader Members
        /// <summary>
        /// Get the activity object for Fill In The Blanks
        /// </summary>
        /// <exception cref="ContentMappingException">Cast error when mapping object</exception>
        /// <exception cref="ContentMappingException">Error when mapping object</exception>
        Activity IActivityReader.GetActivity()
        {
            ActivityFillInTheBlanks activity;

            // The id checks also run inside this try, so the "Activity Id is null" exception is
            // caught by the general handler. It reaches the caller as the inner exception of a
            // second ContentMappingException.
            try
            {
                activity = new ActivityFillInTheBlanks();

                // The first two characters of the id are the discipline id for both the
                // recognition language and the course culture. An id of any length other than 20
                // is rejected.
                if (_activityId != null && _activityId.ToString() != null && _activityId.ToString().Length == 20)
                {
                    activity.RecoLanguageId = Core.GetRecoLanguageId(_activityId.ToString().Substring(0, 2));
                    activity.CourseLanguage = GetCultureFromDisciplineId(_activityId.ToString().Substring(0, 2));
                }
                else
                {
                    if (_activityId == null || _activityId.ToString() == null)
                    {
                        throw new ContentMappingException("Activity Id is null");
                    }
                    else
                    {
                        throw new ContentMappingException("Invalid activity ID: " + _activityId.ToString());
                    }
                }
                // This activity always reports exactly one sub-activity, and its item count comes
                // straight from the content object.
                activity.NumberOfSubActivities = 1;
                activity.NumberOfItems = ContentObject.NumberOfItems;

                // Grammar-point links go through AddGrammarLink, which also receives the
                // translation languages. Every other link type goes to AddActivityLinks with its
                // own activity type.
                foreach (EditorialContent.Exploitation.Link contentLink in ContentObject.Links)
                {
                    if (contentLink.ActivityType == Selvivik.EditorialContent.Exploitation.Enumerations.ActivityType.GrammarPoint)
                    {
                        Core.AddGrammarLink(activity.Links, contentLink.ActivityId, contentLink.SubActivityItemId, _translationLanguages);
                    }
                    else
                    {
                        Core.AddActivityLinks(activity.Links, contentLink.ActivityId, contentLink.SubActivityItemId, contentLink.ActivityType);
                    }
                }
            }
            catch (InvalidCastException ex)
            {
                // InvalidCastException is caught first because the general catch below would
                // otherwise absorb it. The two handlers differ only in their message.
                throw new ContentMappingException("Cast error while mapping the content to the business classes", ex);
            }
            catch (Exception ex)
            {
                throw new ContentMappingException("Error while mapping the content to the business classes", ex);
            }

            return activity;
        }

        /// <summary>
        /// Get a sub activity object
        /// </summary>
        /// <param name="subActivityIndex">SubActivity Index</param>
        /// <exception cref="ContentMappingException">Cast error when mapping object</exception>
        /// <exception cref="ContentMappingException">Error when mapping object</exception>
        SubActivity IActivityReader.GetSubActivity(Int32 subActivityIndex)
        {
            // Appended to the 20-character activity id to form the sub-activity id, and embedded
            // in every part and word id, e.g. "<activityId>_21_0|4|10".
            Int32 subActivityType = 21; //fill in the blanks
            SubActivityFillInTheBlanks subActivity;
            Int32 sentenceIndex;
            PartAndHoleList partsAndHoles;
            Link linkTemp;

            try
            {
                subActivity = new SubActivityFillInTheBlanks();
                subActivity.ActivityId = new SelvivikId(_activityId.ToString() + subActivityType);
                // The index is only recorded; every sentence of the content is mapped whatever its
                // value.
                subActivity.Index = subActivityIndex;

                // Counts sentences in content order and becomes the sentence number inside each
                // part and word id.
                sentenceIndex = 0;
                foreach (EditorialContent.Exploitation.Sentence contentSentence in ((AIFillInTheBlanks)ContentObject).Sentences)
                {
                    // Parts and CapitalizeHole are kept parallel: each entry added to Parts gets
                    // exactly one flag. Null entries in Parts stand for holes, and text entries
                    // are always flagged false.
                    partsAndHoles = new PartAndHoleList();

                    // Links covering the whole sentence, from index 0 to the last character
                    // inclusive, are attached to the sentence's PartAndHoleList. Links over a
                    // sub-range are picked up per part by GetLinks.
                    if (contentSentence.Slices.ContainsKey(SliceType.LinkSlice))
                    {
                        foreach (EditorialContent.Exploitation.Link contentLink in ((SliceCollection)contentSentence.Slices[SliceType.LinkSlice]).Slices)
                        {
                            // Only the full sentence link
                            if (contentLink.IndexStart == 0 && contentLink.IndexEnd == contentSentence.Text.Length - 1)
                            {
                                // Grammar-point links are built inline here, the same way GetLinks
                                // builds them, rather than through AddGrammarLink. A negative
                                // SubActivityItemId means no sub-point is recorded.
                                if (contentLink.ActivityType == Selvivik.EditorialContent.Exploitation.Enumerations.ActivityType.GrammarPoint)
                                {
                                    linkTemp = new Link();
                                    linkTemp.ActivityType = Selvivik.TellMeMore.Types.ActivityType.Grammar;
                                    // The grammar activity id combines the linked activity id with
                                    // the integer value of ActivityType.Grammar. The section and
                                    // title lookups below use the unmodified linked id.
                                    linkTemp.ActivityId = new SelvivikId(contentLink.ActivityId + Convert.ToInt32(Selvivik.TellMeMore.Types.ActivityType.Grammar));

                                    if (contentLink.SubActivityItemId >= 0)
                                    {
                                        linkTemp.AdditionalLinkData = new GrammarLinkSubPoints();
                                        ((GrammarLinkSubPoints)linkTemp.AdditionalLinkData).SubPointList.Add(contentLink.SubActivityItemId);
                                    }

                                    linkTemp.ExtraData = Core.GetGrammarLinkSection(new SelvivikId(contentLink.ActivityId));
                                    linkTemp.Title = GetGrammarLinkTitle(_translationLanguages, new SelvivikId(contentLink.ActivityId));

                                    partsAndHoles.Links.Add(linkTemp);
                                }
                                else
                                {
                                    Core.AddActivityLinks(partsAndHoles.Links, contentLink.ActivityId, contentLink.SubActivityItemId, contentLink.ActivityType);
                                }

                            }
                        }
                    }

                    // Each grammatical-element zone is a hole, and offset holds the inclusive end
                    // index of the last hole. It starts at -1 so the first text part begins at
                    // character 0. The loop assumes zones arrive in ascending, non-overlapping
                    // order; otherwise a Substring length goes negative and the exception is
                    // rethrown as ContentMappingException.
                    if (contentSentence.Slices.Contains(SliceType.GrammaticalElement) && contentSentence.Slices[SliceType.GrammaticalElement] != null)
                    {
                        Int32 offset = -1;

                        foreach (Zone contentSentenceZone in ((SliceCollection)contentSentence.Slices[SliceType.GrammaticalElement]).Slices)
                        {
                            // A hole at the very start of the sentence has no text before it, so
                            // only the null hole entry and its flag are added.
                            if (contentSentenceZone.IndexStart == 0)
                            {
                                offset = contentSentenceZone.IndexEnd;
                                partsAndHoles.Parts.Add(null);

                                // Values[0] selects the hole's capitalization: zero means no, any
                                // other value means yes.
                                if (contentSentenceZone.Values[0] == 0)
                                {
                                    partsAndHoles.CapitalizeHole.Add(false);
                                }
                                else
                                {
                                    partsAndHoles.CapitalizeHole.Add(true);
                                }
                            }
                            else
                            {
                                Sentence sentence = new Sentence();
                                sentence.Transcriptions = GetTranscriptions(contentSentence.Slices, offset + 1, contentSentenceZone.IndexStart - 1);
                                sentence.Transcriptions.Add(TranscriptionType.Written, contentSentence.Text.Substring(offset + 1, contentSentenceZone.IndexStart - offset - 1));
                                sentence.Id = new SelvivikId(_activityId + "_" + subActivityType + "_" + sentenceIndex + "|" + (offset + 1) + "|" + (contentSentenceZone.IndexStart - 1));
                                sentence.Links = GetLinks(contentSentence.Slices, offset + 1, contentSentenceZone.IndexStart - 1);
                                partsAndHoles.Parts.Add(sentence);

                                // This flag belongs to the text part just added; the hole's own
                                // flag follows after the null entry.
                                partsAndHoles.CapitalizeHole.Add(false);

                                offset = contentSentenceZone.IndexEnd;
                                partsAndHoles.Parts.Add(null);

                                if (contentSentenceZone.Values[0] == 0)
                                {
                                    partsAndHoles.CapitalizeHole.Add(false);
                                }
                                else
                                {
                                    partsAndHoles.CapitalizeHole.Add(true);
                                }
                            }

                            // Every hole's text is also emitted as a word, with transcriptions and
                            // links restricted to the zone. subActivity.Words is one flat list
                            // across all sentences, ordered by sentence and then by zone.
                            Sentence word = new Sentence();
                            word.Transcriptions = GetTranscriptions(contentSentence.Slices, contentSentenceZone.IndexStart, contentSentenceZone.IndexEnd);
                            word.Transcriptions.Add(TranscriptionType.Written, contentSentence.Text.Substring(contentSentenceZone.IndexStart, contentSentenceZone.IndexEnd  - contentSentenceZone.IndexStart + 1));
                            word.Id = new SelvivikId(_activityId + "_" + subActivityType + "_" + sentenceIndex + "|" + contentSentenceZone.IndexStart + "|" + contentSentenceZone.IndexEnd);

                            word.Links = GetLinks(contentSentence.Slices, contentSentenceZone.IndexStart, contentSentenceZone.IndexEnd);

                            subActivity.Words.Add(word);
                        }

                        // Text after the last hole becomes a trailing part. Continuing the
                        // example, offset 3 is below 10, so Substring(4, 11 - 3 - 1) gives
                        // "happy." with range 4|10. Nothing is added when the last hole ends on
                        // the final character.
                        if (offset < contentSentence.Text.Length - 1)
                        {
                            Sentence sentence = new Sentence();
                            sentence.Transcriptions = GetTranscriptions(contentSentence.Slices, offset + 1, contentSentence.Text.Length - 1);
                            sentence.Transcriptions.Add(TranscriptionType.Written, contentSentence.Text.Substring(offset + 1, contentSentence.Text.Length - offset - 1));
                            sentence.Id = new SelvivikId(_activityId + "_" + subActivityType + "_" + sentenceIndex + "|" + (offset + 1) + "|" + (contentSentence.Text.Length - 1));

                            sentence.Links = GetLinks(contentSentence.Slices, offset + 1, contentSentence.Text.Length - 1);
                            partsAndHoles.Parts.Add(sentence);
                            partsAndHoles.CapitalizeHole.Add(false);
                        }
                    }
                    else
                    {
                        // Without grammatical elements, the whole sentence is one text part and
                        // has no holes.
                        Sentence sentence = new Sentence();
                        sentence.Transcriptions = GetTranscriptions(contentSentence.Slices, 0, contentSentence.Text.Length - 1);
                        sentence.Transcriptions.Add(TranscriptionType.Written, contentSentence.Text);
                        sentence.Id = new SelvivikId(_activityId + "_" + subActivityType + "_" + sentenceIndex + "|" + "0" + "|" + (contentSentence.Text.Length - 1));
                        sentence.Links = GetLinks(contentSentence.Slices, 0, contentSentence.Text.Length - 1);
                        partsAndHoles.Parts.Add(sentence);
                        partsAndHoles.CapitalizeHole.Add(false);
                    }


                    subActivity.PartsAndHoles.Add(partsAndHoles);


                    // Incremented at the end of the loop so the first sentence is numbered 0.
                    sentenceIndex++;
                }

            }
            catch (InvalidCastException ex)
            {
                throw new ContentMappingException("Cast error while mapping the content to the business classes", ex);
            }
            catch (Exception ex)
            {
                throw new ContentMappingException("Error while mapping the content to the business classes", ex);
            }

            return subActivity;
        }
        #endregion


        #region IContextualFormReader Members
        /// <summary>
        /// Get a collection of the contextual form positions
        /// </summary>
        /// <returns>The Contextual Forms positions collection</returns>
        Collection<ContextualFormPosition> IContextualFormReader.GetPositionsOfContextualForms()
        {
            Collection<ContextualFormPosition> collection;
            string[] idItems;

            try
            {
                collection = new Collection<ContextualFormPosition>();

                // Only the number of parts is checked here. A wrong count or a non-integer part
                // throws inside the try, so the caller receives it wrapped in a further
                // ContentMappingException.
                idItems = _sentenceId.ToString().Split('|');

                if (idItems.Length == 3)
                {
                    Int32 indexSentence = 0;
                    Int32 partBegin = 0;
                    Int32 partEnd = 0;

                    if (Int32.TryParse(idItems[0], out indexSentence) && Int32.TryParse(idItems[1], out partBegin) && Int32.TryParse(idItems[2], out partEnd))
                    {
                        // Counts every gloss link of the sentence, whether inside the range or
                        // not. A form id is therefore the link's index in the whole slice list and
                        // can be passed back to GetGlossarizedContextualForm or GetGlossaryLink.
                        Int32 contentGlossLinkIndex = 0;
                        if (((AIFillInTheBlanks)ContentObject).Sentences[indexSentence].Slices.ContainsKey(SliceType.GlossLink))
                        {
                            foreach (GlossaryLink contentGlossLink in ((SliceCollection)((AIFillInTheBlanks)ContentObject).Sentences[indexSentence].Slices[SliceType.GlossLink]).Slices)
                            {
                                // Only gloss links lying fully within the inclusive part range are
                                // reported, with positions made relative to the part start.
                                // Example: part 5..15 with gloss links 0..3, 5..8 and 12..15 gives
                                // form "1" at 0..3 and form "2" at 7..10.
                                if (contentGlossLink.IndexStart >= partBegin && contentGlossLink.IndexEnd <= partEnd)
                                {
                                    ContextualFormPosition contextualFormPosition = new ContextualFormPosition();
                                    contextualFormPosition.BeginIndex = contentGlossLink.IndexStart - partBegin;
                                    contextualFormPosition.EndIndex = contentGlossLink.IndexEnd - partBegin;
                                    contextualFormPosition.FormId = new SelvivikId(contentGlossLinkIndex.ToString(CultureInfo.InvariantCulture));
                                    collection.Add(contextualFormPosition);
                                }

                                contentGlossLinkIndex++;
                            }
                        }

                        // A sentence without a gloss-link slice yields an empty collection rather
                        // than an error. An out-of-range sentence index throws and is wrapped
                        // below.
                        return collection;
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
        /// Get the business object of a contextual form
        /// </summary>
        /// <param name="formId">the Id of the contextual form</param>
        /// <returns>The contextual form object</returns>
        GlossarizedContextualForm IContextualFormReader.GetGlossarizedContextualForm(SelvivikId formId)
        {
            string[] idItems;
            GlossarizedContextualForm glossarizedContextualForm;
            // Embedded in the word pronunciation id in the same position the sub-activity type
            // takes in part ids.
            int receptiveSubActivityType = 21;

            try
            {
                idItems = _sentenceId.ToString().Split('|');

                if (idItems.Length == 3)
                {
                    Int32 sentenceIndex = 0;
                    Int32 formIndex = 0;

                    // Only the sentence index is used from _sentenceId. The form id must parse as
                    // an integer, which holds for ids produced by GetPositionsOfContextualForms.
                    if (Int32.TryParse(idItems[0], out sentenceIndex) && Int32.TryParse(formId.ToString(), out formIndex))
                    {
                        // If the sentence has no gloss-link slice, the Hashtable lookup returns
                        // null. The resulting exception, like one from an out-of-range index, is
                        // rethrown as ContentMappingException.
                        GlossaryLink contentGlossLink = (GlossaryLink)((SliceCollection)((AIFillInTheBlanks)ContentObject).Sentences[sentenceIndex].Slices[SliceType.GlossLink]).Slices[formIndex];

                        glossarizedContextualForm = new GlossarizedContextualForm();
                        //Writings--
                        glossarizedContextualForm.Transcriptions.Add(TranscriptionType.Written, contentGlossLink.WritingText);
                        glossarizedContextualForm.Transcriptions.Add(TranscriptionType.Phonetic, contentGlossLink.Transcription);
                        //Audio--
                        glossarizedContextualForm.Audio.MediumType = MediumType.Audio;
                        // The gloss link's sound id is resolved against this activity as an audio
                        // medium of the reception activity type.
                        glossarizedContextualForm.Audio.Reference = Core.GetMediumIdForPresentation(_activityId, contentGlossLink.IdSound, Selvivik.EditorialContent.Exploitation.Enumerations.ActivityType.Reception, Selvivik.EditorialContent.Exploitation.Enumerations.MediumType.Audio);
                        //Translations--
                        glossarizedContextualForm.NeutralForm.Translations = Core.GetTranslations(_translationLanguages, contentGlossLink.Translations);
                        //References--
                        glossarizedContextualForm.NeutralForm.ConjugationId = new SelvivikId(_activityId.ToString().Substring(0, 8)
                                                                            + String.Format(CultureInfo.InvariantCulture, "0000{0:00000000}", contentGlossLink.IdNF)
                                                                            + 36);

                        // Id pronunciation
                        glossarizedContextualForm.WordPronunciationId = new SelvivikId(_activityId + "_" + receptiveSubActivityType + "_" + _sentenceId.ToString() + "%" + formId.ToString());

                        // The neutral form's written text comes from NFWritingText, separate from
                        // the contextual WritingText above. The pronunciation id above joins the
                        // activity id, "_21_", the full sentence id, "%" and the form id.
                        glossarizedContextualForm.NeutralForm.Transcriptions.Add(TranscriptionType.Written, contentGlossLink.NFWritingText);
                        //Grammatical categories-
                        glossarizedContextualForm.NeutralForm.CanBeConjugated = Core.FillInGrammaticalCategories(glossarizedContextualForm.NeutralForm.GrammaticalCategories, contentGlossLink.GrammarCategories, GetCultureFromDisciplineId(_activityId.ToString().Substring(0, 2)), _activityId, contentGlossLink.NFWritingText, contentGlossLink.Comments);
                        // ConjugationId is built above from the first eight id characters, "0000",
                        // IdNF padded to eight digits, and "36"; IdNF 42 gives prefix +
                        // "000000000042" + "36". It is cleared when FillInGrammaticalCategories
                        // reports that the form cannot be conjugated.
                        if (!glossarizedContextualForm.NeutralForm.CanBeConjugated)
                        {
                            glossarizedContextualForm.NeutralForm.ConjugationId = SelvivikId.Empty;
                        }

                        //Comment-
                        foreach (Selvivik.EditorialContent.Exploitation.Enumerations.CommentType commentType in contentGlossLink.Comments.Keys)
                        {
                            // Six comment types are mapped, some under different names (Using
                            // becomes Use, Contact becomes Context). Any type without a case is
                            // skipped.
                            switch (commentType)
                            {
                                case Selvivik.EditorialContent.Exploitation.Enumerations.CommentType.Nuance:
                                    glossarizedContextualForm.NeutralForm.Comments.Add(TellMeMore.Types.CommentType.Nuance, (String)contentGlossLink.Comments[commentType]);
                                    break;
                                case Selvivik.EditorialContent.Exploitation.Enumerations.CommentType.Using:
                                    glossarizedContextualForm.NeutralForm.Comments.Add(TellMeMore.Types.CommentType.Use, (String)contentGlossLink.Comments[commentType]);
                                    break;
                                case Selvivik.EditorialContent.Exploitation.Enumerations.CommentType.Register:
                                    glossarizedContextualForm.NeutralForm.Comments.Add(TellMeMore.Types.CommentType.Register, (String)contentGlossLink.Comments[commentType]);
                                    break;
                                case Selvivik.EditorialContent.Exploitation.Enumerations.CommentType.Contact:
                                    glossarizedContextualForm.NeutralForm.Comments.Add(TellMeMore.Types.CommentType.Context, (String)contentGlossLink.Comments[commentType]);
                                    break;
                                case Selvivik.EditorialContent.Exploitation.Enumerations.CommentType.Cultural:
                                    glossarizedContextualForm.NeutralForm.Comments.Add(TellMeMore.Types.CommentType.Cultural, (String)contentGlossLink.Comments[commentType]);
                                    break;
                                case Selvivik.EditorialContent.Exploitation.Enumerations.CommentType.Miscellaneous:
                                    glossarizedContextualForm.NeutralForm.Comments.Add(TellMeMore.Types.CommentType.Miscellaneous, (String)contentGlossLink.Comments[commentType]);
                                    break;
                            }
                        }
                    }
                    else
                    {
                        throw new ContentMappingException("Error while mapping the Fill In The Blanks: invalid sentence or form ID");
                    }
                }
                else
                {
                    throw new ContentMappingException("Error while mapping the Fill In The Blanks: invalid sentence ID");
                }
            }
            catch (InvalidCastException ex)
            {
                throw new ContentMappingException("Cast error while mapping the content to the business classes", ex);
            }
            catch (Exception ex)
            {
                throw new ContentMappingException("Error while mapping the content to the business classes", ex);
            }

            return glossarizedContextualForm;
        }

        /// <summary>
        /// Get the content glossary link of a form
        /// </summary>
        /// <param name="formId">Id of the form</param>
        /// <returns>Content objet of the form</returns>
        GlossaryLink IContextualFormReader.GetGlossaryLink(SelvivikId formId)
        {
            String[] idItems;

            // This reader has no try block, so its own ContentMappingException and any lookup or
            // cast exception reach the caller unwrapped.
            idItems = _sentenceId.ToString().Split('|');

            if (idItems.Length == 3)
            {
                Int32 sentenceIndex = 0;
                Int32 formIndex = 0;

                // Same lookup as GetGlossarizedContextualForm, but it returns the raw content
                // object.
                if (Int32.TryParse(idItems[0], out sentenceIndex) && Int32.TryParse(formId.ToString(), out formIndex))
                {
                    return (GlossaryLink)((SliceCollection)((AIFillInTheBlanks)ContentObject).Sentences[sentenceIndex].Slices[SliceType.GlossLink]).Slices[formIndex];
                }
                else
                {
                    throw new ContentMappingException("Can not find glossary link.");
                }
            }
            else
            {
                throw new ContentMappingException("Can not find glossary link.");
            }
        }
        #endregion


        #region ISentenceReader Members
        /// <summary>
        /// Get the content sentence
        /// </summary>
        public EditorialContent.Exploitation.Sentence GetContentSentence()
        {
            // Delegates to GetSentenceFromId with the sentence id fixed at construction.
            return GetSentenceFromId(_sentenceId);
        }
        #endregion


        #region Private methods
        /// <summary>
        /// Gets the sentence for the sentence id
        /// </summary>
        /// <param name="sentenceId">The sentence id</param>
        /// <returns>The sentence</returns>
        private EditorialContent.Exploitation.Sentence GetSentenceFromId(SelvivikId sentenceId)
        {
            // Three parts are required, but only the first is parsed and the range parts are
            // ignored. An index outside the sentence list throws without being wrapped.
            String[] idItems = sentenceId.ToString().Split('|');

            if (idItems.Length == 3)
            {
                Int32 sentenceIndex = 0;

                if (Int32.TryParse(idItems[0], out sentenceIndex))
                {
                    return ((AIFillInTheBlanks)ContentObject).Sentences[sentenceIndex];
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

        /// <summary>
        /// Get the link positions
        /// </summary>
        /// <param name="slices">The sentence slices</param>
        /// <param name="offsetStart">The start offset</param>
        /// <param name="offsetEnd">The end offset</param>
        /// <returns>A collection of link positions</returns>
        Collection<LinkPosition> GetLinks(Hashtable slices, Int32 offsetStart, Int32 offsetEnd)
        {
            // Returns a LinkPosition for each link whose inclusive span lies fully inside
            // [offsetStart, offsetEnd], with begin and end rebased to offsetStart. A link that
            // crosses the range boundary is dropped.
            Collection<LinkPosition> linkList = new Collection<LinkPosition>();

            if (slices.ContainsKey(SliceType.LinkSlice))
            {
                foreach (EditorialContent.Exploitation.Link contentLink in ((SliceCollection)slices[SliceType.LinkSlice]).Slices)
                {
                    if (contentLink.IndexStart >= offsetStart && contentLink.IndexEnd <= offsetEnd)
                    {
                        // A grammar-point link yields exactly one position, built like the
                        // whole-sentence grammar links in GetSubActivity.
                        if (contentLink.ActivityType == Selvivik.EditorialContent.Exploitation.Enumerations.ActivityType.GrammarPoint)
                        {
                            LinkPosition contentLinkPosition = new LinkPosition();


                            Link linkTemp = new Link();
                            linkTemp.ActivityType = Selvivik.TellMeMore.Types.ActivityType.Grammar;
                            linkTemp.ActivityId = new SelvivikId(contentLink.ActivityId + Convert.ToInt32(Selvivik.TellMeMore.Types.ActivityType.Grammar));

                            if (contentLink.SubActivityItemId >= 0)
                            {
                                linkTemp.AdditionalLinkData = new GrammarLinkSubPoints();
                                ((GrammarLinkSubPoints)linkTemp.AdditionalLinkData).SubPointList.Add(contentLink.SubActivityItemId);
                            }

                            linkTemp.ExtraData = Core.GetGrammarLinkSection(new SelvivikId(contentLink.ActivityId));
                            linkTemp.Title = GetGrammarLinkTitle(_translationLanguages, new SelvivikId(contentLink.ActivityId));

                            contentLinkPosition.Link = linkTemp;

                            contentLinkPosition.BeginIndex = contentLink.IndexStart - offsetStart;
                            contentLinkPosition.EndIndex = contentLink.IndexEnd - offsetStart;

                            linkList.Add(contentLinkPosition);
                        }
                        else
                        {
                            // AddActivityLinks fills a temporary collection, and every link it
                            // adds gets the same position. One content link can therefore produce
                            // several positions.
                            Collection<Link> links = new Collection<Link>();
                            Core.AddActivityLinks(links, contentLink.ActivityId, contentLink.SubActivityItemId, contentLink.ActivityType);

                            foreach (Link link in links)
                            {
                                LinkPosition contentLinkPosition = new LinkPosition();
                                contentLinkPosition.Link = link;
                                contentLinkPosition.BeginIndex = contentLink.IndexStart - offsetStart;
                                contentLinkPosition.EndIndex = contentLink.IndexEnd - offsetStart;

                                linkList.Add(contentLinkPosition);
                            }
                        }
                    }
                }
            }

            return linkList;
        }

        /// <summary>
        /// Get the transcriptions
        /// </summary>
        /// <param name="slices">The sentence slices</param>
        /// <param name="offsetStart">The start offset</param>
        /// <param name="offsetEnd">The end offset</param>
        /// <returns>A collection of transcriptions</returns>
        Dictionary<TranscriptionType, String> GetTranscriptions(Hashtable slices, Int32 offsetStart, Int32 offsetEnd)
        {
            // For each of five transcription slice types, collects the text of slices lying fully
            // within the inclusive range under a matching TranscriptionType. Written is never
            // added here, so callers can add it afterwards without a key clash.
            Dictionary<TranscriptionType, String> transcriptions = new Dictionary<TranscriptionType, String>();

            if (slices.ContainsKey(SliceType.Transcription))
            {
                foreach (EditorialContent.Exploitation.Transcription contentTranscription in ((SliceCollection)slices[SliceType.Transcription]).Slices)
                {
                    // Dictionary.Add throws ArgumentException if two slices of one type fall in
                    // the range; in GetSubActivity that surfaces as ContentMappingException.
                    if (contentTranscription.IndexStart >= offsetStart && contentTranscription.IndexEnd <= offsetEnd)
                    {
                        // Plain Transcription slices are stored under the Informal type.
                        transcriptions.Add(TranscriptionType.Informal, contentTranscription.Text);
                    }
                }
            }

            if (slices.ContainsKey(SliceType.TranscriptionLoose))
            {
                foreach (EditorialContent.Exploitation.Transcription contentTranscription in ((SliceCollection)slices[SliceType.TranscriptionLoose]).Slices)
                {
                    if (contentTranscription.IndexStart >= offsetStart && contentTranscription.IndexEnd <= offsetEnd)
                    {
                        transcriptions.Add(TranscriptionType.Loose, contentTranscription.Text);
                    }
                }
            }

            if (slices.ContainsKey(SliceType.TranscriptionLooseRom))
            {
                foreach (EditorialContent.Exploitation.Transcription contentTranscription in ((SliceCollection)slices[SliceType.TranscriptionLooseRom]).Slices)
                {
                    if (contentTranscription.IndexStart >= offsetStart && contentTranscription.IndexEnd <= offsetEnd)
                    {
                        transcriptions.Add(TranscriptionType.LooseRomanized, contentTranscription.Text);
                    }
                }
            }

            if (slices.ContainsKey(SliceType.TranscriptionTight))
            {
                foreach (EditorialContent.Exploitation.Transcription contentTranscription in ((SliceCollection)slices[SliceType.TranscriptionTight]).Slices)
                {
                    if (contentTranscription.IndexStart >= offsetStart && contentTranscription.IndexEnd <= offsetEnd)
                    {
                        transcriptions.Add(TranscriptionType.Tight, contentTranscription.Text);
                    }
                }
            }

            if (slices.ContainsKey(SliceType.TranscriptionTightRom))
            {
                foreach (EditorialContent.Exploitation.Transcription contentTranscription in ((SliceCollection)slices[SliceType.TranscriptionTightRom]).Slices)
                {
                    if (contentTranscription.IndexStart >= offsetStart && contentTranscription.IndexEnd <= offsetEnd)
                    {
                        transcriptions.Add(TranscriptionType.TightRomanized, contentTranscription.Text);
                    }
                }
            }

            // An empty dictionary means no transcription slice fits the range; callers still add
            // the written text afterwards.
            return transcriptions;
        }
        #endregion
    }
}
