/*
 * Maps one right-word content object into business classes: the activity header, a single
 * sub-activity that splits the sentence around the blank word into left, word and right parts
 * followed by the bad candidates, and the glossary forms of a chosen sentence. The constructor
 * keeps the first 20 characters of the activity id and calls GenerateContentObject before any
 * reader runs; the readers then read this.ContentObject, most of them cast to ECGS.AIRightWord.
 * The sentence id given to the constructor picks the sentence: a leading B plus a number selects a
 * bad candidate, and any other id selects the main sentence, which GetPositionsOfContextualForms
 * narrows to a range for L, M or R. Form ids produced by GetPositionsOfContextualForms are indexes
 * into the full glossary slice collection, and GetGlossarizedContextualForm and GetGlossaryLink
 * use them to find the link again. GetActivity, GetSubActivity and the two contextual-form
 * builders rethrow any failure as ContentMappingException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;

using Selvivik.EditorialContent.Exploitation.Enumerations;
using BC = Selvivik.TellMeMore.BusinessData.Content;
using Selvivik.TellMeMore.ContentAccess.Exceptions;
using Selvivik.TellMeMore.ContentAccess.Interfaces;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using ECGS = Selvivik.EditorialContent.Exploitation;
using ECGSEnums = Selvivik.EditorialContent.Exploitation.Enumerations;

namespace Selvivik.TellMeMore.ContentAccess.Activities
{
    /// <summary>Instance representing the activity content.</summary>
    /// <remarks>
    /// Internal access is used to avoid compatibility problems
    /// between versions of the {Level1} module.
    /// The instances of this class are created by the RightWordWithoutReco class.
    /// </remarks>
    sealed class RightWordWithoutReco : Core, IRightWordWithoutReco, BC.ContentAccess.IActivityReader, IContextualFormReader, ISentenceReader
    {
        /// <summary>
        /// Activity id cut to its first 20 characters; the first two characters are read as the
        /// discipline id, and every generated id below starts with this value.
        /// </summary>
        private SelvivikId _activityId;
        /// <summary>
        /// Language codes handed to the Core helpers, so that grammar link titles, bad-candidate
        /// sentences and glossary translations use these languages.
        /// </summary>
        private Collection<string> _translationLanguages;
        /// <summary>
        /// Selects the sentence used by the contextual-form readers and GetContentSentence: "B"
        /// plus a candidate index, or a main-sentence id whose first letter is L, M or R; a null id
        /// makes those readers throw.
        /// </summary>
        private SelvivikId _sentenceId;

        /// <summary>Initializes a new instance of the RightWordWithoutReco class.</summary>
        /// <param name="activityId">Identifies the activity.</param>
        /// <param name="translationLanguages">Language codes of the translation languages to be returned.</param>
        /// <param name="sentenceId">Determines the sentence to be returned.</param>
        /// <remarks>
        /// Internal access is used to avoid compatibility problems
        /// between versions of the {Level1} module.
        /// The instances of this class are created by the IRightWordWithoutReco class.
        /// </remarks>
        internal RightWordWithoutReco(SelvivikId activityId, Collection<string> translationLanguages, SelvivikId sentenceId)
        {
            // Substring(0, 20) throws ArgumentOutOfRangeException when the id has fewer than 20
            // characters, and drops anything after the 20th, so construction fails rather than
            // keeping a short id.
            _activityId = new SelvivikId(activityId.ToString().Substring(0, 20));
            _translationLanguages = translationLanguages;
            _sentenceId = sentenceId;

            // Runs once, with the already truncated id, so ContentObject is set up before any
            // reader method on this instance reads it.
            GenerateContentObject(_activityId);
        }

        #region IActivityReader Members

        BC.Global.Activity BC.ContentAccess.IActivityReader.GetActivity()
        {
            BC.RightWordWithoutReco.ActivityRightWordWithoutReco activity;

            try
            {
                activity = new BC.RightWordWithoutReco.ActivityRightWordWithoutReco();

                // The length check repeats the constructor's truncation; a null id or a null
                // string gets its own message, and any other length is reported with the id text.
                if (_activityId != null
                    && _activityId.ToString() != null
                    && _activityId.ToString().Length == 20)
                {
                    // The first two characters of the activity id are treated as the discipline
                    // id, giving both the recognition language and the course culture.
                    activity.RecoLanguageId = Core.GetRecoLanguageId(_activityId.ToString().Substring(0, 2));
                    activity.CourseLanguage = Core.GetCultureFromDisciplineId(_activityId.ToString().Substring(0, 2));
                }
                else if (_activityId == null
                    || _activityId.ToString() == null)
                {
                    throw new ContentMappingException("Activity Id is null");
                }
                else
                {
                    throw new ContentMappingException("Invalid activity ID: " + _activityId.ToString());
                }

                // Only one sub-activity exists; GetSubActivity ignores its index argument and
                // always builds the same sub-activity 18.
                activity.NumberOfSubActivities = 1;
                /* By design, the activity must return the sum of all candidates and the right word itself */
                activity.NumberOfItems = this.ContentObject.NumberOfItems;

                // Activity-level links: grammar links go through AddGrammarLink, which also
                // receives the translation languages, while every other link type goes to
                // AddActivityLinks together with its type.
                foreach (ECGS.Link link in this.ContentObject.Links)
                {
                    if (link.ActivityType == ECGSEnums.ActivityType.Grammar)
                    {
                        Core.AddGrammarLink(activity.Links, link.ActivityId, link.SubActivityItemId, _translationLanguages);
                    }
                    else
                    {
                        Core.AddActivityLinks(activity.Links, link.ActivityId, link.SubActivityItemId, link.ActivityType);
                    }
                }
            }
            catch (InvalidCastException icex)
            {
                // A failed cast, for example a content object of an unexpected type, gets its own
                // message; the original exception is kept as the inner exception.
                throw new ContentMappingException("Cast error while mapping the content to the business classes", icex);
            }
            catch (Exception ex)
            {
                // This also catches the ContentMappingException thrown for a bad id above, so
                // callers get it wrapped as the inner exception of a generic mapping error.
                throw new ContentMappingException("Error while mapping the content to the business classes", ex);
            }

            return activity;
        }

        /// <summary>
        /// subActivityIndex is not read; the result is always the sub-activity with index 0 and
        /// number 18.
        /// </summary>
        BC.Global.SubActivity BC.ContentAccess.IActivityReader.GetSubActivity(int subActivityIndex)
        {
            int idSubActivity;
            Hashtable slices;
            BC.RightWordWithoutReco.SubActivityRightWordWithoutReco subActivity;
            ECGS.Zone wordSlice;
            BC.Global.Sentence formerLeftSentence, formerRightSentence, formerSentence;
            BC.Global.LinkPosition aux_LinkPos0;
            BC.Global.Link aux_Link0;
            Collection<BC.Global.Link> aux_Links;
            BC.Global.LinkPosition aux_LinkPos1;

            try
            {
                /* By design, this activity has only the sub-activity 18 */
                idSubActivity = 18;
                // Slices is a Hashtable keyed by SliceType whose values are SliceCollections; if
                // ContentObject is not an AIRightWord, the cast throws and is reported as a cast
                // error.
                slices = ((ECGS.AIRightWord)this.ContentObject).Sentence.Slices;

                subActivity = new BC.RightWordWithoutReco.SubActivityRightWordWithoutReco();
                // The sub-activity id is the activity id followed directly by "18", with no
                // separator, for example a 20-character id becomes a 22-character one.
                subActivity.ActivityId = new SelvivikId(_activityId.ToString() + idSubActivity);
                subActivity.Index = 0;

                // The blank is defined by the WordZone slices; without at least one of them, the
                // else branch throws "no WordZone information".
                if (slices != null
                    && slices.ContainsKey(ECGSEnums.SliceType.WordZone)
                    && ((ECGS.SliceCollection)slices[ECGSEnums.SliceType.WordZone]).Slices.Count > 0)
                {
                    // Only the first WordZone slice is used. IndexStart and IndexEnd are inclusive
                    // character positions in the sentence text, as the Substring length IndexEnd -
                    // IndexStart + 1 below shows.
                    wordSlice = (ECGS.Zone)((ECGS.SliceCollection)slices[ECGSEnums.SliceType.WordZone]).Slices[0];
                    formerLeftSentence = new BC.Global.Sentence();
                    formerRightSentence = new BC.Global.Sentence();
                    formerSentence = new BC.Global.Sentence();

                    if (((ECGS.AIRightWord)this.ContentObject).Sentence.Text.Length >= wordSlice.IndexStart)
                    {
                        formerLeftSentence.Transcriptions.Add(BC.Global.TranscriptionType.WritingText,
                            ((ECGS.AIRightWord)this.ContentObject).Sentence.Text.Substring(0, wordSlice.IndexStart));
                    }
                    // When the word ends on the last character, no text follows it and the right
                    // part gets no WritingText transcription at all.
                    if (((ECGS.AIRightWord)this.ContentObject).Sentence.Text.Length > wordSlice.IndexEnd + 1)
                    {
                        formerRightSentence.Transcriptions.Add(BC.Global.TranscriptionType.WritingText,
                            ((ECGS.AIRightWord)this.ContentObject).Sentence.Text.Substring(wordSlice.IndexEnd + 1));
                    }
                    if (((ECGS.AIRightWord)this.ContentObject).Sentence.Text.Length > wordSlice.IndexEnd)
                    {
                        formerSentence.Transcriptions.Add(BC.Global.TranscriptionType.WritingText,
                            ((ECGS.AIRightWord)this.ContentObject).Sentence.Text.Substring(wordSlice.IndexStart, wordSlice.IndexEnd - wordSlice.IndexStart + 1));
                    }

                    // Part ids are activity id + "_18_" + L, R or M; the letter is the prefix that
                    // GetPositionsOfContextualForms tests on the sentence id to pick the left,
                    // right or word range.
                    formerLeftSentence.Id = new SelvivikId(_activityId.ToString() +
                        "_" + idSubActivity + "_" + "L");
                    formerRightSentence.Id = new SelvivikId(_activityId.ToString() +
                    "_" + idSubActivity + "_" + "R");
                    formerSentence.Id = new SelvivikId(_activityId.ToString() +
                    "_" + idSubActivity + "_" + "M");

                    // Each transcription slice is sent to the part that wholly contains it: it
                    // ends before the word, starts after it, or lies inside it. A slice that
                    // crosses a word boundary matches none of these tests and is dropped. Only the
                    // text is copied, not the position. The next four blocks apply the same rule
                    // to the other transcription types.
                    if (slices.ContainsKey(ECGSEnums.SliceType.HiddenTranscription))
                    {
                        foreach (ECGS.Transcription hiddenTranscription in ((ECGS.SliceCollection)slices[ECGSEnums.SliceType.HiddenTranscription]).Slices)
                        {
                            if (hiddenTranscription.IndexEnd < wordSlice.IndexStart)
                            {
                                formerLeftSentence.Transcriptions.Add(BC.Global.TranscriptionType.HiddenTranscription,
                                    hiddenTranscription.Text);
                            }
                            else if (hiddenTranscription.IndexStart > wordSlice.IndexEnd)
                            {
                                formerRightSentence.Transcriptions.Add(BC.Global.TranscriptionType.HiddenTranscription,
                                    hiddenTranscription.Text);
                            }
                            else if (hiddenTranscription.IndexStart >= wordSlice.IndexStart
                                     && hiddenTranscription.IndexEnd <= wordSlice.IndexEnd)
                            {
                                formerSentence.Transcriptions.Add(BC.Global.TranscriptionType.HiddenTranscription,
                                    hiddenTranscription.Text);
                            }
                        }
                    }

                    if (slices.ContainsKey(ECGSEnums.SliceType.AssessedPhoneticTranscription))
                    {
                        foreach (ECGS.Transcription assessedPhoneticTranscription in ((ECGS.SliceCollection)slices[ECGSEnums.SliceType.AssessedPhoneticTranscription]).Slices)
                        {
                            if (assessedPhoneticTranscription.IndexEnd < wordSlice.IndexStart)
                            {
                                formerLeftSentence.Transcriptions.Add(BC.Global.TranscriptionType.AssessedPhoneticTranscription,
                                    assessedPhoneticTranscription.Text);
                            }
                            else if (assessedPhoneticTranscription.IndexStart > wordSlice.IndexEnd)
                            {
                                formerRightSentence.Transcriptions.Add(BC.Global.TranscriptionType.AssessedPhoneticTranscription,
                                    assessedPhoneticTranscription.Text);
                            }
                            else if (assessedPhoneticTranscription.IndexStart >= wordSlice.IndexStart
                                     && assessedPhoneticTranscription.IndexEnd <= wordSlice.IndexEnd)
                            {
                                formerSentence.Transcriptions.Add(BC.Global.TranscriptionType.AssessedPhoneticTranscription,
                                    assessedPhoneticTranscription.Text);
                            }
                        }
                    }

                    if (slices.ContainsKey(ECGSEnums.SliceType.AssessedProsodicTranscription))
                    {
                        foreach (ECGS.Transcription transcription in ((ECGS.SliceCollection)slices[ECGSEnums.SliceType.AssessedProsodicTranscription]).Slices)
                        {
                            if (transcription.IndexEnd < wordSlice.IndexStart)
                            {
                                formerLeftSentence.Transcriptions.Add(BC.Global.TranscriptionType.AssessedProsodicTranscription,
                                    transcription.Text);
                            }
                            else if (transcription.IndexStart > wordSlice.IndexEnd)
                            {
                                formerRightSentence.Transcriptions.Add(BC.Global.TranscriptionType.AssessedProsodicTranscription,
                                    transcription.Text);
                            }
                            else if (transcription.IndexStart >= wordSlice.IndexStart
                                     && transcription.IndexEnd <= wordSlice.IndexEnd)
                            {
                                formerSentence.Transcriptions.Add(BC.Global.TranscriptionType.AssessedProsodicTranscription,
                                    transcription.Text);
                            }
                        }
                    }

                    if (slices.ContainsKey(ECGSEnums.SliceType.LiaisonTranscription))
                    {
                        foreach (ECGS.Transcription liaisonTranscription in ((ECGS.SliceCollection)slices[ECGSEnums.SliceType.LiaisonTranscription]).Slices)
                        {
                            if (liaisonTranscription.IndexEnd < wordSlice.IndexStart)
                            {
                                formerLeftSentence.Transcriptions.Add(BC.Global.TranscriptionType.LiaisonTranscription,
                                    liaisonTranscription.Text);
                            }
                            else if (liaisonTranscription.IndexStart > wordSlice.IndexEnd)
                            {
                                formerRightSentence.Transcriptions.Add(BC.Global.TranscriptionType.LiaisonTranscription,
                                    liaisonTranscription.Text);
                            }
                            else if (liaisonTranscription.IndexStart >= wordSlice.IndexStart
                                     && liaisonTranscription.IndexEnd <= wordSlice.IndexEnd)
                            {
                                formerSentence.Transcriptions.Add(BC.Global.TranscriptionType.LiaisonTranscription,
                                    liaisonTranscription.Text);
                            }
                        }
                    }

                    if (slices.ContainsKey(ECGSEnums.SliceType.NonceSphontics))
                    {
                        foreach (ECGS.Transcription nonceSphontics in ((ECGS.SliceCollection)slices[ECGSEnums.SliceType.NonceSphontics]).Slices)
                        {
                            if (nonceSphontics.IndexEnd < wordSlice.IndexStart)
                            {
                                formerLeftSentence.Transcriptions.Add(BC.Global.TranscriptionType.NonceSphontics,
                                    nonceSphontics.Text);
                            }
                            else if (nonceSphontics.IndexStart > wordSlice.IndexEnd)
                            {
                                formerRightSentence.Transcriptions.Add(BC.Global.TranscriptionType.NonceSphontics,
                                    nonceSphontics.Text);
                            }
                            else if (nonceSphontics.IndexStart >= wordSlice.IndexStart
                                     && nonceSphontics.IndexEnd <= wordSlice.IndexEnd)
                            {
                                formerSentence.Transcriptions.Add(BC.Global.TranscriptionType.NonceSphontics,
                                    nonceSphontics.Text);
                            }
                        }
                    }

                    // Link slices follow the same left, right or inside rule as the
                    // transcriptions, but they also keep positions, rebased to the start of the
                    // part that receives them.
                    if (slices.ContainsKey(ECGSEnums.SliceType.ActivityLink))
                    {
                        foreach (ECGS.Link link in ((ECGS.SliceCollection)slices[ECGSEnums.SliceType.ActivityLink]).Slices)
                        {
                            if (link.ActivityType == ECGSEnums.ActivityType.Grammar)
                            {
                                aux_LinkPos0 = new BC.Global.LinkPosition();
                                aux_Link0 = new BC.Global.Link();
                                aux_Link0.ActivityType = Selvivik.TellMeMore.Types.ActivityType.Grammar;
                                // The business link id is built from link.ActivityId and 28, while
                                // the section and title below are looked up with the bare
                                // link.ActivityId.
                                aux_Link0.ActivityId = new SelvivikId(link.ActivityId + 28);

                                // A negative SubActivityItemId adds no sub-point, and the link
                                // then has no AdditionalLinkData.
                                if (link.SubActivityItemId >= 0)
                                {
                                    aux_Link0.AdditionalLinkData = new BC.GrammarLink.GrammarLinkSubPoints();
                                    ((BC.GrammarLink.GrammarLinkSubPoints)aux_Link0.AdditionalLinkData).SubPointList.Add(link.SubActivityItemId);
                                }

                                aux_Link0.ExtraData = Core.GetGrammarLinkSection(new SelvivikId(link.ActivityId));

                                // since the translation language hasn't been set and
                                // the Source field might not be populated yet, we cannot use the overload version
                                // of GetActivityTitle, we need to use an overload version of GetGrammarLinkTitle
                                aux_Link0.Title = Core.GetGrammarLinkTitle(_translationLanguages, new SelvivikId(link.ActivityId));

                                aux_LinkPos0.Link = aux_Link0;

                                // The left part starts at position 0 of the sentence, so positions
                                // before the word are kept as they are.
                                if (link.IndexEnd < wordSlice.IndexStart)
                                {
                                    aux_LinkPos0.BeginIndex = link.IndexStart;
                                    aux_LinkPos0.EndIndex = link.IndexEnd;

                                    formerLeftSentence.Links.Add(aux_LinkPos0);
                                }
                                else if (link.IndexStart > wordSlice.IndexEnd)
                                {
                                    // The right part starts at IndexEnd + 1; with the word at
                                    // 7..9, a link at 11..16 becomes 1..6 in " apples".
                                    aux_LinkPos0.BeginIndex = link.IndexStart - wordSlice.IndexEnd - 1;
                                    aux_LinkPos0.EndIndex = link.IndexEnd - wordSlice.IndexEnd - 1;

                                    formerRightSentence.Links.Add(aux_LinkPos0);
                                }
                                else if(link.IndexStart >= wordSlice.IndexStart
                                        && link.IndexEnd <= wordSlice.IndexEnd)
                                {
                                    // Inside the word, positions are counted from the word start:
                                    // with the word at 7..9, a link at 8..9 becomes 1..2.
                                    aux_LinkPos0.BeginIndex = link.IndexStart - wordSlice.IndexStart;
                                    aux_LinkPos0.EndIndex = link.IndexEnd - wordSlice.IndexStart;

                                    formerSentence.Links.Add(aux_LinkPos0);
                                }
                            }
                            else
                            {
                                aux_Links = new Collection<BC.Global.Link>();
                                // AddActivityLinks may fill several business links for one content
                                // link; each one gets its own LinkPosition with the same span,
                                // rebased by the same rule as grammar links.
                                Core.AddActivityLinks(aux_Links, link.ActivityId, link.SubActivityItemId, link.ActivityType);
                                foreach (BC.Global.Link aux_Link1 in aux_Links)
                                {
                                    aux_LinkPos1 = new BC.Global.LinkPosition();
                                    aux_LinkPos1.Link = aux_Link1;

                                    if (link.IndexEnd < wordSlice.IndexStart)
                                    {
                                        aux_LinkPos1.BeginIndex = link.IndexStart;
                                        aux_LinkPos1.EndIndex = link.IndexEnd;

                                        formerLeftSentence.Links.Add(aux_LinkPos1);
                                    }
                                    else if (link.IndexStart > wordSlice.IndexEnd)
                                    {
                                        aux_LinkPos1.BeginIndex = link.IndexStart - wordSlice.IndexEnd - 1;
                                        aux_LinkPos1.EndIndex = link.IndexEnd - wordSlice.IndexEnd - 1;

                                        formerRightSentence.Links.Add(aux_LinkPos1);
                                    }
                                    else if (link.IndexStart >= wordSlice.IndexStart
                                            && link.IndexEnd <= wordSlice.IndexEnd)
                                    {
                                        aux_LinkPos1.BeginIndex = link.IndexStart - wordSlice.IndexStart;
                                        aux_LinkPos1.EndIndex = link.IndexEnd - wordSlice.IndexStart;

                                        formerSentence.Links.Add(aux_LinkPos1);
                                    }
                                }
                            }
                        }
                    }

                    subActivity.LeftPart = formerLeftSentence;
                    subActivity.RightPart = formerRightSentence;

                    // Words[0] is the right word itself; the bad candidates follow in content
                    // order.
                    subActivity.Words.Add(formerSentence);

                    int candidateIndex = 0;
                    foreach (ECGS.Sentence candidate in ((ECGS.AIRightWord)this.ContentObject).BadCandidates)
                    {
                        // Candidate ids are activity id + "_18_B" + a counter starting at 0, so
                        // the second candidate ends in "_18_B1"; the "B" + index form is what the
                        // readers below parse from the sentence id.
                        subActivity.Words.Add(Core.GetBusinessSentence(_activityId, candidate,
                                                                        _activityId.ToString() + "_" +
                                                                        idSubActivity + "_B" +
                                                                        candidateIndex, false, _translationLanguages));
                        candidateIndex++;
                    }
                }
                else
                {
                    // Thrown inside the try, so the caller receives it wrapped by the generic
                    // catch below.
                    throw new ContentMappingException("There is no WordZone information in the " +
                                                        "content object to delimit the blank.");
                }
            }
            catch (InvalidCastException icex)
            {
                throw new ContentMappingException("Cast error while mapping the content to the business classes", icex);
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
        /// Returns the glossary forms of the selected sentence. The id counter advances for every
        /// glossary slice, including skipped ones, so each FormId is the form's index in the full
        /// collection. Worked example: with three glossary links and the word zone holding the
        /// second, the sentence id "M" returns one form with FormId "1".
        /// </summary>
        Collection<BC.Global.ContextualFormPosition> IContextualFormReader.GetPositionsOfContextualForms()
        {
            Collection<BC.Global.ContextualFormPosition> contextualForms;
            int idCounter, idxStart, idxEnd;
            Hashtable slices;
            int candidateIndex;
            BC.Global.ContextualFormPosition contextualForm;

            try
            {
                contextualForms = new Collection<BC.Global.ContextualFormPosition>();
                idCounter = 0;
                // A range of -1..-1 means "whole sentence": a bad candidate, or a main-sentence id
                // that starts with none of L, M and R, keeps glossary positions unchanged.
                idxStart = -1;
                idxEnd = -1;

                if (_sentenceId != null
                    && _sentenceId.ToString() != null)
                {
                    if (_sentenceId.ToString().StartsWith("B", StringComparison.OrdinalIgnoreCase))
                    {
                        candidateIndex = 0;
                        // "B2" loses its first character and parses to candidate index 2; "Bx"
                        // fails the parse and throws, and an index with no matching candidate
                        // throws from the list itself, both wrapped by the catch.
                        if (Int32.TryParse(_sentenceId.ToString().Remove(0, 1), out candidateIndex))
	                    {
                            slices = ((ECGS.AIRightWord)this.ContentObject).BadCandidates[candidateIndex].Slices;
	                    }
                        else
                        {
                            throw new ContentMappingException("Error while mapping the content to the business classes: sentence id is invalid.");
                        }
                    }
                    else
                    {
                        slices = ((ECGS.AIRightWord)this.ContentObject).Sentence.Slices;

                        if (_sentenceId.ToString().StartsWith("L", StringComparison.OrdinalIgnoreCase))
                        {
                            idxStart = 0;
                            // The left range ends one character before the word; with the word at
                            // 7..9 it is 0..6. These lookups assume a WordZone slice exists: a
                            // missing key gives a null from the Hashtable and a
                            // NullReferenceException, which the catch wraps.
                            idxEnd = (((ECGS.SliceCollection)((ECGS.AIRightWord)this.ContentObject).Sentence.Slices[ECGSEnums.SliceType.WordZone]).Slices[0]).IndexStart - 1;
                        }
                        else if (_sentenceId.ToString().StartsWith("M", StringComparison.OrdinalIgnoreCase))
                        {
                            idxStart = ((ECGS.SliceCollection)((ECGS.AIRightWord)this.ContentObject).Sentence.Slices[ECGSEnums.SliceType.WordZone]).Slices[0].IndexStart;
                            idxEnd = ((ECGS.SliceCollection)((ECGS.AIRightWord)this.ContentObject).Sentence.Slices[ECGSEnums.SliceType.WordZone]).Slices[0].IndexEnd;
                        }
                        else if (_sentenceId.ToString().StartsWith("R", StringComparison.OrdinalIgnoreCase))
                        {
                            idxStart = ((ECGS.SliceCollection)((ECGS.AIRightWord)this.ContentObject).Sentence.Slices[ECGSEnums.SliceType.WordZone]).Slices[0].IndexEnd + 1;
                            idxEnd = ((ECGS.AIRightWord)this.ContentObject).Sentence.Text.Length - 1;
                        }
                    }
                }
                else
                {
                    throw new ContentMappingException("Sentence ID is null");
                }

                // A sentence without GlossaryLink slices yields an empty collection rather than an
                // error.
                if (slices.ContainsKey(ECGSEnums.SliceType.GlossaryLink))
                {
                    foreach (ECGS.GlossaryLink glossary in ((ECGS.SliceCollection)slices[ECGSEnums.SliceType.GlossaryLink]).Slices)
                    {
                        contextualForm = new BC.Global.ContextualFormPosition();

                        contextualForm.FormId = new SelvivikId(idCounter.ToString(CultureInfo.InvariantCulture));

                        /* if its on sentence level */
                        if (idxStart < 0 && idxEnd < 0)
                        {
                            contextualForm.BeginIndex = glossary.IndexStart;
                            contextualForm.EndIndex = glossary.IndexEnd;
                            contextualForms.Add(contextualForm);
                        }
                        /* sentence sentence slice intersection rule: Sl.Start >= Sr.Start && Sl.End <= Sr.End */
                        else if (idxStart <= glossary.IndexStart
                            && idxEnd >= glossary.IndexEnd)
                        {
                            contextualForm.BeginIndex = glossary.IndexStart - idxStart;
                            contextualForm.EndIndex = glossary.IndexEnd - idxStart;
                            contextualForms.Add(contextualForm);
                        }

                        idCounter++;
                    }
                }
            }
            catch (InvalidCastException icex)
            {
                throw new ContentMappingException("Cast error while mapping the content to the business classes", icex);
            }
            catch (Exception ex)
            {
                throw new ContentMappingException("Error while mapping the content to the business classes", ex);
            }

            return contextualForms;
        }

        BC.Global.GlossarizedContextualForm IContextualFormReader.GetGlossarizedContextualForm(SelvivikId formId)
        {
            ECGS.GlossaryLink glossaryLink = null;
            int intFormId = 0;
            BC.Global.GlossarizedContextualForm contextualForm;
            int idSubActivity;

            try
            {
                // formId must be the integer index issued by GetPositionsOfContextualForms; it
                // indexes the full glossary slice collection of the selected sentence.
                if (!Int32.TryParse(formId.ToString(), out intFormId))
                {
                    throw new ContentMappingException("FormId is not valid");
                }

                if (_sentenceId != null
                    && _sentenceId.ToString() != null)
                {
                    if (_sentenceId.ToString().StartsWith("B", StringComparison.OrdinalIgnoreCase))
                    {
                        int candidateIndex = 0;

                        if (Int32.TryParse(_sentenceId.ToString().Remove(0, 1), out candidateIndex))
	                    {
                            // If the candidate has no GlossaryLink key, the Hashtable returns
                            // null, reading Slices then throws, and the catch below wraps the
                            // error; an index out of range is wrapped the same way.
                            glossaryLink = (ECGS.GlossaryLink)((ECGS.SliceCollection)((ECGS.AIRightWord)this.ContentObject).BadCandidates[candidateIndex].Slices[ECGSEnums.SliceType.GlossaryLink]).Slices[intFormId];
	                    }
                        else
                        {
                            throw new ContentMappingException("Error while mapping the content to the business classes: sentence id is invalid.");
                        }
                    }
                    else
                    {
                        // Any non-"B" sentence id uses the main sentence's glossary list, so L, M
                        // and R share one numbering here, matching the full-collection index from
                        // GetPositionsOfContextualForms.
                        glossaryLink = (ECGS.GlossaryLink)((ECGS.SliceCollection)((ECGS.AIRightWord)this.ContentObject).Sentence.Slices[ECGSEnums.SliceType.GlossaryLink]).Slices[intFormId];
                    }
                }
                else
                {
                    throw new ContentMappingException("Sentence ID is null");
                }

                contextualForm = new BC.Global.GlossarizedContextualForm();
                contextualForm.Transcriptions.Add(BC.Global.TranscriptionType.WritingText, glossaryLink.WritingText);
                contextualForm.Transcriptions.Add(BC.Global.TranscriptionType.Phonetic, glossaryLink.Transcription);
                contextualForm.Audio.MediumType = Selvivik.TellMeMore.Types.MediumType.Audio;
                /* audio media for a gloss is an audio - get the medium id for presentation */
                contextualForm.Audio.Reference = Core.GetMediumIdForPresentation(_activityId, glossaryLink.IdSound, ECGSEnums.ActivityType.Glossary,
                ECGSEnums.MediumType.Audio);

                contextualForm.NeutralForm = new BC.Global.NeutralForm();
                contextualForm.NeutralForm.Translations = Core.GetTranslations(_translationLanguages, glossaryLink.Translations);
                contextualForm.NeutralForm.Transcriptions.Add(BC.Global.TranscriptionType.WritingText, glossaryLink.NFWritingText);

                // The conjugation id is the first 8 characters of the activity id, then "0000",
                // then IdNF padded to 8 digits, then 36; IdNF 42 gives the 8 characters +
                // "000000000042" + "36", 22 characters in all.
                contextualForm.NeutralForm.ConjugationId = new SelvivikId(_activityId.ToString().Substring(0, 8) +
                    string.Format(CultureInfo.InvariantCulture, "0000{0:00000000}", glossaryLink.IdNF) +
                    36);


                idSubActivity = 18;

                // Example: sentence id "M" and form id "0" give activity id + "_18_M%0".
                contextualForm.WordPronunciationId = new SelvivikId(_activityId.ToString() + "_" + idSubActivity + "_" + _sentenceId.ToString() + "%"+ formId.ToString()); 

                contextualForm.NeutralForm.CanBeConjugated =
                    Core.FillInGrammaticalCategories(contextualForm.NeutralForm.GrammaticalCategories,
                                                        glossaryLink.GrammarCategories,
                                                        Core.GetCultureFromDisciplineId(_activityId.ToString().Substring(0, 2)),
                                                        _activityId,
                                                        glossaryLink.NFWritingText,
                                                        glossaryLink.Comments);

                // The conjugation id built above is kept only when FillInGrammaticalCategories
                // reports that the neutral form can be conjugated; otherwise it is replaced by
                // SelvivikId.Empty.
                if (!contextualForm.NeutralForm.CanBeConjugated)
                {
                    contextualForm.NeutralForm.ConjugationId = SelvivikId.Empty;
                }

                // Each of the six known comment types is copied into the matching business comment
                // type with its value cast to string; any other key is skipped.
                foreach (ECGSEnums.CommentType commentType in glossaryLink.Comments.Keys)
                {
                    switch (commentType)
                    {
                        case ECGSEnums.CommentType.Meaning:
                            contextualForm.NeutralForm.Comments.Add(Selvivik.TellMeMore.Types.CommentType.Meaning,
                                (string)glossaryLink.Comments[commentType]);
                            break;
                        case ECGSEnums.CommentType.Pronunciation:
                            contextualForm.NeutralForm.Comments.Add(Selvivik.TellMeMore.Types.CommentType.Pronunciation,
                                (string)glossaryLink.Comments[commentType]);
                            break;
                        case ECGSEnums.CommentType.Grammar:
                            contextualForm.NeutralForm.Comments.Add(Selvivik.TellMeMore.Types.CommentType.Grammar,
                                (string)glossaryLink.Comments[commentType]);
                            break;
                        case ECGSEnums.CommentType.Literal:
                            contextualForm.NeutralForm.Comments.Add(Selvivik.TellMeMore.Types.CommentType.Literal,
                                (string)glossaryLink.Comments[commentType]);
                            break;
                        case ECGSEnums.CommentType.Culture:
                            contextualForm.NeutralForm.Comments.Add(Selvivik.TellMeMore.Types.CommentType.Culture,
                                (string)glossaryLink.Comments[commentType]);
                            break;
                        case ECGSEnums.CommentType.TypicalUsers:
                            contextualForm.NeutralForm.Comments.Add(Selvivik.TellMeMore.Types.CommentType.TypicalUsers,
                                (string)glossaryLink.Comments[commentType]);
                            break;
                    }
                }
            }
            catch (InvalidCastException icex)
            {
                throw new ContentMappingException("Cast error while mapping the content to the business classes", icex);
            }
            catch (Exception ex)
            {
                throw new ContentMappingException("Error while mapping the content to the business classes", ex);
            }

            return contextualForm;
        }

        /// <summary>
        /// Uses the same sentence and form-id lookup as GetGlossarizedContextualForm but has no try
        /// block, so parse, cast and index failures reach the caller unwrapped.
        /// </summary>
        ECGS.GlossaryLink IContextualFormReader.GetGlossaryLink(SelvivikId formId)
        {
            ECGS.GlossaryLink glossaryLink = null;
            int intFormId = 0;

            if (!Int32.TryParse(formId.ToString(), out intFormId))
            {
                throw new ContentMappingException("FormId is not valid");
            }

            if (_sentenceId != null
                && _sentenceId.ToString() != null)
            {
                if (_sentenceId.ToString().StartsWith("B", StringComparison.OrdinalIgnoreCase))
                {
                    int candidateIndex = 0;

                    if (Int32.TryParse(_sentenceId.ToString().Remove(0, 1), out candidateIndex))
                    {
                        glossaryLink = (ECGS.GlossaryLink)((ECGS.SliceCollection)((ECGS.AIRightWord)this.ContentObject).BadCandidates[candidateIndex].Slices[ECGSEnums.SliceType.GlossaryLink]).Slices[intFormId];
                    }
                    else
                    {
                        throw new ContentMappingException("Error while mapping the content to the business classes: sentence id is invalid.");
                    }
                }
                else
                {
                    glossaryLink = (ECGS.GlossaryLink)((ECGS.SliceCollection)((ECGS.AIRightWord)this.ContentObject).Sentence.Slices[ECGSEnums.SliceType.GlossaryLink]).Slices[intFormId];
                }
            }
            else
            {
                throw new ContentMappingException("Sentence ID is null");
            }

            return glossaryLink;
        }
        #endregion

        #region ISentenceReader Members
        /// <summary>Return the requested sentence.</summary>
        /// <returns>Sentence content.</returns>
        /// <remarks>
        /// This method is specific of the RightWordWithoutReco level1 class.
        /// </remarks>
        public ECGS.Sentence GetContentSentence()
        {
            // Returns the content sentence, not a part of it: any non-"B" id, including L, M and
            // R, yields the whole main sentence.
            if (_sentenceId != null
                && _sentenceId.ToString() != null)
            {
                if (_sentenceId.ToString().StartsWith("B", StringComparison.OrdinalIgnoreCase))
                {
                    int candidateIndex = 0;

                    if (Int32.TryParse(_sentenceId.ToString().Remove(0, 1), out candidateIndex))
                    {
                        // "B" followed by a number returns that bad candidate; an index with no
                        // matching candidate throws from the list itself, since this method does
                        // not wrap errors.
                        return ((ECGS.AIRightWord)this.ContentObject).BadCandidates[candidateIndex];
                    }
                    else
                    {
                        throw new ContentMappingException("Error while mapping the content to the business classes: sentence id is invalid.");
                    }
                }
                else
                {
                    return ((ECGS.AIRightWord)this.ContentObject).Sentence;
                }
            }
            else
            {
                throw new ContentMappingException("Sentence ID is null");
            }
        }

        #endregion
    }
}
