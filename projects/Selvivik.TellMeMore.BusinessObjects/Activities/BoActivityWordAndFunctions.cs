/*
 * Grades a sorting exercise in which the learner places sentences into category boxes, and each
 * sentence names its correct box through its own CategoryId, which may be null. Sub-activity data
 * comes from the inherited GetSubActivityData and is shown in stored order, so RebuildSubActivity
 * can return it as loaded. GetSolution lists, per box, the sentences whose CategoryId matches it.
 * GetMistake checks the learner's boxes against the same data through GetSentencesInCategory and
 * IsCorrectSentence. GetSolution sets the inherited ItemsDone counter, and GetMistake adds to both
 * ItemsDone and ItemsCorrect.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Solution;
using Selvivik.TellMeMore.BusinessData.Activities.PresentationsData;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.WordAndFunctions;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessObjects.Activities;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes;

namespace Selvivik.TellMeMore.BusinessObjects.Activities
{
    /// <summary>
    /// Sub-activities pair a CategoryBoxes list with a flat SourceSentences list; box membership is
    /// carried on each sentence, not on the box.
    /// </summary>
    public class BoActivityWordAndFunctions : BoActivityExercise<ActivityWordAndFunctions, SubActivityWordAndFunctions>
    {
        #region Constructors

        public BoActivityWordAndFunctions(SelvivikId activityId, ActivityParameters activityParameters, PresentationActivityBehaviorDictionary presentationActivityBehavior, BusinessActivityBehaviorDictionary businessActivityBehavior, Collection<string> translationLanguages, IActivityReader activityReader)
            : base(activityId, activityParameters, presentationActivityBehavior, businessActivityBehavior, translationLanguages, activityReader)
        {
        }

        /// <summary>
        /// Static constructor intended to set static data members which belong to the BoActivityWordAndFunctions class.
        /// Data members inherited from the BoActivity base class will be handled by parent's constructor.
        /// </summary>
        static BoActivityWordAndFunctions()
        {
            TypeOfActivity = ActivityType.WordAndFunctions;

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
        /// Read from the stored ItemsToPlaceCount rather than counted from SourceSentences;
        /// GetMistake measures placements against this same value.
        /// </summary>
        protected sealed override int GetNumberOfItemsForSubActivity(int subActivityIndex)
        {
            return GetSubActivityData(subActivityIndex).ItemsToPlaceCount;
        }

        /// <summary>
        /// Uses sub-activity 0 only: 2, plus 2 per category box, plus 3 per source sentence
        /// whatever its category, so 3 boxes and 5 sentences give 2 + 6 + 15 = 23.
        /// </summary>
        protected override int ComputeChronometerDuration()
        {
            SubActivityWordAndFunctions subActivity = GetSubActivityData(0);
            int chronometerDuration = 2 +
                                                       2 * subActivity.CategoryBoxes.Count +
                                                       3 * subActivity.SourceSentences.Count;
            return chronometerDuration;
        }

        /// <summary>
        /// Builds one item per box in CategoryBoxes order, each listing in SourceSentences order
        /// the sentences whose CategoryId equals the box Id; sentences with a null or unmatched
        /// category appear nowhere. ItemsDone is assigned, not added to, so showing the solution
        /// counts every sentence that has a box as done.
        /// </summary>
        public override CorrectAnswer GetSolution(int subActivityIndex, PresentationData presentationData, UserAnswer userAnswer)
        {
            CheckUserAnswer(userAnswer);
            CorrectAnswer returnValue = new CorrectAnswer();
            SubActivityWordAndFunctions   currentSubActivity = GetSubActivityData(subActivityIndex);
            AnswerCategoryGroup currentSubActivitySolution = new AnswerCategoryGroup();
            currentSubActivitySolution.TypeOfAnswer = AnswerType.WordAndFunctions;
            int countItems = 0;
            foreach (CategoryBox cateogryBox in currentSubActivity.CategoryBoxes)
            {
                AnswerCategoryGroupItem categoryGroupItem = new AnswerCategoryGroupItem();
                categoryGroupItem.CategoryId = cateogryBox.Id;
                foreach (WordFunctionSentence sentence in currentSubActivity.SourceSentences)
                {
                    // The null check must come first, since calling Equals on a null CategoryId
                    // would throw.
                    if (sentence.CategoryId != null && sentence.CategoryId.Equals(cateogryBox.Id))
                    {
                        categoryGroupItem.SentenceIds.Add(sentence.Id);
                        countItems++;
                    }
                }
                currentSubActivitySolution.Boxes.Add(categoryGroupItem);
            }
                
            ItemsDone = countItems;
            returnValue.Answers.Add(currentSubActivitySolution);
            return returnValue;
        }

        /// <summary>
        /// Only the first answer is graded, and it must be an AnswerCategoryGroup: for any other
        /// type the as cast gives null and reading Boxes throws.
        /// </summary>
        public override Mistake GetMistake(int subActivityIndex, PresentationData presentationData, UserAnswer userAnswer)
        {
            CheckUserAnswer(userAnswer);
            AnswerCategoryGroup  currentUserAnswer  = userAnswer.Answers[0] as AnswerCategoryGroup;
            SubActivityWordAndFunctions currentSubActivity = GetSubActivityData(subActivityIndex);

            return GetMistake(currentUserAnswer.Boxes, currentSubActivity.SourceSentences, currentSubActivity.ItemsToPlaceCount);
        }

        public override SubActivityPresentation<SubActivityWordAndFunctions> GetSubActivityPresentation(int subActivityIndex)
        {
            SubActivityPresentation<SubActivityWordAndFunctions> currentSubActivityPresentation = new SubActivityPresentation<SubActivityWordAndFunctions>(CreatePresentationData());
            currentSubActivityPresentation.SubActivity = GetSubActivityData(subActivityIndex);
            return currentSubActivityPresentation;
        }

        /// <summary>
        /// Returns freshly read data and ignores presentationData, because
        /// GetSubActivityPresentation records no shuffle, only the data from
        /// CreatePresentationData.
        /// </summary>
        public override SubActivityWordAndFunctions RebuildSubActivity(int subActivityIndex, PresentationData presentationData)
        {
            return GetSubActivityData(subActivityIndex);
        }

        protected override void ComputeActivityData()
        {
            FillInstruction(Activity.Instruction, "STR_WORDS_AND_FUNCTIONS_CATCHPHRASE", "STR_WORDS_AND_FUNCTIONS_INSTRUCTION", null, null);
        }

        #endregion


        #region Private Methods

        /// <summary>
        /// Returns matching sentences in input order; sentences with no category never match, and
        /// an unknown categoryId yields an empty collection, which makes every sentence placed in
        /// that box wrong.
        /// </summary>
        private Collection<WordFunctionSentence> GetSentencesInCategory(ICollection<WordFunctionSentence> sentences, SelvivikId categoryId)
        {
            Collection<WordFunctionSentence> sentencesInCategory = new Collection<WordFunctionSentence>();
            foreach (WordFunctionSentence sentence in sentences)
            {
                if (sentence.CategoryId != null && sentence.CategoryId.Equals(categoryId))
                {
                    sentencesInCategory.Add(sentence);
                }
            }
            return sentencesInCategory;
        }

        /// <summary>
        /// Linear search by Id over the sentences GetSentencesInCategory found for one box.
        /// </summary>
        private bool IsCorrectSentence(SelvivikId sentenceId, ICollection<WordFunctionSentence> sentences)
        {
            foreach (WordFunctionSentence sentence in sentences)
            {
                if (sentenceId.Equals(sentence.Id))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Grades each answer box in turn, storing its position i as CategoryIndex and splitting
        /// its placed Ids into correct and wrong. The first wrong placement sets
        /// WordAndFunctionsWithWrongCategory, and later ones keep it. Example: four categorized
        /// sentences, three placed, two in the right box: ItemsDone gains 3 and then 1,
        /// ItemsCorrect gains 2, and the mistake is a wrong category.
        /// </summary>
        private MistakeSentencePlacement GetMistake(ICollection<AnswerCategoryGroupItem> userAnswerBoxes, ICollection<WordFunctionSentence> solutionSentences, int itemsToPlaceCount)
        {
            MistakeSentencePlacement       mistake      = new MistakeSentencePlacement();
            mistake.TypeOfMistake = MistakeType.None;

            AnswerCategoryGroupItem currentAnswerBox = null;
            for (int i = 0; i < userAnswerBoxes.Count; i++)
            {
                MistakeSentencePositions boxMistake = new MistakeSentencePositions();
                boxMistake.CategoryIndex = i;

                // Indexing goes through a cast to Collection; any other ICollection implementation
                // makes the cast null and the indexer throw.
                currentAnswerBox = (userAnswerBoxes as Collection<AnswerCategoryGroupItem>)[i];
                Collection<WordFunctionSentence> currentSentencesInCategory = GetSentencesInCategory(solutionSentences, currentAnswerBox.CategoryId);

                foreach (SelvivikId answerSentenceId in currentAnswerBox.SentenceIds)
                {
                    if (IsCorrectSentence(answerSentenceId, currentSentencesInCategory))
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
            // The test uses the running ItemsDone. Starting from 0, three placed out of four gives
            // 3 ≠ 4, and if all three were right the mistake becomes ItemLeftUnplaced.
            if (!ItemsDone.Equals(itemsToPlaceCount) && mistake.TypeOfMistake.Equals(MistakeType.None))
            {
                mistake.TypeOfMistake = MistakeType.ItemLeftUnplaced;
            }
            // Every word placed counts as done, and so does a word with a category left unplaced, done wrong, as the
            // solution counts every word done (the tracking keeps the largest number done of the tries).
            ItemsDone += solutionSentences.Count(sentence => sentence.CategoryId != null
                && !userAnswerBoxes.Any(answerBox => answerBox.SentenceIds.Contains(sentence.Id)));
            return mistake;
        }

        #endregion
    }
}
