/*
 * Runs the word pronunciation activity page by setting up the generic ActivityControl base to host
 * one WordPronunciationSubActivityControl per page, loaded from a fixed user-control path.
 * InitControlProperties fills the title and description, sets which toolbar items show, and
 * creates the ActivityExtender. LoadControls later passes the title label's client ID to that
 * extender. When the activity data arrives, the instruction label and screen helper are filled
 * from the activity's Instruction. When sub-activity data arrives, each data item is handed to the
 * sub-activity control at the same index. The Next buttons call the base navigation methods and
 * send any PresentationException to ExceptionHandler.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Selvivik.Log;
using Selvivik.Web;
using Selvivik.Web.WebControls;
using Selvivik.TellMeMore.Web;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.Web.Learning;
using Selvivik.TellMeMore.BusinessProcesses;
using Selvivik.TellMeMore.BusinessProcesses.Activities;
using Selvivik.TellMeMore.BusinessData.Content;
using Selvivik.TellMeMore.BusinessData.Content.PronunciationWord;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Navigation;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using Selvivik.TellMeMore.WebControls;
using Selvivik.TellMeMore.WebControls.Learning;


namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// ActivityControl of WordPronunciation activity.
    /// </summary>
    public class WordPronunciationActivityControl : ActivityControl<BpPronunciationWord, ActivityPronunciationWord, SubActivityPronunciationWord>
    {
        #region Constant

        /// <summary>
        /// One sub-activity per page. InitControlProperties copies this value into both the data
        /// and the control maxima, so data item i always has a control i to go with it.
        /// </summary>
        private const int MAX_SUBACTIVITY_NUMBER_PER_PAGE = 1;
        private const string ScreenHelperClass = "screenHelper";
        private const string TOOLTIP_ON_BUTTON_CSS = "tooltipOnButton";
        /// <summary>
        /// Virtual path of the user control the base creates for each sub-activity.
        /// OnSubActivityDataLoaded casts those instances back to
        /// WordPronunciationSubActivityControl.
        /// </summary>
        private const string SUBACTIVITY_PATH = "~/Objects/UserControls/Learning/Training/WordPronunciation/WordPronunciationSubActivityControl.ascx";
        private const string TRAINING_HOME_PAGE_URL = "~/TellMeMore/Learning/TrainingPage.aspx";
        /// <summary>
        /// Key in ObjectState under which TmmPhoneticWordChooseBoxList is stored.
        /// </summary>
        private const string CHOOSE_BOX_LIST_KEY = "ChooseBoxListKey";

        #endregion

        #region Controls

        protected TooltipControl tooltipOnButton;
        protected Label titleLabel;
        protected Toolbar tmmHeaderToolBar;
        protected SelvivikLabel messageLabel;
        protected HtmlGenericControl instructionArea;
        protected Label instructionLabel;
        protected ScreenHelperControl screenHelper;
        protected ActivityInformation activityInformation;
        protected Panel subActivityPanel;

        #endregion

        #region Properties
        /// <summary>
        /// ToolBar property
        /// </summary>
        public Toolbar Toolbar
        {
            get { return tmmHeaderToolBar; }
        }

        /// <summary>
        /// tmm phonetic word choose box list
        /// </summary>
        public string TmmPhoneticWordChooseBoxList
        {
            get
            {
                // Checks for the key first, so reading before any set returns null instead of
                // failing on a missing entry.
                if (ObjectState.ContainsKey(CHOOSE_BOX_LIST_KEY))
                {
                    // The setter only stores strings, so ToString gives back the value that was
                    // set.
                    return ObjectState[CHOOSE_BOX_LIST_KEY].ToString();
                }
                else
                {
                    return null;
                }
            }
            set { ObjectState[CHOOSE_BOX_LIST_KEY] = value; }
        }

        public string ActivityInformationAreaId
        {
            get
            {
                // Returns the server ID of the activity information control, not its ClientID. The
                // sub-activity control passes this value to client script as
                // activityInformationAreaId.
                return this.activityInformation.ID;
            }
        }
        #endregion

        #region Abstract Property Implemented

        public override string ActivityTitle
        {
            get
            {
                // Title and description are backed directly by labels, so the values set in
                // InitControlProperties become the rendered text.
                return titleLabel.Text;
            }
            set
            {
                titleLabel.Text = value;
            }
        }

        public override string ActivityDescription
        {
            get
            {
                return instructionLabel.Text;
            }
            set
            {
                instructionLabel.Text = value;
            }
        }

        #endregion

        #region Public Method

        /// <summary>
        /// Navigate to next sub-activity manually
        /// </summary>
        public void NavigateNextSubActivity()
        {
            NextSubActivity();
        }

        /// <summary>
        /// update the content after the activity data is loaded
        /// </summary>
        /// <param name="activityControl"></param>
        /// <param name="e"></param>
        public override void OnActivityDataLoaded(Object activityControl, LoadActivityDataEventArgs<ActivityPronunciationWord> e)
        {
            // The base runs first. SetHelpInfoOnScreen then overwrites instructionLabel, replacing
            // the catch-phrase set in InitControlProperties with the activity's own synthetic
            // instruction text.
            base.OnActivityDataLoaded(activityControl, e);

            // set help info on screen
            SetHelpInfoOnScreen(e.ActivityInstance);
        }

        /// <summary>
        /// update the content after the sub-activity data is loaded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void OnSubActivityDataLoaded(Object sender, SubActivityDataLoadedEventArgs<SubActivityPronunciationWord> e)
        {
            base.OnSubActivityDataLoaded(sender, e);

            // the CurrentSubActivityControls and CurrentSubactivityDataList are arranged paired and ordered
            WordPronunciationSubActivityControl subActivityControl = null;
            // The loop counts over the data collection and uses the same index on
            // SubActivityControls. Any control that is not a WordPronunciationSubActivityControl
            // is skipped, and its data item is not loaded.
            for (int i = 0; i < e.SubActivityDataCollection.Count; i++)
            {
                subActivityControl = e.SubActivityControls[i] as WordPronunciationSubActivityControl;
                if (subActivityControl != null)
                {
                    subActivityControl.LoadData(e.SubActivityDataCollection[i]);
                }
            }
        }

        /// <summary>
        /// Load the controls by parameters: LoadContentParameter object
        /// </summary>
        public override void LoadControls()
        {
            base.LoadControls();

            DefaultMasterPage page = Page.Master as DefaultMasterPage;
            if (page != null)
            {
                // Sets the master page's discipline from the recognition language. This step is
                // skipped when the master page is not a DefaultMasterPage.
                page.DefineCurrentDiscipline(this.RecoLanguageId);
            }

            // Gives the extender the rendered client ID of the title label, so client-side code
            // can reach it. This depends on ActivityExtender having been created in
            // InitControlProperties.
            this.ActivityExtender.ActivityTitleClientId = titleLabel.ClientID;          
            
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// init controls' static properties
        /// </summary>
        protected override void InitControlProperties()
        {
            base.InitControlProperties();

            // The base uses this path to create the sub-activity controls inside
            // SubActivityContainer.
            base.SubActivityVirtualPath = SUBACTIVITY_PATH;

            SubActivityContainer = subActivityPanel;
            MaxSubActivityDataNumberPerPage = MAX_SUBACTIVITY_NUMBER_PER_PAGE;
            // Kept equal to the data maximum, so the index pairing in OnSubActivityDataLoaded
            // holds.
            MaxSubActivityControlNumberPerPage = MaxSubActivityDataNumberPerPage;
            LoadsSubActivitiesOnEachLoad = true;

            // Init the GUI resource
            this.ActivityTitle = LocalizationUtility.GetResourceString("STR_WORD_PRONUNCIATION");
            this.ActivityDescription = LocalizationUtility.GetResourceString("STR_WORD_PRONUNCIATION_CATCHPHRASE");

            // Of the four pedagogical tool items set here, only Conjugation is left visible.
            this.tmmHeaderToolBar.PedagogicalToolsMenuItems.Conjugation.Visible = true;
            this.tmmHeaderToolBar.PedagogicalToolsMenuItems.Grammar.Visible = false;
            this.tmmHeaderToolBar.PedagogicalToolsMenuItems.Pronunciation.Visible = false;
            this.tmmHeaderToolBar.PedagogicalToolsMenuItems.PlaySound.Visible = false;

            // A new extender is created on each initialisation. Its ID is this control's UniqueID,
            // so it is unique within the page.
            ActivityExtender = new ActivityExtender();
            ActivityExtender.ID = UniqueID;

            // Points the toolbar's bottom element at the sub-activity panel.
            tmmHeaderToolBar.ModeBottomElementId = subActivityPanel.ID;

            // Gives the activity information control a back reference to this activity.
            this.activityInformation.ActivityControl = this;

            // The instruction area is hidden in Review mode and shown in every other navigation
            // mode.
            this.instructionArea.Visible = (StartActivityParameter.Mode != NavigationMode.Review);
        }
        #endregion

        #region events

        /// <summary>
        /// Next Button click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void BtnNext_Click(object sender, EventArgs e)
        {
            try
            {
                // Only PresentationException is handled here. Any other exception propagates up to
                // the page.
                NextInstance();
            }
            catch (PresentationException ex)
            {
                ExceptionHandler.HandleException(ex);
            }
        }

        /// <summary>
        /// Next Next Activity Button click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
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

        #region Private Methods

        private void SetHelpInfoOnScreen(ActivityPronunciationWord activity)
        {
            // The instruction label gets the synthetic text. The screen helper's visible text is a
            // fixed localized string, while its tip title, tip text and detailed text come from
            // the activity.
            Selvivik.TellMeMore.BusinessData.Content.Global.Instruction instruction = activity.Instruction;
            instructionLabel.Text = instruction.SyntheticText;

            screenHelper.Text = LocalizationUtility.GetResourceString("STR_DISPLAY_INSTRUCTION_01");
            this.screenHelper.CssClass = ScreenHelperClass;
            this.screenHelper.TipTitle = instruction.TipTitle;
            this.screenHelper.TipText = instruction.TipText;
            this.screenHelper.DetailedText = instruction.DetailedText;
        }

        /// <summary>
        /// Set Link mode presentation: 
        /// hide ToolBar, activity title, activity subTitle, instruction area, sub-activity navigation area
        /// disable word help tooltip
        /// </summary>
        public override void SetLinkModePresentation()
        {
            // Chained assignment hides the title, the instruction label and the toolbar.
            // instructionArea and the sub-activity panel keep whatever visibility they already
            // had.
            this.titleLabel.Visible = this.instructionLabel.Visible = this.tmmHeaderToolBar.Visible  = false;
            this.tmmHeaderToolBar.DisableContextualHelpOnWord = true;
        }

        #endregion   
    }
}
