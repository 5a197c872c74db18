/*
 * Hosts one dialogue-comprehension sub-activity at a time, using the base ActivityControl's load
 * cycle to place a single DialogueComprehensionWithRecoSubActivityControl from SUBACTIVITY_PATH
 * into pnlSubActivity. InitControlProperties sets paging to one data item and one control per
 * page, and also sets up the toolbar menus and the ActivityExtender. Sub-activity data that
 * arrives through OnSubActivityDataLoaded is passed to that child control and to the instruction
 * and help labels. At PreRender the toolbar's script and translation entries are built as client
 * JavaScript strings that use the child control's client IDs, so the child must already be loaded.
 * The script button's click reloads the current sub-activity with flags that ask the child to show
 * its text.
 */
using System;
using System.Web.UI;
using System.Web;
using System.Web.UI.WebControls;

namespace Selvivik.TellMeMore.Web.Learning
{
    using Selvivik.TellMeMore.BusinessData.Content;
    using Selvivik.TellMeMore.BusinessData.Content.DialogueComprehensionWithReco;
    using Selvivik.TellMeMore.BusinessData.Content.Global;
    using Selvivik.TellMeMore.BusinessProcesses.Activities;

    using Web.Common;

    using ActivityDialogueComprehensionWithReco = Selvivik.TellMeMore.BusinessData.Content.DialogueComprehensionWithReco.ActivityDialogueComprehensionWithReco;
    using BpDialogueComprehensionWithReco = Selvivik.TellMeMore.BusinessProcesses.Activities.BpDialogueComprehensionWithReco;
    using SubActivityDialogueComprehensionWithReco = Selvivik.TellMeMore.BusinessData.Content.DialogueComprehensionWithReco.SubActivityDialogueComprehensionWithReco;

    /// <summary>
    /// User Control class to manage Dialogue Training with Recognition.
    /// </summary>
    public class DialogueComprehensionWithRecoActivityControl :
        ActivityControl<BpDialogueComprehensionWithReco, ActivityDialogueComprehensionWithReco,
        SubActivityDialogueComprehensionWithReco>
    {
        #region Const Strings
        private const string CSSCLASS_ANSWER_PANEL = "answerPanel";
        private const string ANSWER_BUTTON_GROUP = "DialogueAnswer";
        /// <summary>
        /// Virtual path of the child control, assigned to SubActivityVirtualPath in
        /// InitControlProperties so the base class can load it into pnlSubActivity.
        /// </summary>
        private const string SUBACTIVITY_PATH = "~/Objects/UserControls/Learning/Training/Dialogue/DialogueComprehensionWithRecoSubActivityControl.ascx";
        private const string TRAINING_HOME_PAGE_URL = "~/TellMeMore/Learning/TrainingPage.aspx";
        #endregion

        #region Protected Variables
        protected Selvivik.TellMeMore.WebControls.TooltipControl tooltipOnButton;
        protected Selvivik.Web.WebControls.SelvivikLabel lblTitle;
        protected Toolbar tmmToolbar;
        protected Selvivik.Web.WebControls.SelvivikLabel lblMsg;
        protected Selvivik.Web.WebControls.SelvivikLabel lblInstruction;
        protected Selvivik.TellMeMore.WebControls.ScreenHelperControl screenHelper;
        protected Selvivik.TellMeMore.WebControls.Learning.ActivityInformation activityInformation;
        protected System.Web.UI.WebControls.Panel pnlSubActivity;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the Instruction Label.
        /// </summary>
        public Selvivik.Web.WebControls.SelvivikLabel InstructionLabel
        {
            get { return this.lblInstruction; }
        }

        /// <summary>
        /// Gets the Message Label.
        /// </summary>
        public Selvivik.Web.WebControls.SelvivikLabel MessageLabel
        {
            get { return this.lblMsg; }
        }

        /// <summary>
        /// Gets or sets the ActivityComponent Information Id that match the TooltipControl.
        /// </summary>
        public string ActivityInfoId { get; set; }

        /// <summary>
        /// Gets or sets ActivityComponent Title.
        /// </summary>
        /// <value>The title of the activity.</value>
        public override string ActivityTitle
        {
            get { return this.lblTitle.Text; }
            set { this.lblTitle.Text = value; }
        }

        /// <summary>
        /// Gets the toolbar id.
        /// </summary>
        /// <value>The toolbar id.</value>
        public string ToolbarId
        {
            // Returns the rendered client ID rather than the server ID, so client scripts can find
            // the toolbar element.
            get { return this.tmmToolbar.ClientID; }
        }

        #endregion

        #region Protected Methods/Events

        /// <summary>
        /// Sets the help info on screen.
        /// </summary>
        /// <param name="activity">The activity.</param>
        private void SetHelpInfoOnScreen(SubActivityDialogueComprehensionWithReco activity)
        {
            Instruction instruction = activity.Instruction;
            lblInstruction.Text = instruction.SyntheticText;
            // The helper's visible text is one fixed localized string; only the tip title, tip
            // text and detailed text change per sub-activity.
            screenHelper.Text = Selvivik.TellMeMore.Localization.LocalizationUtility.GetResourceString("STR_DISPLAY_INSTRUCTION_01");
            screenHelper.CssClass = "screenHelper";
            screenHelper.TipTitle = instruction.TipTitle;
            screenHelper.TipText = instruction.TipText;
            screenHelper.DetailedText = instruction.DetailedText;
        }

        /// <summary>
        /// Loads the sub activity data.
        /// </summary>
        /// <param name="subActivity">The sub activity.</param>
        private void LoadSubActivityData(SubActivityDialogueComprehensionWithReco subActivity)
        {
            (this.SubActivityControls[0] as DialogueComprehensionWithRecoSubActivityControl).LoadData(subActivity);
            // Runs after the child has received its data; SubActivityControls[0] above is the only
            // child because each page holds one control.
            this.SetHelpInfoOnScreen(subActivity);
        }

        /// <summary>
        /// Loads the current activity data.
        /// </summary>
        private void LoadSubActivityData()
        {
            // Used outside the data-loaded event, by the script button, to pass the child the item
            // at CurrentSubActivityIndex from the base class's data list again.
            this.LoadSubActivityData(this.GetSubActivityData()[this.CurrentSubActivityIndex]);
        }

        /// <summary>
        /// Inits the toolbar.
        /// </summary>
        private void InitToolbar()
        {
            // The as-cast gives null if the first control is of another type; the code below reads
            // this control's client IDs to build JavaScript.
            DialogueComprehensionWithRecoSubActivityControl control = this.SubActivityControls[0] as DialogueComprehensionWithRecoSubActivityControl;

            string scriptTranslationJs = string.Empty;
            // The script button is offered when either the question and computer message or the
            // locutions are hidden by presentation settings.
            if (!PresentationActivityBehaviour.DialogueDisplayQuestionAndComputerMessage ||
                !PresentationActivityBehaviour.DialogueDisplayLocutions)
            {
                if (!this.tmmToolbar.Buttons.Contains(ToolbarButtonType.Script))
                {
                    // Puts Script at position 3, or at the end when there are fewer than three
                    // buttons; for example, with two buttons it goes in at index 2. The Contains
                    // check above prevents a second insertion.
                    int index = (this.tmmToolbar.Buttons.Count >= 3) ? 3 : this.tmmToolbar.Buttons.Count;
                    this.tmmToolbar.Buttons.Insert(index, ToolbarButtonType.Script);
                }

                tmmToolbar.Script.Visible = true;
                // The C# booleans are formatted as "True" or "False" inside quotes, so the client
                // function receives strings, not JavaScript booleans.
                scriptTranslationJs = string.Format(
                    "showScript('{0}', '{1}', '{2}', '{3}', '{4}')",
                    control.QuestionTextId,
                    control.QuestionTextReplacerId,
                    !PresentationActivityBehaviour.DialogueDisplayQuestionAndComputerMessage,
                    !PresentationActivityBehaviour.DialogueDisplayLocutions,
                    tmmToolbar.Script.ClientID);
                // Links the script action to the answer list box element, which calls the function
                // string built above.
                tmmToolbar.Script.ClientTriggerId = control.AnswerListBoxId;
                tmmToolbar.Script.ClientTriggerFunction = scriptTranslationJs;
            }

            // Calls showOrHideFlagButtons on the answer list box's client component and, when a
            // script call was built, adds it as a method call on the same component; for example,
            // with ids A and F and no script this gives $find('A').showOrHideFlagButtons('F');
            string translationJs = string.Format(
                "$find('{0}').showOrHideFlagButtons('{1}');{2}",
                control.AnswerListBoxId,
                control.QuestionTranslationFlagButtonID,
                string.IsNullOrEmpty(scriptTranslationJs) ? string.Empty : string.Format("$find('{0}').{1};", control.AnswerListBoxId, scriptTranslationJs));
            // With form translation off, word translation is hidden but its function becomes the
            // default translation action; otherwise sentence translation is shown and runs
            // translationJs.
            if (!PresentationActivityBehaviour.EnableFormTranslation)
            {
                tmmToolbar.TranslationMenuItems.Word.Visible = false;
                tmmToolbar.TranslationDefaultAction = tmmToolbar.TranslationMenuItems.Word.ClientClickedJSFunction;
            }
            else
            {
                tmmToolbar.TranslationMenuItems.Sentence.Visible = true;
                tmmToolbar.TranslationMenuItems.Sentence.ClientClickedJSFunction = translationJs;
            }
        }

        /// <summary>
        /// Inits the controls properties.
        /// </summary>
        protected override void InitControlProperties()
        {
            // Base setup runs first, so the values below are assigned after it.
            base.InitControlProperties();
            // A flag read by the base class's loading logic; the click handler later relies on
            // SubActivityControls[0] being present on postback.
            this.LoadsSubActivitiesOnEachLoad = true;
            /*get activity name using Code */
            this.ActivityTitle = Selvivik.TellMeMore.Localization.LocalizationUtility.GetResourceString("STR_DIALOGUE_COMPREHENSION_Reco");

            tmmToolbar.PedagogicalToolsMenuItems.Conjugation.Visible = true;
            tmmToolbar.PedagogicalToolsMenuItems.Grammar.Visible = true;
            tmmToolbar.PedagogicalToolsMenuItems.Pronunciation.Visible = true;
            tmmToolbar.PedagogicalToolsMenuItems.PlaySound.Visible = true;
            this.activityInformation.ActivityControl = this;
            this.SubActivityVirtualPath = SUBACTIVITY_PATH;
            this.SubActivityContainer = this.pnlSubActivity;
            // One data item and one control per page; the indexing with [0] elsewhere in the class
            // depends on this.
            this.MaxSubActivityDataNumberPerPage = 1;
            this.MaxSubActivityControlNumberPerPage = this.MaxSubActivityDataNumberPerPage;
            this.ActivityExtender = new ActivityExtender();
            this.ActivityInfoId = this.activityInformation.ClientID;
            // Also set again in LoadControls, so the extender gets the title's client ID at
            // initialisation and again after the controls load.
            this.ActivityExtender.ActivityTitleClientId = lblTitle.ClientID;
        }

        /// <summary>
        /// Handles the OnActivityDataLoaded event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event arguments.</param>
        public override void OnActivityDataLoaded(object sender, Selvivik.TellMeMore.Web.Common.LoadActivityDataEventArgs<ActivityDialogueComprehensionWithReco> e)
        {
            // Set before the base handler runs, so the base processing sees this activity with
            // IsDialoge true.
            this.IsDialoge = true;
            base.OnActivityDataLoaded(sender, e);
        }

        /// <summary>
        /// Handles the On sub activity data loaded event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event arguments.</param>
        public override void OnSubActivityDataLoaded(object sender, Selvivik.TellMeMore.Web.Common.SubActivityDataLoadedEventArgs<SubActivityDialogueComprehensionWithReco> e)
        {
            base.OnSubActivityDataLoaded(sender, e);

            // Only the first item is used because each page carries one data item.
            this.LoadSubActivityData(e.SubActivityDataCollection[0]);
        }

        /// <summary>
        /// Navigates to the next sub activity.
        /// </summary>
        /// <param name="nextQuestionIndex">Index of the next question.</param>
        public void NavigateNextSubActivity(int nextQuestionIndex)
        {
            this.NextInstance();
        }

        /// <summary>
        /// Loads sub controls.
        /// </summary>
        public override void LoadControls()
        {
            base.LoadControls();

            // The direct cast throws if the master page is of another type; the null check covers
            // only pages without a master.
            DefaultMasterPage masterPage = (DefaultMasterPage)this.Page.Master;
            if (masterPage != null)
            {
                // Sets the master page's current discipline from RecoLanguageId, a value supplied
                // by the base class.
                masterPage.DefineCurrentDiscipline(this.RecoLanguageId);
            }

            this.ActivityExtender.ActivityTitleClientId = this.lblTitle.ClientID;
        }
        #endregion

        protected void tmmScript_Click(object sender, EventArgs e)
        {
            DialogueComprehensionWithRecoSubActivityControl subActivity = this.SubActivityControls[0] as DialogueComprehensionWithRecoSubActivityControl;
            // This flag is set before the reload so LoadData can see it, whereas
            // IsForceToDisplayText is set only after the reload.
            subActivity.IsToGetScriptOrTranslation = true;
            this.LoadSubActivityData();
            subActivity.IsForceToDisplayText = true;
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            // Builds the toolbar after the base PreRender, when the child control exists and its
            // client IDs can be read.
            this.InitToolbar();
        }

        #region Private Constants
        private struct ObjectIdPrefix
        {
            public const string CurrentSubActivityIndex = "dcr";
        }
        #endregion
    }
}
