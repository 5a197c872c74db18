using System.Collections.Generic;
using System.Collections.ObjectModel;

using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Solution;
using Selvivik.TellMeMore.BusinessData.Activities.PresentationsData;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Content.MediumWordAssociation;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.BusinessObjects.Activities
{
    /// <summary>
    /// BoActivityMediumWordAssociation Class, base class of BoActivityMediumWordAssociation and BoActivityMediumWordAssociationWithoutReco.
    /// </summary>
    /// <typeparam name="TActivity"></typeparam>
    /// <typeparam name="TSubActivity"></typeparam>
    public abstract class BoActivityMediumWordAssociation<TActivity, TSubActivity> : BoActivityExercise<TActivity, TSubActivity>
        where TActivity : ActivityMediumWordAssociation
        where TSubActivity : SubActivityMediumWordAssociation
    {
        /// <summary>
        /// Upper bound on distractors shown with the correct word, so at most 5 choices.
        /// </summary>
        private const int MaxDistractors = 4;

        /// <summary>
        /// Protected constructor.
        /// </summary>
        /// <param name="activityId">See <see cref="IActivity.Id">IActivity.Id</see>.</param>
        /// <param name="activityParameters">See <see cref="IActivity.Parameters">IActivity.Parameters</see>.</param>
        /// <param name="presentationActivityBehavior">See <see cref="IActivity.PresentationBehaviors">IActivity.PresentationBehaviors</see>.</param>
        /// <param name="businessActivityBehavior">See <see cref="IActivity.BusinessBehaviors">IActivity.BusinessBehaviors</see>.</param>
        /// <param name="translationLanguages">See <see cref="IActivity.TranslationLanguages">IActivity.TranslationLanguages</see>.</param>
        /// <param name="activityReader">See <see cref="IActivity.ActivityReader">IActivity.ActivityReader</see>.</param>
        protected BoActivityMediumWordAssociation(SelvivikId activityId, ActivityParameters activityParameters, PresentationActivityBehaviorDictionary presentationActivityBehavior, BusinessActivityBehaviorDictionary businessActivityBehavior, Collection<string> translationLanguages, IActivityReader activityReader)
            : base(activityId, activityParameters, presentationActivityBehavior, businessActivityBehavior, translationLanguages, activityReader)
        {
        }

        /// <summary>
        /// Get a sub activity from CM according to its index in the activity and check its number of distractors.
        /// </summary>
        /// <param name="subActivityIndex">The index of the subactivity in the activity.</param>
        /// <returns>The corresponding SubActivity.</returns>
        protected override TSubActivity GetSubActivityData(int subActivityIndex)
        {
            // Clamps the distractor count after loading, because the valid upper bound depends on
            // how many words this sub-activity has.
            TSubActivity subActivity = base.GetSubActivityData(subActivityIndex);

            int distractorNumber = BusinessActivityBehavior[BusinessActivityBehaviorType.MediumWordAssociationNumberOfDistracters];

            // Negative or oversized settings fall back to the maximum rather than failing.
            if ((distractorNumber < 0) || (distractorNumber > MaxDistractors))
            {
                distractorNumber = MaxDistractors;
            }

            // Words include the correct one, so at most Count - 1 distractors exist, e.g. 3 words
            // allow 2. With a single word this gives 0 distractors.
            if (distractorNumber >= subActivity.Words.Count)
            {
                distractorNumber = subActivity.Words.Count - 1;
            }

            // Max 4 distractors (behavior : 1 to 4 + the correct one) 
            BusinessActivityBehavior[BusinessActivityBehaviorType.MediumWordAssociationNumberOfDistracters] = distractorNumber;

            // The clamped value is written back into the shared behavior dictionary, so later
            // reads such as the chronometer see it.
            return subActivity;
        }

        /// <summary>
        /// Clean the Transcriptions dictionary.
        /// </summary>
        /// <param name="transcriptions">The Transcriptions dictionary to clean.</param>
        protected virtual void CleanTranscriptions(Dictionary<TranscriptionType, string> transcriptions)
        {
            // nothing
        }

        /// <summary>
        /// Build the sub activity with the presentation data.
        /// </summary>
        /// <param name="subActivity">The SubActivity needing data.</param>
        /// <param name="presentationData">The PresentationData pseudorandomly generated or reconstructed from db.</param>
        protected virtual void BuildSubActivityWithPresentationData(TSubActivity subActivity, PresentationData presentationData)
        {
            // Sort the Words given the shuffle information
            CollectionMixer<Collection<Sentence>>.ReorderCollectionAccordingToMix(subActivity.Words, ((MixCollectionIndexes)presentationData).Items);

            // Remove underused informations
            foreach (Sentence word in subActivity.Words)
            {
                // Runs after reordering; subclasses drop transcription kinds they do not display.
                CleanTranscriptions(word.Transcriptions);
            }
        }

        /// <summary>
        /// Get the number of items in a sub activity.
        /// </summary>
        /// <param name="subActivityIndex">The index of the subActivity concerning.</param>
        /// <returns>The number of items in the subactivity.</returns>
        protected sealed override int GetNumberOfItemsForSubActivity(int subActivityIndex)
        {
            // Each sub-activity is graded as exactly one item.
            return 1;
        }

        /// <summary>
        /// Compute the duration of the chronometer.
        /// </summary>
        /// <returns>The duration of the chronometer in seconds.</returns>
        protected override int ComputeChronometerDuration()
        {
            // Two seconds per distractor, e.g. 4 distractors gives 8 seconds. With 0 distractors
            // the duration is 0.
            return 2 * BusinessActivityBehavior[BusinessActivityBehaviorType.MediumWordAssociationNumberOfDistracters];
        }

        /// <summary>
        /// Get the mistakes made by the user for a subactivity.
        /// </summary>
        /// <param name="subActivityIndex">The index of the subActivity concerning.</param>
        /// <param name="presentationData">The random data to be used.</param>
        /// <param name="userAnswer">The UserAnswer given.</param>
        /// <returns>A Mistake containing the answer of the user.</returns>
        public override Mistake GetMistake(int subActivityIndex, PresentationData presentationData, UserAnswer userAnswer)
        {
            // Validates the answer before Answers[0] is read below.
            CheckUserAnswer(userAnswer);

            // One item per sub-activity, so done is always 1 and correct is set only on the right
            // choice.
            ItemsDone = 1;

            // A lone NoAnswer, accepted where HandlesNoAnswer is set, is a skipped word.
            if (UserDidNotAnswer(userAnswer))
            {
                Mistake noAnswer = new Mistake();
                noAnswer.TypeOfMistake = MistakeType.NoAnswer;
                return noAnswer;
            }

            Mistake mistake;
            MixCollectionIndexes choicePresentationData = (MixCollectionIndexes)presentationData;
            // Items maps displayed position to original word index; original index 0 is the
            // correct word, so choosing the position holding 0 is correct.
            if (choicePresentationData.Items[((AnswerIndex)userAnswer.Answers[0]).Index] == 0) // The candidate choice is the null one ? (Which index in the mix ?)
            {
                mistake = new Mistake();
                mistake.TypeOfMistake = MistakeType.Correct;
                ItemsCorrect = 1;

            }
            else
            {
                // A wrong choice records the displayed position the learner picked, not the
                // original word index.
                mistake = new MistakeChoice();
                mistake.TypeOfMistake = MistakeType.Choice;
                ((MistakeChoice)mistake).WrongIndex = ((AnswerIndex)userAnswer.Answers[0]).Index;
            }

            return mistake;
        }

        /// <summary>
        /// Get the solution for a subactivity.
        /// </summary>
        /// <param name="subActivityIndex">The index of the subActivity concerning.</param>
        /// <param name="presentationData">The presentation data.</param>
        /// <param name="userAnswer">The UserAnswer given.</param>
        /// <returns>A Solution containing the correct position(s).</returns>
        public override CorrectAnswer GetSolution(int subActivityIndex, PresentationData presentationData, UserAnswer userAnswer)
        {
            CheckUserAnswer(userAnswer);

            CorrectAnswer correctAnswer = new CorrectAnswer();
            AnswerIndex answerIndex = new AnswerIndex();
            MixCollectionIndexes candidatePresentationData = (MixCollectionIndexes)presentationData;
            // The displayed position of original index 0 is the correct answer, e.g. Items [2,0,1]
            // gives position 1.
            answerIndex.Index = candidatePresentationData.Items.IndexOf(0); // Which index in the mix is the corresponding correct candidate ?
            correctAnswer.Answers.Add(answerIndex);
            return correctAnswer;
        }


        /// <summary>
        /// Get the sub activity presentation with a choice of the answer.
        /// </summary>
        /// <param name="subActivityIndex"></param>
        public override SubActivityPresentation<TSubActivity> GetSubActivityPresentation(int subActivityIndex)
        {
            // The data must be loaded first so the distractor count is clamped before it is used
            // for shuffling.
            SubActivityPresentation<TSubActivity> subActivityPresentation = new SubActivityPresentation<TSubActivity>(CreatePresentationData());

            // Loading here also writes the clamped distractor count back into
            // BusinessActivityBehavior.
            subActivityPresentation.SubActivity = GetSubActivityData(subActivityIndex);

            // Do not use SimplePresentation because a candidate can be null
            MixCollectionIndexes choicePresentationData = new MixCollectionIndexes(
                CollectionMixer<Collection<Sentence>>.ChooseAndShuffle(0,
                subActivityPresentation.SubActivity.Words,
                BusinessActivityBehavior[BusinessActivityBehaviorType.MediumWordAssociationNumberOfDistracters]
                ));

            // Since I don't use SimplePresentationBase (as in BoActivityMultipleChoice), I don't use the return value
            subActivityPresentation.UpdatePresentationData(choicePresentationData);

            // Build the presentation/sub activity
            BuildSubActivityWithPresentationData(subActivityPresentation.SubActivity, subActivityPresentation.PresentationData);

            // The returned sub-activity's words are already in shuffled order and trimmed of
            // unused transcriptions.
            return subActivityPresentation;
        }


        /// <summary>
        /// Return SubActivity data from SubActivityIndex, by building an instance of SubActivityClass, fullfilling its attributes
        /// and build choices with corresponding informations in Word class.
        /// </summary>
        /// <param name="subActivityIndex">The index of the subactivity in the content.</param>
        /// <param name="presentationData">The pseudorandom data presented to the user.</param>
        /// <returns>The SubActivity with the correct order.</returns>
        public override TSubActivity RebuildSubActivity(int subActivityIndex, PresentationData presentationData)
        {
            // Get the needed data
            TSubActivity subActivity = GetSubActivityData(subActivityIndex);

            // Build the presentation/subactivity
            BuildSubActivityWithPresentationData(subActivity, presentationData);

            // The stored shuffle is replayed so the rebuilt order matches what the learner saw.
            return subActivity;
        }
    }
}
