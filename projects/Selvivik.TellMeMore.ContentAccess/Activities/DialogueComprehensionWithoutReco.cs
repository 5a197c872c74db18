/*
 * Maps one dialogue activity from the editorial content model into business objects for
 * comprehension without recognition. It builds the activity summary, one sub-activity per dialogue
 * question with its good and bad answers, and the glossary forms of one sentence. The constructor
 * trims the activity id to 20 characters and passes it to the inherited GenerateContentObject.
 * Every reader then casts ContentObject to AIDialogue. Sentences are addressed by pipe-separated
 * ids naming a question, an answer list and a locution: GetSentenceFromId resolves them, and the
 * contextual-form readers use it to reach the sentence held in _sentenceId. Most readers wrap
 * failures in ContentMappingException.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.Dialogue;
using Selvivik.TellMeMore.BusinessData.Content.DialogueComprehension;
using Selvivik.TellMeMore.BusinessData.Content.DialogueComprehensionWithoutReco;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.ContentAccess.Exceptions;
using Selvivik.TellMeMore.ContentAccess.Interfaces;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using Activity = Selvivik.TellMeMore.BusinessData.Content.Global.Activity;
using AIDialogue = Selvivik.EditorialContent.Exploitation.AIDialogue;
using DialogueAnswer = Selvivik.EditorialContent.Exploitation.DialogueAnswer;
using DialogueQuestion = Selvivik.EditorialContent.Exploitation.DialogueQuestion;
using GlossaryLink = Selvivik.EditorialContent.Exploitation.GlossaryLink;
using Medium = Selvivik.EditorialContent.Exploitation.Medium;
using MediumType = Selvivik.EditorialContent.Exploitation.Enumerations.MediumType;
using Sentence = Selvivik.EditorialContent.Exploitation.Sentence;
using SliceCollection = Selvivik.EditorialContent.Exploitation.SliceCollection;
using SliceType = Selvivik.EditorialContent.Exploitation.Enumerations.SliceType;
using SubActivity = Selvivik.TellMeMore.BusinessData.Content.Global.SubActivity;
using Word = Selvivik.EditorialContent.Exploitation.Word;

namespace Selvivik.TellMeMore.ContentAccess.Activities
{
    /// <summary>
    /// ContentAccess class for the DialogueComprehensionWithoutReco activity.
    /// </summary>
    internal sealed class DialogueComprehensionWithoutReco : Core, IDialogueComprehensionWithoutReco
    {
        #region ContentAccess interface

        /// <summary>
        /// Activity id cut to its first 20 characters. Its first two characters are read as the
        /// discipline id, and it prefixes the sub-activity id and every sentence id built in
        /// GetSubActivity.
        /// </summary>
        private SelvivikId _activityId;
        /// <summary>
        /// ISO 639-1 codes passed to every sentence, grammar-link and glossarized-form lookup. The
        /// collection is held by reference as given.
        /// </summary>
        private Collection<string> _translationLanguages;
        /// <summary>
        /// Pipe-separated id of the single sentence that the contextual-form readers and
        /// GetContentSentence work on. The form readers throw when it is null.
        /// </summary>
        private SelvivikId _sentenceId;

        /// <summary>
        /// Initializes a new instance of the <see cref="DialogueComprehensionWithoutReco"/> class.
        /// </summary>
        /// <param name="activityId">Activity id.</param>
        /// <param name="translationLanguages">Translation languages, specified using ISO 639-1 (two-characther) language codes</param>
        /// <param name="sentenceId">Sentence id.</param>
        internal DialogueComprehensionWithoutReco(SelvivikId activityId, Collection<string> translationLanguages, SelvivikId sentenceId)
        {
            // Substring throws when the id has fewer than 20 characters, so a short id fails here
            // before any content is generated. Any characters beyond the twentieth are dropped.
            _activityId = new SelvivikId(activityId.ToString().Substring(0, 20));
            _translationLanguages = translationLanguages;
            _sentenceId = sentenceId;

            // Called with the trimmed id rather than the raw argument. It runs only after all
            // three fields are stored.
            GenerateContentObject(_activityId);
        }

        /// <summary>
        /// Gets the value of an Activity.
        /// </summary>
        /// <returns>An Activity Object.</returns>
        BusinessData.Content.Global.Activity IActivityReader.GetActivity()
        {
            try
            {
                ActivityDialogueComprehensionWithoutReco bcActivityItem = new ActivityDialogueComprehensionWithoutReco();

                // The first two characters are the discipline id, used to pick both the
                // recognition language and the course culture. Any id that is not exactly 20
                // characters long is rejected.
                if (_activityId != null && _activityId.ToString() != null && _activityId.ToString().Length == 20)
                {
                    bcActivityItem.RecoLanguageId = GetRecoLanguageId(_activityId.ToString().Substring(0, 2));
                    bcActivityItem.CourseLanguage = GetCultureFromDisciplineId(_activityId.ToString().Substring(0, 2));
                }
                else
                {
                    // A null id and an id of the wrong length get different messages. Both are
                    // caught by the general catch below and rewrapped as its inner exception.
                    if (_activityId == null || _activityId.ToString() == null)
                    {
                        throw new ContentMappingException("Activity Id is null");
                    }

                    throw new ContentMappingException("Invalid activity ID: " + _activityId.ToString());
                }

                // Dialogues flagged as unusable in comprehension mode are refused before any
                // counts or links are filled in.
                if (!((AIDialogue)ContentObject).CanBeUsedInComprehensionMode)
                {
                    throw new ContentMappingException("This activity can not be used in comprehension mode");
                }

                // One sub-activity per dialogue question. This matches the indexes GetSubActivity
                // accepts, 0 to Questions.Count - 1.
                bcActivityItem.NumberOfSubActivities = ((AIDialogue)ContentObject).Questions.Count;
                bcActivityItem.NumberOfItems = ContentObject.NumberOfItems;

                // Grammar links are given the translation languages. Every other link type goes
                // through AddActivityLinks with its activity type instead.
                foreach (EditorialContent.Exploitation.Link editorialLink in ContentObject.Links)
                {
                    if (editorialLink.ActivityType == EditorialContent.Exploitation.Enumerations.ActivityType.Grammar)
                    {
                        AddGrammarLink(bcActivityItem.Links, editorialLink.ActivityId, editorialLink.SubActivityItemId, _translationLanguages);
                    }
                    else
                    {
                        AddActivityLinks(bcActivityItem.Links, editorialLink.ActivityId, editorialLink.SubActivityItemId, editorialLink.ActivityType);
                    }
                }

                return bcActivityItem;
            }
            catch (InvalidCastException ex)
            {
                // An InvalidCastException, for example from casting ContentObject to AIDialogue
                // when it holds another type, gets its own message and is kept as the inner
                // exception.
                throw new ContentMappingException("Cast error while mapping the content to the business classes", ex);
            }
            catch (Exception ex)
            {
                // Any other failure, including the ContentMappingExceptions thrown above, is
                // wrapped once more. Callers therefore see the specific reason only through
                // InnerException.
                throw new ContentMappingException("Error while mapping the content to the business classes", ex);
            }
        }

        /// <summary>
        /// Gets the value of a SubActivity.
        /// </summary>
        /// <param name="subActivityIndex">Index of the sub-activity requested (zero based).</param>
        /// <returns>A SubActivity object.</returns>
        /// <exception cref="ContentMappingException">Sub-Activity model does not contain the sub-activity requested</exception>
        SubActivity IActivityReader.GetSubActivity(int subActivityIndex)
        {
            try
            {
                // The numeric value of the activity type enum is used as a tag in both the
                // sub-activity id and every sentence id below.
                int subActivityId = (int)TellMeMore.Types.ActivityType.DialogueComprehensionWithoutReco;
                // Only the upper bound is checked here. A negative index fails in the list indexer
                // and surfaces through the general catch.
                if (((AIDialogue)ContentObject).Questions.Count <= subActivityIndex)
                {
                    throw new ContentMappingException("Subactivity Index does not exist: " + subActivityIndex);
                }
                SubActivityDialogueComprehensionWithoutReco subAct = new SubActivityDialogueComprehensionWithoutReco();

                DialogueQuestion question = ((AIDialogue)ContentObject).Questions[subActivityIndex];

                // goodAnswerIndex counts positions in the editorial answer list, not in
                // subAct.Answers. Sentence ids therefore keep pointing at the source answer even
                // when some good answers are skipped. The counter is reset and reused for bad
                // answers.
                int goodAnswerIndex = 0;
                int sentenceIndex = 0;

                // The sub-activity id is the 20-character activity id followed directly by the
                // digits of the enum value, with no separator.
                subAct.ActivityId = new SelvivikId(_activityId + subActivityId.ToString());
                subAct.Index = subActivityIndex;

                // Only the fields of the existing Image object are set. Without an image medium,
                // Image stays as the new sub-activity created it.
                if (question.Media.ContainsKey(MediumType.Image))
                {
                    subAct.Image.MediumType = TellMeMore.Types.MediumType.Image;
                    subAct.Image.Reference = GetMediumIdForPresentation(_activityId, ((Medium)question.Media[MediumType.Image]).Id, EditorialContent.Exploitation.Enumerations.ActivityType.DialogueComprehensionWithoutReco, MediumType.Image);
                }

                // Unlike the image, a video object is created only when a video medium exists and
                // is null otherwise, so callers must check Video for null.
                if (question.Media.ContainsKey(MediumType.Video))
                {
                    subAct.Video = new TellMeMore.Types.Medium();
                    subAct.Video.MediumType = TellMeMore.Types.MediumType.Video;
                    subAct.Video.Reference = GetMediumIdForPresentation(_activityId, ((Medium)question.Media[MediumType.Video]).Id, EditorialContent.Exploitation.Enumerations.ActivityType.DialogueComprehensionWithoutReco, MediumType.Video);
                }
                else
                {
                    subAct.Video = null;
                }

                // The question sentence id has the form {activityId}_{typeValue}_S{questionIndex}.
                // Answers and locutions extend it with |G or |B segments.
                subAct.ComputerQuestion = GetBusinessSentence(_activityId, question.ComputerQuestion, _activityId + "_" + subActivityId + "_S" + subActivityIndex, false, _translationLanguages);

                int locutionIndex = 0;
                // Example: with three good answers where the second is not usable in comprehension
                // mode, Answers receives G0 and G2 at positions 0 and 1. CorrectAnswerIndexes
                // becomes [0, 1], and their sentence ids end in |G0 and |G2.
                foreach (DialogueAnswer goodAnswer in question.GoodAnswers)
                {
                    if (goodAnswer.CanBeUsedInComprehensionMode)
                    {
                        BusinessData.Content.Dialogue.DialogueAnswer bcDialogue = new BusinessData.Content.Dialogue.DialogueAnswer();

                        bcDialogue.NextQuestionIndex = goodAnswer.NextQuestion;
                        // A null or empty answer text leaves ComputerAnswer null instead of
                        // building a sentence for it.
                        if (!string.IsNullOrEmpty(goodAnswer.ComputerAnswer.Text))
                        {
                            bcDialogue.ComputerAnswer = GetBusinessSentence(_activityId, goodAnswer.ComputerAnswer, _activityId + "_" + subActivityId + "_S" + subActivityIndex + "|G" + goodAnswerIndex, false, _translationLanguages);
                        }
                        else
                        {
                            bcDialogue.ComputerAnswer = null;
                        }

                        foreach (Sentence editorialLocution in goodAnswer.Locutions)
                        {
                            // Locution ids add the locution position as a third segment, so
                            // ..._S1|G0|2 is the third locution of the first good answer of
                            // question 1.
                            BusinessData.Content.Global.Sentence businessLocution = GetBusinessSentence(_activityId, editorialLocution, _activityId + "_" + subActivityId + "_S" + subActivityIndex + "|G" + goodAnswerIndex + "|" + locutionIndex, false, _translationLanguages);
                            bcDialogue.Locutions.Add(businessLocution);
                            locutionIndex++;
                        }
                        // Reset so that each answer's locutions are numbered from 0.
                        locutionIndex = 0;

                        // Recorded before the Add, so the value is the index the answer is about
                        // to take in Answers.
                        subAct.CorrectAnswerIndexes.Add(subAct.Answers.Count);
                        subAct.Answers.Add(bcDialogue);
                    }
                    goodAnswerIndex++;
                }

                // Bad answers are numbered from 0 in their own |B series, independent of the
                // good-answer numbering.
                goodAnswerIndex = 0;
                locutionIndex = 0;

                // Every bad answer is kept, with no comprehension-mode filter. They are appended
                // after the good answers and get no entry in CorrectAnswerIndexes.
                foreach (DialogueAnswer badaAnswer in question.BadAnswers)
                {
                    BusinessData.Content.Dialogue.DialogueAnswer bcDialogue = new BusinessData.Content.Dialogue.DialogueAnswer();

                    bcDialogue.NextQuestionIndex = badaAnswer.NextQuestion;
                    if (!string.IsNullOrEmpty(badaAnswer.ComputerAnswer.Text))
                    {
                        bcDialogue.ComputerAnswer = GetBusinessSentence(_activityId, badaAnswer.ComputerAnswer, _activityId + "_" + subActivityId + "_S" + subActivityIndex + "|B" + goodAnswerIndex, false, _translationLanguages);
                    }
                    else
                    {
                        bcDialogue.ComputerAnswer = null;
                    }

                    foreach (Sentence editorialLocution in badaAnswer.Locutions)
                    {
                        BusinessData.Content.Global.Sentence businessLocution = GetBusinessSentence(_activityId, editorialLocution, _activityId + "_" + subActivityId + "_S" + subActivityIndex + "|B" + goodAnswerIndex + "|" + locutionIndex, false, _translationLanguages);
                        bcDialogue.Locutions.Add(businessLocution);
                        locutionIndex++;
                    }
                    locutionIndex = 0;

                    subAct.Answers.Add(bcDialogue);

                    // Despite its name, the counter here holds the bad-answer position used in the
                    // |B segment.
                    goodAnswerIndex++;
                }

                return subAct;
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
        #endregion

        #region IContextualForm interface
        /// <summary>
        /// Gets the positions of the contextual forms.
        /// </summary>
        /// <returns>The positions of the contextual forms of the sentence.</returns>
        Collection<ContextualFormPosition> IContextualFormReader.GetPositionsOfContextualForms()
        {
            try
            {
                Collection<ContextualFormPosition> navigationalFormPositions = new Collection<ContextualFormPosition>();
                Sentence sentence;
                // The sentence is resolved from _sentenceId through GetSentenceFromId, and a null
                // id is rejected before any parsing.
                if (_sentenceId != null && _sentenceId.ToString() != null)
                {
                    sentence = GetSentenceFromId(_sentenceId);
                }
                else
                {
                    throw new ContentMappingException("Sentence ID is null");
                }

                // Form ids are simply the zero-based position of each glossary link in the
                // sentence's glossary slice, written with the invariant culture. GetGlossaryLink
                // and GetGlossarizedContextualForm parse them back to that same position.
                int formCounter = 0;

                // A sentence without a glossary slice yields an empty collection rather than an
                // error.
                if (sentence.Slices.ContainsKey(SliceType.Glossary))
                {
                    foreach (GlossaryLink glossaryLink in ((SliceCollection)sentence.Slices[SliceType.Glossary]).Slices)
                    {
                        ContextualFormPosition bcNavigationalFormPosition = new ContextualFormPosition();
                        // Start and end indexes are copied from the glossary link as stored, with
                        // no conversion.
                        bcNavigationalFormPosition.BeginIndex = glossaryLink.IndexStart;
                        bcNavigationalFormPosition.EndIndex = glossaryLink.IndexEnd;
                        bcNavigationalFormPosition.FormId = new SelvivikId(formCounter.ToString(CultureInfo.InvariantCulture));

                        navigationalFormPositions.Add(bcNavigationalFormPosition);

                        formCounter++;
                    }
                }

                return navigationalFormPositions;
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
        /// Gets the contextual form.
        /// </summary>
        /// <param name="formId">The form id.</param>
        /// <returns>The contextual forms.</returns>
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

                int formIndex = 0;
                // The form id must parse as an integer, namely the position produced by
                // GetPositionsOfContextualForms. This overload of int.TryParse uses the current
                // culture.
                if (!int.TryParse(formId.ToString(), out formIndex))
                {
                    throw new ContentMappingException("FormId is not valid");
                }

                // The inherited GetGlossarizedForm receives both the original form id and its
                // parsed position, together with this activity type and the translation languages.
                return GetGlossarizedForm(_activityId, _sentenceId, formId, sentence, formIndex, _translationLanguages, TellMeMore.Types.ActivityType.DialogueComprehensionWithoutReco);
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
        /// Gets the glossary link corresponding to a formId.
        /// </summary>
        /// <param name="formId">The form id.</param>
        /// <returns>A glossary link</returns>
        GlossaryLink IContextualFormReader.GetGlossaryLink(SelvivikId formId)
        {
            // This reader has no try/catch. A failing cast or lookup therefore reaches the caller
            // as its original exception, and only the errors raised here are
            // ContentMappingExceptions.
            Sentence sentence;
            if (_sentenceId != null && _sentenceId.ToString() != null)
            {
                sentence = GetSentenceFromId(_sentenceId);
            }
            else
            {
                throw new ContentMappingException("Sentence ID is null");
            }

            int formIndex = 0;
            if (!int.TryParse(formId.ToString(), out formIndex))
            {
                throw new ContentMappingException("FormId is not valid");
            }

            // Indexing happens only when a glossary slice exists, its list is non-null and the
            // position is below its count. A missing slice or a position past the end gives the
            // same error.
            if (sentence.Slices.ContainsKey(SliceType.Glossary) &&
                ((SliceCollection)sentence.Slices[SliceType.Glossary]).Slices != null &&
                ((SliceCollection)sentence.Slices[SliceType.Glossary]).Slices.Count > formIndex)
            {
                return (GlossaryLink)((SliceCollection)sentence.Slices[SliceType.Glossary]).Slices[formIndex];
            }
            else
            {
                throw new ContentMappingException("Can not find glossary link.");
            }
        }

        #endregion


        /// <summary>
        /// Returns sentence corresponding to its id
        /// </summary>
        public Sentence GetContentSentence()
        {
            // Resolves _sentenceId directly, without the null check that the contextual-form
            // readers perform first.
            return GetSentenceFromId(_sentenceId);
        }


        /// <summary>
        /// Parses a pipe-separated sentence id and walks the dialogue to the sentence it names.
        /// S{q} is question q's computer sentence. S{q}|G{a} or S{q}|B{a} is the computer answer of
        /// good or bad answer a, and a third segment picks one of that answer's locutions. Example:
        /// S2|B1|0 returns Questions[2].BadAnswers[1].Locutions[0]. Any other shape throws
        /// ContentMappingException. Indexes are not range-checked, so out-of-range values fail in
        /// the list indexers.
        /// </summary>
        private Sentence GetSentenceFromId(SelvivikId sentenceId)
        {
            string[] splittedSentenceId = sentenceId.ToString().Split(new char[] { '|' });
            int indexOfS = 0;
            int localSentenceIndex = 0;
            int locutionIndex = 0;

            // The first segment must start with S, and the rest of it must parse as the question
            // index.
            if (splittedSentenceId.Length > 0 && splittedSentenceId[0].StartsWith("S", StringComparison.Ordinal))
            {
                splittedSentenceId[0] = splittedSentenceId[0].Remove(0, 1);
                if (!int.TryParse(splittedSentenceId[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out indexOfS))
                {
                    throw new ContentMappingException("Invalid sentence ID: " + sentenceId.ToString());
                }
            }
            else
            {
                throw new ContentMappingException("Invalid sentence ID: " + sentenceId.ToString());
            }

            // A bare S segment selects the question's own computer sentence.
            if (splittedSentenceId.Length == 1)
            {
                return ((AIDialogue)ContentObject).Questions[indexOfS].ComputerQuestion;
            }
            else if (splittedSentenceId[1].StartsWith("G", StringComparison.Ordinal))
            {
                splittedSentenceId[1] = splittedSentenceId[1].Remove(0, 1);
                if (!int.TryParse(splittedSentenceId[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out localSentenceIndex))
                {
                    throw new ContentMappingException("Invalid sentence ID: " + sentenceId.ToString());
                }

                // Two segments select the answer's computer answer and three select one of its
                // locutions. Four or more segments fall through to the error below.
                if (splittedSentenceId.Length == 2)
                {
                    return ((AIDialogue)ContentObject).Questions[indexOfS].GoodAnswers[localSentenceIndex].ComputerAnswer;
                }
                else if (splittedSentenceId.Length == 3)
                {
                    if (!int.TryParse(splittedSentenceId[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out locutionIndex))
                    {
                        throw new ContentMappingException("Invalid sentence ID: " + sentenceId.ToString());
                    }

                    return ((AIDialogue)ContentObject).Questions[indexOfS].GoodAnswers[localSentenceIndex].Locutions[locutionIndex];
                }
                throw new ContentMappingException("Invalid sentence ID: " + sentenceId.ToString());
            }
            else if (splittedSentenceId[1].StartsWith("B", StringComparison.Ordinal))
            {
                // Same parsing as the good-answer branch, applied to the BadAnswers list.
                splittedSentenceId[1] = splittedSentenceId[1].Remove(0, 1);
                if (!int.TryParse(splittedSentenceId[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out localSentenceIndex))
                {
                    throw new ContentMappingException("Invalid sentence ID: " + sentenceId.ToString());
                }


                if (splittedSentenceId.Length == 2)
                {
                    return ((AIDialogue)ContentObject).Questions[indexOfS].BadAnswers[localSentenceIndex].ComputerAnswer;
                }
                else if (splittedSentenceId.Length == 3)
                {
                    if (!int.TryParse(splittedSentenceId[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out locutionIndex))
                    {
                        throw new ContentMappingException("Invalid sentence ID: " + sentenceId.ToString());
                    }

                    return ((AIDialogue)ContentObject).Questions[indexOfS].BadAnswers[localSentenceIndex].Locutions[locutionIndex];
                }
                throw new ContentMappingException("Invalid sentence ID: " + sentenceId.ToString());
            }
            else
            {
                // A second segment starting with neither G nor B is rejected.
                throw new ContentMappingException("Invalid sentence ID: " + sentenceId.ToString());
            }
        }
    }
}
