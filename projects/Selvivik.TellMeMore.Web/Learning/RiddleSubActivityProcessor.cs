/*
 * Handles client callbacks for a riddle sub-activity. The typed word is wrapped into a
 * written-production user answer, the base processor corrects it against the riddle data, and a
 * JSON object with the outcome goes into Response.Result. CorrectUserAnswer returns the win flag,
 * the corrected text and the mistake positions, and records a result only on a win. GetSolution
 * returns the win flag with the HTML of the expected sentence, and it records a result for
 * sub-activity 0 every time. Both paths build the answer through GetUserAnswer and correct it
 * through GetMistake.
 */
using System;
using System.Web;
using Selvivik.TellMeMore.BusinessProcesses.Activities;
using System.Globalization;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.BusinessData.Content.Riddle;
using Selvivik.TellMeMore.Web.Learning;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.Web.WebControls;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Solution;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes;

using Selvivik.TellMeMore.BusinessData.Content.Global;


namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// Riddle callback Processor
    /// </summary>
    [Serializable]
    public class RiddleSubActivityProcessor : SubActivityCallbackProcessor
    {
        /// <summary>
        /// Keys of the JSON objects placed in Response.Result by both callbacks.
        /// </summary>
        private const string JsonSolutiongIsWinPropertyName = "isWin";
        private const string JsonTextPropertyName = "text";
        private const string JsonMistakePositionsPropertyName = "positions";

        private const int MistakeDefaultLength = 1;

        #region Overrided methods
        public override void Heartbeat()
        {
            base.Heartbeat<BpRiddle, ActivityRiddle, SubActivityRiddle>();
        }

        /// <summary>
        /// Callback that checks the typed word
        /// </summary>
        public override void CorrectUserAnswer(
            SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
            // eventArguments[0] carries the sub-activity index and eventArguments[1] the typed
            // word. A non-numeric index makes Convert throw before any correction is attempted.
            int subActivityIndex = Convert.ToInt32(eventArguments[0], CultureInfo.CurrentUICulture);

            Mistake mistake = GetMistake(eventArguments[1], subActivityIndex);

            MistakeWrittenProduction mistakeWrittenProduction = mistake as MistakeWrittenProduction;
            // A mistake of type None means the typed word matched, and that is the only case
            // counted as a win.
            bool isWin = (mistake.TypeOfMistake == MistakeType.None);

            JsonInstanceDictionary jsonObject = new JsonInstanceDictionary();
            jsonObject.AddProperty(JsonSolutiongIsWinPropertyName, isWin);
            jsonObject.AddProperty(JsonTextPropertyName, mistakeWrittenProduction.Text);
            jsonObject.AddProperty(JsonMistakePositionsPropertyName, mistakeWrittenProduction.MistakesPositions);

            // Send result object
            Response.Result = jsonObject;

            // Only a correct answer is stored as the sub-activity result, so wrong attempts set no
            // result.
            if (isWin)
            {
                SetSubActivityResult(subActivityIndex, isWin);
            }
        }

        /// <summary>
        /// Fills the UserControl with the Solution
        /// </summary>
        public override void GetSolution(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
            // Here eventArguments[1] is the typed word and eventArguments[2] the translation
            // language used for rendering. The sub-activity index is fixed at 0 rather than read
            // from the arguments.
            string userInput = eventArguments[1];

            Mistake mistake = GetMistake(userInput, 0);

            bool isWin = (mistake.TypeOfMistake == MistakeType.None);

            // Retrieve the solution
            CorrectAnswer correctAnswer = GetSolution<BpRiddle, ActivityRiddle, SubActivityRiddle>(GetUserAnswer(userInput), 0);
            // The expected answer is read as the first sentence of the first answer, which is cast
            // to AnswerSentences.
            Sentence solutionSentence = ((AnswerSentences)correctAnswer.Answers[0]).Sentences[0];

            string text = LearningUtility.GetSentenceHtml(solutionSentence, eventArguments[2], new SetLinksMethod(Response.SetLinks));

            JsonInstanceDictionary jsonObject = new JsonInstanceDictionary();
            jsonObject.AddProperty(JsonSolutiongIsWinPropertyName, isWin);
            jsonObject.AddProperty(JsonTextPropertyName, text);

            Response.Result = jsonObject;

            // Unlike CorrectUserAnswer, the result is set whether or not the typed word was right.
            SetSubActivityResult(0, isWin);
        }
        #endregion

        #region Internal methods
        /// <summary>
        /// Builds a user answer that holds exactly one written-production entry containing the raw
        /// input, stamped with the local time.
        /// </summary>
        private UserAnswer GetUserAnswer(string userInput)
        {
            UserAnswer userAnswer = new UserAnswer();
            userAnswer.Answers = new AnswerCollection();

            AnswerWrittenProduction answerWrittenProduction = new AnswerWrittenProduction();
            answerWrittenProduction.TypeOfAnswer = AnswerType.WrittenProduction;
            answerWrittenProduction.WrittenProduction = userInput;
            userAnswer.Answers.Add(answerWrittenProduction);

            userAnswer.Date = DateTime.Now;

            return userAnswer;
        }

        /// <summary>
        /// Lets the base class compare the built answer with the data of the sub-activity at
        /// subActivityDataIndex, and returns the resulting Mistake.
        /// </summary>
        private Mistake GetMistake(string userInput, int subActivityDataIndex)
        {
            UserAnswer userAnswer = GetUserAnswer(userInput);

            return CorrectAnswer<BpRiddle, ActivityRiddle, SubActivityRiddle>(userAnswer, subActivityDataIndex);
        }
        #endregion
    }
}
