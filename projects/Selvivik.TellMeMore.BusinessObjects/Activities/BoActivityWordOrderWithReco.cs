// ReSharper disable CheckNamespace
namespace Selvivik.TellMeMore.BusinessObjects.Activities
{
    // ReSharper restore CheckNamespace
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using Selvivik.LanguageRules;
    using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes;
    using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Solution;
    using Selvivik.TellMeMore.BusinessData.Activities.PresentationsData;
    using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
    using Selvivik.TellMeMore.BusinessData.Content.Global;
    using Selvivik.TellMeMore.BusinessData.Content.WordOrder;
    using Selvivik.TellMeMore.BusinessData.Content.WordOrderWithReco;
    using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
    using Selvivik.TellMeMore.BusinessExceptions;
    using Selvivik.TellMeMore.Types;
    using Selvivik.Types;

    /// <summary>
    /// Business object for word order with reco activity.
    /// </summary>
    public class BoActivityWordOrderWithReco 
        : BoActivityExercise<ActivityWordOrderWithReco, SubActivityWordOrderWithReco>
    {
        #region Constructors

        /// <summary>
        /// Initializes the "static" part of the object (once time only for each type of activity).
        /// </summary>
        static BoActivityWordOrderWithReco()
        {
            // Static part of the object
            TypeOfActivity = ActivityType.WordOrderWithReco;
            // With no answer, GetMistake still reports an Incorrect mistake instead of rejecting
            // the call.
            HandlesNoAnswer = true;

            // Only presentation behaviours and answer types registered here are accepted for this
            // activity type.
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.WordOrder);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.ListenSentencesIterative);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.ListenPictureSentence);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.WordByWord);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.CheckList);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.RecoSentenceMgt);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.RecoSentenceMgtWithScenarios);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.RecoSentenceMgtWithFeedbacks);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.WordOrderWithReco);
            // Read by its controls (PresentationActivityBehaviour).
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.RecoThreshold);

            // The index carries the chosen permutation, followed by the recognition score and the
            // oral production; a lone NoAnswer covers a skipped answer (HandlesNoAnswer).
            AddExpectedUserAnswerType(AnswerType.Index);
            AddExpectedUserAnswerType(AnswerType.RecoScore);
            AddExpectedUserAnswerType(AnswerType.OralProduction);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BoActivityWordOrderWithReco" /> class.
        /// This constructor will also read all the data from the database.
        /// </summary>
        /// <param name="activityId">Id of the activty to read.</param>
        /// <param name="activityParameters">Parameters of the activity.</param>
        /// <param name="presentationActivityBehavior">Behaviors of the presentation associated to the activity.</param>
        /// <param name="businessActivityBehavior">Behaviors of the business object associated to the activity.</param>
        /// <param name="translationLanguages">Languages to use for translation.</param>
        /// <param name="activityReader">Activity reader to use</param>
        public BoActivityWordOrderWithReco(
            SelvivikId activityId,
            ActivityParameters activityParameters,
            PresentationActivityBehaviorDictionary presentationActivityBehavior,
            BusinessActivityBehaviorDictionary businessActivityBehavior,
            Collection<string> translationLanguages,
            IActivityReader activityReader)
            : base(activityId, activityParameters, presentationActivityBehavior, businessActivityBehavior, translationLanguages, activityReader)
        {
        }

        #endregion

        #region BoActivityExercise<ActivityWordOrderWithReco,SubActivityWordOrderWithReco> Members

        /// <summary>
        /// Get the number of items for the required sub activity.
        /// </summary>
        /// <param name="subActivityIndex">Index of the subactivity to consider</param>
        /// <returns>Number of items for the sub activity</returns>
        protected sealed override int GetNumberOfItemsForSubActivity(int subActivityIndex)
        {
            // The whole sentence is a single item, so ItemsDone and ItemsCorrect only ever take
            // the values 0 or 1.
            return 1;
        }

        /// <summary>
        /// Computes the activity duration using chronometer.
        /// </summary>
        /// <returns>Duration of the activity</returns>
        protected override int ComputeChronometerDuration()
        {
            // 2 seconds per word to read, 1 second per word to build and read
            return 3 * this.GetSubActivityData(0).Words.Count;
        }

        #endregion

        #region BoActivityPresentation<ActivityWordOrderWithReco,SubActivityWordOrderWithReco> Members

        /// <summary>
        /// Computes the solution to display.
        /// </summary>
        /// <param name="subActivityIndex">Index of the sub activity.</param>
        /// <param name="presentationData">Specific data of the presentation (randomization for example).</param>
        /// <param name="userAnswer">User answer.</param>
        /// <returns>The solution to display.</returns>
        public override CorrectAnswer GetSolution(int subActivityIndex, PresentationData presentationData, UserAnswer userAnswer)
        {
            // The answer is checked before any content is read, so a wrong answer type fails
            // without touching the sub activity data.
            CheckUserAnswer(userAnswer);
            SubActivityWordOrderWithReco data = this.GetSubActivityData(subActivityIndex);

            // Word 0 is never part of the solution, so two entries would leave a single word, with
            // nothing to reorder. Three entries are the minimum.
            if (data.Words.Count <= 2)
            {
                throw new InvalidContentException(TypeOfActivity, string.Format(CultureInfo.CurrentCulture, "Not enough words ({0}) in SubActivityWordOrderWithReco", data.Words.Count));
            }

            // Grammar links are tagged before word 0 is skipped, so word 0 is tagged as well.
            this.UpdateGrammarLinksOfSubActivityData(data);

            CorrectAnswer correctAnswer = new CorrectAnswer();
            {
                // The solution is built from entries 1 to Count - 1. For example, 5 entries give a
                // 4-sentence solution.
                AnswerSentences answerSentences = new AnswerSentences();

                // Remove text tp speech transcription, we want prosody.
                for (int sentenceIndex = 1; sentenceIndex < data.Words.Count; sentenceIndex++)
                {
                    // The transcription is removed from the same Sentence objects that are then
                    // added, so the solution carries them without the PhoneticsSapi entry.
                    data.Words[sentenceIndex].Transcriptions.Remove(TranscriptionType.PhoneticsSapi);
                    answerSentences.Sentences.Add(data.Words[sentenceIndex]);
                }

                // The first word is formatted as the start of a sentence and the last as its end,
                // so the pieces read as one sentence. With three entries these are two different
                // words.
                this.UpdateDefaultTranscription(answerSentences.Sentences[0].Transcriptions, true);
                this.UpdateDefaultTranscription(answerSentences.Sentences[answerSentences.Sentences.Count - 1].Transcriptions, false);

                answerSentences.TypeOfAnswer = AnswerType.AnswerSentences;
                correctAnswer.Answers.Add(answerSentences);
            }

            // Showing the solution counts the item as done but never as correct.
            this.ItemsDone = 1;

            return correctAnswer;
        }

        /// <summary>
        /// Computes the mistake of the user.
        /// </summary>
        /// <param name="subActivityIndex">Index of the sub activity.</param>
        /// <param name="presentationData">Specific data of the presentation (randomization for example).</param>
        /// <param name="userAnswer">User answer.</param>
        /// <returns>The mistake of the user.</returns>
        public override Mistake GetMistake(int subActivityIndex, PresentationData presentationData, UserAnswer userAnswer)
        {
            // ItemsDone is set before the no-answer check, so a skipped sentence still counts as
            // done with no correct item.
            CheckUserAnswer(userAnswer);

            this.ItemsDone = 1;

            // If no answer or skip, return an incorrect mistake
            if (UserDidNotAnswer(userAnswer))
            {
                Mistake incorrect = new Mistake();
                incorrect.TypeOfMistake = MistakeType.Incorrect;
                return incorrect;
            }

            WordOrderCorrection mistakeOrder = new WordOrderCorrection();
            SubActivityWordOrderWithReco data = this.GetSubActivityData(subActivityIndex);

            // Word 0 is removed from the data before the permutation is looked up, so the
            // permutation table is chosen by the remaining word count. For example, 5 entries give
            // the table for 4 words.
            data.Words.RemoveAt(0);

            // Combinations.Instance is indexed first by word count and then by the learner's
            // answer index. The result gives, for each display position, the index of the word
            // placed there.
            int[] index = Combinations.Instance[data.Words.Count][((AnswerIndex)userAnswer.Answers[0]).Index];

            // The correct order
            // Remove text tp speech transcription, we want prosody.
            for (int i = 0; i < index.Length; i++)
            {
                data.Words[index[i]].Transcriptions.Remove(TranscriptionType.PhoneticsSapi);
                mistakeOrder.Sentences.Add(data.Words[index[i]]);
                // A word is in the right place only when its permutation entry equals its
                // position. For example, with [0, 2, 1], position 0 is correct and positions 1 and
                // 2 are wrong.
                if (index[i] == i)
                {
                    mistakeOrder.AreAtCorrectPosition.Add(i);
                }
                else
                {
                    mistakeOrder.AreAtBadPosition.Add(i);
                }
            }

            // Index 0 is taken as the correct order. Any other index is reported as
            // Incomprehensible, even when some words are in the right place.
            mistakeOrder.TypeOfMistake = (((AnswerIndex)userAnswer.Answers[0]).Index == 0) ? MistakeType.OK : MistakeType.Incomprehensible;

            // Start and end formatting is applied only when the order is correct, because only
            // then are the first and last entries the true ends of the sentence.
            if (mistakeOrder.TypeOfMistake == MistakeType.OK)
            {
                this.UpdateDefaultTranscription(mistakeOrder.Sentences[0].Transcriptions, true);
                this.UpdateDefaultTranscription(mistakeOrder.Sentences[mistakeOrder.Sentences.Count - 1].Transcriptions, false);
            }

            // ItemsCorrect is 1 only for the correct order and 0 otherwise.
            this.ItemsCorrect = mistakeOrder.TypeOfMistake == MistakeType.OK ? 1 : 0;

            return mistakeOrder;
        }

        /// <summary>
        /// Computes the presentation of the activity.
        /// </summary>
        /// <param name="subActivityIndex">Index of the required sub activity.</param>
        /// <returns>Presentation of the activity.</returns>
        public override SubActivityPresentation<SubActivityWordOrderWithReco> GetSubActivityPresentation(int subActivityIndex)
        {
            // The sub activity data is read fresh here, and the checks and changes below apply to
            // that copy.
            SubActivityPresentation<SubActivityWordOrderWithReco> presentation =
                new SubActivityPresentation<SubActivityWordOrderWithReco>(this.CreatePresentationData()) { SubActivity = this.GetSubActivityData(subActivityIndex) };

            // This uses the same minimum of three entries as GetSolution and RebuildSubActivity,
            // so invalid content is rejected at presentation time.
            if (presentation.SubActivity.Words.Count <= 2)
            {
                throw new InvalidContentException(TypeOfActivity, string.Format(CultureInfo.CurrentCulture, "Not enough words ({0}) in SubActivityWordOrderWithReco", presentation.SubActivity.Words.Count));
            }

            // Compute transtraction (phonetics, detailed text, ...)
            this.ComputeTranscriptions(presentation.SubActivity);

            // Remove text to speech transcription, we want prosody
            foreach (Sentence word in presentation.SubActivity.Words)
            {
                // The transcription is removed before shuffling, so every word, whatever its final
                // position, is without the PhoneticsSapi entry.
                word.Transcriptions.Remove(TranscriptionType.PhoneticsSapi);
            }

            // Mix the words
            MixCollectionIndexes mixCollectionIndexes = new MixCollectionIndexes(
                CollectionMixer<Collection<Sentence>>.Shuffle(presentation.SubActivity.Words, true));
            // The shuffle indexes are stored in the presentation data, so RebuildSubActivity can
            // later restore exactly the same order.
            presentation.UpdatePresentationData(mixCollectionIndexes);

            // Compute also translations for the dico / grammar
            this.UpdateGrammarLinksOfSubActivityData(presentation.SubActivity);

            // Grammar links were tagged after shuffling. They are tagged per sentence, so the
            // order does not change them.
            return presentation;
        }

        /// <summary>
        /// Rebuilds one sub activity data using presentationData.
        /// </summary>
        /// <param name="subActivityIndex">Index of the required sub activity.</param>
        /// <param name="presentationData">Specific data of the presentation (randomization for example).</param>
        /// <returns>Data of the sub activity.</returns>
        public override SubActivityWordOrderWithReco RebuildSubActivity(int subActivityIndex, PresentationData presentationData)
        {
            // This must repeat the steps of GetSubActivityPresentation so that the rebuilt words
            // match what was shown.
            SubActivityWordOrderWithReco subActivityData = this.GetSubActivityData(subActivityIndex);

            if (subActivityData.Words.Count <= 2)
            {
                // This check matches the one in GetSubActivityPresentation, so data that was
                // accepted when presented is also accepted when rebuilt.
                throw new InvalidContentException(TypeOfActivity, string.Format(CultureInfo.CurrentCulture, "Not enough words ({0}) in SubActivityWordOrderWithReco", subActivityData.Words.Count));
            }

            // Compute phonetic, detailed text, ...
            this.ComputeTranscriptions(subActivityData);

            // Remove text to speech transcription, we want prosody
            foreach (Sentence word in subActivityData.Words)
            {
                word.Transcriptions.Remove(TranscriptionType.PhoneticsSapi);
            }

            // Mix the words
            MixCollectionIndexes mixCollectionIndexes = (MixCollectionIndexes)presentationData;
            // The presentation data must be the MixCollectionIndexes created by
            // GetSubActivityPresentation. Any other type makes the cast throw.
            CollectionMixer<Collection<Sentence>>.ReorderCollectionAccordingToMix(subActivityData.Words, mixCollectionIndexes.Items);

            return subActivityData;
        }

        #endregion

        #region BoActivity<ActivityWordOrderWithReco,SubActivityWordOrderWithReco> Members

        /// <summary>
        /// Computes any addition data to the activity object.
        /// </summary>
        protected override void ComputeActivityData()
        {
            // Links are built from sub activity 0 only, which matches the single-item activity.
            GrammarDictionary grammarLinks = this.GetGrammarLinks();
            grammarLinks.FillPrimaryLinkList(this.Activity.Links, -1);
            // Instruction text, tip title and tip text are filled from these string keys.
            this.FillInstruction(this.Activity.Instruction, "STR_WORD_ORDER_RECO_CATCHPHRASE", "STR_WORD_ORDER_RECO_INSTRUCTION", "STR_ACTIVITIES_TIP_Title", "STR_WORD_ORDER_RECO_TIP");
        }

        #endregion

        /// <summary>
        /// Updates the transcription of the beginning of sentences.
        /// </summary>
        /// <param name="transcriptions">Transcriptions to update.</param>
        /// <param name="updateWithBeginingOfSentence">Tell if this with beginning or end of sentence.</param>
        private void UpdateDefaultTranscription(Dictionary<TranscriptionType, string> transcriptions, bool updateWithBeginingOfSentence)
        {
            // Only the Text transcription is reformatted. A missing Text entry makes the indexer
            // throw.
            string defaultText = updateWithBeginingOfSentence
                                     ? CultureRules.FormatTextForBeginningOfSentence(transcriptions[TranscriptionType.Text], this.ActivityLanguage)
                                     : CultureRules.FormatTextForEndOfSentence(transcriptions[TranscriptionType.Text]);
            // Remove followed by Add replaces the existing entry, where Add alone would throw on a
            // duplicate key.
            transcriptions.Remove(TranscriptionType.Text);
            transcriptions.Add(TranscriptionType.Text, defaultText);
        }

        /// <summary>
        /// Computes the transcriptions the presentation needs besides the default one: the forms
        /// of each word at the beginning and at the end of a sentence, as for the word order
        /// without reco.
        /// </summary>
        /// <param name="subActivityWordOrder">Sub activity to consider.</param>
        private void ComputeTranscriptions(SubActivityWordOrder subActivityWordOrder)
        {
            foreach (Sentence word in subActivityWordOrder.Words)
            {
                string transcription = word.Transcriptions[TranscriptionType.Default];
                word.Transcriptions[TranscriptionType.Begin] = CultureRules.FormatTextForBeginningOfSentence(transcription, ActivityLanguage);
                word.Transcriptions[TranscriptionType.End] = CultureRules.FormatTextForEndOfSentence(transcription);
            }
        }

        /// <summary>
        /// Get the grammar links.
        /// </summary>
        /// <returns>Grammar links of the current activity.</returns>
        protected GrammarDictionary GetGrammarLinks()
        {
            // A new dictionary is built on every call, so no state is carried over between calls.
            GrammarDictionary grammarLinks = new GrammarDictionary();

            SubActivityWordOrderWithReco data = this.GetSubActivityData(0);
            foreach (Sentence sentence in data.Words)
            {
                grammarLinks.AddSentenceLinks(sentence, 0, GrammarSection.WordOrder);
            }

            // The V5 links are added from Activity.Links and then removed from it. Each call
            // therefore changes Activity.Links.
            grammarLinks.AddV5LinksAndRemoveFromList(this.Activity.Links, GrammarSection.WordOrder);
            return grammarLinks;
        }

        /// <summary>
        /// Really compute the grammar link on the new sub activity sentences. This is time consuming.
        /// </summary>
        /// <param name="subActivityWordOrder">Sub activity to consider.</param>
        protected void UpdateGrammarLinksOfSubActivityData(SubActivityWordOrder subActivityWordOrder)
        {
            // GetGrammarLinks has already add sentences for bad and ok answers in all activity.
            GrammarDictionary grammarLinks = this.GetGrammarLinks();

            // Reset the Primary Link List
            grammarLinks.FillPrimaryLinkList(this.Activity.Links, -1);

            // Tag link of every sentence in the answer
            foreach (Sentence sentence in subActivityWordOrder.Words)
            {
                // The primary list was reset just above, so only the links of these sentences end
                // up tagged.
                grammarLinks.TagLinksOfSentence(this.Activity.Links, sentence);
            }
        }
    }
}
