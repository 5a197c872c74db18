/*
 * Grades a sorting exercise in which each category box carries its own list of correct sentences,
 * and the learner places sentences from a shared source box into the boxes. The overridden
 * GetSubActivityData fills SourceBox by appending every box's sentences to it, and every other
 * method here reads its data through that override. GetSubActivityPresentation shuffles the source
 * sentences and stores the mix in the presentation data, and RebuildSubActivity reads that mix
 * back to restore the same order. GetSolution sets the inherited ItemsDone, while GetMistake,
 * using IsContainedInCategoryBox, adds to ItemsDone and ItemsCorrect.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Solution;
using Selvivik.TellMeMore.BusinessData.Activities.PresentationsData;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.WordAndThemes;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessObjects.Activities;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes;

namespace Selvivik.TellMeMore.BusinessObjects.Activities
{
    /// <summary>
    /// A sentence is correct in a box only if that box's own CategorySentences holds its Id;
    /// sentences carry no category themselves.
    /// </summary>
    public class BoActivityWordAndThemes : BoActivityExercise<ActivityWordAndThemes, SubActivityWordAndThemes>
    {
        #region Constructors

        public BoActivityWordAndThemes(SelvivikId activityId, ActivityParameters activityParameters, PresentationActivityBehaviorDictionary presentationActivityBehavior, BusinessActivityBehaviorDictionary businessActivityBehavior, Collection<string> translationLanguages, IActivityReader activityReader)
            : base(activityId, activityParameters, presentationActivityBehavior, businessActivityBehavior, translationLanguages, activityReader)
        {
        }

        /// <summary>
        /// Static constructor intended to set static data members which belong to the BoActivityWordAndThemes class.
        /// Data members inherited from the BoActivity base class will be handled by parent's constructor.
        /// </summary>
        static BoActivityWordAndThemes()
        {
            TypeOfActivity = ActivityType.WordAndThemes;

            HandlesNoAnswer = false;

            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.AsSetOfExercises);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.AsAnnotatedExercises);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.AsExplicitExercise);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.AsWordDescriptionExercise);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.AsWordDescriptionExerciseWithAnnotations);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.AsWordTranslationExercise);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.AsVerbsExercise);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.AsProgressiveExercises);

            AddExpectedUserAnswerType(AnswerType.CategoryGroup);
        }

        #endregion



        #region Protected Methods

        /// <summary>
        /// Sums every box's sentences, so boxes of 2, 3 and 1 sentences give 6; GetMistake derives
        /// its expected total the same way.
        /// </summary>
        protected sealed override int GetNumberOfItemsForSubActivity(int subActivityIndex)
        {
            SubActivityWordAndThemes subActivity = GetSubActivityData(subActivityIndex);
            int itemsNumber = 0;
            foreach (CategoryBox currentCategoryBtn in subActivity.CategoryBoxes)
                itemsNumber += currentCategoryBtn.CategorySentences.Count;
            return itemsNumber;
        }

        /// <summary>
        /// Uses sub-activity 0 only: 2, plus 2 per box, plus 3 per item to place. Three boxes and 6
        /// items give 2 + 6 + 18 = 26. It reads the stored ItemsToPlaceCount, not the sum that
        /// GetNumberOfItemsForSubActivity counts.
        /// </summary>
        protected override int ComputeChronometerDuration()
        {
            SubActivityWordAndThemes subActivity = GetSubActivityData(0);
            int chronometerDuration = 2 +
                                                       2 * subActivity.CategoryBoxes.Count +
                                                       3 * subActivity.ItemsToPlaceCount;
            return chronometerDuration;
        }

        /// <summary>
        /// One solution item per box in CategoryBoxes order, listing that box's sentence Ids in
        /// stored order. ItemsDone is assigned the total over all boxes, so the shown solution
        /// counts every word as done.
        /// </summary>
        public override CorrectAnswer GetSolution(int subActivityIndex, PresentationData presentationData, UserAnswer userAnswer)
        {
            CheckUserAnswer(userAnswer);
            CorrectAnswer returnValue = new CorrectAnswer();
            SubActivityWordAndThemes currentSubActivity = GetSubActivityData(subActivityIndex);
            AnswerCategoryGroup currentSubActivitySolution = new AnswerCategoryGroup();
            currentSubActivitySolution.TypeOfAnswer = AnswerType.WordAndFunctions;
            int countItems = 0;
            foreach (CategoryBox categoryBox in currentSubActivity.CategoryBoxes)
            {
                AnswerCategoryGroupItem categoryGroupItem = new AnswerCategoryGroupItem();
                categoryGroupItem.CategoryId = categoryBox.Id;
                foreach (Sentence sentence in categoryBox.CategorySentences)
                {
                    categoryGroupItem.SentenceIds.Add(sentence.Id);
                    countItems++;
                }
                currentSubActivitySolution.Boxes.Add(categoryGroupItem);
            }
            ItemsDone = countItems;
            returnValue.Answers.Add(currentSubActivitySolution);
            return returnValue;
        }

        public override Mistake GetMistake(int subActivityIndex, PresentationData presentationData, UserAnswer userAnswer)
        {
            CheckUserAnswer(userAnswer);
            // Only the first answer is graded; any type other than AnswerCategoryGroup makes the
            // as cast null, and reading Boxes then throws.
            AnswerCategoryGroup currentUserAnswer = userAnswer.Answers[0] as AnswerCategoryGroup;
            SubActivityWordAndThemes currentSubActivity = GetSubActivityData(subActivityIndex);

            return GetMistake(currentUserAnswer.Boxes, currentSubActivity.CategoryBoxes);
        }

        /// <summary>
        /// The mix indexes returned by shuffling the source sentences go into the presentation data
        /// through UpdatePresentationData, so RebuildSubActivity can put a reloaded sub-activity
        /// back in the order shown.
        /// </summary>
        public override SubActivityPresentation<SubActivityWordAndThemes> GetSubActivityPresentation(int subActivityIndex)
        {
            SubActivityPresentation<SubActivityWordAndThemes> currentSubActivityPresentation = new SubActivityPresentation<SubActivityWordAndThemes>(CreatePresentationData());
            currentSubActivityPresentation.SubActivity = GetSubActivityData(subActivityIndex);
            MixCollectionIndexes mixCollectionIndexes = new MixCollectionIndexes(CollectionMixer<Collection<Sentence>>.Shuffle(currentSubActivityPresentation.SubActivity.SourceBox.CategorySentences, true));
            currentSubActivityPresentation.UpdatePresentationData(mixCollectionIndexes);
            return currentSubActivityPresentation;
        }

        public override SubActivityWordAndThemes RebuildSubActivity(int subActivityIndex, PresentationData presentationData)
        {
            SubActivityWordAndThemes currentSubActivity = GetSubActivityData(subActivityIndex);
            // The cast throws InvalidCastException unless the presentation data is the
            // MixCollectionIndexes stored by GetSubActivityPresentation.
            MixCollectionIndexes mixCollectionIndexes = (MixCollectionIndexes)presentationData;
            // The recorded indexes refer to positions in the SourceBox list that
            // GetSubActivityData has just filled, so that list has to hold the sentences the mix
            // was taken from.
            CollectionMixer<Collection<Sentence>>.ReorderCollectionAccordingToMix(currentSubActivity.SourceBox.CategorySentences, mixCollectionIndexes.Items);
            return currentSubActivity;
        }

        /// <summary>
        /// Appends each box's sentences box by box, in CategoryBoxes order and keeping each box's
        /// sentence order, onto whatever SourceBox already holds. SourceBox is therefore filled
        /// only after this override has run.
        /// </summary>
        protected override SubActivityWordAndThemes GetSubActivityData(int subActivityIndex)
        {
            SubActivityWordAndThemes activity = base.GetSubActivityData(subActivityIndex);
            foreach (CategoryBox categoryBox in activity.CategoryBoxes)
            {
                foreach (Sentence sentence in categoryBox.CategorySentences)
                {
                    activity.SourceBox.CategorySentences.Add(sentence);
                }
            }
            return activity;
        }

        protected override void ComputeActivityData()
        {
            FillInstruction(Activity.Instruction, "STR_WORDS_AND_TOPICS_CATCHPHRASE", "STR_WORDS_AND_TOPICS_INSTRUCTION", null, null);
        }

        #endregion



        #region Private Methods

        /// <summary>
        /// Linear search by Id through one box's sentences; GetMistake passes the solution box
        /// matched to the current answer box.
        /// </summary>
        private bool IsContainedInCategoryBox(CategoryBox categoryBox, SelvivikId sentenceId)
        {
            foreach (Sentence sentence in categoryBox.CategorySentences)
            {
                if (sentence.Id.Equals(sentenceId))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Totals the solution sentences first, then grades each answer box against the solution
        /// box with the same Id. The first wrong placement sets WordAndFunctionsWithWrongCategory,
        /// the type the function-sorting activity also uses. ItemLeftUnplaced is chosen only when
        /// nothing was wrong and the counts differ.
        /// </summary>
        private MistakeSentencePlacement GetMistake(ICollection<AnswerCategoryGroupItem> userAnswerBoxes, ICollection<CategoryBox> solutionBoxes)
        {
            MistakeSentencePlacement       mistake      = new MistakeSentencePlacement();
            mistake.TypeOfMistake = MistakeType.None;

            AnswerCategoryGroupItem currentAnswerBox = null;
            CategoryBox             currentSolutionBox = null;
            int countSolutionItem = 0;
            foreach (CategoryBox catBox in solutionBoxes)
            {
                countSolutionItem += catBox.CategorySentences.Count;
            }
            for (int i = 0; i < userAnswerBoxes.Count; i++)
            {
                MistakeSentencePositions       boxMistake       = new MistakeSentencePositions();
                boxMistake.CategoryIndex = i;

                currentAnswerBox = (userAnswerBoxes as Collection<AnswerCategoryGroupItem>)[i];
                foreach (CategoryBox solutionBox in solutionBoxes)
                {
                    if (solutionBox.Id.Equals(currentAnswerBox.CategoryId))
                    {
                        currentSolutionBox = solutionBox;
                    }
                }


                foreach (SelvivikId answerSentenceId in currentAnswerBox.SentenceIds)
                {
                    if (IsContainedInCategoryBox(currentSolutionBox, answerSentenceId))
                    {
                        boxMistake.AreCorrectSentences.Add(answerSentenceId);
                    }
                    else
                    {
                        boxMistake.AreWrongSentences.Add(answerSentenceId);
                        if (mistake.TypeOfMistake.Equals(MistakeType.None))
                        {
                            mistake.TypeOfMistake = MistakeType.WordAndFunctionsWithWrongCategory;
                        }
                    }
                }
                // Right and wrong placements both count as done, while only right ones add to
                // ItemsCorrect; both are added onto the inherited totals.
                ItemsDone += boxMistake.AreCorrectSentences.Count + boxMistake.AreWrongSentences.Count;
                ItemsCorrect += boxMistake.AreCorrectSentences.Count;
                mistake.CategoryBoxMistakes.Add(boxMistake);
            }
            // Example with ItemsDone starting at 0: six solution sentences, five placed and all
            // right, gives 5 ≠ 6 and ItemLeftUnplaced. The unplaced word is then added below,
            // bringing ItemsDone to 6.
            if (!ItemsDone.Equals(countSolutionItem) && mistake.TypeOfMistake.Equals(MistakeType.None))
            {
                mistake.TypeOfMistake = MistakeType.ItemLeftUnplaced;
            }
            // Every word placed counts as done (one of no box too, done wrong), and so does a box word left unplaced,
            // done wrong (see the function-sorting activity).
            ItemsDone += solutionBoxes.SelectMany(solutionBox => solutionBox.CategorySentences)
                .Count(sentence => !userAnswerBoxes.Any(answerBox => answerBox.SentenceIds.Contains(sentence.Id)));
            return mistake;
        }

        #endregion
    }
}
