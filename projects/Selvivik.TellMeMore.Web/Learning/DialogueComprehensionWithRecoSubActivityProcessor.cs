using System;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes;
using Selvivik.TellMeMore.BusinessProcesses.Activities;
using Selvivik.TellMeMore.BusinessData.Content.DialogueComprehensionWithReco;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Solution;

namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// The callback on client speech reco.
    /// </summary>
    [Serializable]
    public class DialogueComprehensionWithRecoSubActivityProcessor : DialogueSpeechRecoSubActivityCallbackProcessor
    {
        /// <summary>
        /// Gets the Mistake. 
        /// </summary>
        /// <param name="userAnswer">
        /// The user Answer. 
        /// </param>
        /// <param name="subActivityDataIndex">
        /// The sub Activity Data Index. 
        /// </param>
        /// <returns>
        /// The get mistake. 
        /// </returns>
        protected override Mistake GetMistake(UserAnswer userAnswer, int subActivityDataIndex)
        {
            // Scoring is delegated to the base class, closed over the three
            // dialogue-comprehension-with-reco types; passing the types of another activity would
            // score against the wrong content.
            return base.CorrectAnswer<BpDialogueComprehensionWithReco, ActivityDialogueComprehensionWithReco, SubActivityDialogueComprehensionWithReco>(userAnswer, subActivityDataIndex);
        }

        /// <summary>
        /// Gets the solution.
        /// </summary>
        /// <param name="userAnswer">
        /// The user answer. 
        /// </param>
        /// <param name="subActivityDataIndex">
        /// The sub Activity Data Index. 
        /// </param>
        /// <returns>
        /// The get solution. 
        /// </returns>
        protected override CorrectAnswer GetSolution(UserAnswer userAnswer, int subActivityDataIndex)
        {
            // The solution is built with the same three generic types as the scoring, so the
            // mistakes and the correct answer come from the same content.
            return base.GetSolution<BpDialogueComprehensionWithReco, ActivityDialogueComprehensionWithReco, SubActivityDialogueComprehensionWithReco>(userAnswer, subActivityDataIndex);
        }
                
		/// <summary>
		/// Heartbeats the processor.
		/// </summary>
		public override void Heartbeat()
        {
			// Uses the same three type arguments as scoring and solution, so the heartbeat
			// concerns the same activity kind this processor handles.
			base.Heartbeat<BpDialogueComprehensionWithReco, 
                ActivityDialogueComprehensionWithReco, 
                SubActivityDialogueComprehensionWithReco>();
        }
    }
}
