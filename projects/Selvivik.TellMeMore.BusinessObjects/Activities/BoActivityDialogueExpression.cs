/*
 * Holds the scoring and presentation logic shared by dialogue-expression activities, where each
 * sub-activity is one item and the expected reply is the content's answer at index 0.
 * GetSubActivityPresentation loads the sub-activity, lets the subclass fill its instruction,
 * records an unshuffled answer order in the presentation data and passes each answer locution to
 * the subclass cleaning hook. GetMistake later rebuilds the sub-activity from that presentation
 * data and scores the chosen index, while GetSolution always points at index 0. Both set
 * ItemsDone, and GetMistake also sets ItemsCorrect, so callers read those counters after scoring.
 */
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Solution;
using Selvivik.TellMeMore.BusinessData.Activities.PresentationsData;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.Dialogue;
using Selvivik.TellMeMore.BusinessData.Content.DialogueExpression;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessObjects.Activities
{
    public abstract class BoActivityDialogueExpression<TActivityDialogueExpression, TSubActivityDialogueExpression> : BoActivityDialogue<TActivityDialogueExpression, TSubActivityDialogueExpression>
        where TActivityDialogueExpression : ActivityDialogueExpression
        where TSubActivityDialogueExpression : SubActivityDialogueExpression
    {
        protected BoActivityDialogueExpression(SelvivikId activityId, ActivityParameters activityParameters, PresentationActivityBehaviorDictionary presentationActivityBehavior, BusinessActivityBehaviorDictionary businessActivityBehavior, Collection<string> translationLanguages, IActivityReader activityReader)
            : base(activityId, activityParameters, presentationActivityBehavior, businessActivityBehavior, translationLanguages, activityReader)
        {}

        /// <summary>
        /// Ignores its argument and returns a new empty collection, so no content link reaches an
        /// expression sub-activity.
        /// </summary>
        protected override Collection<Link> CleanLinks(Collection<Link> links)
        {
            return new Collection<Link>();
        }

        /// <summary>
        /// Sealed so every expression subclass counts exactly one item; ItemsDone and ItemsCorrect
        /// below therefore only ever take the values 0 or 1.
        /// </summary>
        protected sealed override int GetNumberOfItemsForSubActivity(int subActivityIndex)
        {
            return 1;
        }

        public override CorrectAnswer GetSolution(int subActivityIndex, PresentationData presentationData, UserAnswer userAnswer)
        {
            // Runs before ItemsDone is set, so if the check throws, the item is not marked done.
            CheckUserAnswer(userAnswer);

            var correctAnswer = new CorrectAnswer();

            var answer = new AnswerIndex();
            // Index 0 is the expected reply only because GetSubActivityPresentation records the
            // identity order instead of shuffling.
            answer.Index = 0;
            correctAnswer.Answers.Add(answer);

            // Showing the solution marks the single item done but leaves ItemsCorrect as it was.
            ItemsDone = GetNumberOfItemsForSubActivity(subActivityIndex);

            return correctAnswer;
        }

        public override TSubActivityDialogueExpression RebuildSubActivity(int subActivityIndex, PresentationData presentationData)
        {
            TSubActivityDialogueExpression subActivityData = GetSubActivityData(subActivityIndex);

            // Applies the stored presentation data to the freshly read sub-activity, so GetMistake
            // checks the answer against the same data that was presented.
            BuildSubActivityWithPresentationData(subActivityData, presentationData);

            return subActivityData;
        }

        /// <summary>
        /// The answers keep the content order, so the expected reply stays at index 0; the
        /// presentation data records that order for RebuildSubActivity.
        /// </summary>
        public override SubActivityPresentation<TSubActivityDialogueExpression> GetSubActivityPresentation(int subActivityIndex)
        {
            // The new presentation wraps a fresh presentation data object, which
            // UpdatePresentationData fills below.
            SubActivityPresentation<TSubActivityDialogueExpression> presentation = new SubActivityPresentation<TSubActivityDialogueExpression>(CreatePresentationData());
            presentation.SubActivity = GetSubActivityData(subActivityIndex);

            FillInstruction(presentation.SubActivity);

            // Builds the identity order: with three answers it records 0, 1, 2, so nothing is
            // shuffled and answer 0 stays the expected reply when GetMistake and GetSolution score
            // it.
            Collection<int> answersOrder = new Collection<int>();
            for (int i = 0; i < presentation.SubActivity.Answers.Count; i++)
            {
                answersOrder.Add(i);
            }
            presentation.UpdatePresentationData(new MixCollectionIndexes(answersOrder));

            // Every locution of every answer goes through the subclass hook; the variant without
            // recognition strips the Text transcription here, and the other variants leave it.
            foreach (DialogueAnswer answer in presentation.SubActivity.Answers)
            {
                foreach (Sentence locution in answer.Locutions)
                {
                    CleanTranscriptions(locution);
                }
            }

            return presentation;
        }

        /// <summary>
        /// The single item is done whatever the reply; only the expected reply, index 0, counts
        /// as correct. No reply is reported as TooLate, as for the comprehension.
        /// </summary>
        public override Mistake GetMistake(int subActivityIndex, PresentationData presentationData, UserAnswer userAnswer)
        {
            CheckUserAnswer(userAnswer);

            // Set before the no-answer check, so a missed reply still counts the single item as
            // done.
            ItemsDone = GetNumberOfItemsForSubActivity(subActivityIndex);
            Mistake mistake = new Mistake();
            if (UserDidNotAnswer(userAnswer))
            {
                // ItemsCorrect is left unchanged on this path.
                mistake.TypeOfMistake = MistakeType.TooLate;
                return mistake;
            }

            // The first answer is read as the chosen answer's position among the rebuilt
            // sub-activity's answers.
            AnswerIndex answer = (AnswerIndex)userAnswer.Answers[0];
            TSubActivityDialogueExpression subActivity = RebuildSubActivity(subActivityIndex, presentationData);
            // With three answers, valid indexes are 0 to 2; an index of 3 or -1 throws with the
            // message text "expected:0..2".
            if (answer.Index < 0 || answer.Index >= subActivity.Answers.Count)
            {
                throw new InvalidUserAnswerException(TypeOfActivity,
                    string.Format(System.Globalization.NumberFormatInfo.InvariantInfo, "AnswerIndex.Index is out of range. Received: {0}, expected:0..{1}",
                    answer.Index, (subActivity.Answers.Count - 1)));
            }

            // An index of 0 scores NoMistake and sets ItemsCorrect to 1; any other valid index
            // scores WrongChoice and sets it to 0.
            if (answer.Index == 0)
            {
                mistake.TypeOfMistake = MistakeType.NoMistake;
                ItemsCorrect = GetNumberOfItemsForSubActivity(subActivityIndex);
            }
            else
            {
                mistake.TypeOfMistake = MistakeType.WrongChoice;
                ItemsCorrect = 0;
            }

            return mistake;
        }

        /// <summary>
        /// Called on each locution of every answer while the presentation is built; a subclass
        /// changes the sentence in place.
        /// </summary>
        protected abstract void CleanTranscriptions(Sentence sentence);

        /// <summary>
        /// Called on the freshly read sub-activity before the answer order is recorded, to set its
        /// instruction strings.
        /// </summary>
        protected abstract void FillInstruction(SubActivityDialogue subActivityDialogue);
    }
}
