using System;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.BusinessProcesses.Activities;
using Selvivik.TellMeMore.BusinessData.Content.Writing;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Solution;
using Selvivik.TellMeMore.Web.Learning.Writing;

namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// Class called by the Writing control to call an action
    /// </summary>
    [Serializable]
    public class WritingSubActivityProcessor : SubActivityCallbackProcessor
    {
        /// <summary>
        /// Writing exercises hold a single answer, so both the answer and the solution always use
        /// index 0.
        /// </summary>
        private const int DefaultIndex = 0;

        private BpWriting _bpWritingPresentation;

        /// <summary>
        /// Convert string to user answer
        /// </summary>
        /// <param name="text"> string text</param>
        /// <returns> UserAnswer user answer</returns>
        private UserAnswer GetUserAnswer(string text)
        {
            UserAnswer userAnswer = new UserAnswer();
            AnswerWrittenProduction answerWrittenProduction = new AnswerWrittenProduction();
            answerWrittenProduction.TypeOfAnswer = AnswerType.WrittenProduction;
            answerWrittenProduction.WrittenProduction = text;
            // Timestamp uses local server time.
            userAnswer.Date = DateTime.Now;
            userAnswer.Answers.Add(answerWrittenProduction);
            return userAnswer;
        }

        /// <summary>
        /// Gets the word count of a string
        /// </summary>
        /// <param name="eventArguments">arguments</param>
        /// <returns>Writing message</returns>
        private WritingMessage GetWordCount(string[] eventArguments)
        {
            //get the text in the writing area
            string text = eventArguments[0];
            // Counting is done on the server, so the client's count shows only after the callback
            // returns.
            int wordCount = BpWritingPresentation.CountWordsInText(text);
            return new WritingMessage() { WordCount = wordCount };
        }

        /// <summary>
        /// Gets or sets the bp writing presentation.
        /// </summary>
        /// <value>
        /// The bp writing presentation.
        /// </value>
        private BpWriting BpWritingPresentation
        {
            get
            {
                // Loaded lazily and cached for the life of this processor instance.
                if (_bpWritingPresentation == null)
                {
                    _bpWritingPresentation = GetBpActivityInstance<BpWriting, ActivityWriting, SubActivityWriting>();
                }

                return _bpWritingPresentation;
            }
        }

        /// <summary>
        /// Heartbeats this instance.
        /// </summary>
        public override void Heartbeat()
        {
            base.Heartbeat<BpWriting, ActivityWriting, SubActivityWriting>();
        }

        /// <summary>
        /// eventArguments[0] must hold the learner's text; an empty array throws.
        /// </summary>
        public override void CorrectUserAnswer(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
            //get the text in the writing area
            string text = eventArguments[0];

            //correct user text
            base.CorrectAnswer<BpWriting, ActivityWriting, SubActivityWriting>(GetUserAnswer(text), DefaultIndex);
        }

        public override void GetSolution(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
            //get the text in the writing area
            CorrectUserAnswer(environment, eventArguments);
            string text = eventArguments[0];

            //write callback
            WritingMessage message = new WritingMessage();
            CorrectAnswer solution = base.GetSolution<BpWriting, ActivityWriting, SubActivityWriting>(GetUserAnswer(text), DefaultIndex);
            // The solution's first answer is expected to be an AnswerWrittenProduction; any other
            // type gives null and throws.
            message.Text = (solution.Answers[DefaultIndex] as AnswerWrittenProduction).WrittenProduction;

            BpWritingPresentation.CleanUserText(TrackingId, text);
            //Send the solution back to client.
            Response.Result = message;
        }

        /// <summary>
        /// Processes the callback.
        /// </summary>
        /// <param name="eventName">Name of the event.</param>
        /// <param name="eventArguments">The event arguments.</param>
        public override void OnProcessCallback(SubActivityEnvironmentArgument environment, string eventName, string[] eventArguments)
        {
            // Only getWordCount is handled here; any other event name leaves Response.Result
            // unset.
            if (eventName.Equals("getWordCount"))
            {
                Response.Result = GetWordCount(eventArguments);
            }
        }
    }
}
