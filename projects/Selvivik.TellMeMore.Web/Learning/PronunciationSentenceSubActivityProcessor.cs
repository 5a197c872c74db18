/*
 * Answers client callbacks for the pronunciation sentence exercise. On "RecoChangedEvent" it turns
 * the recognition arguments into rendered history-item HTML and records a user answer; any other
 * event returns an empty result. The event arguments are [0] score, [1] weak word index, [2]
 * history index and an optional [3] target score. The sentence text, word positions and default
 * target score come from state data that the page control stored under the three Key constants.
 */
using System;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.PronunciationSentence;
using Selvivik.TellMeMore.BusinessProcesses.Activities;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.WebControls.Learning;

namespace Selvivik.TellMeMore.Web.Learning
{
    [Serializable]
    public class PronunciationSentenceSubActivityProcessor : SubActivityCallbackProcessor
    {
        /// <summary>
        /// Arguments 0 to 2 are parsed without a guard, so a non-numeric value throws
        /// FormatException. Only the optional target score is protected by the try block.
        /// </summary>
        private string GenerateHistoryItem(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
            PronunciationHistoryItemControl historyItemControl = new PronunciationHistoryItemControl();

            //Recupero parametri
            string sentenceToPlay = GetStateData(KeySentenceText, string.Empty);
            // Defaults to 1 when the page control stored no target score.
            int targetScore = GetStateData(KeyTargetScore, 1);

            //Init le mie variabili
            string historyItem = string.Empty;
            int score = int.Parse(eventArguments[0]);
            int wordIndex = int.Parse(eventArguments[1]);
            int historyIndex = int.Parse(eventArguments[2]);

            //targetScore correttamente valorizzato?
            if (eventArguments.Length >= 4)
            {
                try
                {
                    int recoTarget = int.Parse(eventArguments[3]);
                    // A client target outside MinScore..MaxScore is ignored, and the stored value
                    // stays in use.
                    if (recoTarget >= PronunciationHistoryItemControl.MinScore && recoTarget <= PronunciationHistoryItemControl.MaxScore)
                    {
                        targetScore = recoTarget;
                    }
                }
                catch (FormatException) { } //tenendo il value di default in targetScore
            }

            // Example with target 70: a score of 50 is below target, so the word index becomes -1
            // and the "not available" text is shown. A score of 85 keeps the client's word index.
            // Any score of MaxScore or above also drops it.
            if (score < targetScore || score >= PronunciationHistoryItemControl.MaxScore)
            {
                wordIndex = -1; //non scrivo l'errore della parola sbagliata dato che sono sufficiente o a 100%
            }

            //Init dei miei valori
            historyItemControl.TipOfPlayButton = LocalizationUtility.GetResourceString("STR_HELP_LISTEN");
            historyItemControl.Score = score;
            historyItemControl.WeakPointText = GetWordInText(sentenceToPlay, wordIndex);
            historyItemControl.HistoryIndex = historyIndex;

            historyItemControl.TargetScore = targetScore;
            historyItemControl.TargetPointerText = LocalizationUtility.GetResourceString("STR_OBJECTIVE_RECO");
            historyItemControl.IsWeakPointTextVisible = true;
            historyItemControl.CssClass = "pronunciationPanel";
            historyItemControl.IsTargetPointerVisible = true;
            historyItemControl.InitCssClass();
            
            // The control is rendered to an HTML string, which becomes the callback result.
            historyItem = Selvivik.Web.HtmlTemplateUtility.Render(historyItemControl);

            UserAnswer userAnswer = GetUserAnswer(score, targetScore, environment.ActivityId);
            // Each recognition result is recorded through the generic CorrectAnswer for this
            // activity type, with 0 as its second argument.
            CorrectAnswer<BpPronunciationSentence, ActivityPronunciationSentence, SubActivityPronunciationSentence>(userAnswer, 0);

            return historyItem;
        }

        /// <summary>
        /// Example: with stored pair [5,9] the length is 9 - 5 + 1 = 5, so Substring(5, 5) returns
        /// characters 5 through 9. An index of -1, or a text shorter than the word, gives the
        /// localized "not available" span instead.
        /// </summary>
        private string GetWordInText(string text, int wordIndex)
        {
            if (wordIndex > -1)
            {
                System.Collections.ObjectModel.Collection<int[]> wordPositionInSentence = GetStateData(KeyWordPositions, new System.Collections.ObjectModel.Collection<int[]>());
                int[] positionInSentence = wordPositionInSentence[wordIndex];
                int wordLen = positionInSentence[1] - positionInSentence[0] + 1;
                
                if (text.Length >= wordLen)
                {
                    return text.Substring(positionInSentence[0], wordLen);
                }
            }
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, "<SPAN CLASS='noneResult'>{0}</SPAN>", LocalizationUtility.GetResourceString("STR_PRONONCIATION_WORD_TO_IMPROVE_na"));
        }

        /// <summary>
        /// Builds a two-part answer: the score with the target cast to RecoThreshold, and an oral
        /// production whose sound data ID is the activity ID. The date is local time.
        /// </summary>
        private UserAnswer GetUserAnswer(int score, int targetScore, string activityId)
        {
            var recoScoreAnswer = new AnswerRecoScore();
            recoScoreAnswer.Threshold = (RecoThreshold)targetScore;
            recoScoreAnswer.Score = score;
            recoScoreAnswer.TypeOfAnswer = AnswerType.RecoScore;

            var productionAnswer = new AnswerOralProduction();
            productionAnswer.SoundDataId = new Selvivik.Types.SelvivikId(activityId);
            productionAnswer.TypeOfAnswer = AnswerType.OralProduction;

            var result = new UserAnswer();
            result.Answers = new AnswerCollection();
            result.Answers.Add(recoScoreAnswer);
            result.Answers.Add(productionAnswer);
            result.Date = DateTime.Now;

            return result;
        }

        public override void CorrectUserAnswer(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
        }

        public override void GetSolution(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
        }

        /// <summary>
        /// These key strings must match the literals the page control passes to
        /// SetProcessorStateData.
        /// </summary>
        public const string KeyWordPositions = "WordPositionInSentence";
        public const string KeySentenceText = "SentenceText";
        public const string KeyTargetScore = "TargetScore";

        public override void Heartbeat()
        {
            Heartbeat<BpPronunciationSentence, ActivityPronunciationSentence, SubActivityPronunciationSentence>();
        }

        /// <summary>
        /// Response.Result is always assigned, so an unhandled event name yields an empty string
        /// rather than a stale result.
        /// </summary>
        public override void OnProcessCallback(SubActivityEnvironmentArgument environment, string eventName, string[] eventArguments)
        {
            string result = string.Empty;

            if (eventName.Equals("RecoChangedEvent"))
            {
                result = GenerateHistoryItem(environment, eventArguments);
            }
            Response.Result = result;
        }
    }
}
