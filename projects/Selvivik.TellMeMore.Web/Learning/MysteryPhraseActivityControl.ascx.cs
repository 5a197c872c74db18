namespace Selvivik.TellMeMore.Web.Learning
{
    using System;
    using System.Collections.ObjectModel;
    using System.Web.UI.WebControls;
    using Selvivik.TellMeMore.Localization;
    using Selvivik.TellMeMore.Web.Common;
    using Selvivik.TellMeMore.WebControls;
    using Selvivik.TellMeMore.WebControls.Learning;
    using Selvivik.TellMeMore.BusinessProcesses.Activities;
    using Selvivik.TellMeMore.BusinessData.Content.MysteryPhrase;
    using Selvivik.TellMeMore.BusinessData.Content.Global;
    using Selvivik.Web;
    using Selvivik.Web.WebControls;

    /// <summary>
    /// Defines the mystery phrase activity control class.
    /// </summary>
    public class MysteryPhraseActivityControl : ActivityControl<BpMysteryPhrase, ActivityMysteryPhrase, SubActivityMysteryPhrase>
    {
        #region CONSTANSTS
        private const string SCREEN_HELPER_CSS = "screenHelper";
        private const string SUBACTIVITY_PATH = "~/Objects/UserControls/Learning/Training/MysteryPhrase/MysteryPhraseSubActivityControl.ascx";
        
        //URL path to the training home page.
        private const string TRAINING_HOME_PAGE_URL = "~/TellMeMore/Learning/TrainingPage.aspx";

        /// <summary>
        /// Defines the css style according to the tooltip on button.
        /// </summary>
        private const string TOOLTIP_ON_BUTTON_CSS = "tooltipOnButton";

        /// <summary>
        /// Defines the attributes that will be used to access the object state.
        /// </summary>
        private struct ObjectIdPrefix
        {
            /// <summary>
            /// Id prefix used to access the index of the current subactivity.
            /// </summary>
            public const string CurrentSubActivityIndex = "ps";
        }
        #endregion

        #region CONSTANTS
        /// <summary>
        /// The standard keyboard layout constatns.
        /// </summary>
        public const string StandardKeyboardLayout = "StandardKeyboardRowsLayout";
        #endregion

        #region CONTROLS
        // Represents a tooltip attach on some control.
        protected TooltipControl tooltipOnButton;

        // The activity title.
        protected Label titleLabel;

        // The toolbar in the top.
        protected Toolbar tmmHeaderToolBar;

        // The message label.
        protected SelvivikLabel messageLabel;

        // The activity instruction.
        protected Label instructionLabel;

        // The screen helper.
        protected ScreenHelperControl screenHelper;

        // The container of the subactivities.
        protected Panel subActivityPanel;

        // The activity information.
        protected ActivityInformation activityInformation;
        #endregion
        

        #region PRIVATE MEMBERS
        #endregion

        #region PUBLIC PROPERTIES
        /// <summary>
        /// Gets the toolbar in the top.
        /// </summary>
        public Toolbar Toolbar
        {
            get
            {
                return this.tmmHeaderToolBar;
            }
        }
        /// <summary>
        /// Gets and sets the standard keyboard rows layout.
        /// </summary>
        public Collection<string> StandardKeyboardRowsLayout
        {
            get
            {
                // Returns null when no layout has been stored yet, for example before activity
                // data has loaded, so callers must handle a missing layout.
                if (!this.ObjectState.ContainsKey(MysteryPhraseActivityControl.StandardKeyboardLayout))
                {
                    return null;
                }

                // The "as" cast also yields null when the stored value is not a collection of
                // strings.
                return this.ObjectState[MysteryPhraseActivityControl.StandardKeyboardLayout] as Collection<string>;
            }
            set
            {
                // The value is kept in the object state under the StandardKeyboardLayout key, so
                // it outlives this request; assigning null stores a null entry rather than
                // removing the key.
                this.ObjectState[MysteryPhraseActivityControl.StandardKeyboardLayout] = value;
            }
        }
        #endregion

        #region PUBLIC METHODS

        /// <summary>   
        /// Sets the activity title.
        /// </summary>
        public override string ActivityTitle
        {
            get
            {
                return this.titleLabel.Text;
            }
            set
            {
                this.titleLabel.Text = value;
            }
        }

        /// <summary>
        /// Sets the description of activity.
        /// </summary>
        public override string ActivityDescription
        {
            get
            {
                return this.instructionLabel.Text;
            }
            set
            {
                this.instructionLabel.Text = value;
            }
        }
        /// <summary>
        /// Fire when activity data is loaded.
        /// </summary>
        /// <param name="control">The source which fires the event.</param>
        /// <param name="e">Load activity data event data.</param>
        public override void OnActivityDataLoaded(object control, LoadActivityDataEventArgs<ActivityMysteryPhrase> e)
        {
            try
            {
                base.OnActivityDataLoaded(control, e);
                // The path is set again here as well as in InitControlProperties, so sub activity
                // controls load from this path even if the base load reset it.
                base.SubActivityVirtualPath = SUBACTIVITY_PATH;
                // The layout must be stored before sub activity controls build their keyboards,
                // because they read it back from this control.
                this.StandardKeyboardRowsLayout = e.ActivityInstance.StandardKeyboardRowsLayout;
                this.SetHelpInfoOnScreen(e.ActivityInstance);
            }
            catch (PresentationException presentationException)
            {
                ExceptionHandler.HandleException(presentationException);
            }
        }

        /// <summary>
        /// Fire when subactivity is finished loading.
        /// </summary>
        /// <param name="sender">Source which fires the event.</param>
        /// <param name="e">Subactivity loaded event data.</param>
        public override void OnSubActivityDataLoaded(object sender, SubActivityDataLoadedEventArgs<SubActivityMysteryPhrase> e)
        {
            try
            {
                base.OnSubActivityDataLoaded(sender, e);
                MysteryPhraseSubActivityControl subActivityControl = null;
                // Controls and data are paired by index, so SubActivityDataCollection must hold at
                // least as many entries as SubActivityControls.
                for (int i = 0; i < e.SubActivityControls.Count; i++)
                {
                    subActivityControl = e.SubActivityControls[i] as MysteryPhraseSubActivityControl;
                    if (subActivityControl != null)
                    {
                        subActivityControl.LoadData(e.SubActivityDataCollection[i]);
                        // With one sub activity per page the screen helper ends up pointing at the
                        // last matching control; with several, earlier ids are overwritten.
                        this.screenHelper.SubActivityId = subActivityControl.ClientID;
                    }
                }
            }
            catch (PresentationException presentationException)
            {
                ExceptionHandler.HandleException(presentationException);
            }
        }
        /// <summary>
        /// Navigates next subactivity.
        /// This method is used to provice an interface for javascript.
        /// </summary>
        public void NavigateNextSubActivity()
        {
            // This wrapper has no PresentationException handling, unlike the button handlers, so
            // failures reach the caller.
            this.NextInstance();
        }
        
        /// <summary>
        /// Sets the activity control presentation when the activity is launched from an external link.
        /// </summary>
        public override void SetLinkModePresentation()
        {
            // In link mode the title, instructions and toolbar are hidden together with one
            // chained assignment.
            this.titleLabel.Visible = this.instructionLabel.Visible = this.tmmHeaderToolBar.Visible = false;

            this.tmmHeaderToolBar.DisableContextualHelpOnWord = true;
        }
        #endregion

        /// <summary>
        /// Loads the controls used by the MysteryPhraseActivityControl.
        /// </summary>
        public override void LoadControls()
        {
            base.LoadControls();
            // LoadControls in the base must run first so the extender and title label exist before
            // the client id is passed on.
            this.ActivityExtender.ActivityTitleClientId = this.titleLabel.ClientID;
        }

        #region PROTECTED METHODS

        /// <summary>
        /// Initialize the properties of control.
        /// </summary>
        protected override void InitControlProperties()
        {
            base.InitControlProperties();
            // The virtual path and container must be set before sub activity controls are created
            // from them.
            base.SubActivityVirtualPath = SUBACTIVITY_PATH;
            base.SubActivityContainer = this.subActivityPanel;
            this.ActivityTitle = LocalizationUtility.GetResourceString("STR_MYSTERY_PHRASE");
            this.ActivityDescription = LocalizationUtility.GetResourceString("STR_MYSTERY_PHRASE_CATCHPHRASE");
            this.tmmHeaderToolBar.PedagogicalToolsMenuItems.Conjugation.Visible = true;
            this.tmmHeaderToolBar.PedagogicalToolsMenuItems.Grammar.Visible = true;
            this.tmmHeaderToolBar.PedagogicalToolsMenuItems.Pronunciation.Visible = true;
            this.tmmHeaderToolBar.PedagogicalToolsMenuItems.PlaySound.Visible = true;
            // Only one phrase is shown per page, which the sub activity control relies on when it
            // reads the sub activity data at index 0.
            base.MaxSubActivityControlNumberPerPage = 1;
            // The extender is created here and given this control's unique id, so LoadControls can
            // use it afterwards.
            base.ActivityExtender = new ActivityExtender();
            this.ActivityExtender.ID = this.UniqueID;
            // The id is given as a literal string and must match the server id of the sub activity
            // panel in the markup.
            this.tmmHeaderToolBar.ModeBottomElementId = "subActivityPanel";
            this.activityInformation.ActivityControl = this;
        }

        /// <summary>
        /// Sets the help info on screen for activity scenario.
        /// </summary>
        /// <param name="activity">The instance contains help info.</param>
        private void SetHelpInfoOnScreen(ActivityMysteryPhrase activity)
        {
            Instruction instruction = activity.Instruction;
            // This replaces the localized catchphrase set in InitControlProperties with the
            // activity's own instruction text.
            this.instructionLabel.Text = instruction.SyntheticText;
            this.screenHelper.Text = LocalizationUtility.GetResourceString("STR_DISPLAY_INSTRUCTION_01");
            this.screenHelper.CssClass = SCREEN_HELPER_CSS;
            this.screenHelper.TipTitle = instruction.TipTitle;
            this.screenHelper.TipText = instruction.TipText;
            this.screenHelper.DetailedText = instruction.DetailedText;
        }
        #endregion

        #region EVENT HANDLER METHODS
        /// <summary>
        /// Fire when next button is clicked.
        /// </summary>
        /// <param name="sender">Object which fires the event.</param>
        /// <param name="e">Arguments.</param>
        protected void NextButton_Click(object sender, EventArgs e)
        {
            try
            {
                this.NextInstance();
            }
            catch (PresentationException presentationException)
            {
                ExceptionHandler.HandleException(presentationException);
            }
        }

        /// <summary>
        /// Fire when next activity button is clicked.
        /// </summary>
        /// <param name="sender">Object which fires the event.</param>
        /// <param name="e">Arguments.</param>
        protected void NextActivityButton_Click(object sender, EventArgs e)
        {
            try
            {
                this.NextDifferentActivity();
            }
            catch (PresentationException presentationException)
            {
                ExceptionHandler.HandleException(presentationException);
            }
        }
        #endregion
    }
}
