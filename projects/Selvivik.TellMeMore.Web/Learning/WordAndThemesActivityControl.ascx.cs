using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.BusinessData.Content.WordAndThemes;
using Selvivik.TellMeMore.BusinessProcesses.Activities;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.WebControls;
using Selvivik.Web;
using Selvivik.Web.WebControls;
using Selvivik.TellMeMore.Localization;

namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// WordAndThemes Activity Control
    /// </summary>
    public class WordAndThemesActivityControl : ActivityControl<BpWordAndThemes, ActivityWordAndThemes, SubActivityWordAndThemes>
    {
        /// <summary>
        /// Sub activity virtual path
        /// </summary>
        private const string SUBACTIVITY_PATH = "~/Objects/UserControls/Learning/Training/WordAndThemes/WordAndThemesSubActivityControl.ascx";

        /// <summary>
        /// Screen helper class
        /// </summary>
        private const string ScreenHelperClass = "screenHelper";

        /// <summary>
        /// css class of tooltip showing on questions related to questions
        /// </summary>
        private const string TOOLTIP_ON_BUTTON_CSS = "tooltipOnButton";

        #region Designer Controls

        /// <summary>
        /// Tooltip Help
        /// </summary>
        protected TooltipControl tooltipOnButton;

        /// <summary>
        /// Title
        /// </summary>
        protected Label titleLabel;

        /// <summary>
        /// Global message
        /// </summary>
        protected SelvivikLabel messageLabel;

        /// <summary>
        /// Instruction
        /// </summary>
        protected Label instructionLabel;

        /// <summary>
        /// Screen Helper
        /// </summary>
        protected ScreenHelperControl screenHelper;

        /// <summary>
        /// SubActivity Content
        /// </summary>
        protected Panel subActivityPanel;

        /// <summary>
        /// Toolbox
        /// </summary>
        protected Toolbar tmmHeaderToolBar;

        /// <summary>
        /// Activity information
        /// </summary>
        protected Selvivik.TellMeMore.WebControls.Learning.ActivityInformation activityInformation;

        #endregion

        /// <summary>
        /// 工具栏
        /// </summary>
        public Toolbar Toolbar
        {
            get
            {
                return this.tmmHeaderToolBar;
            }
        }

           /// <summary>
        /// Gets/Sets AC title
        /// </summary>
        /// <value></value>
        public override string ActivityTitle
        {
            set
            {
                this.titleLabel.Text = value;
            }

            get
            {
                return this.titleLabel.Text;
            }
        }

        /// <summary>
        /// Gets/Sets AC instruction.
        /// </summary>
        /// <value></value>
        public override string ActivityDescription
        {
            set
            {
                this.instructionLabel.Text = value;
            }

            get
            {
                return this.instructionLabel.Text;
            }
        }

        #region Public methods

        /// <summary>
        /// Activity DataLoaded
        /// </summary>
        /// <param name="control">activity control</param>
        /// <param name="e">event args</param>
        public override void OnActivityDataLoaded(object control, LoadActivityDataEventArgs<ActivityWordAndThemes> e)
        {
            try
            {
                base.OnActivityDataLoaded(control, e);

                // Set virtual path subactivity control
                this.SubActivityVirtualPath = SUBACTIVITY_PATH;

                // Get information of instruction 
                SetHelpInfoOnScreen(e.ActivityInstance);
            }
            catch (PresentationException ex)
            {
                ExceptionHandler.HandleException(ex);
            }
        }

        /// <summary>
        /// Function To Init/Load Learning Data
        /// </summary>
        /// <param name="sender">activity control</param>
        /// <param name="e">event args</param>
        public override void OnSubActivityDataLoaded(object sender, SubActivityDataLoadedEventArgs<SubActivityWordAndThemes> e)
        {
            try
            {
                base.OnSubActivityDataLoaded(sender, e);

                WordAndThemesSubActivityControl subActivityControl = null;
                for (int i = 0; i < e.SubActivityControls.Count; i++)
                {
                    subActivityControl = e.SubActivityControls[i] as WordAndThemesSubActivityControl;
                    if (subActivityControl != null)
                    {
                        // Relies on SubActivityControls and SubActivityDataCollection being
                        // index-aligned; controls of another type are skipped.
                        subActivityControl.LoadData(e.SubActivityDataCollection[i]);
                    }
                }
            }
            catch (PresentationException pe)
            {
                ExceptionHandler.HandleException(pe);
            }
        }

        /// <summary>
        /// Set AC in presentation mode
        /// </summary>
        public override void SetLinkModePresentation()
        {
            // Presentation mode hides the title, instruction and toolbar, and turns off contextual
            // help on words.
            this.titleLabel.Visible = this.instructionLabel.Visible = this.tmmHeaderToolBar.Visible = false;
            tmmHeaderToolBar.DisableContextualHelpOnWord = true;
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Load configure
        /// </summary>
        public override void LoadControls()
        {
            base.LoadControls();
            // The title id is only known after the base loads the controls, so it is set after
            // base.LoadControls.
            this.ActivityExtender.ActivityTitleClientId = this.titleLabel.ClientID;
        }

        /// <summary>
        /// Initialize activity control properties.
        /// </summary>
        protected override void InitControlProperties()
        {
            base.InitControlProperties();
            this.LoadsSubActivitiesOnEachLoad = true;

            // Set Activity Title
            this.ActivityTitle = LocalizationUtility.GetResourceString("STR_WORDS_AND_TOPICS");
            this.ActivityDescription = LocalizationUtility.GetResourceString("STR_WORDS_AND_TOPICS_CATCHPHRASE");

            // Also set in OnActivityDataLoaded; both point at the same WordAndThemes subactivity
            // control.
            this.SubActivityVirtualPath = SUBACTIVITY_PATH;

            base.SubActivityContainer = this.subActivityPanel;

            this.tmmHeaderToolBar.PedagogicalToolsMenuItems.Conjugation.Visible = this.tmmHeaderToolBar.PedagogicalToolsMenuItems.Grammar.Visible = this.tmmHeaderToolBar.PedagogicalToolsMenuItems.Pronunciation.Visible = this.tmmHeaderToolBar.PedagogicalToolsMenuItems.PlaySound.Visible = true;
            // Only one subactivity control is shown per page.
            this.MaxSubActivityControlNumberPerPage = 1;

            //We will use one ActivityExtender instance that will be shared by all sub activity control instances.
            this.ActivityExtender = new ActivityExtender();
            // Keying the shared extender by UniqueID gives it an id unique on the page.
            this.ActivityExtender.ID = UniqueID;
            this.tmmHeaderToolBar.ModeBottomElementId = "wordAndThemes";
            this.activityInformation.ActivityControl = this;
        }

        #endregion

        #region Handlers

        /// <summary>
        /// Event of btn_Next click
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">argument</param>
        protected void BtnNext_Click(object sender, EventArgs e)
        {
            try
            {
                this.NextInstance();
            }
            catch (PresentationException pe)
            {
                ExceptionHandler.HandleException(pe);
            }
        }

        /// <summary>
        /// Event of btn_Next_Activity click
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">argument</param>
        protected void BtnNextActivity_Click(object sender, EventArgs e)
        {
            try
            {
                this.NextDifferentActivity();
            }
            catch (PresentationException pe)
            {
                ExceptionHandler.HandleException(pe);
            }
        }

        #endregion

        /// <summary>
        /// Set related HelpInfo data on screen
        /// </summary>
        /// <param name="activity">activity instance</param>
        private void SetHelpInfoOnScreen(ActivityWordAndThemes activity)
        {
            if (activity == null || activity.Instruction == null)
            {
                return;
            }

            Instruction instruction = activity.Instruction;
            //Activity instruction text information
            this.instructionLabel.Text = instruction.SyntheticText;

            // Screen helper helper
            this.screenHelper.Text = LocalizationUtility.GetResourceString("STR_DISPLAY_INSTRUCTION_01");
            this.screenHelper.CssClass = ScreenHelperClass;
            this.screenHelper.TipTitle = instruction.TipTitle;
            this.screenHelper.TipText = instruction.TipText;
            this.screenHelper.DetailedText = instruction.DetailedText;
        }
    }
}
