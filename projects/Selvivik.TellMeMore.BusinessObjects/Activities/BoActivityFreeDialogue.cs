/*
 * Runs a free-dialogue exercise, in which each subactivity counts as one scored item but its
 * content is a set of dialogue items whose patterns lead to computer answers. The random choices
 * made for the learner are the root item, plus one computer answer per item and pattern. They are
 * written into a FreeDialogueChoiceIndexes presentation object, and later calls replay them from
 * it. GetSubActivityPresentation picks the root, and GetSubActivityItemPresentation picks the
 * answers for each item the dialogue reaches. GetMistake and GetSubActivityScriptHistory then
 * rebuild items from the same presentation data, so they see the answers that were shown. Scoring
 * sets ItemsCorrect to 1 when any answered pattern's kept computer answer has the Correct status.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Selvivik.Types;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Navigation;
using Selvivik.TellMeMore.BusinessData.Content.FreeDialogue;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Solution;
using Selvivik.TellMeMore.BusinessData.Activities.PresentationsData;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessExceptions;
using static Selvivik.TellMeMore.Paths;
using Selvivik.TellMeMore.ContentAccess.Interfaces;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes;

namespace Selvivik.TellMeMore.BusinessObjects.Activities
{
    /// <summary>
    /// BusinessObject for a FreeDialogue.
    /// </summary>
    public class BoActivityFreeDialogue :
        BoActivityExercise<ActivityFreeDialogue, SubActivityFreeDialogue>
    {
        /// <summary>
        /// Registers, once for the type, the activity type, the presentation behaviors this
        /// activity reads and the FreeDialogue answer type it accepts.
        /// </summary>
        static BoActivityFreeDialogue()
        {
            TypeOfActivity = ActivityType.FreeDialogue;
            HandlesNoAnswer = true;

            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.DefineInstructions);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.StartTimer);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.ReadQuestion);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.ReadInstructions);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.UsingContext);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.UseHistoryBegin);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.AskForHint);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.RequestAnotherExampleFromConsistency);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.WordOffline);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.PointToNextWord);
            // Read by its controls (PresentationActivityBehaviour).
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.RecoThreshold);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.FreeDialogueLoopSameQuestionMaxCount);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.FreeDialogueDisplayBalloonsMode);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.FreeDialogueDisplayContextText);

            AddExpectedUserAnswerType(Selvivik.TellMeMore.BusinessData.Activities.UserAnswers.AnswerType.FreeDialogue);
        }

        public BoActivityFreeDialogue(
            SelvivikId activityId,
            ActivityParameters activityParameters,
            PresentationActivityBehaviorDictionary presentationActivityBehavior,
            BusinessActivityBehaviorDictionary businessActivityBehavior,
            System.Collections.ObjectModel.Collection<string> translationLanguages,
            IActivityReader activityReader) 
            : base(
                activityId,
                activityParameters,
                presentationActivityBehavior,
                businessActivityBehavior,
                translationLanguages,
                activityReader)
        {
        }

        #region SubActivity management
        
        /// <summary>
        /// Obtains the number of items for a given subActivity.
        /// </summary>
        /// <param name="subActivityIndex">The index ot the subActivity.</param>
        /// <returns>
        /// Returns NumberOfItems, a FreeDialogue only has ONE item per SubActivity
        /// </returns>
        protected sealed override int GetNumberOfItemsForSubActivity(int subActivityIndex)
        {
            // Scoring treats the whole dialogue as a single item, however many dialogue items the
            // subactivity holds; GetMistake matches this by setting ItemsDone to 1.
            return 1;
        }
        #endregion

        #region GetAnswerAndMistake
        /// <summary>
        /// Obtains the correct solution.
        /// </summary>
        /// <param name="subActivityIndex">Index of the subActivity for which the solution is asked.</param>
        /// <param name="presentationData">The presentation data of this subActivity.</param>
        /// <param name="userAnswer">The user answer (contains info on which itemSubActivity index and pattern were 
        /// chosen)</param>
        /// <returns>The solution</returns>        
        public override CorrectAnswer GetSolution(
            int subActivityIndex,
            PresentationData presentationData,
            UserAnswer userAnswer)
        {
            // Only the user answer is validated; the subactivity index and presentation data play
            // no part, and the solution is an empty AnswerFreeDialogue.
            CheckUserAnswer(userAnswer);
            CorrectAnswer correctAnswer = new CorrectAnswer();
            AnswerFreeDialogue solutionAnswer = new AnswerFreeDialogue();

            correctAnswer.Answers.Add(solutionAnswer);
            return correctAnswer;
        }

        /// <summary>
        /// Obtains the mistake associated to the users' answer
        /// </summary>
        /// <param name="subActivityIndex">Index of the subActivity for which the mistake is asked.</param>
        /// <param name="presentationData">The presentation data of this subActivity.</param>
        /// <param name="userAnswer">The user answer.</param>
        /// <returns>
        /// The mistake corresponding to the user's answers.
        /// </returns>
        public override Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes.Mistake GetMistake(
            int subActivityIndex,
            PresentationData presentationData,
            UserAnswer userAnswer)
        {
            CheckUserAnswer(userAnswer);
            // Only the first answer is read, and it must be an AnswerFreeDialogue or the cast
            // throws.
            AnswerFreeDialogue answerFreeDialogue = (AnswerFreeDialogue)userAnswer.Answers[0];

            // The rebuilt subactivity is used here only for its item count, which bounds each
            // answered ItemIndex below.
            SubActivityFreeDialogue subActivity = RebuildSubActivity(subActivityIndex, presentationData);

            TellMeMore.BusinessData.Activities.Presentation.Mistakes.Mistake mistake = 
                new TellMeMore.BusinessData.Activities.Presentation.Mistakes.Mistake();
            // The mistake type is WrongAnswer whatever the outcome; success is reported through
            // ItemsCorrect instead.
            mistake.TypeOfMistake = MistakeType.WrongAnswer;

            foreach (AnswerFreeDialogueItem answerFreeDialogueItem in answerFreeDialogue.Items)
            {
                // A negative index, or one equal to or past NumberOfSubActivityItems, stops
                // scoring with an exception. For example, 4 items accept indexes 0 to 3.
                if (answerFreeDialogueItem.ItemIndex < 0 ||
                    answerFreeDialogueItem.ItemIndex >= subActivity.NumberOfSubActivityItems)
                {
                    throw new InvalidSubActivityItemIndexException(
                        answerFreeDialogueItem.ItemIndex,
                        "Asked for subActivityItem of index " + answerFreeDialogueItem.ItemIndex.ToString() +
                        " while there are only " + subActivity.NumberOfSubActivityItems.ToString() + " available."
                    );
                }

                SubActivityItemFreeDialogue subActivityItem = 
                    this.GetSubActivityItemData(subActivityIndex, answerFreeDialogueItem.ItemIndex);

                // Replays the stored computer-answer choices, so that ComputerAnswers[0] of each
                // pattern is the answer the learner was shown rather than the first in content
                // order.
                BuildSubActivityItemWithPresentationData(subActivityItem, presentationData);

                FreeDialoguePattern pattern = subActivityItem.Patterns[answerFreeDialogueItem.PatternIndex];

                // A pattern with no computer answer cannot show a status and is skipped without
                // affecting the score.
                if (pattern.ComputerAnswers.Count == 0)
                {
                    continue;
                }

                ComputerAnswer answer = pattern.ComputerAnswers[0];
                // The first answered pattern whose kept answer is Correct sets ItemsCorrect and
                // ends the loop. With items (2, pattern 0 → Wrong) and (3, pattern 1 → Correct),
                // the result is ItemsCorrect = 1. If none is Correct, ItemsCorrect is left as it
                // was.
                if (answer.AnswerStatus == FreeDialogueAnswerStatus.Correct)
                {
                    ItemsCorrect = 1;
                    break;
                }
            }
            ItemsDone = 1;

            return mistake;
        }
        #endregion

        /// <summary>
        /// Builds the opening presentation. It validates that the subactivity has items and root
        /// items, draws a root position, and stores that position in the presentation data so later
        /// rebuilds keep the same root.
        /// </summary>
        public override SubActivityPresentation<SubActivityFreeDialogue> GetSubActivityPresentation(int subActivityIndex)
        {
            SubActivityPresentation<SubActivityFreeDialogue> subActivityPresentation =
                new SubActivityPresentation<SubActivityFreeDialogue>(
                    this.CreatePresentationData());
            subActivityPresentation.SubActivity = this.GetSubActivityData(subActivityIndex);

            // An empty subactivity is reported as invalid content before any root is drawn.
            if (subActivityPresentation.SubActivity.NumberOfSubActivityItems == 0)
            {
                throw new InvalidContentException(
                    TypeOfActivity, 
                    "No Item defined in this SubActivity");
            }

            if (subActivityPresentation.SubActivity.RootSubActivityItemIndexes.Count == 0)
            {
                throw new InvalidContentException(
                    TypeOfActivity, 
                    "No Root Item defined in this SubActivity");
            }

            // A second, fresh FreeDialogueChoiceIndexes is filled and handed to
            // UpdatePresentationData. Its ComputerAnswerIndex starts empty, since item answers are
            // chosen later, item by item.
            FreeDialogueChoiceIndexes freeDialogueEditorFreeDialoguePidDocCreation = 
                (FreeDialogueChoiceIndexes)this.CreatePresentationData();

            // RootItemIndex is a position in RootSubActivityItemIndexes, not an item index. With
            // roots [4, 7, 9], position 2 selects item 9.
            freeDialogueEditorFreeDialoguePidDocCreation.RootItemIndex = 
                Randomizer.GetRandomInt(subActivityPresentation.SubActivity.RootSubActivityItemIndexes.Count);

            subActivityPresentation.UpdatePresentationData(freeDialogueEditorFreeDialoguePidDocCreation);

            // Narrows the subactivity's root list to the chosen root before it is returned.
            BuildSubActivityWithPresentationData(
                subActivityPresentation.SubActivity,
                subActivityPresentation.PresentationData);

            return subActivityPresentation;
        }

        /// <summary>
        /// Every cast to FreeDialogueChoiceIndexes in this class relies on presentation data coming
        /// from this method.
        /// </summary>
        protected override PresentationData CreatePresentationData()
        {
            return new FreeDialogueChoiceIndexes();
        }

        /// <summary>
        /// Rebuilds the SubActivity.
        /// </summary>
        /// <param name="subActivityIndex">
        /// Index of the subActivity for which we want to rebuild the SubActivity.
        /// </param>
        /// <param name="presentationData">The presentation data filled by presentation.</param>
        /// <returns>The rebuilt SubActivity.</returns>
        public override SubActivityFreeDialogue RebuildSubActivity(int subActivityIndex, PresentationData presentationData)
        {
            // Fetches the subactivity content and reduces its roots to the one recorded in the
            // presentation data. Callers then see the same single root that
            // GetSubActivityPresentation chose.
            SubActivityFreeDialogue subActivity = this.GetSubActivityData(subActivityIndex);
            BuildSubActivityWithPresentationData(subActivity, presentationData);
            return subActivity;
        }

        protected override void ComputeActivityData()
        {
            this.FillInstruction(
                this.Activity.Instruction,
                "STR_CONVERSATION_CATCHPHRASE",
                "STR_CONVERSATION_INSTRUCTION",
                "STR_ACTIVITIES_TIP_Title",
                "STR_CONVERSATION_TIP");
        }

        /// <summary>
        /// Keeps only the chosen root item of the SubActivity.
        /// </summary>
        /// <param name="subActivity">The SubActivity to rebuild.</param>
        /// <param name="presentationData">The presentation data filled by presentation.</param>
        protected void BuildSubActivityWithPresentationData(
            SubActivityFreeDialogue subActivity, 
            PresentationData presentationData)
        {
            // The presentation data must be a FreeDialogueChoiceIndexes, and RootItemIndex must be
            // a valid position in the root list as it stands before trimming.
            FreeDialogueChoiceIndexes freeDialogueEditorFreeDialoguePidDocCreation =
                (FreeDialogueChoiceIndexes)presentationData;

            // The number of items is supposed to have been updated already
            subActivity.RootSubActivityItemIndexes[0] =
                subActivity.RootSubActivityItemIndexes[freeDialogueEditorFreeDialoguePidDocCreation.RootItemIndex];

            // The chosen root is first copied to slot 0, then every later entry is removed from
            // the end. Roots [4, 7, 9] with RootItemIndex 2 become [9].
            while (subActivity.RootSubActivityItemIndexes.Count > 1)
            {
                subActivity.RootSubActivityItemIndexes.RemoveAt(subActivity.RootSubActivityItemIndexes.Count - 1);
            }
        }

        /// <summary>
        /// A list with fewer than two images is left unchanged. Otherwise one image, drawn at
        /// random, is moved to slot 0 and the rest are removed. This draw is not recorded in the
        /// presentation data, so repeated rebuilds of the same item may keep different images.
        /// </summary>
        protected void KeepOnlyOneRandomImage(Collection<Medium> imageList)
        {
            if (imageList.Count < 2)
            {
                return;
            }

            // Pick a randomImageId
            int randomImage = Randomizer.GetRandomInt(imageList.Count);

            // Copy the image to keep in the 1st position
            imageList[0] = imageList[randomImage];

            // remove all other 
            while (imageList.Count > 1)
            {
                imageList.RemoveAt(imageList.Count - 1);
            }
        }

        /// <summary>
        /// Each reply keeps its own single foreground image, drawn independently of the other
        /// replies.
        /// </summary>
        protected void KeepOnlyOneRandomImageInActorReplies(Collection<ActorReply> actorReplyList)
        {
            foreach (ActorReply actorReply in actorReplyList)
            {
                this.KeepOnlyOneRandomImage(
                    actorReply.ForegroundImages);
            }
        }

        /// <summary>
        /// Reduces an item to what the learner saw. Question images are cut to one each. Each
        /// pattern with a stored answer index keeps only that computer answer, and that answer's
        /// images are cut to one each. Patterns with no stored index keep all their answers
        /// unchanged.
        /// </summary>
        protected void BuildSubActivityItemWithPresentationData(
            SubActivityItemFreeDialogue subActivityItem, 
            PresentationData presentationData)
        {
            FreeDialogueChoiceIndexes freeDialogueEditorFreeDialoguePidDocCreation = (FreeDialogueChoiceIndexes)presentationData;

            this.KeepOnlyOneRandomImageInActorReplies(subActivityItem.ComputerQuestion);

            for (int countPattern = 0; countPattern < subActivityItem.Patterns.Count; countPattern++)
            {
                int computerAnswerIndex = 0;
                // The lookup is keyed by the item's Index and the pattern position; the stored
                // value comes from GetSubActivityItemPresentation.
                if (freeDialogueEditorFreeDialoguePidDocCreation.ComputerAnswerIndex.TryGetValueAt(
                        subActivityItem.Index,
                        countPattern,
                        out computerAnswerIndex))
                {
                    Collection<ComputerAnswer> computerAnswers = subActivityItem.Patterns[countPattern].ComputerAnswers;

                    // The chosen answer moves to slot 0 and the others are trimmed from the end.
                    // Answers [A, B, C] with stored index 1 become [B].
                    computerAnswers[0] = computerAnswers[computerAnswerIndex];

                    while (computerAnswers.Count > 1)
                    {
                        computerAnswers.RemoveAt(computerAnswers.Count - 1);
                    }

                    this.KeepOnlyOneRandomImageInActorReplies(
                        computerAnswers[0].Answer);
                }
            }
        }

        /// <summary>
        /// For FreeDialogues we will also need to get the data.
        /// </summary>
        /// <param name="subActivityIndex">Index of the subActivity which contains the item.</param>
        /// <param name="subActivityItemIndex">Index of the subActivityItem for which data is needed.</param>
        /// <returns>The subActivityItems' data</returns>
        protected SubActivityItemFreeDialogue GetSubActivityItemData(int subActivityIndex, int subActivityItemIndex)
        {
            // Only an index past the last subactivity is rejected here; the item index goes to the
            // reader unchecked.
            if (subActivityIndex >= this.Activity.NumberOfSubActivities)
            {
                throw new InvalidSubActivityIndexException(
                    subActivityIndex,
                    "Asked for subActivity of index " + subActivityIndex.ToString() +
                    " while there are only " + this.Activity.NumberOfSubActivities.ToString() + " available."
                );
            }

            // The activity reader must implement IFreeDialogue, or this cast throws.
            IFreeDialogue activityReader = (IFreeDialogue)ActivityReader;
            return activityReader.GetSubActivityItem(subActivityIndex, subActivityItemIndex);
        }

        /// <summary>
        /// Prepares one dialogue item for display. It draws one computer answer per pattern and
        /// writes each choice into the caller's presentation data. The caller must keep that same
        /// presentation data and pass it to GetMistake and GetSubActivityScriptHistory so they
        /// replay these choices.
        /// </summary>
        public SubActivityItemFreeDialogue GetSubActivityItemPresentation(
            int subActivityIndex,
            int subActivityItemIndex,
            PresentationData presentationData)
        {
            // The subactivity is rebuilt here only to check the item index against its item count.
            SubActivityFreeDialogue subActivity = this.RebuildSubActivity(subActivityIndex, presentationData);

            if (subActivityItemIndex >= subActivity.NumberOfSubActivityItems)
            {
                throw new InvalidContentException(
                    TypeOfActivity,
                    String.Format(System.Globalization.CultureInfo.CurrentCulture, 
                    "Not enough items ({0}) in SubActivityItemFreeDialogue", 
                    subActivity.NumberOfSubActivityItems));
            }

            SubActivityItemFreeDialogue subActivityItem =
                this.GetSubActivityItemData(
                    subActivityIndex,
                    subActivityItemIndex);

            // Pick up 1 random computeranswer for each pattern in our SubActivityItem
            FreeDialogueChoiceIndexes freeDialogueEditorFreeDialoguePidDocCreation =
                (FreeDialogueChoiceIndexes)presentationData;

            for (int countPattern = 0; countPattern < subActivityItem.Patterns.Count; countPattern++)
            {
                int numberOfComputerAnswers = subActivityItem.Patterns[countPattern].ComputerAnswers.Count;
                // Patterns without computer answers get no stored index, so
                // BuildSubActivityItemWithPresentationData leaves them as they are.
                if (numberOfComputerAnswers > 0)
                {
                    int computerAnswerIndex = Randomizer.GetRandomInt(numberOfComputerAnswers);

                    freeDialogueEditorFreeDialoguePidDocCreation.ComputerAnswerIndex.SetValueAt(
                        subActivityItemIndex,
                        countPattern,
                        computerAnswerIndex);
                }
            }

            // Do the editing for ForegroundImagesList
            this.BuildSubActivityItemWithPresentationData(
                subActivityItem,
                presentationData);

            return subActivityItem;
        }

        /// <summary>
        /// Rebuilds the dialogue transcript from the learner's answer items. Consecutive answers on
        /// the same item collapse into their last one. For each item, the transcript holds the
        /// computer question if there is one, then the user's recording, then the kept computer
        /// answer if it has reply content. For example, items (0, p1), (0, p2), (3, p0) produce
        /// entries for item 0 with pattern p2, then for item 3.
        /// </summary>
        public SubActivityScriptHistory GetSubActivityScriptHistory(
            int subActivityIndex,
            Collection<AnswerFreeDialogueItem> answerItems,
            PresentationData presentationData)
        {
            SubActivityScriptHistory scriptHistory = new SubActivityScriptHistory();

            for (int countAnswerFreeDialogueItem = 0;
                    countAnswerFreeDialogueItem < answerItems.Count;
                    countAnswerFreeDialogueItem++)
            {
                AnswerFreeDialogueItem answerFreeDialogueItem = answerItems[countAnswerFreeDialogueItem];

                // Only the next entry is compared, so an item that recurs after a different item
                // in between is written to the transcript again.
                if (countAnswerFreeDialogueItem + 1 < answerItems.Count)
                {
                    AnswerFreeDialogueItem nextAnswerFreeDialogueItem = answerItems[countAnswerFreeDialogueItem + 1];
                    if (answerFreeDialogueItem.ItemIndex == nextAnswerFreeDialogueItem.ItemIndex)
                    {
                        //this history item will be done with the next answerFreeDialogueItem
                        continue;
                    }
                }

                // We need to have the subActivityItem and presentation data for this item
                SubActivityItemFreeDialogue subActivityItem =
                    this.GetSubActivityItemData(
                        subActivityIndex,
                        answerFreeDialogueItem.ItemIndex);

                // Do the editing for ForegroundImagesList
                this.BuildSubActivityItemWithPresentationData(
                    subActivityItem,
                    presentationData);

                // An item with an empty question adds no computer entry before the user's entry.
                if (subActivityItem.ComputerQuestion.Count > 0)
                {
                    ComputerScriptItem computerScriptItem = new ComputerScriptItem();
                    computerScriptItem.Reply = subActivityItem.ComputerQuestion;
                    scriptHistory.ScriptHistoryItems.Add(computerScriptItem);
                }

                UserScriptItem userScriptItem = new UserScriptItem();
                userScriptItem.SoundDataId = answerFreeDialogueItem.SoundDataId;
                scriptHistory.ScriptHistoryItems.Add(userScriptItem);

                // The pattern taken is the one from the last consecutive answer on this item.
                FreeDialoguePattern freeDialoguePattern = subActivityItem.Patterns[answerFreeDialogueItem.PatternIndex];

                // ComputerAnswers[0] is the answer picked for display only when the presentation
                // data held an index for this item and pattern; otherwise it is the first answer
                // in content order.
                if (freeDialoguePattern.ComputerAnswers.Count > 0 &&
                    freeDialoguePattern.ComputerAnswers[0].Answer.Count > 0)
                {
                    ComputerScriptItem computerScriptItem = new ComputerScriptItem();
                    computerScriptItem.Reply = freeDialoguePattern.ComputerAnswers[0].Answer;
                    scriptHistory.ScriptHistoryItems.Add(computerScriptItem);
                }
            }

            return scriptHistory;
        }
    }
}
