/*
 * Handles client callbacks for one right-word-with-recognition sub-activity. It parses the chosen
 * word index, the sub-activity index, the recognition score and the threshold from string
 * arguments, wraps them in a UserAnswer and lets the base class correct it through the business
 * process. A recognition event produces a right-or-wrong result. A solution request ignores the
 * student's input and returns the index of the right proposal. Both paths store the environment's
 * activity ID first, because the answer-building step reads it to refer to the recorded sound. The
 * reply is always a JSON object with a command letter, a good flag and an index.
 */
namespace Selvivik.TellMeMore.Web.Learning
{
    using System;
    using System.Globalization;
    using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes;
    using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Solution;
    using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
    using Selvivik.TellMeMore.BusinessData.Content.RightWordWithReco;
    using Selvivik.TellMeMore.BusinessProcesses.Activities;
    using Selvivik.TellMeMore.Types;
    using Selvivik.TellMeMore.Web.Common;
    using Selvivik.Types;
    using Selvivik.Web.WebControls;

    /// <summary>
    /// A callback processor for RightWordWithReco sub-activity. This processor receives the user's inputs from UI, parses the raw input
    ///   into user answer and corrects it, and then finally responses to UI with the correction result.
    /// </summary>
    [System.SerializableAttribute]
    public class RightWordWithRecoSubActivityProcessor : SubActivityCallbackProcessor
    {
        #region struct CommandKey
        /// <summary>
        /// Command keys.
        /// </summary>
        private struct CommandKey
        {
            /// <summary>
            /// INDEX KEY.
            /// </summary>
            public const string Index = "index";

            /// <summary>
            /// IS GOOD ANSWER KEY.
            /// </summary>
            public const string IsGoodAnswer = "isGood";

            /// <summary>
            /// COMMAND HEAD.
            /// </summary>
            public const string Head = "cmd";
        }
        #endregion

        #region struct CommandType
        /// <summary>
        /// Command types.
        /// </summary>
        private struct CommandType
        {
            /// <summary>
            /// CORRECT.
            /// </summary>
            public const string Correct = "c";

            /// <summary>
            /// SOLUTION.
            /// </summary>
            public const string Solution = "s";
        }
        #endregion

        /// <summary>
        /// INDEX.
        /// </summary>
        private const string INDEX = "index";

        /// <summary>
        /// IS GOOD ANSWER.
        /// </summary>
        private const string IS_GOOD_ANSWER = "isGood";

        /// <summary>
        /// COMMAND.
        /// </summary>
        private const string COMMAND = "cmd";

        /// <summary>
        /// No index value.
        /// </summary>
        private const int NO_INDEX = -1;

        /// <summary>
        /// Gets/Sets Activity id.
        /// </summary>
        private string ActivityId
        {
            // Set from the environment at the start of each public handler, and read by
            // GetUserAnswer as the sound data ID of the oral production answer.
            get;
            set;
        }

        /// <summary>
        /// Gets the user answer based on the indicated index by student.
        /// </summary>
        /// <param name="index">Index answer.</param>
        /// <param name="score">Recognition score.</param>
        /// <param name="threshold">Recognition threshold.</param>
        /// <param name="isSolution">Is it Solution?</param>
        /// <returns>User answer.</returns>
        private UserAnswer GetUserAnswer(int index, int score, int threshold, bool isSolution)
        {
            UserAnswer answer = new UserAnswer();
            answer.Answers = new AnswerCollection();

            // Only a real choice outside a solution request is recorded in full. Index -1 or any
            // solution request gives a single NoAnswer entry and no date.
            if (index != NO_INDEX && !isSolution)
            {
                // Three entries are added in a fixed order: the chosen index, the recognition
                // score with its threshold, and the oral production that points to the activity's
                // sound data.
                AnswerIndex answerIndex = new AnswerIndex();
                answerIndex.Index = index;
                answerIndex.TypeOfAnswer = AnswerType.Index;
                answer.Answers.Add(answerIndex);

                AnswerRecoScore answerScore = new AnswerRecoScore();
                answerScore.Score = score;
                // The integer threshold from the client is cast directly to the RecoThreshold
                // enum; the cast does not check that the value is defined.
                answerScore.Threshold = (RecoThreshold)threshold;
                answerScore.TypeOfAnswer = AnswerType.RecoScore;
                answer.Answers.Add(answerScore);

                AnswerOralProduction oralProduction = new AnswerOralProduction();
                oralProduction.SoundDataId = new SelvivikId(this.ActivityId);
                oralProduction.TypeOfAnswer = AnswerType.OralProduction;
                answer.Answers.Add(oralProduction);

                // DateTime.Now is the server's local time.
                answer.Date = DateTime.Now;
            }
            else
            {
                Answer answerCategory = new Answer();
                answerCategory.TypeOfAnswer = AnswerType.NoAnswer;
                answer.Answers.Add(answerCategory);
            }

            return answer;
        }

        /// <summary>
        /// Gets the student answer via index.
        /// </summary>
        /// <param name="input">Index answer input by student.</param>
        /// <param name="score">Recognition score.</param>
        /// <param name="threshold">Recognition threshold.</param>
        /// <param name="subActivityIndex">Sub-activity index.</param>
        /// <returns>Answer mistake.</returns>
        private Mistake GetCorrectResult(int input, int score, int threshold, int subActivityIndex)
        {
            // Always builds a full answer (isSolution false) and passes it, with the sub-activity
            // index, to the base class correction for the right-word-with-reco types.
            UserAnswer userAnswer = this.GetUserAnswer(input, score, threshold, false);

            return this.CorrectAnswer<BpRightWordWithReco, ActivityRightWordWithReco, SubActivityRightWordWithReco>(userAnswer, subActivityIndex);
        }

        /// <summary>
        /// Gets the solution index.
        /// </summary>
        /// <param name="input">Index answer input by student.</param>
        /// <param name="score">Recognition score.</param>
        /// <param name="threshold">Recognition threshold.</param>
        /// <param name="subActivityIndex">Sub-activity index.</param>
        /// <returns>Int solution.</returns>
        private int GetSolutionResult(int input, int score, int threshold, int subActivityIndex) 
        {
            // Passes isSolution true, so the answer handed to GetSolution is always NoAnswer,
            // whatever the input.
            UserAnswer userAnswer = this.GetUserAnswer(input, score, threshold, true);

            CorrectAnswer correctAnswer = this.GetSolution<BpRightWordWithReco, ActivityRightWordWithReco, SubActivityRightWordWithReco>(userAnswer, subActivityIndex);

            // Expects the first entry of the returned solution to be an AnswerIndex. Any other
            // type makes the as-cast null, and reading Index then throws NullReferenceException.
            return (correctAnswer.Answers[0] as AnswerIndex).Index;
        }

        /// <summary>
        /// Converts mistake (good answer) into Web json.
        /// </summary>
        /// <param name="input">Index answer input by student.</param>
        /// <returns>JsonInstanceDictionary.</returns>
        private JsonInstanceDictionary GetGoodJson(int input)
        {
            JsonInstanceDictionary jsonResult = new JsonInstanceDictionary();

            // For input 2 this gives cmd "c", isGood true and index 2. The key strings equal the
            // CommandKey constants, and "c" equals CommandType.Correct.
            jsonResult.AddProperty(COMMAND, "c");
            jsonResult.AddProperty(IS_GOOD_ANSWER, true);
            jsonResult.AddProperty(INDEX, input);

            return jsonResult;
        }

        /// <summary>
        /// Converts mistake (bad answer) into Web json.
        /// </summary>
        /// <param name="input">Index answer input by student.</param>
        /// <returns>JsonInstanceDictionary.</returns>
        private JsonInstanceDictionary GetBadJson(int input)
        {
            JsonInstanceDictionary jsonResult = new JsonInstanceDictionary();

            // Same shape as GetGoodJson except that isGood is false, so the client still learns
            // which proposal was judged.
            jsonResult.AddProperty(COMMAND, "c");
            jsonResult.AddProperty(IS_GOOD_ANSWER, false);
            jsonResult.AddProperty(INDEX, input);

            return jsonResult;
        }

        /// <summary>
        /// Converts mistake (solution) into Web json.
        /// </summary>
        /// <param name="input">Index answer input by student.</param>
        /// <param name="score">Recognition score.</param>
        /// <param name="threshold">Recognition threshold.</param>
        /// <param name="subActivityIndex">Sub-activity index.</param>
        /// <returns>JsonInstanceDictionary.</returns>
        private JsonInstanceDictionary GetSolutionJson(int input, int score, int threshold, int subActivityIndex)
        {
            JsonInstanceDictionary jsonResult = new JsonInstanceDictionary();

            // "s" marks a solution reply. isGood is always true, and the index is the right
            // proposal's index, not the student's input.
            jsonResult.AddProperty(COMMAND, "s");
            jsonResult.AddProperty(IS_GOOD_ANSWER, true);
            jsonResult.AddProperty(INDEX, this.GetSolutionResult(input, score, threshold, subActivityIndex));

            return jsonResult;
        }

        #region public Method
        /// <summary>
        /// Sends a heartbeat for the sub-activity.
        /// </summary>
        public override void Heartbeat()
        {
            // Delegates to the base heartbeat with this sub-activity's business process, activity
            // and sub-activity types.
            base.Heartbeat<BpRightWordWithReco, ActivityRightWordWithReco, SubActivityRightWordWithReco>();
        }

        /// <summary>
        /// Corrects the user answer.
        /// </summary>
        /// <param name="environment">The execution environment.</param>
        /// <param name="eventArguments">Arguments in string array.</param>
        public override void CorrectUserAnswer(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
            // Arguments are read in this order: chosen index, sub-activity index, score,
            // threshold. Fewer than four throws IndexOutOfRangeException, and a non-numeric one
            // throws FormatException.
            int input = Convert.ToInt32(eventArguments[0], CultureInfo.CurrentUICulture);
            int subActivityIndex = Convert.ToInt32(eventArguments[1], CultureInfo.CurrentUICulture);
            
            int score = Convert.ToInt32(eventArguments[2], CultureInfo.CurrentUICulture);
            int threshold = Convert.ToInt32(eventArguments[3], CultureInfo.CurrentUICulture);

            // Must be set before GetCorrectResult, which builds the oral production answer from
            // it.
            this.ActivityId = environment.ActivityId;
            JsonInstanceDictionary jsonResult = null;

            Mistake mistake = this.GetCorrectResult(input, score, threshold, subActivityIndex);
            // Every mistake type other than GoodAnswer is reported as a wrong answer.
            if (mistake.TypeOfMistake == MistakeType.GoodAnswer)
            {
                jsonResult = this.GetGoodJson(input);
            }
            else
            {
                jsonResult = this.GetBadJson(input);
            }

            this.Response.Result = jsonResult;
        }

        /// <summary>
        /// Gets the solution.
        /// </summary>
        /// <param name="environment">The execution environment.</param>
        /// <param name="eventArguments">Arguments in string array.</param>
        public override void GetSolution(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
            // Uses the same argument order as CorrectUserAnswer. Input, score and threshold do not
            // change the result, because the solution path always builds a NoAnswer.
            int input = Convert.ToInt32(eventArguments[0], CultureInfo.CurrentUICulture);
            int subActivityIndex = Convert.ToInt32(eventArguments[1], CultureInfo.CurrentUICulture);
            int score = Convert.ToInt32(eventArguments[2], CultureInfo.CurrentUICulture);
            int threshold = Convert.ToInt32(eventArguments[3], CultureInfo.CurrentUICulture);

            this.ActivityId = environment.ActivityId;
            JsonInstanceDictionary jsonResult = null;

            jsonResult = this.GetSolutionJson(input, score, threshold, subActivityIndex);

            this.Response.Result = jsonResult;
        }

        /// <summary>
        /// Process user input from UI.
        /// </summary>
        /// <param name="environment">The execution environment.</param>
        /// <param name="eventName">Event name.</param>
        /// <param name="eventArguments">Arguments in string array.</param>
        public override void OnProcessCallback(SubActivityEnvironmentArgument environment, string eventName, string[] eventArguments)
        {
            // Only "RecoChangedEvent", the name the control exposes as recoChangedEventName,
            // triggers correction. The comparison is ordinal and case-sensitive, and any other
            // event name sets no result.
            if (eventName.Equals("RecoChangedEvent"))
            {
                CorrectUserAnswer(environment, eventArguments);
            }
        }
        #endregion
    }
}
