namespace Selvivik.TellMeMore.Web.Learning
{
    using System;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    using Selvivik.TellMeMore.BusinessData.Content.DialogueComprehensionWithoutReco;
    using Selvivik.TellMeMore.BusinessData.Content.Global;
    using Selvivik.TellMeMore.BusinessProcesses.Activities;
    using Selvivik.TellMeMore.Localization;
    using Selvivik.TellMeMore.WebControls;
    using Selvivik.TellMeMore.WebControls.Learning;
    using Selvivik.Web;
    using Selvivik.Web.WebControls;

    using SelvivikWeb = Selvivik.Web.WebControls;
    using Common = Selvivik.TellMeMore.Web.Common;

    /// <summary>
    /// ActivityControl for the Dialogue Comprehension without reco.
    /// </summary>
    public class DialogueComprehensionWithoutRecoActivityControl : Common.ActivityControl<BpDialogueComprehensionWithoutReco, ActivityDialogueComprehensionWithoutReco, SubActivityDialogueComprehensionWithoutReco>
    {
        #region Constants
        private const string SUBACTIVITY_VPATH_DIALOGUECOMPREHENSION_WITHOUTRECO = "~/Objects/UserControls/Learning/Training/Dialogue/DialogueComprehensionWithoutRecoSubActivityControl.ascx";
        #endregion

        #region Controls

        /// <summary>
        /// The tooltip on the button "Turn to top of the screen".
        /// </summary>
        protected TooltipControl tooltipOnButton;

        /// <summary>
        /// The title of the intermediate activity.
        /// </summary>
        protected SelvivikWeb.SelvivikLabel lblTitle;

        /// <summary>
        /// Toolbar panel to run some features about the title of the intermediate activity 
        /// in Toolbar, Cosmos and pedagogical Tools
        /// </summary>
        protected Toolbar tmmToolbar;
        /// <summary>
        /// Exposed through MessageLabel.
        /// </summary>
        protected SelvivikWeb.SelvivikLabel lblMsg;

        /// <summary>
        /// Show the instruction for the current question
        /// </summary>
        protected SelvivikWeb.SelvivikLabel lblInstruction;

        /// <summary>
        /// The control to show the help text with tooltip
        /// </summary>
        protected ScreenHelperControl screenHelper;
        /// <summary>
        /// Its ClientID becomes ActivityInfoId in InitControlProperties.
        /// </summary>
        protected ActivityInformation activityInformation;
        protected Panel pnlSubActivity;
        #endregion

        #region Methods

        /// <summary>
        /// Set the instruction text, and the help text with tooltip
        /// </summary>
        /// <param name="activity">the current sub-activity data</param>
        private void SetHelpInfoOnScreen(SubActivityDialogueComprehensionWithoutReco activity)
        {
            Instruction instruction = activity.Instruction;

            // load information on screen
            this.lblInstruction.Text = instruction.SyntheticText;
            this.screenHelper.Text = LocalizationUtility.GetResourceString("STR_DISPLAY_INSTRUCTION_01");
            this.screenHelper.CssClass = "screenHelper";
            this.screenHelper.TipTitle = instruction.TipTitle;
            this.screenHelper.TipText = instruction.TipText;
            this.screenHelper.DetailedText = instruction.DetailedText;
        }

        /// <summary>
        /// Load the sub-activity data.
        /// </summary>
        /// <param name="subActivity">the current sub-activity data</param>
        private void LoadSubActivityData(SubActivityDialogueComprehensionWithoutReco subActivity)
        {
            (this.SubActivityControls[0] as DialogueComprehensionWithoutRecoSubActivityControl).LoadData(subActivity);
            this.SetHelpInfoOnScreen(subActivity);
        }

        /// <summary>
        /// Load sub-activity data.
        /// </summary>
        private void LoadSubActivityData()
        {
            // This reloads the data at CurrentSubActivityIndex into the single sub-activity
            // control.
            this.LoadSubActivityData(this.GetSubActivityData()[this.CurrentSubActivityIndex]);
        }

        /// <summary>
        /// Initialize the toolbar state compared to the Presentation Activity Behaviour .
        /// </summary>
        private void InitToolbar()
        {
            // Only one sub-activity control exists per page, because
            // MaxSubActivityControlNumberPerPage is 1.
            DialogueComprehensionWithoutRecoSubActivityControl sac = this.SubActivityControls[0] as DialogueComprehensionWithoutRecoSubActivityControl;

            string clientJSFunction = string.Empty;
            // The Script button is needed only when the question and computer message, or the
            // locutions, are hidden. Its handler then reveals what is hidden.
            if (!this.PresentationActivityBehaviour.DialogueDisplayQuestionAndComputerMessage
                || !this.PresentationActivityBehaviour.DialogueDisplayLocutions)
            {
                // This check keeps a repeated call from inserting the button twice.
                if (!this.tmmToolbar.Buttons.Contains(ToolbarButtonType.Script))
                {
                    const int insertionPositionAfterTitle = 3;
                    // The button is placed at position 3, just after the title buttons, or
                    // appended when fewer than 3 buttons exist. For example, a count of 2 inserts
                    // at 2.
                    int insertPosition = this.tmmToolbar.Buttons.Count >= insertionPositionAfterTitle ? insertionPositionAfterTitle : this.tmmToolbar.Buttons.Count;
                    this.tmmToolbar.Buttons.Insert(insertPosition, ToolbarButtonType.Script);
                }
                this.tmmToolbar.Script.Visible = true;
                // The two booleans are formatted as "True" or "False", and showScript receives
                // them as strings.
                clientJSFunction = string.Format(
                "showScript('{0}', '{1}', '{2}', '{3}', '{4}')",
                sac.QuestionTextId,
                sac.QuestionTextReplacerId,
                !this.PresentationActivityBehaviour.DialogueDisplayQuestionAndComputerMessage,
                !this.PresentationActivityBehaviour.DialogueDisplayLocutions,
                this.tmmToolbar.Script.ClientID);
                // The script function is attached to the answer list box, so it runs again when
                // that list triggers.
                this.tmmToolbar.Script.ClientTriggerId = sac.AnswerListBoxId;
                this.tmmToolbar.Script.ClientTriggerFunction = clientJSFunction;
            }

            // In order to display or hide automaticaly the flag buttons
            string clientJSScriptForFlagButtons = string.Format(
                    "$find('{0}').showOrHideFlagButtons('{1}');{2}",
                    sac.AnswerListBoxId,
                    sac.QuestionTranslationFlagButtonID,
                    string.IsNullOrEmpty(clientJSFunction) ? string.Empty : string.Format("$find('{0}').{1};", sac.AnswerListBoxId, clientJSFunction));

            // With form translation disabled, the word item is hidden but its click function still
            // serves as the default translation action.
            if (!this.PresentationActivityBehaviour.EnableFormTranslation)
            {
                this.tmmToolbar.TranslationMenuItems.Word.Visible = false;
                this.tmmToolbar.TranslationDefaultAction = this.tmmToolbar.TranslationMenuItems.Word.ClientClickedJSFunction;
            }
            else
            {
                this.tmmToolbar.TranslationMenuItems.Sentence.Visible = true;
                this.tmmToolbar.TranslationMenuItems.Sentence.ClientClickedJSFunction = clientJSScriptForFlagButtons;
            }
        }

        /// <see cref="Common.SubActivityControl{TActivity, TActivityData}.InitControlProperties"/>
        protected override void InitControlProperties()
        {
            base.InitControlProperties();
            this.LoadsSubActivitiesOnEachLoad = true;
            ActivityTitle = LocalizationUtility.GetResourceString("STR_DIALOGUE_COMPREHENSION");

            // Enables the pedagogical tools in the toolbar 
            tmmToolbar.PedagogicalToolsMenuItems.Conjugation.Visible = true;
            tmmToolbar.PedagogicalToolsMenuItems.Grammar.Visible = true;
            tmmToolbar.PedagogicalToolsMenuItems.Pronunciation.Visible = true;
            tmmToolbar.PedagogicalToolsMenuItems.PlaySound.Visible = true;

            // Init properties about the sub-activity control
            SubActivityVirtualPath = SUBACTIVITY_VPATH_DIALOGUECOMPREHENSION_WITHOUTRECO;
            SubActivityContainer = pnlSubActivity;
            // Exactly one question is shown per page, which is why SubActivityControls[0] is used
            // everywhere.
            MaxSubActivityDataNumberPerPage = 1;
            MaxSubActivityControlNumberPerPage = MaxSubActivityDataNumberPerPage;

            // Initialize the ActivityExtender in order 
            // to display the fade and title effects control(the screen activity title)
            ActivityExtender = new Common.ActivityExtender();

            // Preparing the information about the activity (plan, username, IDP)
            ActivityInfoId = this.activityInformation.ClientID;
            this.activityInformation.ActivityControl = this;

            // Adding the control which will allow to display this title with specific effects
            ActivityExtender.ActivityTitleClientId = this.lblTitle.ClientID;
        }
        #endregion

        #region Common.ActivityControl event delegates

        /// <see cref="Common.ActivityControl{TBusinessProcess, TActivity, TSubActivity}.OnActivityDataLoaded"/>
        public override void OnActivityDataLoaded(object sender, Common.LoadActivityDataEventArgs<ActivityDialogueComprehensionWithoutReco> e)
        {
            // This flag must be set before the base loads activity data so that the base can see
            // it.
            this.IsDialoge = true;
            base.OnActivityDataLoaded(sender, e);
        }

        /// <see cref="Common.ActivityControl{TBusinessProcess, TActivity, TSubActivity}.OnSubActivityDataLoaded"/>
        public override void OnSubActivityDataLoaded(object sender, Common.SubActivityDataLoadedEventArgs<SubActivityDialogueComprehensionWithoutReco> e)
        {
            base.OnSubActivityDataLoaded(sender, e);
            // Only the first item is loaded, which matches the one-per-page limit.
            LoadSubActivityData(e.SubActivityDataCollection[0]);
        }

        #endregion

        #region IActivityControler Members

        /// <see cref="IActivityControler.SetSpecialInstruction"/>
        public void SetSpecialInstruction()
        {
            lblInstruction.Text = LocalizationUtility.GetResourceString("TMP_STR_INSTRUCTION_QUESTION_HAS_ONLY_ONE_ANSWER");
        }

        #endregion

        #region IActivityControl Members

        /// <see cref="IActivityControl.HasPreviousSubActivity"/>
        public bool HasPreviousSubActivity()
        {
            return base.HasPreviousSubActivity();
        }

        /// <see cref="IActivityControl.NavigateNextSubActivity"/>
        public void NavigateNextSubActivity(int nextQuestionIndex)
        {
            // nextQuestionIndex is ignored, and navigation always advances to the next instance.
            this.NextInstance();
        }

        #endregion

        #region Common.IActivityControl Members

        /// <see cref="Common.ActivityControl{TActivity, TActivityData}.LoadControls()"/>
        public override void LoadControls()
        {
            base.LoadControls();
            // The toolbar reads sub-activity control ids, so it must be set up after the base has
            // loaded the controls.
            InitToolbar();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets the label to show instruction.
        /// </summary>
        public SelvivikWeb.SelvivikLabel InstructionLabel
        {
            get { return this.lblInstruction; }
        }

        /// <summary>
        /// Gets the label to show the messages.
        /// </summary>
        public SelvivikWeb.SelvivikLabel MessageLabel
        {
            get { return this.lblMsg; }
        }

        /// <summary>
        /// Gets or sets the activity information identifier.
        /// </summary>
        public string ActivityInfoId { get; set; }

        /// <summary>
        /// Gets or sets the title of the sub-activity.
        /// </summary>
        public override string ActivityTitle
        {
            get
            {
                return this.lblTitle.Text;
            }

            set
            {
                this.lblTitle.Text = value;
            }
        }

        /// <summary>
        /// Gets the toolbar identifier.
        /// </summary>
        public string ToolbarId
        {
            get { return this.tmmToolbar.ClientID; }
        }

        /// <summary>
        /// tmmScript Click event definition of the Toolbar
        /// </summary>
        /// <param name="sender">sender obj</param>
        /// <param name="e">event argument</param>
        protected void tmmScript_Click(object sender, EventArgs e)
        {
            try
            {
                DialogueComprehensionWithoutRecoSubActivityControl sac = this.SubActivityControls[0] as DialogueComprehensionWithoutRecoSubActivityControl;
                // The flag is set before the data is reloaded so that loading produces the script
                // or translation view.
                sac.IsToGetScriptOrTranslation = true;
                this.LoadSubActivityData();
                sac.DisplayAllQuestionAndAnswers();
            }
            catch (PresentationException ex)
            {
                // Only PresentationException is handled here; other exceptions propagate.
                ExceptionHandler.HandleException(ex);
            }
        }
        #endregion
    }
}
