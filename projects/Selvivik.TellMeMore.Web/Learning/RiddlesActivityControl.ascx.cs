/*
 * Page control for a riddle activity. It sets the title, instruction and screen help, and shows
 * one riddle sub-activity per page from a fixed control path. When sub-activity data arrives, it
 * hands each riddle control its data and only then has it build its controls. The button handlers
 * and NavigateNextSubActivity move to the next instance, the next different activity or the next
 * sub-activity. PresentationException is passed to ExceptionHandler in each handler, and any other
 * exception propagates.
 */
using System;
using System.Web.UI.WebControls;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.Riddle;
using Selvivik.TellMeMore.BusinessProcesses.Activities;
using Selvivik.TellMeMore.Localization;
using Selvivik.Web;
using Selvivik.Web.WebControls;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.WebControls;
using Selvivik.TellMeMore.WebControls.Learning;
using System.Web.UI;

namespace Selvivik.TellMeMore.Web.Learning
{

    public class RiddlesActivityControl : ActivityControl<
        BpRiddle,
        ActivityRiddle,
        SubActivityRiddle>
    {
        #region members

        #region Constants
        /// <summary>
        /// Assigned in InitControlProperties and again after the base OnActivityDataLoaded, so both
        /// code paths use this path.
        /// </summary>
        private const string SUBACTIVITY_PATH =
            "~/Objects/UserControls/Learning/Training/Riddles/RiddlesSubActivityControl.ascx";
        #endregion
        #endregion

        #region protected components
        protected TooltipControl tooltipOnButton;
        protected Label titleLabel;
        protected Toolbar tmmHeaderToolBar;
        protected SelvivikLabel messageLabel;
        protected Label instructionLabel;
        protected ScreenHelperControl screenHelper;
        protected Panel subActivityPanel;

        protected ActivityInformation activityInformation;

        #endregion
        #region properties

        private const string ScreenHelperClass = "screenHelper";
        private const string TOOLTIP_ON_BUTTON_CSS = "tooltipOnButton";

        public Toolbar Toolbar
        {
            get
            {
                return this.tmmHeaderToolBar;
            }
        }

        public override string ActivityTitle
        {
            get { return this.titleLabel.Text; }
            set { this.titleLabel.Text = value; }
        }

        public override string ActivityDescription
        {
            get { return this.instructionLabel.Text; }
            set { this.instructionLabel.Text = value; }
        }

        #endregion

        #region Public events

        /// <summary>
        /// The base load runs first, then the path is set again, and finally the instruction texts
        /// are copied from the loaded activity.
        /// </summary>
        public override void OnActivityDataLoaded(object control, LoadActivityDataEventArgs<ActivityRiddle> e)
        {
            try
            {
                base.OnActivityDataLoaded(control, e);

                base.SubActivityVirtualPath = SUBACTIVITY_PATH;

                this.SetHelpInfoOnScreen(e.ActivityInstance);
            }
            catch (PresentationException ex)
            {
                ExceptionHandler.HandleException(ex);
            }
        }

        public override void OnSubActivityDataLoaded(object sender, SubActivityDataLoadedEventArgs<SubActivityRiddle> e)
        {
            try
            {
                base.OnSubActivityDataLoaded(sender, e);

                RiddlesSubActivityControl sbControl = null;
                // Walks controls and data in parallel by the same index. Controls that are not
                // riddle controls are skipped, but their data slot is still consumed.
                for (int i = 0; i < e.SubActivityControls.Count; i++)
                {
                    sbControl = e.SubActivityControls[i] as RiddlesSubActivityControl;
                    if (sbControl != null)
                    {
                        sbControl.LoadData(e.SubActivityDataCollection[i]);
                        // The sub-activity controls were loaded before their data: the letter boxes are built now.
                        sbControl.LoadControls();
                    }
                }
            }
            catch (PresentationException ex)
            {
                ExceptionHandler.HandleException(ex);
            }
        }

        /// <summary>
        /// Public entry to the protected base navigation, for callers outside this class.
        /// </summary>
        public void NavigateNextSubActivity()
        {
            base.NextSubActivity();
        }

        /// <summary>
        /// Link mode hides the title, instruction and toolbar together, and also turns off
        /// contextual help on words.
        /// </summary>
        public override void SetLinkModePresentation()
        {
            titleLabel.Visible = instructionLabel.Visible = this.tmmHeaderToolBar.Visible = false;
            tmmHeaderToolBar.DisableContextualHelpOnWord = true;
        }

        #endregion

        #region protected events

        /// <summary>
        /// The title and description set here are fixed resources; SetHelpInfoOnScreen later
        /// overwrites the description with the instruction text.
        /// </summary>
        protected override void InitControlProperties()
        {
            base.InitControlProperties();
            
            this.ActivityTitle = LocalizationUtility.GetResourceString("STR_RIDDLE");
            this.ActivityDescription = LocalizationUtility.GetResourceString("STR_RIDDLE_CATCHPHRASE");
            
            this.SubActivityVirtualPath = RiddlesActivityControl.SUBACTIVITY_PATH;
            this.SubActivityContainer = this.subActivityPanel;

            // Shows four pedagogical tool menu items (conjugation, grammar, pronunciation and play
            // sound) with one chained assignment.
            this.tmmHeaderToolBar.PedagogicalToolsMenuItems.Conjugation.Visible = this.tmmHeaderToolBar.PedagogicalToolsMenuItems.Grammar.Visible = this.tmmHeaderToolBar.PedagogicalToolsMenuItems.Pronunciation.Visible = this.tmmHeaderToolBar.PedagogicalToolsMenuItems.PlaySound.Visible = true;

            // One sub-activity per page, which is why each control is loaded individually in
            // OnSubActivityDataLoaded.
            this.MaxSubActivityControlNumberPerPage = 1;
            this.ActivityExtender = new ActivityExtender();

            // Uses this control's UniqueID as the extender's ID.
            this.ActivityExtender.ID = this.UniqueID;

            // Names the sub-activity panel's ID as the toolbar's bottom element.
            tmmHeaderToolBar.ModeBottomElementId = "subActivityPanel";
            // Gives the information area a back-reference to this activity control.
            this.activityInformation.ActivityControl = this;
        }

        public override void LoadControls()
        {
            base.LoadControls();
            // Runs after the base LoadControls, and hands the extender the title label's client
            // ID.
            ActivityExtender.ActivityTitleClientId = this.titleLabel.ClientID;
        }

        /// <summary>
        /// Moves to the next instance of the same activity.
        /// </summary>
        protected void BtnNext_Click(object sender, EventArgs e)
        {
            try
            {
                NextInstance();
            }
            catch (PresentationException ex)
            {
                ExceptionHandler.HandleException(ex);
            }
        }

        /// <summary>
        /// Moves to a different activity rather than the next instance.
        /// </summary>
        protected void BtnNextActivity_Click(object sender, EventArgs e)
        {
            try
            {
                NextDifferentActivity();
            }
            catch (PresentationException ex)
            {
                ExceptionHandler.HandleException(ex);
            }
        }
        #endregion

        #region private methods
        private void SetHelpInfoOnScreen(ActivityRiddle activity)
        {
            Instruction instruction = activity.Instruction;
            this.instructionLabel.Text = instruction.SyntheticText;
            // The screen helper text is a fixed resource; only its tip title, tip text and
            // detailed text come from the activity's instruction.
            screenHelper.Text = LocalizationUtility.GetResourceString("STR_DISPLAY_INSTRUCTION_01");
            screenHelper.CssClass = RiddlesActivityControl.ScreenHelperClass;
            screenHelper.TipTitle = instruction.TipTitle;
            screenHelper.TipText = instruction.TipText;
            screenHelper.DetailedText = instruction.DetailedText;
        }
        #endregion
    }
}
