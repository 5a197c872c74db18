/*
 * Answers client callbacks for the right-word activity without recognition. It turns the posted
 * proposal index into a UserAnswer, asks the base class to correct it or fetch the solution for
 * the given sub-activity, and returns a JSON object with cmd, isGood and index properties. Both
 * callbacks expect eventArguments[0] to hold the chosen index and eventArguments[1] the
 * sub-activity index, and each is parsed as an integer. Every base call, the heartbeat included,
 * is bound to the business process, activity and sub-activity types without recognition.
 */
using System;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.Web;
using System.Globalization;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes;
using Selvivik.TellMeMore.BusinessProcesses.Activities;
using Selvivik.TellMeMore.BusinessData.Content.RightWord;
using Selvivik.TellMeMore.BusinessData.Content.RightWordWithoutReco;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Solution;
using Selvivik.Web.WebControls;

namespace Selvivik.TellMeMore.Web.Learning
{
    #region [ RightWordWithoutRecoSubActivityProcessor ]

    /// <summary>
    /// Right word without reco SubActivity callback processor
    /// </summary>
    [Serializable]
    public class RightWordWithoutRecoSubActivityProcessor : SubActivityCallbackProcessor
    {
        #region structure

        /// <summary>
        /// These are the property names of the JSON result; CommandType holds the values of the cmd
        /// property.
        /// </summary>
        private struct CommandKey
        {
            public const string Index = "index";
            public const string IsGoodAnswer = "isGood";
            public const string Head = "cmd";
        }

        private struct CommandType
        {
            public const string Correct = "c";
            public const string Solution = "s";
        }

        #endregion structure

        /// <summary>
        /// Wraps one index answer, timestamped with the local time, in a fresh UserAnswer; a
        /// non-numeric string makes Convert.ToInt32 throw FormatException, and a null string
        /// becomes 0.
        /// </summary>
        private UserAnswer GetUserAnswer(string index)
        {
            var userAnswer = new UserAnswer();
            userAnswer.Answers = new AnswerCollection();
            var answer = new AnswerIndex();

            answer.TypeOfAnswer = AnswerType.Index;
            answer.Index = Convert.ToInt32(index, CultureInfo.CurrentUICulture);

            userAnswer.Answers.Add(answer);

            userAnswer.Date = System.DateTime.Now;

            return userAnswer;
        }

        private Mistake GetCorrectResult(string input, int subActivityIndex)
        {
            var userAnswer = this.GetUserAnswer(input);
            // The returned Mistake decides the outcome, and NoMistake means the chosen proposal is
            // right.
            return this.CorrectAnswer<BpRightWordWithoutReco, ActivityRightWordWithoutReco, SubActivityRightWordWithoutReco>(userAnswer, subActivityIndex);
        }

        private string GetSolutionResult(string input, int subActivityIndex)
        {
            var userAnswer = this.GetUserAnswer(input);
            CorrectAnswer solutions = this.GetSolution<BpRightWordWithoutReco, ActivityRightWordWithoutReco, SubActivityRightWordWithoutReco>(userAnswer, subActivityIndex);
            // Only the first answer of the solution is used, and it must be an AnswerIndex; its
            // index goes back as text, for example "1".
            return (solutions.Answers[0] as AnswerIndex).Index.ToString(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Overridden server side heartbeat.
        /// </summary>
        public override void Heartbeat()
        {
            base.Heartbeat<BpRightWordWithoutReco, ActivityRightWordWithoutReco, SubActivityRightWordWithoutReco>();
        }

        /// <summary>
        /// Corrects user answer.
        /// </summary>
        /// <param name="eventArguments"></param>
        public override void CorrectUserAnswer(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
            // For the arguments "2" and "0", proposal 2 is corrected against sub-activity 0.
            var inputString = eventArguments[0];
            var subActivityIndex = Convert.ToInt32(eventArguments[1], CultureInfo.CurrentUICulture);

            var mistake = this.GetCorrectResult(inputString, subActivityIndex);

            //修正の結果をクライアントにコールバック実行
            var jsonDictionary = new JsonInstanceDictionary();
            jsonDictionary.AddProperty(CommandKey.Head, CommandType.Correct);
            // The reply is always cmd c; isGood follows the mistake type, and index echoes the
            // posted string unchanged.
            if (mistake.TypeOfMistake == MistakeType.NoMistake)
            {
                jsonDictionary.AddProperty(CommandKey.IsGoodAnswer, true);
            }
            else
            {
                jsonDictionary.AddProperty(CommandKey.IsGoodAnswer, false);
            }
            jsonDictionary.AddProperty(CommandKey.Index, inputString);
            this.Response.Result = jsonDictionary;
        }

        /// <summary>
        /// Gets solution.
        /// </summary>
        /// <param name="eventArguments"></param>
        public override void GetSolution(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
            var inputString = eventArguments[0];
            var subActivityIndex = Convert.ToInt32(eventArguments[1], CultureInfo.CurrentUICulture);

            var mistake = this.GetCorrectResult(inputString, subActivityIndex);

            var jsonDictionary = new JsonInstanceDictionary();
            // A correct answer gets the same reply as a correction. Otherwise cmd s is sent, and
            // index holds the solution's index in place of the posted one, which GetSolutionResult
            // looks up with a freshly built user answer.
            if (mistake.TypeOfMistake == MistakeType.NoMistake)
            {
                jsonDictionary.AddProperty(CommandKey.Head, CommandType.Correct);
                jsonDictionary.AddProperty(CommandKey.IsGoodAnswer, true);
                jsonDictionary.AddProperty(CommandKey.Index, inputString);
            }
            else
            {
                jsonDictionary.AddProperty(CommandKey.Head, CommandType.Solution);
                jsonDictionary.AddProperty(CommandKey.IsGoodAnswer, true);
                jsonDictionary.AddProperty(CommandKey.Index, this.GetSolutionResult(inputString, subActivityIndex));
            }

            this.Response.Result = jsonDictionary;
        }
    }
    #endregion [ RightWordWithoutRecoSubActivityProcessor ]
}
