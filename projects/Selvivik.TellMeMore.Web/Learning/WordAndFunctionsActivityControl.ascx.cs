    using System;
    using System.Web;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;

    using Selvivik.TellMeMore.Web.Common;
    using Selvivik.TellMeMore.WebControls;
    using Selvivik.TellMeMore.WebControls.Learning;
    using Selvivik.TellMeMore.BusinessProcesses.Activities;

    using Selvivik.TellMeMore.BusinessData.Content.WordAndFunctions;

    using Selvivik.TellMeMore.Localization;
    using Selvivik.Web;
    using Selvivik.Web.WebControls;

namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    ///		Summary description for WordAndFunctionsActivityControl.
    /// </summary>
    public class WordAndFunctionsActivityControl : ActivityControl<BpWordAndFunctions, ActivityWordAndFunctions, SubActivityWordAndFunctions>
    {
        #region Private constants

        /// <summary>
        /// Also set again in OnActivityDataLoaded, so both paths load the same sub-activity
        /// control.
        /// </summary>
        private const string SUBACTIVITY_PATH = "~/Objects/UserControls/Learning/Training/WordAndFunctions/WordAndFunctionsSubActivityControl.ascx";
        private const string ScreenHelperClass = "screenHelper";
        private const string TOOLTIP_ON_BUTTON_CSS = "tooltipOnButton";

        #endregion Private constants

        #region User controls

        protected TooltipControl tooltipOnButton;
        protected Label titleLabel;
        protected SelvivikLabel messageLabel;
        protected Label instructionLabel;
        protected ScreenHelperControl screenHelper;
        protected Panel subActivityPanel;
        protected Toolbar tmmHeaderToolBar;
        protected ActivityInformation activityInformation;

        #endregion User controls

        #region User control dynamic properties

        /// <summary>
        /// The toolbar.
        /// </summary>
        public Toolbar Toolbar
        {
            get { return tmmHeaderToolBar; }
        }

        /// <summary>
        /// Interface IActivityControl implementation.
        /// </summary>
        public override string ActivityTitle
        {
            get { return titleLabel.Text; }
            set { titleLabel.Text = value; }
        }

        /// <summary>
        /// Interface IActivityControl implementation.
        /// </summary>
        public override string ActivityDescription
        {
            get { return instructionLabel.Text; }
            set { this.instructionLabel.Text = value; }
        }

        #endregion

        #region ActivityControl<...> override

        /// <summary>
        /// Called when the activity is running AND a new activity instance is loaded AND the activity data is loaded.
        /// .
        /// </summary>
        /// <param name="control">
        /// The event source.
        /// </param>
        /// <param name="e">
        /// The event data.
        /// </param>
        /// <remarks>
        /// The control MUST have finished initialized when this event is called.
        /// </remarks>
        public override void OnActivityDataLoaded(object control, LoadActivityDataEventArgs<ActivityWordAndFunctions> e)
        {
            try
            {
                base.OnActivityDataLoaded(control, e);
                // The path is set again after the base call, in case the base call changed it.
                this.SubActivityVirtualPath = SUBACTIVITY_PATH;
                this.SetHelpInfoOnScreen(e.ActivityInstance);
            }
            catch (PresentationException ex)
            {
                ExceptionHandler.HandleException(ex);
            }
        }

        /// <summary>
        /// Called to add ui controls additional properties that aren't available BY default
        /// through the aspx syntax.
        /// .
        /// </summary>
        public override void LoadControls()
        {
            base.LoadControls();

            // intiliase control based properties
            this.ActivityExtender.ActivityTitleClientId = titleLabel.ClientID;
        }

        /// <summary>
        /// Called when the activity is running AND the subactivity data is loaded. 
        /// .
        /// </summary>        
        /// <param name="sender">
        /// The event source.
        /// </param>
        /// <param name="e">
        /// The event data.
        /// </param>
        /// <remarks>
        /// The subactivity control MUST have finished initialized when this event is called.
        /// </remarks>
        public override void OnSubActivityDataLoaded(object sender, SubActivityDataLoadedEventArgs<SubActivityWordAndFunctions> e)
        {
            try
            {
                base.OnSubActivityDataLoaded(sender, e);

                WordAndFunctionsSubActivityControl subActivityControl;

                // SubActivityControls and SubActivityDataCollection are assumed to line up by
                // index; controls of any other type are skipped.
                for (int i = 0; i < e.SubActivityControls.Count; i++)
                {
                    subActivityControl = e.SubActivityControls[i] as WordAndFunctionsSubActivityControl;

                    if (subActivityControl != null)
                    {
                        subActivityControl.LoadData(e.SubActivityDataCollection[i]);
                    }
                }
            }
            catch (PresentationException ex)
            {
                ExceptionHandler.HandleException(ex);
            }
        }

        /// <summary>
        /// Hides the activity titles and help.
        /// </summary>
        public override void SetLinkModePresentation()
        {
            // Link mode hides the title, the instructions and the toolbar, and also turns off help
            // on words in the toolbar.
            this.titleLabel.Visible =
                this.instructionLabel.Visible =
                this.tmmHeaderToolBar.Visible = false;
            this.tmmHeaderToolBar.DisableContextualHelpOnWord = true;
        }


        #endregion

        #region Conctrete Control Overrides

        /// <summary>
		/// Initialializes control property.
		/// .
		/// </summary>
		protected override void InitControlProperties()
		{
			// call base inits
			base.InitControlProperties();
			this.LoadsSubActivitiesOnEachLoad = true;

            this.ActivityTitle = LocalizationUtility.GetResourceString("STR_WORDS_AND_FUNCTIONS");
            this.ActivityDescription = LocalizationUtility.GetResourceString("STR_WORDS_AND_FUNCTIONS_CATCHPHRASE");

			this.SubActivityVirtualPath = SUBACTIVITY_PATH;
			this.SubActivityContainer = subActivityPanel;

            // tools are ENABLED for this activity !!!
            this.tmmHeaderToolBar.PedagogicalToolsMenuItems.Conjugation.Visible =
                this.tmmHeaderToolBar.PedagogicalToolsMenuItems.Grammar.Visible =
                this.tmmHeaderToolBar.PedagogicalToolsMenuItems.Pronunciation.Visible =
                this.tmmHeaderToolBar.PedagogicalToolsMenuItems.PlaySound.Visible = true;

            // One sub-activity per page, so each BtnNext moves to a single new exercise.
            this.MaxSubActivityControlNumberPerPage = 1;

            // create the activity extender        
            // the  extender's ID and the ActivityControl ID must match (ASP.NET Ajax constraint)		    
            this.ActivityExtender = new ActivityExtender();
            // The extender ID must match this control's UniqueID so the ASP.NET AJAX client
            // component binds to this control.
            this.ActivityExtender.ID = this.UniqueID;
            // Refers to the client element id "wordsAndFunction", which the markup has to define.
            this.tmmHeaderToolBar.ModeBottomElementId = "wordsAndFunction";

            // init subactivity info
            this.activityInformation.ActivityControl = this;
        }

        /// <summary>
        /// Event handler for the continue button.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void BtnNext_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.NextInstance();
            }
            catch (PresentationException ex)
            {
                ExceptionHandler.HandleException(ex);
            }
        }

        /// <summary>
        /// Event handler for the continue button.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void BtnNextActivity_Click(object sender, System.EventArgs e)
        {
            try
            {
                // This moves to a different activity, whereas NextInstance stays within this one.
                this.NextDifferentActivity();
            }
            catch (PresentationException ex)
            {
                ExceptionHandler.HandleException(ex);
            }
        }
        
        #endregion
        
        #region Private Functions
        /// <summary>
        /// Sets the user help information onto the screen.
        /// </summary>
        /// .
        /// <param name="activity">
        /// The activity from which to retrieve the information.
        /// </param>
        private void SetHelpInfoOnScreen(ActivityWordAndFunctions activity)
        {
            // Without an instruction, the labels set in InitControlProperties are left as they
            // are.
            if ((activity == null) || (activity.Instruction == null))
            {
                return;
            }

            BusinessData.Content.Global.Instruction instruction = activity.Instruction;

            this.instructionLabel.Text = instruction.SyntheticText;
            this.screenHelper.Text = LocalizationUtility.GetResourceString("STR_DISPLAY_INSTRUCTION_01");
            this.screenHelper.CssClass = ScreenHelperClass;
            this.screenHelper.TipTitle = instruction.TipTitle;
            this.screenHelper.TipText = instruction.TipText;
            this.screenHelper.DetailedText = instruction.DetailedText;
        }

    #endregion
    }
}
