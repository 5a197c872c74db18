using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;

namespace Selvivik.TellMeMore.Web.Learning
{
    using Selvivik.TellMeMore.BusinessData.Activities.Presentation;
    using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes;
    using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Solution;
    using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
    using Selvivik.TellMeMore.BusinessData.Content.DialogueComprehensionWithoutReco;
    using Selvivik.TellMeMore.BusinessProcesses.Activities;
    using Selvivik.TellMeMore.Web.Common;

    using Selvivik.Web.WebControls;

    using Web.Common;

    using ActivityDialogueComprehensionWithoutReco = Selvivik.TellMeMore.BusinessData.Content.DialogueComprehensionWithoutReco.ActivityDialogueComprehensionWithoutReco;
    using BpDialogueComprehensionWithoutReco = Selvivik.TellMeMore.BusinessProcesses.Activities.BpDialogueComprehensionWithoutReco;
    using SubActivityDialogueComprehensionWithoutReco = Selvivik.TellMeMore.BusinessData.Content.DialogueComprehensionWithoutReco.SubActivityDialogueComprehensionWithoutReco;

    /// <summary>
    /// This class manages the events from javascript, call the business layer to obtain data and deliver it to javascript sending a JSON response.
    /// </summary>
    [Serializable]
    public class DialogueComprehensionWithoutRecoSubActivityProcessor : DialogueSubActivityCallbackProcessor
    {
        /// <summary>
        /// Gets the user answer.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns>User Answer</returns>
        private UserAnswer GetUserAnswer(int index)
        {
            // The learner's pick is wrapped as a single index answer, so the business
            // layer sees exactly one answer at position zero; DisplayMistake and the solution
            // lookup both rely on that single entry.
            var answer = new AnswerIndex { Index = index, TypeOfAnswer = AnswerType.Index };

            var userAnswer = new UserAnswer { Answers = new AnswerCollection() };
            userAnswer.Answers.Add(answer);
            // Stamped with server local time at the moment the callback is handled, not when the
            // learner clicked.
            userAnswer.Date = DateTime.Now;
            return userAnswer;
        }
        
        /// <summary>
        /// Displays the correct answer.
        /// </summary>
        /// <param name="json">The json.</param>
        /// <param name="answerIndex">Index of the answer.</param>
        /// <param name="answerType">Type of the answer.</param>
        private void DisplayCorrectAnswer(JsonInstanceDictionary json, int answerIndex, Dialogue.CustomAnswerType answerType)
        {
            // Any other answer type adds no "itemSelectedCss" property, so the page keeps its
            // current styling for that item.
            switch (answerType)
            {
                case Dialogue.CustomAnswerType.UserGoodAnswer:
                    json.AddProperty("itemSelectedCss", "userAnswerItemGood");
                    break;
                case Dialogue.CustomAnswerType.SolutionAnswer:
                    json.AddProperty("itemSelectedCss", "correctAnswerItem");
                    break;
            }
        }

        /// <summary>
        /// Writes "result" as "1" or "0" and the CSS class for the chosen item; mistake types other
        /// than NoMistake and Error add nothing, so the JSON then carries neither property.
        /// </summary>
        private void DisplayMistake(
            JsonInstanceDictionary json, 
            Mistake mistake, 
            UserAnswer userAnswer)
        {
            if (mistake.TypeOfMistake == MistakeType.NoMistake)
            {
                json.AddProperty("result", "1");

                // Casting the first answer to AnswerIndex assumes the answer was built by
                // GetUserAnswer; any other answer shape would throw here.
                this.DisplayCorrectAnswer(json, ((AnswerIndex)userAnswer.Answers[0]).Index, Dialogue.CustomAnswerType.UserGoodAnswer);
            }
            else if (mistake.TypeOfMistake == MistakeType.WrongChoice)
            {
                json.AddProperty("result", "0");
                json.AddProperty("itemSelectedCss", "userAnswerItemBad");
            }
        }
        
        /// <summary>
        /// Returns the Mistake.
        /// </summary>
        /// <param name="userAnswer">User answer.</param>
        /// <param name="subActivityDataIndex">Index of the sub activity data.</param>
        /// <returns>Mistake</returns>
        protected override Mistake GetMistake(
            UserAnswer userAnswer,
            int subActivityDataIndex)
        {
            return base.CorrectAnswer<BpDialogueComprehensionWithoutReco, ActivityDialogueComprehensionWithoutReco, SubActivityDialogueComprehensionWithoutReco>(
                userAnswer,
                subActivityDataIndex);
        }
        
        /// <summary>
        /// Returns the Solution.
        /// </summary>
        /// <param name="userAnswer">User answer.</param>
        /// <param name="subActivityDataIndex">Index of the sub activity data.</param>
        /// <returns>CorrectAnswer</returns>
        protected override CorrectAnswer GetSolution(UserAnswer userAnswer,
            int subActivityDataIndex)
        {
            return base.GetSolution<BpDialogueComprehensionWithoutReco, ActivityDialogueComprehensionWithoutReco, SubActivityDialogueComprehensionWithoutReco>(
                userAnswer,
                subActivityDataIndex);
        }

        /// <summary>
        /// Manage the request of the correct response from javascript.
        /// </summary>
        /// <param name="environment">The enviroment.</param>
        /// <param name="eventArguments">The event arguments.</param>
        public override void CorrectUserAnswer(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
            StringBuilder sb = new StringBuilder();
            JsonInstanceDictionary json = new JsonInstanceDictionary();

            // The base call must run first: it fills Response.Result and sets AnswerIndex and
            // SubActivityDataIndex from the event arguments, which the steps below read.
            base.CorrectUserAnswer(environment, eventArguments);
            // The base output is kept as a prefix and this class's JSON is appended after it, so
            // the page receives both in one string.
            sb.Append(this.Response.Result);

            UserAnswer userAnswer = this.GetUserAnswer(this.AnswerIndex);

            Mistake mistake = this.GetMistake(userAnswer, this.SubActivityDataIndex);

            this.DisplayMistake(json, mistake, userAnswer);

            // Good-answer info is only sent when the answer was right; a wrong answer leaves the
            // page without the solution.
            if (mistake.TypeOfMistake == MistakeType.NoMistake)
            {
                this.SetGoodAnswerInfo(json, this.AnswerIndex);
            }

            sb.Append(json.GetJson());
            // Overwrites the base result with the combined text; dropping the earlier Append would
            // lose the base output.
            this.Response.Result = sb.ToString();
        }
        
        /// <summary>
        /// Manage the request of the solution from javascript.
        /// </summary>
        /// <param name="environment">The enviroment.</param>
        /// <param name="eventArguments">The event arguments.</param>
        public override void GetSolution(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
            StringBuilder sb = new StringBuilder();
            JsonInstanceDictionary json = new JsonInstanceDictionary();

            base.GetSolution(environment, eventArguments);
            sb.Append(this.Response.Result);

            // The learner's answer is passed along even though only the solution is wanted,
            // because the shared lookup takes a UserAnswer.
            CorrectAnswer solution = this.GetSolution(this.GetUserAnswer(this.AnswerIndex), this.SubActivityDataIndex);

            // Only the first solution entry is used; a solution with several entries would show
            // just that one.
            var solutionAnswer = ((AnswerIndex)solution.Answers[0]).Index;

            this.DisplayCorrectAnswer(json, solutionAnswer, Dialogue.CustomAnswerType.SolutionAnswer);
            // Unlike CorrectUserAnswer, the good-answer info is always sent here, since the result
            // is the solution itself.
            this.SetGoodAnswerInfo(json, solutionAnswer);

            sb.Append(json.GetJson());
            this.Response.Result = sb.ToString();
        }
        
        /// <summary>
        /// Manages the heartbeat events.
        /// </summary>
        public override void Heartbeat()
        {
            base.Heartbeat<BpDialogueComprehensionWithoutReco, ActivityDialogueComprehensionWithoutReco, SubActivityDialogueComprehensionWithoutReco>();
        }
    }

}
