using System;
using System.Web.UI.WebControls;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.RolePlayingVideoSupport;
using Selvivik.TellMeMore.BusinessProcesses.Activities;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.Web;

namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// RolePlaying Video Support User Control
    /// </summary>
    public partial class RolePlayingVideoSupportActivityControl : ActivityControl<BpRolePlayingVideoSupport, ActivityRolePlayingVideoSupport, SubActivityRolePlayingVideoSupport>
    {
        /// <summary>
        /// SubActivity control (RolePlaying Video Support)
        /// </summary>
        private const string SUBACTIVITY_PATH =
            "~/Objects/UserControls/Learning/Training/RolePlaying/RolePlayingVideoSupport/RolePlayingVideoSupportSubActivity.ascx";

        private const string TOOLTIP_ON_BUTTON_CSS = "tooltipOnButton";

        /// <summary>
        /// Gets the ActivityRolePlayingVideoSupport
        /// </summary>
        public ActivityRolePlayingVideoSupport ActivityRolePlayingVideoSupport
        {
            get { return GetStateValue<ActivityRolePlayingVideoSupport>("ActivityRolePlayingVideoSupport", null); }
            set { SetStateValue("ActivityRolePlayingVideoSupport", value); }
        }


        /// <summary>
        /// Sets the help info on screen.
        /// </summary>
        /// <param name="activity">The activity.</param>
        private void SetHelpInfoOnScreen(ActivityRolePlayingVideoSupport activity)
        {
            Instruction instruction = activity.InstructionWatchFilm;
            this.lblInstruction.Text = instruction.SyntheticText;
            this.screenHelper.Text = LocalizationUtility.GetResourceString("STR_DISPLAY_INSTRUCTION_01");
            this.screenHelper.CssClass = "screenHelper";
            this.screenHelper.TipTitle = instruction.TipTitle;
            this.screenHelper.TipText = instruction.TipText;
            this.screenHelper.DetailedText = instruction.DetailedText;
        }

        /// <summary>
        /// initialize control custom.
        /// </summary>
        private void InitialControlCustom()
        {
            this.SubActivityVirtualPath = SUBACTIVITY_PATH;
            this.CurrentSubActivityIndex = 0;
            // Every sub-activity's data goes on one page, while only one sub-activity control is
            // created for it.
            this.MaxSubActivityDataNumberPerPage = this.SubActivityCount;
            this.MaxSubActivityControlNumberPerPage = 1;
            this.SubActivityContainer = this.pnlSubActivity;
            this.lblTitle.Text = LocalizationUtility.GetResourceString("STR_FILM_SESSION");
            this.tmmToolbar.PedagogicalToolsMenuItems.Conjugation.Visible = true;
            this.tmmToolbar.PedagogicalToolsMenuItems.Grammar.Visible = true;
            this.tmmToolbar.PedagogicalToolsMenuItems.Pronunciation.Visible = true;
            this.tmmToolbar.PedagogicalToolsMenuItems.PlaySound.Visible = true;
        }
        #region Override methods

        /// <summary>
        /// Initializes the control properties.
        /// </summary>
        protected override void InitControlProperties()
        {
            // Base initialisation runs first so the custom settings below overwrite its defaults.
            base.InitControlProperties();
            this.LoadsSubActivitiesOnEachLoad = true;
            this.InitialControlCustom();

            // The extender is created here because LoadControls later sets its title client id and
            // the sub-activity reads its SetLinks flag.
            this.ActivityExtender = new ActivityExtender();
            this.activityInformation.ActivityControl = this;

            // This title is a fixed literal; the localised title is the lblTitle text set in
            // InitialControlCustom.
            this.ActivityTitle = "Film";
        }

        #endregion

        #region Control events

        /// <summary>
        /// Handles the Click event of the LinkButtonNext control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void LinkButtonNext_Click(object sender, EventArgs e)
        {
            try
            {
                // Only PresentationException is handled here; any other exception propagates to
                // the page.
                NextActivity();
            }
            catch (PresentationException pe)
            {
                ExceptionHandler.HandleException(pe);
            }
        }

        /// <summary>
        /// Handles the Click event of the TmmDiffrent control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void TmmDiffrent_Click(object sender, EventArgs e)
        {
            try
            {
                NextDifferentActivity();
            }
            catch (PresentationException pe)
            {
                ExceptionHandler.HandleException(pe);
            }
        }

        #endregion

        #region Controls events

        /// <summary>
        /// Overrided LoadControls.
        /// </summary>
        public override void LoadControls()
        {
            base.LoadControls();

            // ClientID is read after base.LoadControls so the label's id reflects its final place
            // in the control tree.
            this.ActivityExtender.ActivityTitleClientId = this.lblTitle.ClientID;
        }

        #endregion

        /// <summary>
        /// Client method to load the acitivty data to the activity panels.
        /// </summary>
        /// <param name="control">Sender of the event</param>
        /// <param name="e">LoadActivityData event argument</param>
        public override void OnActivityDataLoaded(object control, LoadActivityDataEventArgs<ActivityRolePlayingVideoSupport> e)
        {
            base.OnActivityDataLoaded(control, e);
            // Stored before sub-activity data loads, because OnSubActivityDataLoaded passes this
            // instance into the sub-activity's LoadData.
            this.ActivityRolePlayingVideoSupport = e.ActivityInstance;
            this.SetHelpInfoOnScreen(e.ActivityInstance);
        }

        /// <summary>
        /// Sub Activity loaded handler. 
        /// In order to make code human readable and easy to maintain, 
        /// sub-classes should reimplement this method to suite themselves
        /// </summary>
        public override void OnSubActivityDataLoaded(object sender, SubActivityDataLoadedEventArgs<SubActivityRolePlayingVideoSupport> e)
        {
            base.OnSubActivityDataLoaded(sender, e);

            // Only the first control is used, matching the single control per page set in
            // InitialControlCustom; any other type is skipped silently.
            RolePlayingVideoSupportSubActivity subActivity = e.SubActivityControls[0] as RolePlayingVideoSupportSubActivity;
            if (subActivity != null)
            {
                subActivity.LoadData(this.ActivityRolePlayingVideoSupport, this.tmmToolbar.ClientID);
                subActivity.ActivityInfoId = this.activityInformation.ClientID;
            }
        }
    }
}
