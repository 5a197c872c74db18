/*
 * Fills the control from a sub-activity and prepares the answer list box. LoadData casts the
 * sub-activity, wraps it, records its index for the client, lists the question and answers, and
 * copies the locution separator to the list box. LoadControls applies the list box's fixed
 * parameters. DisplayAllQuestionAndAnswers lists the question and answers again with the force
 * flag set.
 */
namespace Selvivik.TellMeMore.Web.Learning
{
    using Selvivik.TellMeMore.BusinessData.Content.Global;
    using Selvivik.TellMeMore.BusinessData.Content.DialogueComprehensionWithoutReco;
    using Selvivik.TellMeMore.Web.Learning.Dialogue;

    /// <summary>
    /// Subactivity Dialogue Comprehension Without Reco Control, LoadData Method.
    /// </summary>
    public partial class DialogueComprehensionWithoutRecoSubActivityControl
    {
        /// <summary>
        /// Loads the data.
        /// </summary>
        /// <param name="subActivity">The sub activity data.</param>
        public void LoadData(SubActivity subActivity)
        {
            // The cast throws InvalidCastException for any other sub-activity type.
            SubActivityDialogueComprehensionWithoutReco SubActivityData = (SubActivityDialogueComprehensionWithoutReco)subActivity;

            DialogueSubActivityData = new DialogueSubActivityData_(SubActivityData);
            // Sent to the client as subActivityDataIndex.
            SubActivityDataIndex = subActivity.Index;

            ListComputerQuestion();
            ListProposedAnswers();

            // This overload only copies the separator. The parameterless overload runs from
            // LoadControls instead.
            SetAnswerListBox(DialogueSubActivityData);
        }

        private void SetAnswerListBox(DialogueSubActivityData_ subActivityData)
        {
            this.tmmAnswerListBox.LocutionsSeparator = subActivityData.LocutionsSeparator;
        }

        /// <summary>
        /// Sets the answer list box.
        /// </summary>
        private void SetAnswerListBox()
        {
            tmmAnswerListBox.SubActivityId = ClientID;
            // Items start disabled, together with the answerWraperDisable item class set below.
            tmmAnswerListBox.ItemEnabled = false;
            tmmAnswerListBox.IsForDialogue = true;
            tmmAnswerListBox.ToolbarId = ActivityControl.ToolbarId;

            // Default parameters
            tmmAnswerListBox.AnswerItemItemCssClass = "answerWraperDisable";
            tmmAnswerListBox.AnswerItemAudioCssClass = "audioArea";
            tmmAnswerListBox.GroupName = "answerlistbox";      
        }

        #region Event Methods
        public void DisplayAllQuestionAndAnswers()
        {
            // Sets the flag before listing again. ListProposedAnswers clears the box first, so the
            // items are not duplicated.
            IsForceDisplayQuestionAndAnswers = true;
            ListComputerQuestion();
            ListProposedAnswers();
        }
        /// <summary>
        /// Load Controls.
        /// </summary>
        public override void LoadControls()
        {
            base.LoadControls();

            ActivityInfoId = ActivityControl.ActivityInfoId;

            SetAnswerListBox();
        }
        #endregion
    }
}
