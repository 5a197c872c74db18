/*
 * Hosts the role-playing dubbing activity page. It sets up the title, a toolbar whose pedagogical
 * and word-translation items are shown but disabled, the help-on-screen texts, and a panel holding
 * a single dubbing sub-activity control. When activity data arrives, the activity is kept in
 * control state and its dubbing instruction fills the help controls. When sub-activity data
 * arrives, the stored activity and several client IDs are handed to the sub-activity control, so
 * that step depends on the activity having been stored first. The next and different-activity
 * buttons move on and send presentation errors to the shared exception handler.
 */
namespace Selvivik.TellMeMore.Web.Learning
{
    using System;
    using Selvivik.TellMeMore.BusinessData.Content.Global;
    using Selvivik.TellMeMore.BusinessData.Content.RolePlayingDubbing;
    using Selvivik.TellMeMore.BusinessProcesses.Activities;
    using Selvivik.TellMeMore.Localization;
    using Selvivik.TellMeMore.Web.Common;
    using Selvivik.TellMeMore.WebControls;
    using Selvivik.TellMeMore.WebControls.Learning;
    using Selvivik.Web;
    using Selvivik.Web.WebControls;

    /// <summary>
    /// The code-behind for the {@link RolePlayingDubbingActivity} web page.
    /// </summary>
    public class RolePlayingDubbingActivityControl : ActivityControl<BpRolePlayingDubbing, ActivityRolePlayingDubbing, SubActivityRolePlayingDubbing>
    {
        #region Const
        /// <summary>
        /// The class name of the tooltip on the button for the web page.
        /// </summary>
        private const string TOOLTIP_ON_BUTTON_CSS = "tooltipOnButton";
        #endregion

        /// <summary>
        /// The path for the content user control.
        /// </summary>
        private const string SUBACTIVITY_PATH = "~/Objects/UserControls/Learning/Training/RolePlaying/RolePlayingDubbing/"
                                              + "RolePlayingDubbingSubActivity.ascx";

        /// <summary>
        /// Instruction text and tooltip.
        /// </summary>
        protected TooltipControl tootipOnButton;

        /// <summary>
        /// The activity title.
        /// </summary>
        protected System.Web.UI.WebControls.Label lblTitle;

        /// <summary>
        /// The toolbar.
        /// </summary>
        protected Toolbar tmmToolbar;

        /// <summary>
        /// The object of the label of instruction.
        /// </summary>
        protected SelvivikLabel lblInstruction;

        /// <summary>
        /// The screen helper control.
        /// </summary>
        protected ScreenHelperControl screenHelper;

        /// <summary>
        /// The control which displays the information related to the current activity.
        /// </summary>
        protected ActivityInformation activityInformation;

        /// <summary>
        /// The panel containing the sub activity.
        /// </summary>
        protected System.Web.UI.WebControls.Panel pnlSubActivity;

        /// <summary>
        /// Gets/Sets the associative activity.
        /// </summary>
        public ActivityRolePlayingDubbing ActivityRolePlayingDubbing
        {
            // Reads and writes control state under a fixed key; the value is null until
            // OnActivityDataLoaded stores an activity.
            get { return GetStateValue<ActivityRolePlayingDubbing>("ActivityRolePlayingDubbing", null); }
            set { SetStateValue("ActivityRolePlayingDubbing", value); }
        }

        /// <summary>
        /// Sets the help text related to the activity in the screenHelper control.
        /// </summary>
        /// <param name="activity">The activity to get the help text.</param>
        private void SetHelpInfoOnScreen(ActivityRolePlayingDubbing activity)
        {
            // All help texts come from the activity's dub-video instruction. Its synthetic text
            // goes to the instruction label, and its tip title, tip text and detailed text go to
            // the screen helper.
            Instruction instructionDubVideo = activity.InstructionDubVideo;
            lblInstruction.Text = instructionDubVideo.SyntheticText;
            // The screen helper's own text is a fixed localized resource, not taken from the
            // instruction.
            screenHelper.Text = LocalizationUtility.GetResourceString("STR_DISPLAY_INSTRUCTION_01");
            screenHelper.CssClass = "screenHelper";
            screenHelper.TipTitle = instructionDubVideo.TipTitle;
            screenHelper.TipText = instructionDubVideo.TipText;
            screenHelper.DetailedText = instructionDubVideo.DetailedText;
        }

        #region Public and Protected methods

        /// <summary>
        /// Initializes the subactivity container and controls parameter.
        /// </summary>
        private void InitialControlCustom()
        {
            // One sub-activity control per page holds all sub-activity data. It starts at index 0
            // and is placed in pnlSubActivity.
            this.SubActivityVirtualPath = SUBACTIVITY_PATH;
            this.CurrentSubActivityIndex = 0;
            this.MaxSubActivityDataNumberPerPage = this.SubActivityCount;
            this.MaxSubActivityControlNumberPerPage = 1;
            this.SubActivityContainer = this.pnlSubActivity;

            this.lblTitle.Text = LocalizationUtility.GetResourceString("STR_DUBB");

            // These five toolbar items are made visible and then disabled, so they show on the
            // toolbar in a disabled state.
            this.tmmToolbar.PedagogicalToolsMenuItems.Conjugation.Visible = true;
            this.tmmToolbar.PedagogicalToolsMenuItems.Grammar.Visible = true;
            this.tmmToolbar.PedagogicalToolsMenuItems.Pronunciation.Visible = true;
            this.tmmToolbar.PedagogicalToolsMenuItems.PlaySound.Visible = true;
            this.tmmToolbar.TranslationMenuItems.Word.Visible = true;

            this.tmmToolbar.TranslationMenuItems.Word.Disable = true;
            this.tmmToolbar.PedagogicalToolsMenuItems.Conjugation.Disable = true;
            this.tmmToolbar.PedagogicalToolsMenuItems.Grammar.Disable = true;
            this.tmmToolbar.PedagogicalToolsMenuItems.Pronunciation.Disable = true;
            this.tmmToolbar.PedagogicalToolsMenuItems.PlaySound.Disable = true;
        }

        /// <summary>
        /// Loads the activities from the business layer and initializes the scenario.
        /// </summary>
        public override void LoadControls()
        {
            base.LoadControls();
            // Expects the page's master to be a DefaultMasterPage, whose current discipline is set
            // from the recognition language.
            DefaultMasterPage defaultMaster = this.Page.Master as DefaultMasterPage;
            // Gives the extender the client ID of the title label.
            this.ActivityExtender.ActivityTitleClientId = this.lblTitle.ClientID;
            defaultMaster.DefineCurrentDiscipline(this.RecoLanguageId);
        }

        /// <summary>
        /// Initializes every GUI parameter related to the activity.
        /// </summary>
        protected override void InitControlProperties()
        {
            base.InitControlProperties();
            // The flag is switched on before the sub-activity container and paging values are set
            // up.
            this.LoadsSubActivitiesOnEachLoad = true;

            this.InitialControlCustom();

            // A new ActivityExtender replaces any earlier one on each initialization, and the
            // information control gets this control as its activity.
            this.ActivityExtender = new ActivityExtender();
            this.activityInformation.ActivityControl = this;

            // Uses the same resource string as the title label.
            this.ActivityTitle = LocalizationUtility.GetResourceString("STR_DUBB");
        }

        /// <summary>
        /// Event handler for the click on the next button.
        /// </summary>
        /// <param name="sender">Object which generated the event.</param>
        /// <param name="e">The event arguments.</param>
        protected void LinkButtonNext_Click(object sender, EventArgs e)
        {
            // Only PresentationException is caught and passed to ExceptionHandler; other
            // exceptions propagate.
            try
            {
                this.NextActivity();
            }
            catch (PresentationException exception)
            {
                ExceptionHandler.HandleException(exception);
            }
        }

        /// <summary>
        /// Event handler for the click on the different activity button.
        /// </summary>
        /// <param name="sender">Object which generated the event.</param>
        /// <param name="e">The event arguments.</param>
        protected void TmmDiffrent_Click(object sender, EventArgs e)
        {
            // Same handling as LinkButtonNext_Click, but moves to a different activity instead of
            // the next one.
            try
            {
                this.NextDifferentActivity();
            }
            catch (PresentationException exception)
            {
                ExceptionHandler.HandleException(exception);
            }
        }
        #endregion

        #region Events handler
        /// <summary>
        /// Event handler called when the activity is loaded.
        /// </summary>
        /// <param name="control">The sender control.</param>
        /// <param name="e">The event arguments.</param>
        public override void OnActivityDataLoaded(object control, LoadActivityDataEventArgs<ActivityRolePlayingDubbing> e)
        {
            // The base handler runs first. The activity is then stored for
            // OnSubActivityDataLoaded, and the help texts are filled.
            base.OnActivityDataLoaded(control, e);
            this.ActivityRolePlayingDubbing = e.ActivityInstance;
            this.SetHelpInfoOnScreen(e.ActivityInstance);
        }

        /// <summary>
        /// Event handler called when all the sub-activities are loaded.
        /// </summary>
        /// <param name="sender">The sender control.</param>
        /// <param name="e">The event arguments.</param>
        public override void OnSubActivityDataLoaded(object sender, SubActivityDataLoadedEventArgs<SubActivityRolePlayingDubbing> e)
        {
            base.OnSubActivityDataLoaded(sender, e);
            // Only the first sub-activity control is used, matching the one-control-per-page
            // setting. If it is not a RolePlayingDubbingSubActivity, nothing is passed to it.
            RolePlayingDubbingSubActivity subActivity = e.SubActivityControls[0] as RolePlayingDubbingSubActivity;
            if (subActivity != null)
            {
                // Passes the activity stored by OnActivityDataLoaded and the toolbar's client ID.
                // Then it sets the client IDs of the information control and the instruction
                // label, and the helper's extender ID.
                subActivity.LoadData(this.ActivityRolePlayingDubbing, this.tmmToolbar.ClientID);
                subActivity.ActivityInfoId = this.activityInformation.ClientID;
                subActivity.InstructionId = this.lblInstruction.ClientID;
                subActivity.HelpOnScreenId = this.screenHelper.HelperExtenderId;
            }
        }
        #endregion
    }
}
