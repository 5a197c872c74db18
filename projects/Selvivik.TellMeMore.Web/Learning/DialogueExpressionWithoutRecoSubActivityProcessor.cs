/*
 * Handles client callbacks for this sub-activity. GetSolution lets the base fill the response,
 * replaces the result with good-answer information for the current answer index, and submits that
 * index as a user answer for correction. Correction and Heartbeat are delegated to generic base
 * methods parameterized with this activity's business process, activity and sub-activity types.
 */
using System;
using System.Text;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Content.DialogueExpressionWithoutReco;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessProcesses.Activities;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.Web.WebControls;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.Web.Learning.Dialogue;
using Selvivik.Web;
using Selvivik.TellMeMore.Controls.WebComponents;

namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// The processor class for callback request server code.
    /// </summary>
    [Serializable]
    public class DialogueExpressionWithoutRecoSubActivityProcessor : DialogueSubActivityCallbackProcessor
    {
        /// <summary>
        /// Wraps one answer position in a UserAnswer holding a single index-type answer, stamped
        /// with the local server time.
        /// </summary>
        private UserAnswer GetUserAnswer(int index)
        {
            var answerIndex = new AnswerIndex();
            answerIndex.Index = index;
            answerIndex.TypeOfAnswer = AnswerType.Index;

            UserAnswer userAnswer = new UserAnswer();
            userAnswer.Answers = new AnswerCollection();
            userAnswer.Answers.Add(answerIndex);
            userAnswer.Date = DateTime.Now;

            return userAnswer;
        }

        protected override Mistake GetMistake(UserAnswer userAnswer, int subActivityDataIndex)
        {
            // Correction is done entirely by the base class for this activity type, using the
            // sub-activity at the given index.
            return base.CorrectAnswer<BpDialogueExpressionWithoutReco, ActivityDialogueExpressionWithoutReco, SubActivityDialogueExpressionWithoutReco>(userAnswer, subActivityDataIndex);
        }

        /// <summary>
        /// Handler method for the GetSolution event.
        /// </summary>
        /// <param name="environment">The environment object.</param>
        /// <param name="eventArguments">The arguments sent in the callback request.</param>
        public override void GetSolution(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
            StringBuilder strReturn = new StringBuilder();
            JsonInstanceDictionary jsonDictionary = new JsonInstanceDictionary();
            
            // The base call fills Response.Result and the answer index that the lines below depend
            // on.
            base.GetSolution(environment, eventArguments);

            strReturn.Append(Response.Result);            
            SetGoodAnswerInfo(jsonDictionary, AnswerIndex);
            // The client receives only the good-answer information for AnswerIndex, not the base
            // result.
            Response.Result = jsonDictionary;
            // The revealed answer is then submitted as the learner's answer for the current
            // sub-activity.
            GetMistake(this.GetUserAnswer(this.AnswerIndex), this.SubActivityDataIndex);
        }

        /// <summary>
        /// Handler method for the Heartbeat event.
        /// </summary>
        public override void Heartbeat()
        {
            base.Heartbeat<BpDialogueExpressionWithoutReco, ActivityDialogueExpressionWithoutReco, SubActivityDialogueExpressionWithoutReco>();
        }

        
    }
}
