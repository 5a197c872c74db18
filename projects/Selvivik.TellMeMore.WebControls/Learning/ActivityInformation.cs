using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Selvivik.Types;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.Web;
using Selvivik.Web.WebControls;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.Security;
using Selvivik.Utility;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.BusinessData.Navigation.Tracking;
using Selvivik.TellMeMore.BusinessData.Navigation.Context;
using System.Globalization;
using Selvivik.TellMeMore.BusinessData.Administration;


namespace Selvivik.TellMeMore.WebControls.Learning
{
    #region ACTIVITY INFORMATION

    [ToolboxData("<{0}:ActivityInformation runat=server></{0}:ActivityInformation>")]

    [AjaxControlToolkit.ClientScriptResource("Selvivik.TellMeMore.WebControls.ActivityInformation",
    "Selvivik.TellMeMore.WebControls.Learning.Common.ActivityInformation.Script.ActivityInformation.js")]

    [Themeable(true)]
    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Learning.Common.ActivityInformation.Html.ActivityInformation.htm",
         "Selvivik.TellMeMore.WebControls")]
    public class ActivityInformation : AjaxScriptControlBase
    {
        #region Default Values

        private const string PERCENT_TITLE_RESOURCE_KEY = "STR_CURRENT_ACTIVITY_PERCENT_CORRECT_LABEL";
        private const string PERCDENT_TITLE_LINK_MODE_STRING_KEY = "STR_CURRENT_ACTIVITY_INDICATION";

        private const string VIEWED_STATE_TITLE_RESOURCE_KEY = "STR_STATUS_ACTIVITY_WORKED_BEFORE";
        private const string DONE_STATE_TITLE_RESOURCE_KEY = "STR_STATUS_ACTIVITY_DONE";
        /// <summary>
        /// This key is the same as the one for the done state, so the corrected and done titles
        /// show the same text.
        /// </summary>
        private const string CORRECTED_STATE_TITLE_RESOURCE_KEY = "STR_STATUS_ACTIVITY_DONE";

        private const string GO_TO_SEQUENCE_STRING_KEY = "STR_POSITION_IN_LESSON";
        private const string GO_TO_WORKSHOP_STRING_KEY = "STR_BACK_TO_WORKSHOP_BUTTON";

        private const string EXIT_LINK_STRING_KEY = "STR_BACK_TO_CURRENT_ACTIVITY_BUTTON";

        private const string HELP_TOOLTIP_TITLE_STRING_KEY = "STR_HELP_TOOLTIP_STATUS_EXPLANATION_TITLE";
        private const string HELP_TOOLTIP_TEXT_STRING_KEY = "STR_HELP_TOOLTIP_STATUS_EXPLANATION_TEXT";
        private const string HELP_TOOLTIP_TEXT_FREE_MODE_STRING_KEY = "STR_HELP_TOOLTIP_STATUS_EXPLANATION_TEXT_Free_Mode";
        private const string HELP_TOOLTIP_TEXT_LINK_MODE_STRING_KEY = "STR_HELP_TOOLTIP_STATUS_EXPLANATION_TEXT";

        private const string CLOSE_LINK_WINDOW_JS_FUNCTION = "closeLinkWindow()"; 

        /// <summary>
        /// format pentru definitia tag-ului html pentru atribuit proprietatii 
        /// </summary>
        private const string       HTML_ELEMENT_ATTRIBUTE_FORMAT = " {0}=\"{1}\"";
        /// <summary>
        /// default value pentru timpul dupa care este aratat un hint pentru
        /// atributele cu tooltip HTML
        /// </summary>
        private const int HELP_TOOLTIP_DELAY_TIME = 10;

        #endregion

        #region Properties

        /// <summary>
        /// CSS class for HTML div tag with ... tooltip and a ballon with title and text
        /// </summary>
        public string CssClassToolTipWithTitle { get; set; }

        /// <summary>
        /// CSS class for the FreeMode Next button
        /// </summary>
        public string FreeModeNextButtonCss { get; set; }

        /// <summary>
        /// CSS class for the FreeMode highlighted Next button
        /// </summary>
        [AjaxControlToolkit.ClientPropertyName("freeModeNextButtonHighlightCss")]
        [AjaxControlToolkit.ExtenderControlProperty]
        public string FreeModeNextButtonHighlightCss { get; set; }

        /// <summary>
        /// CSS class for ... done
        /// </summary>
        [AjaxControlToolkit.ClientPropertyName("doneStateCss")]
        [AjaxControlToolkit.ExtenderControlProperty]
        public string DoneStateCss { get; set; }

        /// <summary>
        /// CSS class for ... undone
        /// </summary>
        [AjaxControlToolkit.ClientPropertyName("undoneStateCss")]
        [AjaxControlToolkit.ExtenderControlProperty]
        public string UndoneStateCss { get; set; }

        /// <summary>
        /// CSS class for ... corrected 
        /// </summary>
        [AjaxControlToolkit.ClientPropertyName("correctedStateCss")]
        [AjaxControlToolkit.ExtenderControlProperty]
        public string CorrectedStateCss { get; set; }

        /// <summary>
        /// CSS class for the link mode state
        /// </summary>
        public string LinkModeStateCss { get; set; }

        /// <summary>
        /// CSS class for the title text
        /// </summary>
        public string TitleCss { get; set; }

        /// <summary>
        /// CSS class for the progress bar, used to flash the cursor position
        /// </summary>
        public string ProgressBarCss { get; set; }

        /// <summary>
        /// CSS class for the cursor on the progress bar 
        /// </summary>
        public string ProgressCursorCss { get; set; }

        /// <summary>
        /// CSS class for the tool tip(help info) displayed when the mouse 
        /// is up at the question mark icon
        /// </summary>
        public string HelpTooltipCss { get; set; }

        /// <summary>
        /// CSS class used for the bottom area that holds the back to lesson
        /// and next buttons
        /// </summary>
        public string BottomButtonAreaCss { get; set; }

        /// <summary>
        /// CSS class for the help button
        /// </summary>
        public string HelpButtonCss { get; set; }

        /// <summary>
        /// The css for the button for returning to the lesson
        /// </summary>
        public string LessonButtonCss
        {
            get { return this.LessonButton.CssClass; }
            // Setting the lesson button's CSS goes through SetInactiveCssClass, so reading it back
            // may not return the same value.
            set { this.LessonButton.SetInactiveCssClass(value); }
        }

        /// <summary>
        /// The activity control for this control. Should be set in the form properties
        /// </summary>
        public IActivityControl ActivityControl { get; set; }
        
        /// <summary>
        /// the css class for the current state ... completed or no 
        /// </summary>
        public string CurrentStateCss { get; private set; }

        /// <summary>
        /// The id of the image displaying the state 
        /// </summary>
        [AjaxControlToolkit.ClientPropertyName("stateImageId")]
        [AjaxControlToolkit.ExtenderControlProperty]
        public string StateImageId
        {
            get { return ClientID + "_si"; }
        }

        /// <summary>
        /// The next button
        /// </summary>
        [AjaxControlToolkit.ClientPropertyName("nextButtonId")]
        [AjaxControlToolkit.ExtenderControlProperty]
        public string NextButtonId
        {
            get 
            { 
                // If read before OnLoad picks the bottom button, or in the linked modes, this
                // returns an empty id.
                if(BottomButton != null)
                    return BottomButton.ClientID;
                return string.Empty;
            }
        }

        /// <summary>
        /// id of the controLR displaying the state title
        /// </summary>
        [AjaxControlToolkit.ClientPropertyName("stateTitleId")]
        [AjaxControlToolkit.ExtenderControlProperty]
        public string StateTitleId
        {
            get { return ClientID + "_st"; }
        }

        /// <summary>
        /// title to be shown when the state is undone
        /// </summary>
        [AjaxControlToolkit.ClientPropertyName("undoneStateTitle")]
        [AjaxControlToolkit.ExtenderControlProperty]
        public string UndoneStateTitle
        {
            // The undone title is always empty.
            get { return string.Empty; }
        }

        /// <summary>
        /// Title to be shown when the state is viewed and not corrected/done 
        /// </summary>
        public string ViewedStateTitle
        {
            get { return LocalizationUtility.GetResourceString(VIEWED_STATE_TITLE_RESOURCE_KEY); }
        }

        /// <summary>
        /// Title to be shown when the state is corrected,
        /// used for non-repeat_on_wrong activity types
        /// </summary>
        [AjaxControlToolkit.ClientPropertyName("doneStateTitle")]
        [AjaxControlToolkit.ExtenderControlProperty]
        public string DoneStateTitle
        {
            get { return LocalizationUtility.GetResourceString(DONE_STATE_TITLE_RESOURCE_KEY); }
        }

        /// <summary>
        /// Title to be shown when the state is corrected,
        /// used for repeat_on_wrong activity types
        /// </summary>
        [AjaxControlToolkit.ClientPropertyName("correctedStateTitle")]
        [AjaxControlToolkit.ExtenderControlProperty]
        public string CorrectedStateTitle
        {
            get { return LocalizationUtility.GetResourceString(CORRECTED_STATE_TITLE_RESOURCE_KEY); }
        }

        /// <summary>
        /// The title of the state
        /// </summary>
        public string StateTitle
        {
            get; private set;
        }

        /// <summary>
        /// states whether the progress is shown ot not
        /// </summary>
        public string ShowPercent
        {
            get; private set;
        }

        /// <summary>
        /// states the visibility of the progress bar
        /// </summary>
        public string ShowProgress
        {
            // This always returns "none", so the progress bar is always hidden through this
            // property.
            get { return "none"; }
        }

        /// <summary>
        /// The id of the DIV displaying the ... progress bar
        /// </summary>
        [AjaxControlToolkit.ExtenderControlProperty]
        [AjaxControlToolkit.ClientPropertyName("progressBarId")]
        public string ProgressBarId
        {
            get { return ClientID + "_pb"; }
        }


        /// <summary>
        /// The id of the DIV for the cursor in the progress bar 
        /// </summary>
        [AjaxControlToolkit.ClientPropertyName("vernierId")]
        [AjaxControlToolkit.ExtenderControlProperty]
        public string ProgressCursorId
        {
            get { return ClientID + "_vn"; }
        }

        //Private Fields
        private string      _percentTitle;

        /// <summary>
        /// Title of the progress
        /// </summary>
        public string PercentTitle
        {
            get { return _percentTitle; }
        }

        /// <summary>
        /// The id of the span displaying the title of the progress
        /// </summary>
        [AjaxControlToolkit.ClientPropertyName("percentTitleId")]
        [AjaxControlToolkit.ExtenderControlProperty]
        public string PercentTitleId
        {
            get { return ClientID + "_pt"; }
        }

        /// <summary>
        /// The id of the span displaying the progress
        /// </summary>
        [AjaxControlToolkit.ExtenderControlProperty]
        [AjaxControlToolkit.ClientPropertyName("percentId")]
        public string PercentId
        {
            get { return ClientID + "_pi"; }
        }

        /// <summary>
        /// The percent of correct answers in the activity(standard type)
        /// </summary>
         [AjaxControlToolkit.ClientPropertyName("correctionPercentText")]
         [AjaxControlToolkit.ExtenderControlProperty]
        public string CorrectionPercentText
        {
            get; private set;
        }

        /// <summary>
        /// Indicates how far the activity is inside a list
        /// </summary>
        [AjaxControlToolkit.ExtenderControlProperty]
        [AjaxControlToolkit.ClientPropertyName("activityPosition")]
        public int ActivityPosition
        {
            get;
            set;
        }

        /// <summary>
        /// The navigation mode
        /// </summary>
        [AjaxControlToolkit.ExtenderControlProperty]
        [AjaxControlToolkit.ClientPropertyName("navigationMode")]
        public string ActivityNavigationMode
        {
            // This throws if ActivityControl is not assigned before the client descriptors are
            // built.
            get { return ActivityControl.StartActivityParameter.Mode.ToString(); }
        }

        /// <summary>
        /// the toggle activity property
        /// </summary>
        [AjaxControlToolkit.ExtenderControlProperty]
        [AjaxControlToolkit.ClientPropertyName("isNoWrongAnswerActivity")]
        public bool IsNoWrongAnswerActivity
        {
            get;
            private set;
        }

        SelvivikButton _lessonButton = new SelvivikButton();
        /// <summary>
        /// button for returning to the lesson
        /// </summary>
        public SelvivikButton LessonButton
        {
            get
            {
                return _lessonButton;
            }
        }

        ActivityNextButtonControl _nextButton = new ActivityNextButtonControl();
        /// <summary>
        /// button for next activity
        /// </summary>
        public ActivityNextButtonControl NextButton
        {
            get
            {
                return _nextButton;
            }
        }

        /// <summary>
        /// Reference of the first button of the control
        /// </summary>
        public Control BottomButton
        {
            get;
            private set;
        }

        /// <summary>
        /// Reference of the middle button of the control (The return button)
        /// </summary>
        public Control MiddleButton
        {
            get;
            private set;
        }

        /// <summary>
        /// Control attribute for the tool tip title
        /// </summary>
        public string HelpTooltipTitleAttribute
        { get; private set; }

        /// <summary>
        /// Control attribute for the tool tip class
        /// </summary>
        public string HelpTooltipClassAttribute
        { get; private set; }

        /// <summary>
        /// Control attribute for the tool tip text
        /// </summary>
        public string HelpTooltipTextAttribute
        { get; private set; }

        /// <summary>
        /// Control attribute for hint delay time
        /// </summary>
        public string HelpTooltipDelayAttribute
        { get; private set; }
        #endregion

        #region Event Handlers
        private void LessonButton_Click(object sender, EventArgs e)
        {
            // The `true` argument is passed straight to ExitFromActivity. Its meaning is defined
            // by the activity control.
            ActivityControl.ExitFromActivity(true);
        }
        #endregion

        #region Control Role Methods

        /// <summary>
        /// Create the next button for Free Mode, depending on the activity type
        /// </summary>
        /// <returns></returns>        
        protected Control GetFreeModeNextButton()
        {
            SelvivikButton nextButton = new SelvivikButton();

            nextButton.SetText(LocalizationUtility.GetResourceString("STR_NEXT_ACTIVITY"));
            nextButton.SetInactiveCssClass(FreeModeNextButtonCss);

            // These tooltip attributes are set on the button as custom HTML attributes.
            nextButton.Attributes.Add("tooltipclass", CssClassToolTipWithTitle);
            nextButton.Attributes.Add("tooltiptitle", LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_NEXT_ACTIVITY_BUTTON_Title"));
            nextButton.Attributes.Add("tooltiptext", LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_NEXT_ACTIVITY_BUTTON_Text"));
            nextButton.Click += new EventHandler(nextButton_Click);

            return nextButton;
        }

        private void nextButton_Click(object sender, EventArgs e)
        {
            ActivityControl.NextActivity();
        }

        #endregion

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            NextButton.ActivityInstance = this.ActivityControl;
            _lessonButton.SetActive(false);

            String toolTipText = String.Empty;

            // Each mode decides which buttons are added to Controls, and in which order.
            // BottomButton and MiddleButton stay null in the linked modes, so NextButtonId returns
            // an empty string there.
            switch (ActivityControl.StartActivityParameter.Context.Mode)
            {
                // Free Mode
                case NavigationMode.Free:
                    LessonButton.Text = LocalizationUtility.GetResourceString(GO_TO_WORKSHOP_STRING_KEY);
                  
                    LessonButton.Click += new EventHandler(LessonButton_Click);

                    // The lesson button is the middle button in both Free and Guided modes. Only
                    // the bottom (next) button differs by mode.
                    MiddleButton = LessonButton;
                    BottomButton = GetFreeModeNextButton();

                    this.Controls.Add(LessonButton);
                    this.Controls.Add(BottomButton);

                    toolTipText = LocalizationUtility.GetResourceString(HELP_TOOLTIP_TEXT_FREE_MODE_STRING_KEY);

                    _percentTitle = LocalizationUtility.GetResourceString(PERCENT_TITLE_RESOURCE_KEY) + " : ";
                    break;

                // Guided Mode
                case NavigationMode.Guided:
                    LessonButton.Text = LocalizationUtility.GetResourceString(GO_TO_SEQUENCE_STRING_KEY);

                    LessonButton.Click += new EventHandler(LessonButton_Click);

                    MiddleButton = LessonButton;
                    BottomButton = NextButton;

                    this.Controls.Add(LessonButton);
                    this.Controls.Add(NextButton);

                    toolTipText = LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_STATUS_EXPLANATION_TEXT");

                    _percentTitle = LocalizationUtility.GetResourceString(PERCENT_TITLE_RESOURCE_KEY) + " : ";

                    //calculate current activity position
                    NavigationContextGuided navigationContextGuided = ActivityControl.StartActivityParameter.Context as NavigationContextGuided;
                    Selvivik.TellMeMore.BusinessData.Navigation.GuidedMode.MiniDashboard miniDashboard =
                        Selvivik.TellMeMore.BusinessProcesses.NavigationModes.BpGuidedMode.Instance.GetMiniDashboard
                        (navigationContextGuided,
                        ActivityControl.TrackingId,
                        UserContext.InterfaceCulture);

                    // Integer division truncates toward zero, so the position is a whole
                    // percentage rounded down. For example, activity 3 of 8 gives 300 / 8 = 37. A
                    // sequence reporting zero activities throws DivideByZeroException here.
                    ActivityPosition = (miniDashboard.ActivityIndexInSequence * 100) / miniDashboard.NumberOfActivitiesInSequence;

                    //the percent indicating the progress might get over 100 if the last activity in the
                    //sequence is repeatable on wrong answer!!
                    if (ActivityPosition > 100)
                    {
                        ActivityPosition = 100;
                    }
                    else if (ActivityPosition < 0)
                    {
                        ActivityPosition = 0;
                    }

                    // The highlight flag is decided from the current user and the guided context,
                    // and only in Guided Mode.
                    NextButton.HighlightNextTypeActivity = Selvivik.TellMeMore.Web.Common.ActivityCatalogue.NeedToHighlightTheGoToNextTypeOfActivityFunctionality(
                        new SelvivikId(UserContext.UserId), navigationContextGuided);

                    break;

                // Linked Free Mode
                // Linked Mode
                case NavigationMode.LinkedFreeMode:

                case NavigationMode.Link:
                    // In the linked modes the control is hidden, and no buttons or titles are set
                    // up.
                    this.Visible = false;
                    break;
            }

            //show component tooltip behavior
            HelpTooltipTitleAttribute = String.Format(CultureInfo.InvariantCulture, HTML_ELEMENT_ATTRIBUTE_FORMAT, "tooltiptitle",
                LocalizationUtility.GetResourceString(HELP_TOOLTIP_TITLE_STRING_KEY));
            HelpTooltipClassAttribute = String.Format(CultureInfo.InvariantCulture, HTML_ELEMENT_ATTRIBUTE_FORMAT, "tooltipclass",
                this.HelpTooltipCss);
            HelpTooltipTextAttribute = String.Format(CultureInfo.InvariantCulture, HTML_ELEMENT_ATTRIBUTE_FORMAT, "tooltiptext",
                                                toolTipText);
            HelpTooltipDelayAttribute = String.Format(CultureInfo.InvariantCulture, HTML_ELEMENT_ATTRIBUTE_FORMAT, "tooltipdelaytime",
               ActivityInformation.HELP_TOOLTIP_DELAY_TIME);
        }

        /// <summary>
        /// Sets statusa 
        /// </summary>
        protected void SetStatus()
        {
            // Linked Free Mode skips the whole status computation, so the state, title, percent
            // and flags keep their defaults. Linked Mode still runs it, even though OnLoad has
            // hidden the control.
            if (ActivityControl.StartActivityParameter.Context.Mode != NavigationMode.LinkedFreeMode)
            {
                ShowPercent = "hidden";
                bool viewed = false;
                Dictionary<int, bool> results = ActivityControl.GetActivityPageData().GetSubActivityResults();
                // A sub-activity only counts toward completion if it has a result. When results
                // and sub-activities differ in number, viewed stays false. If both counts are
                // zero, the loop never runs and viewed also stays false.
                if (results.Count == ActivityControl.SubActivityCount)
                {
                    // Every recorded result must be true. The first false result resets viewed and
                    // stops the scan, so one wrong answer keeps the activity out of the corrected
                    // state.
                    foreach (bool result in results.Values)
                    {
                        if (result == true)
                            viewed = true;
                        else
                        {
                            viewed = false;
                            break;
                        }
                    }
                }

                TrackingActivityView trackingView =
                    ActivityCatalogue.GetTrackingInfo(ActivityControl.TrackingId, UserContext.InterfaceCulture);

                NavigationMode currentNavigationMode = ActivityControl.StartActivityParameter.Context.Mode;
                ActivityType currentActivityType = ActivityControl.ActivityType;
                
                // The listed activity types, and SECONDARY_MASTER in Free Mode only, always show
                // the corrected state and the score, whatever the sub-activity results are.
                if (viewed ||
                    (
                    (currentNavigationMode == NavigationMode.Free && currentActivityType == ActivityType.SECONDARY_MASTER) ||
                    (currentActivityType == ActivityType.CROSSWORD ||
                    currentActivityType == ActivityType.UNDETERMINED_LAST ||
                    currentActivityType == ActivityType.MOVE_OBJECTS || currentActivityType == ActivityType.AUDIO_CARDS ||
                    currentActivityType == ActivityType.RECORDER_COMPARE || currentActivityType == ActivityType.FLASH_CARDS || currentActivityType == ActivityType.ANALYTICAL_RECORDER))
                   )
                {
                    ShowPercent = "visible";
                    this.CurrentStateCss = this.CorrectedStateCss;
                    StateTitle = CorrectedStateTitle;
                    this.CorrectionPercentText = trackingView.PercentCorrect.Text;

                    if (currentNavigationMode == NavigationMode.Free)
                    {
                        // This cast holds only because OnLoad stores the button from
                        // GetFreeModeNextButton as BottomButton in Free Mode. Storing any other
                        // control type there would make this line throw.
                        SelvivikButton fmNextButton = (SelvivikButton)(this.BottomButton);
                        fmNextButton.SetInactiveCssClass(this.FreeModeNextButtonHighlightCss);
                        fmNextButton.SetActive(false);
                    }
                    else
                    {
                        NextButton.Highlight = true;                            
                    }
                }
                else
                {
                    if (trackingView.Completed)
                    {
                        this.CurrentStateCss = this.UndoneStateCss;
                        this.StateTitle = this.ViewedStateTitle;
                    }
                    else
                    {
                        this.CurrentStateCss = this.UndoneStateCss;
                        this.StateTitle = this.UndoneStateTitle;
                    }
                }

                if (ActivityControl.ActivityType == ActivityType.ASSOCIATE_MEDIA ||
                    ActivityControl.ActivityType == ActivityType.HIDDEN_CONTENT)
                {
                    IsNoWrongAnswerActivity = true;
                }

                // In Free Mode the next button is set inactive again after the state branch.
                // Removing or reordering this would change the button's final state.
                if (currentNavigationMode == NavigationMode.Free)
                {
                    ((SelvivikButton)(this.BottomButton)).SetActive(false);
                }
            }
        }

        protected override void OnPreRender(EventArgs e)
        {
            // The status must be computed before base.OnPreRender and before the script
            // descriptors are registered, because the client properties read CurrentStateCss,
            // CorrectionPercentText and IsNoWrongAnswerActivity, which are set here.
            SetStatus();

            base.OnPreRender(e);

            ScriptManager.RegisterScriptDescriptors(this);
        }
    }

    #endregion
}
