/*
 * Handles client callbacks for the audio-diffusion mixed-words sub-activity. Each callback's
 * string arguments become a single index-type user answer stamped with the current time. That
 * answer is handed to generic base operations specialised with the audio-diffusion business
 * process, activity and sub-activity types, always at position 0. Correction builds the indexes
 * from a count, while the solution request uses the indexes the client sent, and both leave an
 * empty response result. Heartbeat only forwards to the base with the same type triple.
 */
namespace Selvivik.TellMeMore.Web.Learning
{
    using System;
    using System.Collections.ObjectModel;
    using System.Globalization;

    using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
    using Selvivik.TellMeMore.BusinessData.Content.MixedWords;
    using Selvivik.TellMeMore.BusinessData.Content.MixedWordsAudioDiffusion;
    using Selvivik.TellMeMore.BusinessProcesses.Activities;
    using Selvivik.TellMeMore.Web.Common;

    /// <summary>
    /// Process the action from the client.
    /// </summary>
    [Serializable]
    public class MixedWordsAudioDiffusionSubActivityProcessor : SubActivityCallbackProcessor
    {        
        /// <summary>
        /// Gets the user answer by passing the string input.
        /// </summary>
        /// <param name="userInput">string of input</param>
        /// <returns>Returns the UserAnswer Object</returns>
        private UserAnswer GetUserAnswer(string[] userInput)
        {
            // Null or empty entries are skipped, so {"2", "", "5"} yields indexes [2, 5]. A
            // non-numeric entry throws FormatException, and a value outside -32768..32767 throws
            // OverflowException, before any answer is built.
            Collection<int> curAnswer = new Collection<int>();

            for (int i = 0; i < userInput.Length; i++)
            {
                if (!string.IsNullOrEmpty(userInput[i]))
                {
                    curAnswer.Add(Convert.ToInt16(userInput[i], CultureInfo.CurrentUICulture));
                }
            }

            // The answer always carries exactly one AnswerIndexes entry, typed as Indexes to match
            // the collection it holds.
            AnswerIndexes answerIndexes = new AnswerIndexes();
            answerIndexes.TypeOfAnswer = AnswerType.Indexes;
            answerIndexes.Indexes = curAnswer;

            UserAnswer userAnswer = new UserAnswer();
            userAnswer.Answers.Add(answerIndexes);
            userAnswer.Date = DateTime.Now;

            return userAnswer;
        }
        
        /// <summary>
        /// Executes code that runs at regular intervals specified by the server.
        /// </summary>
        public override void Heartbeat()
        {
            base.Heartbeat<BpMixedWordsAudioDiffusion, ActivityMixedWordsAudioDiffusion, SubActivityMixedWordsAudioDiffusion>();
        }

        /// <summary>
        /// Correct user's answer to the server.
        /// </summary>
        /// <param name="environment">The environment that exists in the current request.</param>
        /// <param name="eventArguments">Arguments of current event.</param>
        public override void CorrectUserAnswer(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
            // Only the first argument is read, and it is read as a count. For "3" the indexes
            // become [0, 1, 2]; a zero or negative count gives an empty list. An empty argument
            // array throws IndexOutOfRangeException.
            int answerLength = Convert.ToInt16(eventArguments[0], CultureInfo.CurrentUICulture);
            Collection<int> indexes = new Collection<int>();
            for (int i = 0; i < answerLength; i++)
            {
                indexes.Add(i);
            }

            AnswerIndexes answerIndexes = new AnswerIndexes();
            answerIndexes.TypeOfAnswer = AnswerType.Indexes;
            answerIndexes.Indexes = indexes;

            UserAnswer userAnswer = new UserAnswer();
            userAnswer.Answers.Add(answerIndexes);
            userAnswer.Date = DateTime.Now;

            // The 0 passed here matches the one in GetSolution. The empty result means the
            // response carries no data back to the client.
            CorrectAnswer<BpMixedWordsAudioDiffusion, ActivityMixedWordsAudioDiffusion, SubActivityMixedWordsAudioDiffusion>(userAnswer, 0);
            this.Response.Result = string.Empty;
        }

        /// <summary>
        /// Retrieve the solution from the server.
        /// </summary>
        /// <param name="environment">The environment that exists in the current request.</param>
        /// <param name="eventArguments">Arguments of current event.</param>
        public override void GetSolution(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
            // Unlike correction, every argument is taken as an index here, in the order the client
            // sent them.
            UserAnswer userAnswer = this.GetUserAnswer(eventArguments);

            this.GetSolution<BpMixedWordsAudioDiffusion, ActivityMixedWordsAudioDiffusion, SubActivityMixedWordsAudioDiffusion>(userAnswer, 0);
            this.Response.Result = string.Empty;
        }
    }
}
