using System;

using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Solution;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;

using Selvivik.TellMeMore.BusinessProcesses.Activities;

using Selvivik.TellMeMore.BusinessData.Content.DialogueExpressionWithReco;

using Selvivik.Web;
using Selvivik.TellMeMore.Web.Common;


namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// Called while submitting user's answer on the subactivity control.
    /// </summary>
    [Serializable]
    public class DialogueExpressionWithRecoSubActivityProcessor
         : DialogueSpeechRecoSubActivityCallbackProcessor
    {
        /// <summary>
        /// Corrects the user's answer and returns the mistake found.
        /// </summary>
        /// <param name="userAnswer">The user's answer.</param>
        /// <param name="subActivityDataIndex">Index of the subactivity data.</param>
        /// <returns>The mistake.</returns>
        protected override Mistake GetMistake(
            UserAnswer userAnswer,
            int subActivityDataIndex)
        {
            // Delegates to the generic base correction with the dialogue business-process,
            // activity and subactivity types, so the mistake is computed against the subactivity
            // at subActivityDataIndex.
            return CorrectAnswer<
                BpDialogueExpressionWithReco,
                ActivityDialogueExpressionWithReco,
                SubActivityDialogueExpressionWithReco>(
                    userAnswer,
                    subActivityDataIndex);
        }

        /// <summary>
        /// Gets the solution and marks the subactivity as failed.
        /// </summary>
        /// <param name="userAnswer">The user's answer.</param>
        /// <param name="subActivityDataIndex">Index of the subactivity data.</param>
        /// <returns>The solution.</returns>
        protected override CorrectAnswer GetSolution(UserAnswer userAnswer, int subActivityDataIndex)
        {
            // The solution is fetched before the result is recorded, so the correct answer is
            // returned even though the attempt is then marked as failed.
            CorrectAnswer solution = base.GetSolution<
                BpDialogueExpressionWithReco,
                ActivityDialogueExpressionWithReco,
                SubActivityDialogueExpressionWithReco>(userAnswer, subActivityDataIndex);

            // Asking for the solution always counts as a failure for this subactivity, whatever
            // the user answered.
            SetSubActivityResult(subActivityDataIndex, false);

            return solution;
        }


        /// <summary>
        /// Called when a heart beat must be sent.
        /// </summary>
        public override void Heartbeat()
        {
            // Keep-alive only; the type arguments pick which activity the base refreshes.
            base.Heartbeat<
                BpDialogueExpressionWithReco,
                ActivityDialogueExpressionWithReco,
                SubActivityDialogueExpressionWithReco>();
        }
    }
}
