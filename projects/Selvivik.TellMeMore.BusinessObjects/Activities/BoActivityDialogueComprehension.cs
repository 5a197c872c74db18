/*
 * Base for dialogue comprehension exercises, where each step has one question answered by picking
 * from a list. GetSubActivityPresentation keeps one correct answer and some distractors and
 * records their original indexes as MixCollectionIndexes presentation data. It then strips the
 * correct indexes before the data is sent. GetMistake and GetSolution take that presentation data
 * back, and RebuildSubActivity reloads the sub-activity and reapplies the same order. This lets
 * the learner's index be compared with displayed positions. Each step counts as one item, and
 * subclasses supply how transcriptions are cleaned and which instruction is filled.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Solution;
using Selvivik.TellMeMore.BusinessData.Activities.PresentationsData;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.Dialogue;
using Selvivik.TellMeMore.BusinessData.Content.DialogueComprehension;
using Selvivik.TellMeMore.Entry;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.BusinessExceptions;

namespace Selvivik.TellMeMore.BusinessObjects.Activities
{
    public abstract class BoActivityDialogueComprehension<TActivityDialogueComprehension, TSubActivityDialogueComprehension>
        : BoActivityDialogue<TActivityDialogueComprehension, TSubActivityDialogueComprehension>
        where TActivityDialogueComprehension : ActivityDialogueComprehension
        where TSubActivityDialogueComprehension : SubActivityDialogueComprehension
    {
        protected abstract void CleanTranscriptions(Sentence sentence);
        protected abstract void FillInstruction(SubActivityDialogue subActivityDialogue);
        /// <summary>
        /// Upper limit on the number of wrong answers shown beside the correct one.
        /// </summary>
        private const int MaxDistractors = 3;

        protected BoActivityDialogueComprehension(SelvivikId activityId,
                                                  ActivityParameters activityParameters,
                                                  PresentationActivityBehaviorDictionary presentationActivityBehavior,
                                                  BusinessActivityBehaviorDictionary businessActivityBehavior,
                                                  Collection<string> translationLanguages,
                                                  IActivityReader activityReader)
            : base(activityId, activityParameters, presentationActivityBehavior, businessActivityBehavior, translationLanguages, activityReader)
        {
            // Clamps the configured distractor count. Values from 0 to 3 are kept, while -1 or 5,
            // for example, become 3.
            int nbDistractors = BusinessActivityBehavior[BusinessActivityBehaviorType.DialogueNumberOfDistracters];
            if (nbDistractors < 0 || nbDistractors > MaxDistractors)
            {
                BusinessActivityBehavior[BusinessActivityBehaviorType.DialogueNumberOfDistracters] = MaxDistractors;
            }
        }

        protected override Collection<Link> CleanLinks(Collection<Link> links)
        {
            // Every incoming link is discarded, and a new empty collection is returned whatever
            // the input.
            return new Collection<Link>();
        }

        protected sealed override int GetNumberOfItemsForSubActivity(int subActivityIndex)
        {
            // Sealed so that every dialogue comprehension step counts as exactly one item.
            return 1;
        }

        public override Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes.Mistake GetMistake(int subActivityIndex, 
                                                                                                             PresentationData presentationData, 
                                                                                                             UserAnswer userAnswer)
        {
            CheckUserAnswer(userAnswer);

            // The step counts as done even when the learner did not answer, and that case is
            // graded TooLate.
            ItemsDone = 1;
            if (UserDidNotAnswer(userAnswer))
            {
                Mistake mistake = new Mistake();
                mistake.TypeOfMistake = MistakeType.TooLate;
                return mistake;
            }

            // Only the first answer is graded, and it is read as an AnswerIndex.
            AnswerIndex answer = userAnswer.Answers[0] as AnswerIndex;
            return GetMistake(subActivityIndex, presentationData, answer);
        }

        public override CorrectAnswer GetSolution(int subActivityIndex, 
                                                  PresentationData presentationData, 
                                                  UserAnswer userAnswer)
        {
            CheckUserAnswer(userAnswer);

            // Rebuilding remaps the correct indexes to displayed positions, so the returned index
            // points into the order the learner saw.
            TSubActivityDialogueComprehension sub = RebuildSubActivity(subActivityIndex, presentationData);

            CorrectAnswer correctAnswers = new CorrectAnswer();

            AnswerIndex index = new AnswerIndex();
            index.TypeOfAnswer = AnswerType.Index;
            // Only the first correct index is reported, even when several answers are correct.
            index.Index = sub.CorrectAnswerIndexes[0];

            correctAnswers.Answers.Add(index);

            ItemsDone = 1;

            return correctAnswers;
        }

        /// <summary>
        /// Keeps the first correct answer and up to DialogueNumberOfDistracters wrong ones, shuffled
        /// when ShuffleChoices is set and in content order otherwise. The kept order goes into the
        /// presentation data, and the correct indexes are cleared so the solution is not sent.
        /// </summary>
        public override SubActivityPresentation<TSubActivityDialogueComprehension> GetSubActivityPresentation(int subActivityIndex)
        {
            SubActivityPresentation<TSubActivityDialogueComprehension> presentation = new SubActivityPresentation<TSubActivityDialogueComprehension>(CreatePresentationData());
            presentation.SubActivity = GetSubActivityData(subActivityIndex);

            FillInstruction(presentation.SubActivity);

            // Content with no correct answer cannot be presented, so it is rejected before any
            // mixing.
            if (presentation.SubActivity.CorrectAnswerIndexes.Count == 0)
            {
                throw new InvalidContentException(TypeOfActivity, "No correct answer found");
            }

            // The count is limited by the wrong answers available. With the setting at 3, five
            // answers and one correct answer give min(3,4)=3. Three answers and one correct answer
            // give min(3,2)=2.
            int nbDistractors = Math.Min(BusinessActivityBehavior[BusinessActivityBehaviorType.DialogueNumberOfDistracters],
                                         presentation.SubActivity.Answers.Count - presentation.SubActivity.CorrectAnswerIndexes.Count);
            // Returns the original indexes of the kept answers: one correct answer and
            // nbDistractors wrong ones.
            Collection<int> keptAnswers = CollectionMixer<Collection<DialogueAnswer>>.ChooseAndShuffle(
                presentation.SubActivity.CorrectAnswerIndexes, presentation.SubActivity.Answers, 1, nbDistractors);
            // When ShuffleChoices is 0, sorting restores content order, so {3,0,2} becomes
            // {0,2,3}.
            if (BusinessActivityBehavior[BusinessActivityBehaviorType.ShuffleChoices] == 0)
            {
                List<int> contentOrder = new List<int>(keptAnswers);
                contentOrder.Sort();
                keptAnswers = new Collection<int>(contentOrder);
            }
            // The order is stored before the rebuild, and grading later reapplies this same order.
            presentation.UpdatePresentationData(new MixCollectionIndexes(keptAnswers));

            // Reorders the answers and replaces CorrectAnswerIndexes with displayed positions, so
            // the clearing below empties that remapped collection.
            BuildSubActivityWithPresentationData(presentation.SubActivity, presentation.PresentationData);

            // Cleans every locution of every kept answer through the subclass.
            foreach (DialogueAnswer answer in presentation.SubActivity.Answers)
            {
                foreach (Sentence locution in answer.Locutions)
                {
                    CleanTranscriptions(locution);
                }
            }

            presentation.SubActivity.CorrectAnswerIndexes.Clear();

            return presentation;
        }

        /// <summary>
        /// Reorders the answers as displayed and maps the correct indexes to their displayed
        /// positions. Example: mix {2,0,1} with correct {0} gives displayed correct {1}.
        /// </summary>
        protected override void BuildSubActivityWithPresentationData(TSubActivityDialogueComprehension subActivity, PresentationData presentationData)
        {
            base.BuildSubActivityWithPresentationData(subActivity, presentationData);

            MixCollectionIndexes mixCollectionIndexes = (MixCollectionIndexes)presentationData;
            Collection<int> correctAnswerIndexes = subActivity.CorrectAnswerIndexes;
            // A new collection is built because the old indexes are still needed for the lookup in
            // the loop.
            subActivity.CorrectAnswerIndexes = new Collection<int>();
            // Each displayed position whose original index was correct becomes a correct position.
            // For example, mix {1,3} with correct {3} gives {1}. A correct answer left out of the
            // mix is not kept.
            for (int i = 0; i < mixCollectionIndexes.Items.Count; i++)
            {
                if (correctAnswerIndexes.Contains(mixCollectionIndexes.Items[i]))
                {
                    subActivity.CorrectAnswerIndexes.Add(i);
                }
            }
        }

        /// <summary>
        /// Grades the chosen index against the displayed order: a correct answer gives NoMistake
        /// and one correct item, any other gives a MistakeChoices with the wrong index.
        /// </summary>
        protected Mistake GetMistake(int subActivityIndex, PresentationData presentationData, AnswerIndex answer)
        {
            TSubActivityDialogueComprehension subActivity = RebuildSubActivity(subActivityIndex, presentationData);

            // The index is checked against the rebuilt, displayed answer count, which can be
            // smaller than the content's answer count.
            if (answer.Index < 0 || answer.Index >= subActivity.Answers.Count)
            {
                throw new InvalidUserAnswerException(TypeOfActivity,
                    string.Format(System.Globalization.NumberFormatInfo.InvariantInfo, "AnswerIndex.Index is out of range. Received: {0}, expected:0..{1}",
                    answer.Index, (subActivity.Answers.Count - 1)));
            }

            if (subActivity.CorrectAnswerIndexes.Contains(answer.Index))
            {
                // A correct choice counts one correct item out of the one item done.
                ItemsCorrect = 1;
                Mistake mistake = new Mistake();
                mistake.TypeOfMistake = MistakeType.NoMistake;
                return mistake;
            }

            // A wrong choice records zero correct items and reports the chosen index as the wrong
            // one.
            ItemsCorrect = 0;
            MistakeChoices wrongChoice = new MistakeChoices();
            wrongChoice.TypeOfMistake = MistakeType.WrongChoice;
            wrongChoice.WrongIndexes.Add(answer.Index);
            return wrongChoice;
        }

        public override TSubActivityDialogueComprehension RebuildSubActivity(int subActivityIndex, 
                                                                             PresentationData presentationData)
        {
            TSubActivityDialogueComprehension subData = GetSubActivityData(subActivityIndex);

            // The presentation data must be the one sent with the step. With any other order, the
            // learner's index would point at a different answer.
            BuildSubActivityWithPresentationData(subData, presentationData);

            return subData;
        }
    }
}
