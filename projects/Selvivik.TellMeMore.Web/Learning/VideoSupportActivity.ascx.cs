/*
 * Runs a video-support activity: it keeps the loaded activity and the GlobalText of its video
 * title in control state, fills the title, instruction and screen-helper texts, and hosts a single
 * sub-activity control created from SUBACTIVITY_PATH inside pnlSubActivity. InitControlProperties
 * prepares the paging settings, toolbar and extender. OnActivityDataLoaded stores the activity and
 * its title. OnSubActivityDataLoaded hands the sub-activity data, the stored title, the toolbar
 * client ID and a link-mode flag to the VideoSupportSubActivity. The next and different buttons
 * call the base navigation methods and pass only PresentationException to ExceptionHandler.
 */
using System;
using Selvivik.TellMeMore.BusinessData.Activities;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.VideoSupport;
using Selvivik.TellMeMore.BusinessProcesses.Activities;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.WebControls;
using Selvivik.Web.WebControls;
using Selvivik.Web;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.Web;
using Selvivik.TellMeMore.Web.Learning;


namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// video support activity control
    /// </summary>
    public class VideoSupportActivityControl :
        ActivityControl<BpVideoSupport, ActivityVideoSupport, SubActivityVideoSupport>
    {
        #region private const
        /// <summary>
        /// Virtual path of the user control built for a sub-activity; InitialControlCustom assigns
        /// it to SubActivityVirtualPath.
        /// </summary>
        private const string SUBACTIVITY_PATH = "~/Objects/UserControls/Learning/Training/VideoQuestions/VideoSupport/VideoSupportSubActivity.ascx";
        private const string TOOLTIP_ON_BUTTON_CSS = "tooltipOnButton";
        #endregion


        #region controls
        protected TooltipControl tootipOnButton;
        protected System.Web.UI.WebControls.Label lblTitle;
        protected Toolbar tmmToolbar;
        protected SelvivikLabel lblInstruction;
        protected ScreenHelperControl screenHelper;
        protected Selvivik.TellMeMore.WebControls.Learning.ActivityInformation activityInformation;
        protected System.Web.UI.WebControls.Panel pnlSubActivity;
        #endregion
      
        #region data public methods for client side

        /// <summary>
        /// Read and written through GetStateValue/SetStateValue under the key
        /// "ActivityVideoSupportData". It gives null until OnActivityDataLoaded assigns it, and
        /// InitialControlCustom tests for that null.
        /// </summary>
        public ActivityVideoSupport ActivityVideoSupportData
        {
            get { return GetStateValue<ActivityVideoSupport>("ActivityVideoSupportData", null); }
            set { SetStateValue("ActivityVideoSupportData", value); }
        }
        /// <summary>
        /// Holds the GlobalText transcription of the video title, set in OnActivityDataLoaded.
        /// OnSubActivityDataLoaded passes it to the sub-activity, where it is null if no activity
        /// data was stored.
        /// </summary>
        public string VideoTitleData
        {
            get { return GetStateValue<string>("VideoTitleData", null); }
            set { SetStateValue("VideoTitleData", value); }
        
        }
        #endregion 

        #region properties

        /// <summary>
        /// Reads and writes lblTitle directly, so InitialControlCustom and InitControlProperties
        /// both end up writing the same STR_VIDEO_ACTIVITY text to this label.
        /// </summary>
        public override string ActivityTitle
        {
            get { return lblTitle.Text; }
            set { lblTitle.Text = value; }
        }

        /// <summary>
        /// Shares lblInstruction with SetHelpInfoOnScreen, so the text comes from whichever writes
        /// last: the catchphrase from InitControlProperties or the instruction's SyntheticText.
        /// </summary>
        public override string ActivityDescription
        {
            get { return lblInstruction.Text ;}
            set { lblInstruction.Text = value; }
        }
        #endregion

        #region private methods

        /// <summary>
        /// Copies the instruction texts into the label and screen helper. A null
        /// activity.Instruction throws NullReferenceException at the next line.
        /// </summary>
        private void SetHelpInfoOnScreen(ActivityVideoSupport activity)
        {
            Instruction instruction = activity.Instruction;

            lblInstruction.Text = instruction.SyntheticText;
            screenHelper.Text = LocalizationUtility.GetResourceString("STR_DISPLAY_INSTRUCTION_01");
            screenHelper.CssClass = "screenHelper";
            screenHelper.TipTitle = instruction.TipTitle;
            screenHelper.TipText = instruction.TipText;
            screenHelper.DetailedText = instruction.DetailedText;
        }  
      
        private void InitTranslation()
        {
        }

        private void InitialControlCustom()
        {
            lblTitle.Text = Selvivik.TellMeMore.Localization.LocalizationUtility.GetResourceString("STR_VIDEO_ACTIVITY");

            SubActivityVirtualPath = SUBACTIVITY_PATH;
            // Display starts from the first sub-activity.
            CurrentSubActivityIndex = 0;
            // One data page holds every sub-activity, but only one control is shown per page.
            MaxSubActivityDataNumberPerPage = SubActivityCount;
            MaxSubActivityControlNumberPerPage = 1;
            // Sub-activity controls are added to this panel.
            SubActivityContainer = pnlSubActivity;

            // control visibility of toolbar elements
            this.tmmToolbar.PedagogicalToolsMenuItems.Conjugation.Visible = true;
            this.tmmToolbar.PedagogicalToolsMenuItems.Grammar.Visible = true;
            this.tmmToolbar.PedagogicalToolsMenuItems.Pronunciation.Visible = true;
            this.tmmToolbar.PedagogicalToolsMenuItems.PlaySound.Visible = true;

            // The client handler shows the element with id 'vSFlag', so the page has to contain
            // that element.
            string eventClientClick = "$get('vSFlag').style.display = \"inline\"";

            // Sentence translation stays with its default settings when the activity data has not
            // been loaded yet.
            if (this.ActivityVideoSupportData != null)
            {
                 this.tmmToolbar.TranslationMenuItems.Sentence.Visible =
                ActivityVideoSupportData.TranslationEnabled;
                tmmToolbar.TranslationMenuItems.Sentence.ClientClickedJSFunction = eventClientClick;
            }
        }
        #endregion

        #region class override methods 
        /// <summary>
        /// Order matters here: base initialisation runs first, then InitialControlCustom, which
        /// reads ActivityVideoSupportData. A new ActivityExtender is created only after that, and
        /// this extender is the one LoadControls and the sub-activities later use.
        /// </summary>
        protected override void InitControlProperties()
        {
            base.InitControlProperties();
            // Makes the base rebuild sub-activities on every load, not only on the first one.
            this.LoadsSubActivitiesOnEachLoad = true;

            this.InitialControlCustom();
            ActivityExtender = new ActivityExtender();

            // Gives the information control a reference back to this activity.
            this.activityInformation.ActivityControl = this;
            this.ActivityTitle = LocalizationUtility.GetResourceString("STR_VIDEO_ACTIVITY");
            ActivityDescription = LocalizationUtility.GetResourceString("STR_VIDEO_ACTIVITY_CATCHPHRASE");
        }

       
        #endregion

        #region events

        /// <summary>
        /// Only PresentationException is caught and handled; any other exception from NextActivity
        /// propagates.
        /// </summary>
        protected void LinkButtonNext_Click(object sender,System.EventArgs e)
        {
            try
            {
                NextActivity();
            }
            catch (PresentationException exception)
            {
                ExceptionHandler.HandleException(exception);
            }
        }

        /// <summary>
        /// Same handling as the next button, but moves to a different activity.
        /// </summary>
        protected void TmmDiffrent_Click(object sender, System.EventArgs e)
        {
            try
            {
                NextDifferentActivity();
            }
            catch (PresentationException exception)
            {
                ExceptionHandler.HandleException(exception);
            }
        }
       

        #endregion

        #region Web reception methods

        public override void OnActivityDataLoaded(object control, LoadActivityDataEventArgs<ActivityVideoSupport> e)
        {
            // The base handler runs first, then the screen help is filled, then the activity is
            // kept in state.
            base.OnActivityDataLoaded (control, e);

            this.SetHelpInfoOnScreen(e.ActivityInstance);

            ActivityVideoSupportData = e.ActivityInstance;

            // Throws if the video title has no GlobalText transcription.
            VideoTitleData=ActivityVideoSupportData.VideoTitle.Transcriptions[ TranscriptionType.GlobalText].ToString();
            
        }

        public override void OnSubActivityDataLoaded(object sender, SubActivityDataLoadedEventArgs<SubActivityVideoSupport> e)
        {
            base.OnSubActivityDataLoaded (sender, e);

            // Only the first sub-activity control is used, matching one control per page.
            VideoSupportSubActivity VSSubActivity = (e.SubActivityControls[0]) as VideoSupportSubActivity;
            
            if (VSSubActivity != null)
            {
                System.Collections.ObjectModel.Collection<SubActivityVideoSupport> subActivityDataCollection = e.SubActivityDataCollection;
                
                // add the specific behavior when the linked data exist.
                if (this.StartActivityParameter.Mode == Selvivik.TellMeMore.Types.NavigationMode.Link)
                {
                    // In linked mode the start parameter must be a StartLinkActivityParameter with
                    // at least one sub-activity index; otherwise the next line throws.
                    StartLinkActivityParameter startLinkParam = this.StartActivityParameter as StartLinkActivityParameter;
                    // In link mode the sub-activity gets true and the first linked index as text;
                    // for example, indexes [3, 5] pass "3".
                    VSSubActivity.LoadData(subActivityDataCollection,
                        this.VideoTitleData, tmmToolbar.ClientID, true, startLinkParam.Link.SubActivityIndexes[0].ToString());
                    // The screen helper is hidden in link mode only.
                    screenHelper.Visible = false;
                }
                else
                {
                    // Outside link mode it passes false and an empty index string.
                    VSSubActivity.LoadData(subActivityDataCollection, this.VideoTitleData, tmmToolbar.ClientID, false, "");
                }
                // Tells the sub-activity the client ID of the activity information panel.
                VSSubActivity.ActivityInfoId = this.activityInformation.ClientID;
            }
            // Runs outside the null check, so when the cast fails it throws
            // NullReferenceException.
            this.screenHelper.SubActivityId = VSSubActivity.ClientID;
        }

        #endregion

        #region class extended methods

        /// <summary>
        /// Loads from Activity data to Controls.
        /// </summary>
        public override void LoadControls()
        {
            // base.LoadControls runs before the extender is given the title ID.
            base.LoadControls();
            // The title client ID is set after base.LoadControls has run.
            this.ActivityExtender.ActivityTitleClientId = lblTitle.ClientID;
            // InitTranslation has an empty body, so this call changes nothing.
            InitTranslation();
        }

        /// <summary>
        /// Adapts the presentation to link mode
        /// </summary>
        public override void SetLinkModePresentation()
        {
            // Link mode hides the title, instruction and toolbar, and turns off word help, to give
            // the reduced screen.
            this.lblTitle.Visible = false;
            this.lblInstruction.Visible = false;
            // Word help is turned off on the toolbar, and the toolbar is also hidden.
            this.tmmToolbar.DisableContextualHelpOnWord = true;
            this.tmmToolbar.Visible = false;
        }
        #endregion


    }
}
