/*
 * Turns client callbacks from a pronunciation phoneme exercise into HTML history fragments and
 * recorded answers. A "RecoChangedEvent" carries a new recording's score. GenerateHistoryItem
 * numbers that recording from the last entry stored under the same key, appends it to that key's
 * history of at most nine items in processor state, returns the rendered history and records a
 * reco-score and oral-production answer for the sub-activity. The choose-box event only re-renders
 * the stored history for a key. Every method reloads the history dictionary from state under
 * KeyHistoryPronunciation before using it, so state, not the field, carries it from one callback
 * to the next.
 */
namespace Selvivik.TellMeMore.Web.Learning
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Web.UI;

    using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
    using Selvivik.TellMeMore.BusinessData.Content.PronunciationPhoneme;
    using Selvivik.TellMeMore.BusinessProcesses.Activities;
    using Selvivik.TellMeMore.Localization;
    using Selvivik.TellMeMore.Types;
    using Selvivik.TellMeMore.Web.Common;
    using Selvivik.TellMeMore.WebControls.Learning;
    using Selvivik.Web;
    using Selvivik.Types;

    [Serializable]
    public class PronunciationPhonemeSubActivityProcessor : SubActivityCallbackProcessor
    {
        /// <summary>
        /// KeyTargetScore and KeyStringScore are only read here, as the default target score and
        /// the target pointer text; KeyHistoryPronunciation holds the history dictionary and
        /// LastHistoryIndexKey the last client history index.
        /// </summary>
        public const string KeyTargetScore = "TargetScore";
        public const string KeyHistoryPronunciation = "KeyHistoryPronunciation";
        public const string KeyStringScore = "StringScore";
        /// <summary>
        /// Event name matched in OnProcessCallback to re-render one key's history without adding an
        /// item.
        /// </summary>
        public const string PhoneticWordChooseBoxChangeGetHistory = "PhoneticWordChooseBoxChangeGetHistory";
        private const string LastHistoryIndexKey = "LastHistoryIndex";

        /// <summary>
        /// Working reference only: every method that reads it first overwrites it from processor
        /// state, so a value left by an earlier call is never relied on.
        /// </summary>
        private Dictionary<string, Collection<PronunciationHistoryItemControl>> _pronunciationHistoryCollection { set; get; }

        /// <summary>
        /// Expects at least five arguments: score, retry count, client history index, history key
        /// and sub-activity data index, with an optional sixth target score. Fewer than five yields
        /// an empty result, and nothing is stored or recorded. Int32.Parse throws for a non-numeric
        /// value among the first five, because only the sixth is guarded.
        /// </summary>
        private string GenerateHistoryItem(SubActivityEnvironmentArgument environment,
                                                    string[] eventArguments)
        {
            const int MinTargetScore = 1;
            const int MaxTargetScore = 7;

            if (eventArguments.Length < 5)
            {
                return string.Empty;
            }

            string historyResult = string.Empty;
            PronunciationHistoryItemControl historyItemControl =
                new PronunciationHistoryItemControl();

            int currentRecordingScore = Int32.Parse(eventArguments[0]);

            int nbrEverRetry = Int32.Parse(eventArguments[1]);

            int historyIndex = Int32.Parse(eventArguments[2]);
            // Stored before GetMaxHistoryIndex runs, since that method compares it with the last
            // stored item's number to choose the step.
            base.SetProcessorState(LastHistoryIndexKey, historyIndex);

            string indexStr = eventArguments[3].ToString();

            int subActivityDataIndex = Int32.Parse(eventArguments[4]);

            historyItemControl.TipOfPlayButton =
                LocalizationUtility.GetResourceString(
                "STR_HELP_LISTEN");

            historyItemControl.Score = currentRecordingScore;
            historyItemControl.HistoryIndex = historyIndex;

            // The target score starts from state, defaulting to 1, and is replaced only by a sixth
            // argument that parses and lies in 1 to 7; an out-of-range or non-numeric value keeps
            // the state value. Example: "9" is ignored, "4" gives 4.
            int currTargetScore = base.GetStateData<int>(
                KeyTargetScore, MinTargetScore);

            if (eventArguments.Length >= 6)
            {
                try
                {
                    int tempCurrTargetScore = Int32.Parse(eventArguments[5]);

                    if (tempCurrTargetScore >= MinTargetScore &&
                        tempCurrTargetScore <= MaxTargetScore)
                    {
                        currTargetScore = tempCurrTargetScore;
                    }
                }

                catch (FormatException)
                {

                }
            }

            historyItemControl.TargetScore = currTargetScore;

            historyItemControl.TargetPointerText = base.GetStateData<string>(
                KeyStringScore, string.Empty);
            // Numbered before the item is saved, so the number comes from the previous last item
            // under this key rather than from the new one.
            historyItemControl.HistoryIndexText = GetMaxHistoryIndex(indexStr).ToString(
                CultureInfo.CurrentUICulture);
            historyItemControl.IsWeakPointTextVisible = false;
            historyItemControl.CssClass = "pronunciationPanel";
            historyItemControl.IsTargetPointerVisible = true;
            historyItemControl.InitCssClass();

            // Saving before rendering makes the returned HTML include the new item.
            this.SavePronunciationHistoryCollection(indexStr, historyItemControl);

            historyResult = GetPhoneticWordChooseBoxHistory(indexStr);

            // Recorded after the markup is built; the callback result is the history HTML whatever
            // this correction does.
            GetTheMistake(subActivityDataIndex, currentRecordingScore, currTargetScore, environment.ActivityId);

            return historyResult;
        }

        /// <summary>
        /// Returns 1 when no history is stored or the key has none. Otherwise it parses the last
        /// stored item's HistoryIndexText and adds 1 if that equals the saved LastHistoryIndex,
        /// else 2; only a sum of exactly 100 wraps to 1. Example: last text "5" with
        /// LastHistoryIndex 5 gives 6, and with 3 gives 7; "99" with 99 gives 100, which becomes 1.
        /// </summary>
        private int GetMaxHistoryIndex(string index)
        {
            const int INT_InitialNumber = 1;
            int historyMaxIndex;

            historyMaxIndex = INT_InitialNumber;

            this._pronunciationHistoryCollection = base.GetStateData<Dictionary<string,
                        Collection<PronunciationHistoryItemControl>>>(
                        PronunciationPhonemeSubActivityProcessor.KeyHistoryPronunciation, null);

            if (this._pronunciationHistoryCollection != null)
            {
                int tempcount = 0;
                Dictionary<string, Collection<PronunciationHistoryItemControl>> dic
                    = this._pronunciationHistoryCollection;
                Collection<PronunciationHistoryItemControl> temphistory
                    = new Collection<PronunciationHistoryItemControl>();

                foreach (Collection<PronunciationHistoryItemControl> item in dic.Values)
                {
                    tempcount += item.Count;
                }

                if (dic.ContainsKey(index))
                {
                    temphistory = dic[index];

                    int tempLastHistoryIndex = base.GetStateData<int>(
                        PronunciationPhonemeSubActivityProcessor.LastHistoryIndexKey, 0);
                    int tempHisIndex = Convert.ToInt16(
                        temphistory[temphistory.Count - 1].HistoryIndexText,
                        CultureInfo.CurrentUICulture);

                    tempHisIndex = tempHisIndex +
                        (tempLastHistoryIndex == tempHisIndex ? 1 : 2);

                    if (tempHisIndex == 100)
                    {
                        tempHisIndex = 1;
                    }

                    historyMaxIndex = tempHisIndex;
                }
            }

            return historyMaxIndex;
        }

        /// <summary>
        /// Appends the item to the key's list, creating the dictionary or list when absent. When
        /// the list already holds nine items the oldest is removed first, so each key keeps at most
        /// nine, oldest first. The dictionary is then written back to state under
        /// KeyHistoryPronunciation.
        /// </summary>
        private void SavePronunciationHistoryCollection(string index,
            PronunciationHistoryItemControl item)
        {
            const int INT_HistoryMaxLength = 9;

            this._pronunciationHistoryCollection = base.GetStateData<Dictionary<string,
                                Collection<PronunciationHistoryItemControl>>>
                (PronunciationPhonemeSubActivityProcessor.KeyHistoryPronunciation, null);

            if (_pronunciationHistoryCollection == null)
            {
                _pronunciationHistoryCollection = new Dictionary<string,
                    Collection<PronunciationHistoryItemControl>>();
            }

            Dictionary<string, Collection<PronunciationHistoryItemControl>> dic
                = this._pronunciationHistoryCollection;
            Collection<PronunciationHistoryItemControl> temphistory = 
                new Collection<PronunciationHistoryItemControl>();

            if (dic != null)
            {
                if (dic.ContainsKey(index))
                {
                    temphistory = dic[index];

                    if (temphistory.Count == INT_HistoryMaxLength)
                    {
                        temphistory.RemoveAt(0);
                    }

                    temphistory.Add(item);
                    dic[index] = temphistory;
                }
                else
                {
                    temphistory.Add(item);
                    dic.Add(index, temphistory);
                }
            }

            base.SetProcessorState(PronunciationPhonemeSubActivityProcessor.KeyHistoryPronunciation,
                dic);
        }

        /// <summary>
        /// Serves the choose-box event, with the first argument as the history key. An empty
        /// render, for an unknown key or an empty list, is replaced by "clear", so the client
        /// always receives a non-empty result.
        /// </summary>
        private string GetPhoneticWordChooseBoxHistory(
                                            SubActivityEnvironmentArgument environment,
                                            string[] eventArguments)
        {
            string resultStr = string.Empty;
            string index = eventArguments[0].ToString();

            resultStr = GetPhoneticWordChooseBoxHistory(index);

            if (resultStr == string.Empty)
            {
                resultStr = "clear";
            }

            return resultStr;
        }

        /// <summary>
        /// Concatenates each stored item's rendered HTML in stored order. Once the second-to-last
        /// item has been appended, every "block" in the text so far becomes "none", which leaves
        /// only the last item's markup unchanged. Example: with three items the replacement runs
        /// after item two and covers items one and two; with one item it never runs.
        /// </summary>
        private string GetPhoneticWordChooseBoxHistory(string indexText)
        {
            string resultStr = string.Empty;

            this._pronunciationHistoryCollection = base.GetStateData<Dictionary<string,
                                Collection<PronunciationHistoryItemControl>>>
               (PronunciationPhonemeSubActivityProcessor.KeyHistoryPronunciation, null);

            if (_pronunciationHistoryCollection != null)
            {
                if (_pronunciationHistoryCollection.ContainsKey(indexText))
                {
                    int ccount =
                        this._pronunciationHistoryCollection[indexText].Count;
                    int index = 0;
                    foreach (PronunciationHistoryItemControl item in
                                this._pronunciationHistoryCollection[indexText])
                    {
                        index++;
                        resultStr += HtmlTemplateUtility.Render(
                            (object)item);

                        if (index + 1 == ccount)
                        {
                            resultStr = resultStr.Replace("block", "none");
                        }
                    }
                }
            }

            return resultStr;
        }

        /// <summary>
        /// record the mistake.
        /// </summary>
        /// <param name="subActivityDataIndex">index of the sub activity data.</param>
        /// <param name="score">the current recording score.</param>
        /// <param name="targetScore">user target score.</param>
        /// <param name="activityId">the recorded activityId.</param>
        private void GetTheMistake(int subActivityDataIndex, int score, int targetScore,
                                    string activityId)
        {
            // Hands the built answer to the base correction for the given sub-activity data index,
            // using the phoneme business process, activity and sub-activity types.
            UserAnswer userAnswer = GetUserAnswer(score, targetScore, activityId);

            base.CorrectAnswer<BpPronunciationPhoneme,
                ActivityPronunciationPhoneme,
                SubActivityPronunciationPhoneme>(
                userAnswer, subActivityDataIndex);

        }

        /// <summary>
        /// Builds a two-part answer: a reco score whose threshold is the target score cast to
        /// RecoThreshold, and an oral production whose sound data id is the activity id, stamped
        /// with the local current time.
        /// </summary>
        private UserAnswer GetUserAnswer(int score, int targetScore, string activityId)
        {
            AnswerRecoScore answerRecoScore = new AnswerRecoScore();
            AnswerOralProduction answerOralProduction = new AnswerOralProduction();

            answerRecoScore.Threshold = (RecoThreshold)targetScore;
            answerRecoScore.Score = score;
            answerRecoScore.TypeOfAnswer = AnswerType.RecoScore;
            answerOralProduction.SoundDataId = new SelvivikId(activityId);
            answerOralProduction.TypeOfAnswer = AnswerType.OralProduction;

            UserAnswer userAnswer = new UserAnswer();

            userAnswer.Answers = new AnswerCollection();
            userAnswer.Answers.Add(answerRecoScore);
            userAnswer.Answers.Add(answerOralProduction);
            userAnswer.Date = DateTime.Now;

            return userAnswer;
        }

        /// <summary>
        /// Delegates to the generic base heartbeat with the same three phoneme types that
        /// correction uses.
        /// </summary>
        public override void Heartbeat()
        {
            base.Heartbeat<
                BpPronunciationPhoneme,
                ActivityPronunciationPhoneme,
                SubActivityPronunciationPhoneme>();
        }

        /// <summary>
        /// Null gives an empty string; any other text has its single and double quotes replaced by
        /// numeric HTML character references.
        /// </summary>
        public static string GetFormatString(string str)
        {
            string result = string.Empty;

            if (str != null)
            {
                result = str.Replace
                    ("'", "&#180;")
                    .Replace("\"", "&#34;");
            }

            return result;
        }


        /// <summary>
        /// Empties, in place, the dictionary currently held in state; when none is stored it does
        /// nothing.
        /// </summary>
        public void ClearPronunciationHistoryCollection()
        {
            this._pronunciationHistoryCollection = base.GetStateData<Dictionary<string,
                Collection<PronunciationHistoryItemControl>>>
                (PronunciationPhonemeSubActivityProcessor.KeyHistoryPronunciation, null);

            if (_pronunciationHistoryCollection != null)
            {
                this._pronunciationHistoryCollection.Clear();
            }
        }

        public override void CorrectUserAnswer(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
        }

        public override void GetSolution(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
        }

        /// <summary>
        /// Dispatches on the exact, case-sensitive event name and writes the returned string to
        /// Response.Result; any other event name leaves the response untouched.
        /// </summary>
        public override void OnProcessCallback(SubActivityEnvironmentArgument environment, string eventName, string[] eventArguments)
        {
            if (eventName.Equals("RecoChangedEvent"))
            {
                this.Response.Result = GenerateHistoryItem(environment, eventArguments);
            }
            else if (eventName.Equals(PhoneticWordChooseBoxChangeGetHistory))
            {
                this.Response.Result = GetPhoneticWordChooseBoxHistory(
                    environment,
                    eventArguments);
            }
        }
    }
}
