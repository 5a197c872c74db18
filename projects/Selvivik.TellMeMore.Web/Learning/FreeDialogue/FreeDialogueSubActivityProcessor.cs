/*
 * Serves the browser callbacks of a free-dialogue sub-activity. OnProcessCallback routes
 * getContext, getFirstDialogue, RecoChangedEvent and getScript to methods that query
 * BpFreeDialogue and map its content into the web objects. Values that must last between callbacks
 * (reply count, previous item, finished count, pending reply items) are kept through
 * GetStateData/SetProcessorState keys, while the business-process object and the activity data are
 * cached in fields. A session usually asks for the context, then the first dialogue of a
 * sub-activity, then sends one RecoChangedEvent per recognized reply; each reply is stored, an Ok
 * answer grades the sub-activity and moves on, and the last one yields the (-2, -2) end item.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using System.Globalization;

using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.Web.Learning;
using Selvivik.TellMeMore.Web.Learning.FreeDialogue;
using Selvivik.Types;

using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Content;
using Selvivik.TellMeMore.BusinessProcesses.Activities;
using Selvivik.TellMeMore.BusinessData.Content.FreeDialogue;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Content.Global;

namespace Selvivik.TellMeMore.Web.Learning.FreeDialogue
{
    #region FreeDialogueSubActivityProcessor class
    /// <summary>
    /// This class is the sub activity processor for the free dialogue sub activity.
    /// </summary>
    [System.Serializable()]
    public class FreeDialogueSubActivityProcessor : SubActivityCallbackProcessor
    {
        #region Private fields
        /// <summary>
        /// Filled on first use by ActivtyFreeDialoguePresentation; it is a plain field and not
        /// processor state.
        /// </summary>
        private ActivityFreeDialogue _activtyFreeDialoguePresentation;
        private BpFreeDialogue _bpFreeDialoguePresentation;

        /// <summary>
        /// Reads 1 before the first write; GetRobotPresentationAnswer sets it to 0 on a new item
        /// and adds 1 each time the same item is presented again.
        /// </summary>
        private int UserReplyCount
        {
            get { return GetStateData<int>("replyCount", 1); }
            set { SetProcessorState("replyCount", value); }
        }

        /// <summary>
        /// Read-only here with a default of 0, so with no stored value the check UserReplyCount
        /// &gt;= LimitReplyCount (0 &gt;= 0) sets the suggestion flag on every presented item.
        /// </summary>
        private int LimitReplyCount
        {
            get { return GetStateData<int>("limitCount", 0); }
        }

        /// <summary>
        /// With no stored value the getter returns a new PreviousInfo holding (-1, -1); changes to
        /// that object are not saved unless it is assigned back, which GetRobotPresentationAnswer
        /// does.
        /// </summary>
        private PreviousInfo PreviousDialougeInfo
        {
            get { return GetStateData<PreviousInfo>("previousInfo", new PreviousInfo()); }
            set { SetProcessorState("previousInfo", value); }
        }

        /// <summary>
        /// Incremented once per sub-activity answered with an Ok status, and passed to
        /// GetActivityScriptHistory when the transcript is built.
        /// </summary>
        private int DoneSubActivityCount
        {
            get { return GetStateData<int>("doneCount", 0); }
            set { SetProcessorState("doneCount", value); }
        }

        private int TempCount
        {
            get { return GetStateData<int>("test", 0); }
            set { SetProcessorState("test", value); }
        }
        /// <summary>
        /// -1 means the count has not been read yet; GetReplyItem copies NumberOfSubActivities into
        /// it on first need.
        /// </summary>
        private int SubActivityCount
        {
            get { return GetStateData<int>("subCount", -1); }
            set { SetProcessorState("subCount", value); }
        }

        /// <summary>
        /// Stored as AnswerFreeDialogueItemEntity objects under the "CurrentItmeList" key; each get
        /// builds new AnswerFreeDialogueItem objects, so edits to the returned collection are lost
        /// unless it is assigned back. It is null when nothing is stored or after
        /// CorrectSubAcitivity clears it.
        /// </summary>
        private Collection<AnswerFreeDialogueItem> CurrentItemList
        {
            get
            {
                Collection<AnswerFreeDialogueItemEntity> items = GetStateData<Collection<AnswerFreeDialogueItemEntity>>("CurrentItmeList", null);
                return ConvertPresentationItemToDialogueItem(items);
            }
            set
            {
                SetProcessorState("CurrentItmeList", ConvertDialogueItemToPresentationItem(value));
            }
        }
        #endregion


        /// <summary>
        /// A null input stays null, so storing null clears the list; otherwise each item is copied
        /// through the entity constructor in the same order.
        /// </summary>
        private Collection<AnswerFreeDialogueItemEntity> ConvertDialogueItemToPresentationItem(Collection<AnswerFreeDialogueItem> items)
        {
            Collection<AnswerFreeDialogueItemEntity> presentationItems = null;
            if (items != null)
            {
                presentationItems = new Collection<AnswerFreeDialogueItemEntity>();
                foreach (AnswerFreeDialogueItem item in items)
                {
                    AnswerFreeDialogueItemEntity tempItem = new AnswerFreeDialogueItemEntity(item);
                    presentationItems.Add(tempItem);
                }
            }
            return presentationItems;
        }

        /// <summary>
        /// Reverse of ConvertDialogueItemToPresentationItem, casting the stored int threshold back
        /// to RecoThreshold; a null input gives null.
        /// </summary>
        private Collection<AnswerFreeDialogueItem> ConvertPresentationItemToDialogueItem(Collection<AnswerFreeDialogueItemEntity> presentationItems)
        {
            Collection<AnswerFreeDialogueItem> items = null;
            if (presentationItems != null)
            {
                items = new Collection<AnswerFreeDialogueItem>();
                foreach (AnswerFreeDialogueItemEntity presentationItem in presentationItems)
                {
                    AnswerFreeDialogueItem item = new AnswerFreeDialogueItem();
                    item.ItemIndex = presentationItem.ItemIndex;
                    item.PatternIndex = presentationItem.PatternIndex;
                    item.Score = presentationItem.Score;
                    item.SoundDataId = presentationItem.SoundDataId;
                    item.Threshold = (RecoThreshold)presentationItem.Threshold;

                    items.Add(item);
                }
            }

            return items;
        }

        #region Private method

        #region Action methods

        /// <summary>
        /// Builds the getContext result; the background image is required, the foreground image is
        /// optional, and Icon and TextHelpWord stay unset.
        /// </summary>
        private ContextEntity GetContext()
        {
            ContextEntity context = new ContextEntity();
            ActivityFreeDialogue activity = this.ActivtyFreeDialoguePresentation;

            // Uses the raw reference for the images, while the audio below goes through
            // MediumUtility.
            context.BackgroundImage = activity.Context.BackgroundImage.Reference;
            if (activity.Context.ForegroundImage != null)
            {
                context.ForegroundImage = activity.Context.ForegroundImage.Reference;
            }
            context.Text = GetHtmlContextText(activity.Context.Text);
            context.AudioMedium = MediumUtility.GetMediumUrlAddress(activity.Context.Text.Audio);

            return context;
        }

        /// <summary>
        /// eventArguments[0] and [1] are parsed with the current UI culture, and a non-numeric
        /// value makes Convert.ToInt32 throw; the starting item comes from the sub-activity's root
        /// list, and a null previous answer means only that item's questions are shown.
        /// </summary>
        private DialogueItem GetFirstDialogue(string[] eventArguments)
        {
            int subActivityIndex = Convert.ToInt32(eventArguments[0], CultureInfo.CurrentUICulture);
            int dialogueItemIndex = Convert.ToInt32(eventArguments[1], CultureInfo.CurrentUICulture);
            int beginItemIndex = this.GetFirstItemIndex(subActivityIndex);

            return this.GetRobotPresentationAnswer(null, subActivityIndex, beginItemIndex);
        }

        private int GetFirstItemIndex(int subActivityIndex)
        {
            BpFreeDialogue bpFreeDialogue = this.BpFreeDialoguePresentation;
            SubActivityFreeDialogue subActitityData = bpFreeDialogue.GetSubActivityData(TrackingId, subActivityIndex, 
                                                                                        TranslationLanguage);

            // Takes the first root item, so each sub-activity needs at least one root item index.
            return subActitityData.RootSubActivityItemIndexes[0];
        }

        /// <summary>
        /// Builds the next DialogueItem. For (-2, -2) it returns the previous answer's lines
        /// followed by the closing marker; otherwise it loads the item, and whether the item
        /// repeats the previous one decides which lines are shown and how UserReplyCount changes.
        /// In both cases the presented indexes are saved as the previous info afterwards.
        /// </summary>
        private DialogueItem GetRobotPresentationAnswer(ComputerAnswer beforeAnswer, int subActivityIndex, int itemIndex)
        {
            DialogueItem dialogueItem = new DialogueItem();

            // Both -2 mark the end of the dialogue; GetReplyItem passes them after the last
            // sub-activity or when no usable pattern matched.
            if (subActivityIndex == -2 && itemIndex == -2)
            {
                dialogueItem.DialogueItemIndex = -2;
                dialogueItem.SubActivityIndex = -2;
                dialogueItem.Questions = this.GetComputerQuestion(beforeAnswer, null);

                // The marker continues the numbering: with two answer lines at indexes 0 and 1,
                // the marker gets index 2.
                int beginIndex = dialogueItem.Questions.Count;
                ActorReplyResource overActorReply = this.GetEndAnswer(beginIndex);
                dialogueItem.Questions.Add(overActorReply);
            }
            else
            {
                BpFreeDialogue bpFreeDialogue = this.BpFreeDialoguePresentation;
                SubActivityItemFreeDialogue subActivityItemObject = bpFreeDialogue.GetSubActivityItemData(TrackingId, subActivityIndex, itemIndex, TranslationLanguage);
                dialogueItem.DialogueItemIndex = subActivityItemObject.Index;
                dialogueItem.SubActivityIndex = subActivityIndex;
                 
                dialogueItem.Vocabulary = this.GetVocabulary(subActivityItemObject.Patterns);
                dialogueItem.Suggestions = this.GetSuggestionItems(subActivityItemObject.SuggestedAnswers);

                // A repeat happens, for example, when the previous item was (1, 3) and a
                // NotMoreLikeThat answer points back to item 3 of sub-activity 1.
                if (PreviousDialougeInfo.PreviousSubActivityIndex == subActivityIndex && PreviousDialougeInfo.PreviousSubItemIndex == itemIndex)
                {
                    this.UserReplyCount = this.UserReplyCount + 1;
                    // With no previous answer lines, the item's own questions are shown again;
                    // otherwise only the answer lines are shown, without repeating the question.
                    if (beforeAnswer == null || beforeAnswer.Answer.Count == 0)
                    {
                        dialogueItem.Questions = this.GetComputerQuestion(null, subActivityItemObject);
                    }
                    else
                    {
                        dialogueItem.Questions = this.GetComputerQuestion(beforeAnswer, null);
                    }
                }
                else
                {
                    // A new item restarts the count and shows the previous answer's lines first,
                    // then the item's questions.
                    this.UserReplyCount = 0;
                    dialogueItem.Questions = this.GetComputerQuestion(beforeAnswer, subActivityItemObject);
                }

                if (this.UserReplyCount >= this.LimitReplyCount)
                {
                    dialogueItem.HasSuggestionByMachineCheck = true;
                }
            }

            // A new object is stored, because the getter may have returned an unsaved default
            // instance.
            PreviousInfo info = new PreviousInfo();
            info.PreviousSubActivityIndex = subActivityIndex;
            info.PreviousSubItemIndex = itemIndex;
            this.PreviousDialougeInfo = info;
            return dialogueItem;
        }

        /// <summary>
        /// Joins the non-empty pattern transcriptions with the "!---!" separator and removes the
        /// trailing one: "a", "", "b" gives "a!---!b", and no transcriptions gives an empty string.
        /// </summary>
        private string GetVocabulary(Collection<FreeDialoguePattern> patterns)
        {
            string transcriptionVaule = string.Empty;
            StringBuilder transcritpions = new StringBuilder();
            foreach (FreeDialoguePattern tempPattern in patterns)
            {
                if (string.IsNullOrEmpty(tempPattern.Transcription) == false)
                {
                    transcritpions.Append(tempPattern.Transcription);
                    transcritpions.Append("!---!");
                }
            }

            transcriptionVaule = transcritpions.ToString();
            if (string.IsNullOrEmpty(transcriptionVaule) == false)
            {
                int removeCharsLength = "!---!".Length;
                transcriptionVaule = transcriptionVaule.Remove(transcriptionVaule.Length - removeCharsLength, removeCharsLength);
            }
            return transcriptionVaule;
        }

        /// <summary>
        /// Same as GetComputerQuestion with only an item, except that OverSender lines are left
        /// out; a null item gives an empty collection.
        /// </summary>
        private Collection<ActorReplyResource> GetComputerQuestionWithoutOviceOver(SubActivityItemFreeDialogue itemObject)
        {
            Collection<ActorReplyResource> allAnswers = new Collection<ActorReplyResource>();
            Collection<ActorReplyResource> itemAnsweres = null;
            int beginIndex = 0;
            if (itemObject != null)
            {
                Collection<ActorReply> computerQuestition = new Collection<ActorReply>();
                foreach (ActorReply answer in itemObject.ComputerQuestion)
                {
                    if (answer.MessageForActorType != Selvivik.TellMeMore.BusinessData.Content.FreeDialogue.ActorType.OverSender)
                        computerQuestition.Add(answer);
                }
                itemAnsweres = GetPresentationAnswer(computerQuestition, beginIndex);
            }
            this.CopyAnswers(itemAnsweres, allAnswers);
            return allAnswers;
        }

        /// <summary>
        /// Puts the previous answer's lines first, indexed from 0, then the item's questions,
        /// indexed from where those stopped; either source may be null, and both null give an empty
        /// collection.
        /// </summary>
        private Collection<ActorReplyResource> GetComputerQuestion(ComputerAnswer beforeAnswer, SubActivityItemFreeDialogue itemObject)
        {
            Collection<ActorReplyResource> allAnswers = new Collection<ActorReplyResource>();
            Collection<ActorReplyResource> beforeAnswers = null;
            Collection<ActorReplyResource> itemAnsweres = null;
            int beginIndex = 0;

            if (beforeAnswer != null)
            {
                beforeAnswers = GetPresentationAnswer(beforeAnswer.Answer, beginIndex);
                beginIndex = beforeAnswers.Count;
            }

            if (itemObject != null)
            {
                itemAnsweres = GetPresentationAnswer(itemObject.ComputerQuestion, beginIndex);
            }
            

            this.CopyAnswers(beforeAnswers, allAnswers);
            this.CopyAnswers(itemAnsweres, allAnswers);

            return allAnswers;
        }

        /// <summary>
        /// A null source is skipped, which lets callers pass collections they never built.
        /// </summary>
        private void CopyAnswers(Collection<ActorReplyResource> fromAnswers, Collection<ActorReplyResource> toAnswers)
        {
            if (fromAnswers != null)
            {
                foreach (ActorReplyResource tempAnswer in fromAnswers)
                {
                    toAnswers.Add(tempAnswer);
                }
            }
        }

        /// <summary>
        /// Closing marker; only Index and IsTheLastSentence are set.
        /// </summary>
        private ActorReplyResource GetEndAnswer(int beginIndex)
        {
            ActorReplyResource dialogueItem = new ActorReplyResource();
            dialogueItem.IsTheLastSentence = true;
            dialogueItem.Index = beginIndex;

            return dialogueItem;
        }

        /// <summary>
        /// Maps each ActorReply to a displayed line, numbered consecutively from beginIndex. The
        /// reply's RobotActorIdentityIndex must be within RobotActorIdentities, and its
        /// BackgroundImage must not be null even when its reference is empty.
        /// </summary>
        private Collection<ActorReplyResource> GetPresentationAnswer(Collection<ActorReply> answers, int beginIndex)
        {
            Collection<ActorReplyResource> dialogueItems = new Collection<ActorReplyResource>();
            ActivityFreeDialogue activity = this.ActivtyFreeDialoguePresentation;

            int showIndex = beginIndex;
            foreach (ActorReply answer in answers)
            {
                ActorReplyResource item = new ActorReplyResource();
                int actorIndex = answer.RobotActorIdentityIndex;
                ActorIdentity actorIdentity = activity.RobotActorIdentities[actorIndex];

                item.ActorFirstName = actorIdentity.FirstName;
                item.ActorType = (int)answer.MessageForActorType;
                item.ActorRole = actorIdentity.Role;
                item.Index = showIndex++;

                if (answer.ForegroundImages.Count > 0)
                {
                    // Only the first foreground image is used as the actor picture.
                    item.ActorPicture = MediumUtility.GetPortableNetworkGraphicAddress(answer.ForegroundImages[0]);
                }

                if (string.IsNullOrEmpty(answer.BackgroundImage.Reference) == false)
                {
                    item.BackgroundImage = MediumUtility.GetMediumUrlAddress(answer.BackgroundImage);
                }
                item.AudioMedium = MediumUtility.GetMediumUrlAddress(answer.Message.Audio);
                item.MessageText = LearningUtility.GetSentenceHtml(answer.Message, TranslationLanguage, Response.SetLinks);
                dialogueItems.Add(item);
            }
 
            return dialogueItems;
        }

        /// <summary>
        /// Handles RecoChangedEvent; the six arguments are, in order: sub-activity, item, pattern,
        /// threshold, sound data id (kept as a string) and score.
        /// </summary>
        private DialogueItem GetDialogue(string[] eventArguments)
        {
            int subActivityIndex = Convert.ToInt32(eventArguments[0], CultureInfo.CurrentUICulture);
            int itemIndex = Convert.ToInt32(eventArguments[1], CultureInfo.CurrentUICulture);
            int patternIndex = Convert.ToInt32(eventArguments[2], CultureInfo.CurrentUICulture);
            int threshold = Convert.ToInt32(eventArguments[3], CultureInfo.CurrentUICulture);
            string soundDataId = eventArguments[4];
            int score = Convert.ToInt32(eventArguments[5], CultureInfo.CurrentUICulture);

            return this.GetReplyItem(subActivityIndex, itemIndex, patternIndex, threshold, soundDataId, score);
        }

        /// <summary>
        /// Stores the user's reply and chooses what follows based on the first computer answer of
        /// the matched pattern. Ok or OkNotSoMuch grades the sub-activity and moves to the next one
        /// or to the end; NotMoreLikeThat jumps to another item in the same sub-activity; any other
        /// status returns null. A missing or unusable pattern ends the dialogue.
        /// </summary>
        private DialogueItem GetReplyItem(int subActivityIndex, int itemIndex, int patternIndex, int theshold, string soundDataId, int score)
        {
            DialogueItem dialogueNextItem = null;

            BpFreeDialogue bpFreeDialogue = this.BpFreeDialoguePresentation;

            SubActivityItemFreeDialogue subActivityItemObject = bpFreeDialogue.GetSubActivityItemData(TrackingId, subActivityIndex, itemIndex, TranslationLanguage);

            // Null patterns or an index at or above the count send control to the end branch
            // below.
            if (subActivityItemObject.Patterns != null && patternIndex < subActivityItemObject.Patterns.Count)
            {
                if (patternIndex == -1)
                {
                    // -1 selects the last pattern: with 4 patterns it becomes 3. Any other
                    // negative value fails the next check and ends the dialogue.
                    patternIndex = subActivityItemObject.Patterns.Count - 1;
                }

                if (patternIndex >= 0 && subActivityItemObject.Patterns[patternIndex].ComputerAnswers.Count > 0)
                {
                    AnswerFreeDialogueItem reply = new AnswerFreeDialogueItem();
                    reply.ItemIndex = itemIndex;
                    reply.PatternIndex = patternIndex;
                    reply.Threshold = (RecoThreshold)theshold;
                    reply.SoundDataId = new SelvivikId(soundDataId);
                    reply.Score = score;
                    // The business layer returns the updated list, which is then saved back into
                    // state through the setter.
                    this.CurrentItemList = bpFreeDialogue.StoreSubActivityItem(TrackingId, subActivityIndex, this.CurrentItemList, reply);

                    FreeDialoguePattern pattern = subActivityItemObject.Patterns[patternIndex];
                    ComputerAnswer answer = pattern.ComputerAnswers[0];
                    if (answer.AnswerStatus == FreeDialogueAnswerStatus.Ok ||
                        answer.AnswerStatus == FreeDialogueAnswerStatus.OkNotSoMuch)
                    {
                        // Must run before DoneSubActivityCount changes and before moving on,
                        // because it grades the items stored just above and then clears the list
                        // for the next sub-activity.
                        this.CorrectSubAcitivity(subActivityIndex);
                        
                        DoneSubActivityCount = DoneSubActivityCount + 1;
                        int nextSubActivityIndex = subActivityIndex + 1;


                        ActivityFreeDialogue activity = this.ActivtyFreeDialoguePresentation;
                        if (SubActivityCount == -1)
                        {
                            SubActivityCount = activity.NumberOfSubActivities;
                        }
                        // With 3 sub-activities, finishing index 2 gives 3, which is not below 3,
                        // so the end item is built instead.
                        if (nextSubActivityIndex < SubActivityCount)
                        {
                            int nextItemIndex = this.GetFirstItemIndex(nextSubActivityIndex);
                            
                            dialogueNextItem = this.GetRobotPresentationAnswer(answer, nextSubActivityIndex, nextItemIndex);
                        }
                        else
                        {
                            dialogueNextItem = this.GetRobotPresentationAnswer(answer, -2, -2);
                        }
                    }
                    else if (answer.AnswerStatus == FreeDialogueAnswerStatus.NotMoreLikeThat)
                    {
                        // Stays in the same sub-activity; if the target item equals the current
                        // one, GetRobotPresentationAnswer treats it as a repeat.
                        dialogueNextItem = this.GetRobotPresentationAnswer(answer, subActivityIndex, answer.NextSubActivityItemIndex);
                    }
                }
                else
                {
                    dialogueNextItem = this.GetRobotPresentationAnswer(null, -2, -2);
                }
            }
            else
            {
                dialogueNextItem = this.GetRobotPresentationAnswer(null, -2, -2);
            }

            return dialogueNextItem;
        }

        /// <summary>
        /// Wraps the pending reply items in a single AnswerFreeDialogue inside a UserAnswer,
        /// submits it for grading, then clears the stored list.
        /// </summary>
        private void CorrectSubAcitivity(int subActivityIndex)
        {
            BpFreeDialogue bpFreeDialogue = this.BpFreeDialoguePresentation;
            UserAnswer userAnswer = new UserAnswer();
            AnswerFreeDialogue answerFreeDialogue = new AnswerFreeDialogue();
            answerFreeDialogue.Items = this.CurrentItemList;
            userAnswer.Answers.Add(answerFreeDialogue);

            bpFreeDialogue.CorrectSubActivity(TrackingId, subActivityIndex, userAnswer, TranslationLanguage);

            this.CurrentItemList = null;
        }

        /// <summary>
        /// Loads the activity data once through the business process and reuses it from the field
        /// afterwards.
        /// </summary>
        private ActivityFreeDialogue ActivtyFreeDialoguePresentation
        {
            get
            {
                if (_activtyFreeDialoguePresentation == null)
                {
                    BpFreeDialogue bpFreeDialogue = this.BpFreeDialoguePresentation;
                    ActivityPresentation<ActivityFreeDialogue> activityPresentation = bpFreeDialogue.GetActivityData(TrackingId, TranslationLanguage);
                    this._activtyFreeDialoguePresentation = activityPresentation.Activity;
                }
                return _activtyFreeDialoguePresentation;
            }
        }

        /// <summary>
        /// Created once through GetBpActivityInstance and reused by every method that talks to the
        /// business layer.
        /// </summary>
        private BpFreeDialogue BpFreeDialoguePresentation
        {
            get
            {
                if (_bpFreeDialoguePresentation == null)
                {
                    _bpFreeDialoguePresentation = this.GetBpActivityInstance<BpFreeDialogue, ActivityFreeDialogue, SubActivityFreeDialogue>();
                }
                return _bpFreeDialoguePresentation;
            }
        }

        /// <summary>
        /// Each suggestion uses its default transcription as text and its audio as a URL; the
        /// collection must not be null.
        /// </summary>
        private Collection<SuggestionItem> GetSuggestionItems(Collection<Sentence> suggestions)
        {
            Collection<SuggestionItem> suggestionItems = new Collection<SuggestionItem>();
            foreach (Sentence sentence in suggestions)
            {
                SuggestionItem item = new SuggestionItem();
                item.Text = sentence.Transcriptions[TranscriptionType.Default];
                item.MediumResouce = MediumUtility.GetMediumUrlAddress(sentence.Audio);
                suggestionItems.Add(item);
            }

            return suggestionItems;
        }

        #endregion

        #region View History methods

        /// <summary>
        /// Builds the transcript for getScript: the context entry comes first, then, for each
        /// sub-activity history, one entry per computer reply line ("system" for OverSender,
        /// "machine" with the actor picture) and one "avatar" entry per user item carrying its
        /// sound data id. The done count and the pending reply items are passed to the business
        /// layer together with the tracking id.
        /// </summary>
        private Collection<ScriptItem> GetScript(string[] eventArguments)
        {
            Collection<ScriptItem> historyList = new Collection<ScriptItem>();
            BpFreeDialogue bpFreeDialogue = this.BpFreeDialoguePresentation;
            ActivityScriptHistory scriptHistories = bpFreeDialogue.GetActivityScriptHistory(TrackingId, DoneSubActivityCount, 
                                                                                            this.CurrentItemList, TranslationLanguage);
            ScriptItem contextItem = new ScriptItem();
            contextItem.ItemType = "context";
            contextItem.ImageUrl = MediumUtility.GetMediumUrlAddress(scriptHistories.Context.Icon);
            contextItem.AudioUrl = MediumUtility.GetMediumUrlAddress(scriptHistories.Context.Text.Audio);
            contextItem.Text = this.GetHtmlContextText(scriptHistories.Context.Text);

            historyList.Add(contextItem);
            ActivityFreeDialogue activityFreeDialogue = this.ActivtyFreeDialoguePresentation;
            Collection<SubActivityScriptHistory> subActivityScriptHistories = scriptHistories.SubActivitiesScriptHistories;
            foreach (SubActivityScriptHistory tempSubActivityHistory in subActivityScriptHistories)
            {
                Collection<ScriptHistoryItem> scriptHistoryItems = tempSubActivityHistory.ScriptHistoryItems;
                foreach (ScriptHistoryItem tempScriptItem in scriptHistoryItems)
                {
                    if (tempScriptItem.TypeOfScript == ScriptType.Computer)
                    {
                        ComputerScriptItem computerItem = tempScriptItem as ComputerScriptItem;
                        foreach (ActorReply message in computerItem.Reply)
                        {
                            ScriptItem historyItem = new ScriptItem();
                            if (message.MessageForActorType == Selvivik.TellMeMore.BusinessData.Content.FreeDialogue.ActorType.OverSender)
                            {
                                historyItem.ItemType = "system";
                            }
                            else
                            {
                                historyItem.ItemType = "machine";
                                int actorIdentityIndex = message.RobotActorIdentityIndex;
                                ActorIdentity robotActorIdentity = activityFreeDialogue.RobotActorIdentities[actorIdentityIndex];

                                historyItem.ImageUrl = MediumUtility.GetPortableNetworkGraphicAddress(robotActorIdentity.Picture);
                            }
                            historyItem.AudioUrl = MediumUtility.GetMediumUrlAddress(message.Message.Audio);
                            historyItem.Text = LearningUtility.GetSentenceHtml(message.Message, TranslationLanguage, Response.SetLinks);
                            historyList.Add(historyItem);
                        }
                    }
                    else
                    {
                        // Any script type other than Computer is handled as a UserScriptItem.
                        ScriptItem historyItem = new ScriptItem();
                        historyItem.ItemType = "avatar";
                        UserScriptItem userItem = tempScriptItem as UserScriptItem;
                        historyItem.ImageUrl = MediumUtility.GetPortableNetworkGraphicAddress(activityFreeDialogue.UserActorIdentity.Picture);
                        historyItem.SoundDataId = userItem.SoundDataId.Value;
                        historyList.Add(historyItem);
                    }
                }
                
            }


            return historyList;
        }

        /// <summary>
        /// Renders the sentence as HTML and turns each CRLF into &lt;BR/&gt;, so "Hi\r\nBye"
        /// becomes "Hi&lt;BR/&gt;Bye"; a lone "\n" is left unchanged.
        /// </summary>
        private string GetHtmlContextText(Sentence sentence)
        {
            string htmlText = LearningUtility.GetSentenceHtml(sentence, TranslationLanguage, Response.SetLinks);
            htmlText = htmlText.Replace("\r\n", "<BR/>");

            return htmlText;
        }
        #endregion

        #endregion


        #region SubActivityCallbackProcessor Members

        /// <summary>
        /// Delegates to the generic heartbeat with the free-dialogue business process and data
        /// types.
        /// </summary>
        public override void Heartbeat()
        {
            this.Heartbeat<BpFreeDialogue, ActivityFreeDialogue, SubActivityFreeDialogue>();
        }

        /// <summary>
        /// Does nothing; grading happens inside RecoChangedEvent handling through
        /// CorrectSubAcitivity.
        /// </summary>
        public override void CorrectUserAnswer(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
        }

        public override void GetSolution(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
        }

        /// <summary>
        /// Each handled event puts its object in Response.Result; an unknown event name leaves
        /// Response untouched.
        /// </summary>
        public override void OnProcessCallback(SubActivityEnvironmentArgument environment, string eventName, string[] eventArguments)
        {
            switch (eventName)
            {
                case "getContext": this.Response.Result = this.GetContext(); break;
                case "getFirstDialogue": this.Response.Result = this.GetFirstDialogue(eventArguments); break;
                case "RecoChangedEvent": this.Response.Result = this.GetDialogue(eventArguments); break;
                case "getScript": this.Response.Result = this.GetScript(eventArguments); break;
                default:
                    break;
            }
        }
        #endregion
    }
    #endregion

}
