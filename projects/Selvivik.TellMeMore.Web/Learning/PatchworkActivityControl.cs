/*
 * Presents a patchwork activity on top of the generic ActivityControl base. InitControlProperties
 * sets the base up to show one sub-activity data item and one sub-activity control per page, and
 * to build that control from the patchwork user control inside pnlSubActivity. It also turns on
 * four pedagogical tool menu items and registers the sound player script. When the base reports
 * loaded activity data, the instruction label and the screen helper are filled from the activity's
 * instruction. When sub-activity data arrives, its first item is handed to the single sub-activity
 * control, and link mode hides the title, instruction and toolbar.
 */
namespace Selvivik.TellMeMore.Web.Learning
{
    using System;
    using System.Globalization;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    using Selvivik.Web.WebControls;

    using Selvivik.TellMeMore.Types;
    using Selvivik.TellMeMore.Ajax;
    using Selvivik.TellMeMore.Localization;

    using Selvivik.TellMeMore.BusinessProcesses.Activities;
    using Selvivik.TellMeMore.BusinessData.Navigation.Context;
    using Selvivik.TellMeMore.BusinessData.Activities.Presentation;
    using Selvivik.TellMeMore.BusinessData.Content.Patchwork;
    using Selvivik.TellMeMore.BusinessData.Content.Global;


    using Selvivik.TellMeMore.WebControls;

    using Selvivik.TellMeMore.Web.Common;
    using Selvivik.TellMeMore.Controls.WebComponents;


    /// <summary>
    /// Patchwork activity control.
    /// </summary>
    public class PatchworkActivityControl : ActivityControl<BpPatchwork, ActivityPatchwork, SubActivityPatchwork>
    {

        /// <summary>
        /// Virtual path for the sub activity control.
        /// </summary>
        private const string SubActivityControlPath = "~/Objects/UserControls/Learning/Training/Patchwork/PatchworkSubActivityControl.ascx";

        /// <summary>
        /// Help bubble for the back button
        /// </summary>
        protected TooltipControl tootipOnButton;

        protected SelvivikLabel tmmTitle;

        protected Toolbar tmmToolbar;

        protected SelvivikLabel tmmMessage;

        protected SelvivikLabel tmmInstruction;

        protected ScreenHelperControl screenHelper;

        protected Selvivik.TellMeMore.WebControls.Learning.ActivityInformation activityInformation;

        protected Panel pnlSubActivity;

        protected SoundPlayerCtrl tmmSoundPlayer;



        /// <summary>
        /// Sets help informations on screen.
        /// </summary>
        private void SetHelpInfoOnScreen(ActivityPatchwork activity)
        {
            // Every text on the helper comes from the activity's instruction except the caption,
            // which is a localized resource string; tmmInstruction here replaces the catchphrase
            // set in InitControlProperties.
            Instruction instruction = activity.Instruction;

            tmmInstruction.Text = instruction.SyntheticText;
            screenHelper.Text = LocalizationUtility.GetResourceString("STR_DISPLAY_INSTRUCTION_01");
            screenHelper.CssClass = "screenHelper";
            screenHelper.TipTitle = instruction.TipTitle;
            screenHelper.TipText = instruction.TipText;
            screenHelper.DetailedText = instruction.DetailedText;
        }

        /// <summary>
        /// Only the first sub-activity control is fed, which matches the one-control-per-page
        /// setting in InitControlProperties; the cast throws InvalidCastException if that control
        /// is not a PatchworkSubActivityControl.
        /// </summary>
        private void LoadSubActivityData(SubActivityPatchwork subActivity)
        {
            ((PatchworkSubActivityControl)this.SubActivityControls[0]).LoadData(subActivity);
        }


        #region Activity control methods


        /// <summary>
        /// Gets or sets the activity title.
        /// </summary>
        public override string ActivityTitle
        {
            get
            {
                return this.tmmTitle.Text;
            }

            set
            {
                this.tmmTitle.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets the activity description.
        /// </summary>
        public override string ActivityDescription
        {
            // Backed by the instruction label, so SetHelpInfoOnScreen later replaces whatever is
            // set here with the instruction's synthetic text once activity data is loaded.
            get { return this.tmmInstruction.Text; }
            set { this.tmmInstruction.Text = value; }
        }

        public Toolbar Toolbar
        {
            get { return this.tmmToolbar; }
        }

        protected override void InitControlProperties()
        {
            base.InitControlProperties();
            this.LoadsSubActivitiesOnEachLoad = true;

            this.tmmToolbar.PedagogicalToolsMenuItems.Conjugation.Visible = true;
            this.tmmToolbar.PedagogicalToolsMenuItems.Grammar.Visible = true;
            this.tmmToolbar.PedagogicalToolsMenuItems.Pronunciation.Visible = true;
            this.tmmToolbar.PedagogicalToolsMenuItems.PlaySound.Visible = true;

            // register soundplayer 
            ScriptUtility.RegisterSoundPlayerScriptResource(this);

            string scriptSpInsert = string.Format(CultureInfo.CurrentUICulture, "sp_insert('{0}');", ComponentFilePath.SoundPlayer);
            // A fresh Guid as the key gives each call its own registration, so ScriptManager never
            // treats it as a duplicate of an earlier one and the sp_insert call is emitted every
            // time this runs.
            ScriptManager.RegisterStartupScript(this, this.GetType(), Guid.NewGuid().ToString(), scriptSpInsert, true);

            this.tmmTitle.Text = LocalizationUtility.GetResourceString("STR_PATCHWORK");
            // ActivityTitle and ActivityDescription write to tmmTitle and tmmInstruction, so each
            // of these labels ends up with the same localized text whichever line sets it.
            this.ActivityTitle = LocalizationUtility.GetResourceString("STR_PATCHWORK");
            this.ActivityDescription = LocalizationUtility.GetResourceString("STR_PATCHWORK_CATCHPHRASE");
            this.tmmInstruction.Text = LocalizationUtility.GetResourceString("STR_PATCHWORK_CATCHPHRASE");
            this.SubActivityVirtualPath = SubActivityControlPath;
            this.CurrentSubActivityIndex = 0;
            // With one data item and one control per page, OnSubActivityDataLoaded and
            // LoadSubActivityData read index 0 only.
            this.MaxSubActivityDataNumberPerPage = 1;
            this.MaxSubActivityControlNumberPerPage = 1;
            this.SubActivityContainer = this.pnlSubActivity;
            // LoadControls later writes the title label's client id into this extender, so it must
            // exist before LoadControls runs.
            this.ActivityExtender = new ActivityExtender();
            this.activityInformation.ActivityControl = this;
        }

        /// <summary>
        /// Occurs when the activity data is loaded.
        /// </summary>
        /// <param name="activityControl">The activity control.</param>
        /// <param name="e">The e.</param>
        public override void OnActivityDataLoaded(object activityControl, LoadActivityDataEventArgs<ActivityPatchwork> e)
        {
            base.OnActivityDataLoaded(activityControl, e);
            this.SetHelpInfoOnScreen(e.ActivityInstance);
        }

        /// <summary>
        /// Occurs when the sub activity data is loaded.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        public override void OnSubActivityDataLoaded(object sender, SubActivityDataLoadedEventArgs<SubActivityPatchwork> e)
        {
            base.OnSubActivityDataLoaded(sender, e);
            this.LoadSubActivityData(e.SubActivityDataCollection[0]);
        }

        /// <summary>
        /// Sets the link mode presentation.
        /// </summary>
        public override void SetLinkModePresentation()
        {
            // Everything but the sub-activity panel is hidden, and contextual help on words is
            // switched off along with hiding the toolbar.
            this.tmmTitle.Visible = false;
            this.tmmInstruction.Visible = false;
            this.tmmToolbar.DisableContextualHelpOnWord = true;
            this.tmmToolbar.Visible = false;
        }

        public override void LoadControls()
        {
            base.LoadControls();
            // Hands the title label's client-side id to the extender created in
            // InitControlProperties.
            this.ActivityExtender.ActivityTitleClientId = this.tmmTitle.ClientID;
        }

        #endregion

    }
}
