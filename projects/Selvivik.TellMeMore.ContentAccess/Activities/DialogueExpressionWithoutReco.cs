/*
 * Turns the editorial content of a dialogue activity into business objects: an activity summary,
 * one sub-activity per dialogue question with its answers and locutions, and the glossary
 * positions inside one chosen sentence. The constructor keeps the first 20 characters of the
 * activity id and then calls GenerateContentObject. Every reader after that works from the base
 * class's ContentObject, cast to AIDialogue. The sentence id given to the constructor is parsed by
 * GetSentenceFromId as "S<question>", "S<question>|G<answer>" or
 * "S<question>|G<answer>|<locution>". Most readers wrap any failure, including their own
 * ContentMappingException, in a new ContentMappingException.
 */
namespace Selvivik.TellMeMore.ContentAccess.Activities
{
    using System;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using Selvivik.EditorialContent.Exploitation;
    using Selvivik.EditorialContent.Exploitation.Enumerations;
    using Selvivik.TellMeMore.BusinessData.Content;
    using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
    using Selvivik.TellMeMore.BusinessData.Content.DialogueExpressionWithoutReco;
    using Selvivik.TellMeMore.BusinessData.Content.Dialogue;
    using Selvivik.TellMeMore.BusinessData.Content.Global;
    using Selvivik.TellMeMore.ContentAccess.Exceptions;
    using Selvivik.TellMeMore.ContentAccess.Interfaces;
    using Selvivik.Types;
    using DialogueAnswer = Selvivik.EditorialContent.Exploitation.DialogueAnswer;
    using Sentence = Selvivik.EditorialContent.Exploitation.Sentence;

    /// <summary>
    /// Content access for dialogue expression activities without recognition.
    /// </summary>
    internal sealed class DialogueExpressionWithoutReco : Core, IDialogueExpressionWithoutReco, IActivityReader, IContextualFormReader, ISentenceReader
    {
        /// <summary>
        /// ActivityId
        /// </summary>
        private SelvivikId _activityId;

        /// <summary>
        /// _translationLanguages 
        /// </summary>
        private Collection<string> _translationLanguages;

        /// <summary>
        /// sentence Id
        /// </summary>
        private SelvivikId _sentenceId;

        /// <summary>
        /// Initializes a new instance of the <see cref="DialogueExpressionWithoutReco" /> class.
        /// </summary>
        /// <param name="activityId">Activity Selvivik Id.</param>
        /// <param name="translationLanguages">Translation languages.</param>
        /// <param name="sentenceId">The sentence id to get </param>
        internal DialogueExpressionWithoutReco(SelvivikId activityId, Collection<string> translationLanguages, SelvivikId sentenceId)
        {
            // Substring throws if the id's text is shorter than 20 characters. Keeping only the
            // first 20 means an id with a suffix appended reduces back to its activity id, such as
            // the activity id plus "1" that GetSubActivity builds.
            _activityId = new SelvivikId(activityId.ToString().Substring(0, 20));
            _translationLanguages = translationLanguages;
            _sentenceId = sentenceId;
            
            // This must follow the truncation so the content is generated for the 20-character id,
            // and the readers below depend on ContentObject afterwards.
            GenerateContentObject(this._activityId);
        }

        #region IActivityReader Members

        /// <summary>
        /// Reads the Activity from the content DB and returns it as an object.
        /// </summary>
        /// <returns>Returns a class with all the activity generic content.</returns>
        Activity IActivityReader.GetActivity()
        {
            Activity activity;
            try
            {
                ActivityDialogueExpressionWithoutReco activityDialogueExpressionWithoutReco =
                        new ActivityDialogueExpressionWithoutReco();

                // Only a 20-character id is mapped. Its first two characters, for example "AB"
                // from "AB..." followed by 18 more characters, select both the recognition
                // language and the course culture.
                if (_activityId != null && _activityId.ToString() != null &&
                    _activityId.ToString().Length == 20)
                {
                    activityDialogueExpressionWithoutReco.RecoLanguageId = GetRecoLanguageId(_activityId.ToString().Substring(0, 2));
                    activityDialogueExpressionWithoutReco.CourseLanguage = GetCultureFromDisciplineId(_activityId.ToString().Substring(0, 2));
                }
                else
                {
                    // A null id and an id of the wrong length give different messages. Either
                    // exception is then caught below and wrapped as the inner exception of a
                    // general mapping error.
                    if (_activityId == null || _activityId.ToString() == null)
                    {
                        throw new ContentMappingException("Activity Id is null");
                    }
                    
                    throw new ContentMappingException("Invalid activity ID: " + _activityId.ToString());
                }

                // The sub-activity count is the number of dialogue questions. If the content is
                // not an AIDialogue, the cast throws InvalidCastException, which is handled by the
                // first catch.
                activityDialogueExpressionWithoutReco.NumberOfSubActivities = ((AIDialogue)ContentObject).Questions.Count;
                activityDialogueExpressionWithoutReco.NumberOfItems = ContentObject.NumberOfItems;

                // Grammar links are added with the translation languages. Every other link keeps
                // its own activity type and gets no languages.
                foreach (Selvivik.EditorialContent.Exploitation.Link link in ContentObject.Links)
                {
                    if (link.ActivityType == ActivityType.Grammar)
                    {
                        AddGrammarLink(activityDialogueExpressionWithoutReco.Links, link.ActivityId, link.SubActivityItemId, _translationLanguages);
                    }
                    else
                    {
                        AddActivityLinks(activityDialogueExpressionWithoutReco.Links, link.ActivityId, link.SubActivityItemId, link.ActivityType);
                    }
                }

                activity = activityDialogueExpressionWithoutReco;
            }
            catch (InvalidCastException ex)
            {
                // This catch must come before the catch for Exception. Otherwise cast failures
                // would not get their own message.
                throw new ContentMappingException("Cast error while mapping the content to the business classes", ex);
            }
            catch (Exception ex)
            {
                // This also catches the ContentMappingExceptions thrown inside the try, so a
                // caller finds the specific message in the inner exception.
                throw new ContentMappingException("Error while mapping the content to the business classes", ex);
            }

            return activity;
        }

        /// <summary>
        /// Reads the Subactivity from given index and returns it as an object.
        /// </summary>
        /// <param name="subActivityIndex">Subactivity index.</param>
        /// <returns>Returns the sub activity from given index.</returns>
        SubActivity IActivityReader.GetSubActivity(int subActivityIndex)
        {
            SubActivity Subactivity;
            try
            {
                // The logical index is fixed at 1. So every sub-activity's ActivityId is the
                // activity id followed by "1", and every sentence key it builds contains "_1_".
                int logicalIndex = 1;
                // Only indexes at or past the question count are rejected here. A negative index
                // is left to the Questions indexer, and whatever that throws is wrapped below.
                if (((AIDialogue)ContentObject).Questions.Count <= subActivityIndex)
                {
                    throw new ContentMappingException("Subactivity Index does not exist: " + subActivityIndex);
                }
                
                
                SubActivityDialogueExpressionWithoutReco subactivityDialogue = new SubActivityDialogueExpressionWithoutReco();
                DialogueQuestion contentSubactivity = ((AIDialogue)ContentObject).Questions[subActivityIndex];

                //// Physical (numeric) index for the Answer
                int answerindex = 0;

                //// Physical (numeric) index for the locution.
                int locutionindex = 0;

                subactivityDialogue.ActivityId = new SelvivikId(_activityId.ToString() + logicalIndex);
                subactivityDialogue.Index = subActivityIndex;

                //// Media
                if (contentSubactivity.Media.ContainsKey(MediumType.Image))
                {
                    // The image is written into the sub-activity's existing Image object. The
                    // video is created only when present and is set to null otherwise, so a null
                    // Video means there is no video.
                    subactivityDialogue.Image.MediumType = Selvivik.TellMeMore.Types.MediumType.Image;
                    subactivityDialogue.Image.Reference = GetMediumIdForPresentation(_activityId, ((Medium)contentSubactivity.Media[MediumType.Image]).Id, ActivityType.PhonosimilarListeningDiscrimination, MediumType.Image);
                }

                //// Media Video
                if (contentSubactivity.Media.ContainsKey(MediumType.Video))
                {
                    subactivityDialogue.Video = new Selvivik.TellMeMore.Types.Medium();
                    subactivityDialogue.Video.MediumType = Selvivik.TellMeMore.Types.MediumType.Video;
                    subactivityDialogue.Video.Reference = GetMediumIdForPresentation(_activityId, ((Medium)contentSubactivity.Media[MediumType.Video]).Id, ActivityType.PhonosimilarListeningDiscrimination, MediumType.Video);
                }
                else
                {
                    subactivityDialogue.Video = null;
                }

                //// Take the sentences
                subactivityDialogue.ComputerQuestion = GetBusinessSentence(_activityId, contentSubactivity.ComputerQuestion, _activityId + "_" + logicalIndex + "_S" + subActivityIndex, false, _translationLanguages);

                //// Take the answers
                foreach (DialogueAnswer AnswerIt in contentSubactivity.GoodAnswers)
                {
                    // Each good answer becomes one business answer, in content order. NextQuestion
                    // is copied as it is, without checking it against the question count.
                    TellMeMore.BusinessData.Content.Dialogue.DialogueAnswer Answer = new TellMeMore.BusinessData.Content.Dialogue.DialogueAnswer();
                    Answer.NextQuestionIndex = AnswerIt.NextQuestion;

                    // An answer whose computer text is null or empty gets a null ComputerAnswer
                    // rather than an empty sentence.
                    if (!string.IsNullOrEmpty(AnswerIt.ComputerAnswer.Text))
                    {
                        // Answer keys extend the question key with "|G" and the answer position.
                        // For activity id A, sub-activity 2 and answer 1, the key is A +
                        // "_1_S2|G1".
                        Answer.ComputerAnswer = GetBusinessSentence(_activityId, AnswerIt.ComputerAnswer, _activityId + "_" + logicalIndex + "_S" + subActivityIndex + "|G" + answerindex, false, _translationLanguages);
                    }
                    else
                    {
                        Answer.ComputerAnswer = null;
                    }

                    //// ASR sentences
                    foreach (Sentence sentenceit in AnswerIt.Locutions)
                    {
                        // Locution keys add "|" and the locution position within its answer. For
                        // example, A + "_1_S2|G1|0" is the first locution of that answer.
                        // locutionindex is reset after each answer, so every answer's locutions
                        // start at 0.
                        TellMeMore.BusinessData.Content.Global.Sentence businessSentence = GetBusinessSentence(_activityId, sentenceit, _activityId + "_" + logicalIndex + "_S" + subActivityIndex + "|G" + answerindex + "|" + locutionindex, false, _translationLanguages);
                        Answer.Locutions.Add(businessSentence);

                        //// I update the physical index
                        locutionindex++;
                    }

                    //// I reset the physical index
                    locutionindex = 0;

                    //// Add the Answer
                    subactivityDialogue.Answers.Add(Answer);

                    //// I update the physical index
                    answerindex++;
                }

                Subactivity = subactivityDialogue;
            }
            catch (InvalidCastException ex)
            {
                throw new ContentMappingException("Cast error while mapping the content to the business classes", ex);
            }
            catch (Exception ex)
            {
                throw new ContentMappingException("Error while mapping the content to the business classes", ex);
            }

            return Subactivity;
        }

        #endregion

        #region IContextualFormReader Members

        /// <summary>
        /// Gets all contextual forms
        /// </summary>
        /// <returns>Contextual forms</returns>
        Collection<ContextualFormPosition> IContextualFormReader.GetPositionsOfContextualForms()
        {
            Sentence sentence;
            Collection<ContextualFormPosition> contextualFormPositionCollection;

            try
            {
                // The collection is created first so that a sentence without glossary links yields
                // an empty collection instead of null.
                contextualFormPositionCollection = new Collection<ContextualFormPosition>();

                // A null sentence id is rejected here. The exception is still caught and wrapped
                // by the general catch below.
                if (_sentenceId != null && _sentenceId.ToString() != null)
                {
                    sentence = GetSentenceFromId(_sentenceId);
                }
                else
                {
                    throw new ContentMappingException("Sentence ID is null");
                }

                int count = 0;
                // Each glossary link slice becomes one position, in slice order. Its FormId is the
                // ordinal as invariant text, "0" for the first link, "1" for the second, and so
                // on. The two readers below parse that number back into the slice index.
                if (sentence.Slices.ContainsKey(Selvivik.EditorialContent.Exploitation.Enumerations.SliceType.GlossaryLink))
                {
                    // The slice entry is cast to SliceCollection and each slice to GlossaryLink. A
                    // mismatch throws InvalidCastException and reaches the cast-specific catch.
                    foreach (Selvivik.EditorialContent.Exploitation.GlossaryLink currentSlice in ((Selvivik.EditorialContent.Exploitation.SliceCollection)sentence.Slices[Selvivik.EditorialContent.Exploitation.Enumerations.SliceType.GlossaryLink]).Slices)
                    {
                        ContextualFormPosition currentContextualFormPosition = new ContextualFormPosition();
                        currentContextualFormPosition.BeginIndex = currentSlice.IndexStart;
                        currentContextualFormPosition.EndIndex = currentSlice.IndexEnd;
                        currentContextualFormPosition.FormId = new SelvivikId(count.ToString(CultureInfo.InvariantCulture));
                        contextualFormPositionCollection.Add(currentContextualFormPosition);
                        count++;
                    }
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

            return contextualFormPositionCollection;
        }

        /// <summary>
        /// Gets a glossarized form
        /// </summary>
        /// <param name="formId">Form id</param>
        /// <returns>Glossarized form</returns>
        GlossarizedContextualForm IContextualFormReader.GetGlossarizedContextualForm(SelvivikId formId)
        {
            Sentence sentence;
            try
            {
                // The sentence is resolved again on every call. No result from the positions
                // reader is kept between calls.
                if (_sentenceId != null && _sentenceId.ToString() != null)
                {
                    sentence = GetSentenceFromId(_sentenceId);
                }
                else
                {
                    throw new ContentMappingException("Sentence ID is null");
                }

                int glossaryIndex = 0;
                // The form id must be integer text such as "2", as produced by
                // GetPositionsOfContextualForms. This overload of TryParse uses the current
                // culture, unlike the invariant parsing in GetSentenceFromId.
                if (!int.TryParse(formId.ToString(), out glossaryIndex))
                {
                    throw new ContentMappingException("FormId is not valid");
                }

                // Both the raw form id and its parsed index are passed on, together with the
                // activity type of this reader.
                return GetGlossarizedForm(_activityId, _sentenceId, formId, sentence, glossaryIndex, _translationLanguages, Selvivik.TellMeMore.Types.ActivityType.DialogueExpressionWithoutReco);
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
        /// gets the GlossaryLink corresponding to the specified formId.
        /// </summary>
        /// <param name="formId">The form id.</param>
        /// <returns>The corresponding GlossaryLink.</returns>
        Selvivik.EditorialContent.Exploitation.GlossaryLink IContextualFormReader.GetGlossaryLink(SelvivikId formId)
        {
            // This reader has no try block, so exceptions from GetSentenceFromId or from the casts
            // below reach the caller unwrapped.
            Sentence sentence;
            if (_sentenceId != null && _sentenceId.ToString() != null)
            {
                sentence = GetSentenceFromId(_sentenceId);
            }
            else
            {
                throw new ContentMappingException("Sentence ID is null");
            }

            int glossaryIndex = 0;
            if (!int.TryParse(formId.ToString(), out glossaryIndex))
            {
                throw new ContentMappingException("FormId is not valid");
            }

            // All three conditions are checked before indexing, so a missing slice type, a null
            // slice list or an index past the end all lead to the final exception. For example,
            // with three links, form id "3" fails the Count check.
            if (sentence.Slices.ContainsKey(Selvivik.EditorialContent.Exploitation.Enumerations.SliceType.GlossaryLink) && 
                ((Selvivik.EditorialContent.Exploitation.SliceCollection)sentence.Slices[Selvivik.EditorialContent.Exploitation.Enumerations.SliceType.GlossaryLink]).Slices != null && 
                ((Selvivik.EditorialContent.Exploitation.SliceCollection)sentence.Slices[Selvivik.EditorialContent.Exploitation.Enumerations.SliceType.GlossaryLink]).Slices.Count > glossaryIndex)
            {
                return (Selvivik.EditorialContent.Exploitation.GlossaryLink)((Selvivik.EditorialContent.Exploitation.SliceCollection)sentence.Slices[Selvivik.EditorialContent.Exploitation.Enumerations.SliceType.GlossaryLink]).Slices[glossaryIndex];
            }

            throw new ContentMappingException("Can not find glossary link.");
        }

        #endregion

        #region ISentenceReader Members

        /// <summary>
        /// Gets the content sentence that was asked.
        /// </summary>
        /// <returns>
        /// Sentence.
        /// </returns>
        public Selvivik.EditorialContent.Exploitation.Sentence GetContentSentence()
        {
            // Unlike the contextual-form readers, this does no null check and no wrapping, so
            // errors from GetSentenceFromId reach the caller as they are.
            return GetSentenceFromId(_sentenceId);
        }

        /// <summary>
        /// Gets the sentence corresponding to the specified sentence id.
        /// </summary>
        /// <param name="sentenceId">The sentence id.</param>
        /// <returns>The corresponding sentence.</returns>
        private Sentence GetSentenceFromId(SelvivikId sentenceId)
        {
            // The id splits on "|" into up to three segments. For example, "S1|G0|2" means
            // question 1, good answer 0, locution 2. Only the first two segments carry a letter
            // prefix.
            string[] stringIds = sentenceId.ToString().Split('|');
            int sentenceIndex = 0;
            int answerIndex = 0;
            int locutionIndex = 0;

            // The first segment must begin with "S". The letter is removed before the rest is
            // parsed with invariant culture, so "S12" gives question index 12.
            if (stringIds.Length > 0 && stringIds[0].StartsWith("S", StringComparison.Ordinal))
            {
                stringIds[0] = stringIds[0].Remove(0, 1);
                if (!int.TryParse(stringIds[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out sentenceIndex))
                {
                    throw new ContentMappingException("Invalid sentence ID: " + sentenceId.ToString());
                }
            }
            else
            {
                throw new ContentMappingException("Invalid sentence ID: " + sentenceId.ToString());
            }

            // we have a dialogue with the question : S0
            if (stringIds.Length == 1)
            {
                // A single segment such as "S3" names the computer question of question 3. The
                // index is not range-checked here, and an out-of-range value is left to the
                // Questions indexer.
                return ((AIDialogue)ContentObject).Questions[sentenceIndex].ComputerQuestion;
            }

            // we have an answer: S0|G0
            else if (stringIds[1].StartsWith("G", StringComparison.Ordinal))
            {
                // The second segment must begin with "G". Any other prefix, as in "S0|X1", falls
                // to the final exception.
                stringIds[1] = stringIds[1].Remove(0, 1);
                if (!int.TryParse(stringIds[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out answerIndex))
                {
                    throw new ContentMappingException("Invalid sentence ID: " + sentenceId.ToString());
                }

                // we have an answer, S0|G0
                if (stringIds.Length == 2)
                {
                    // Two segments, as in "S0|G1", name the computer answer of good answer 1. That
                    // value may be the content's empty-text answer, which GetSubActivity maps to
                    // null.
                    return ((AIDialogue)ContentObject).Questions[sentenceIndex].GoodAnswers[answerIndex].ComputerAnswer;
                }

                // Finally we have a locution, S0|G0|0
                else if (stringIds.Length == 3)
                {
                    // The third segment is a bare number with no letter prefix. Ids with four or
                    // more segments are rejected by the else branch below.
                    if (!int.TryParse(stringIds[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out locutionIndex))
                    {
                        throw new ContentMappingException("Invalid sentence ID: " + sentenceId.ToString());
                    }

                    return ((AIDialogue)ContentObject).Questions[sentenceIndex].GoodAnswers[answerIndex].Locutions[locutionIndex];
                }
                else
                {
                    throw new ContentMappingException("Invalid sentence ID: " + sentenceId.ToString());
                }
            }
            else // we don't have an answer
            {
                throw new ContentMappingException("Invalid sentence ID: " + sentenceId.ToString());
            }
        }

        #endregion
    }
}
