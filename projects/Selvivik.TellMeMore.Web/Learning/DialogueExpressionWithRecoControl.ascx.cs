/*
 * Runs a dialogue expression activity with recognition, showing one sub-activity control at a
 * time. InitControlProperties sets the sub-activity path, container and one-per-page limits.
 * LoadControls then sets the master page discipline and builds the toolbar. Each time sub-activity
 * data loads, the first item goes into the single sub-activity control and the instruction help is
 * refreshed. The script button click reloads the current item and reveals all questions and
 * answers. Members such as MessageLabel, SetSpecialInstruction, ToolbarId and ActivityInfoId let
 * outside code reach the label, instruction and client ids.
 */
using System;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;

using Selvivik.TellMeMore.Controls;

using Selvivik.TellMeMore.BusinessProcesses.Activities;

using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.DialogueExpressionWithReco;


using Selvivik.TellMeMore.WebControls;
using static Selvivik.TellMeMore.Paths;
using Selvivik.TellMeMore.Localization;
using Selvivik.Web.WebControls;
using Selvivik.Web;
using Selvivik.TellMeMore.Web.Common;

namespace Selvivik.TellMeMore.Web.Learning
{
    public partial class DialogueExpressionWithRecoActivityControl : ActivityControl<BpDialogueExpressionWithReco, ActivityDialogueExpressionWithReco,
            SubActivityDialogueExpressionWithReco>
    {
        #region Constants

        /// <summary>
        /// Several methods cast the loaded control to DialogueExpressionWithRecoSubActivityControl
        /// with "as", so this path must point to that type. Otherwise the cast gives null and the
        /// next member access throws.
        /// </summary>
        private const string SUBACTIVITY_VPATH_DIALOGUEEXPRESSION_WITHRECO = @"~/Objects/UserControls/Learning/Training/Dialogue/DialogueExpressionWithRecoSubActivityControl.ascx";
        #endregion Constants

        #region Properties

        /// <summary>
        /// Filled in InitControlProperties with the client id of activityInformation.
        /// </summary>
        public string ActivityInfoId { get; set; }

        public override string ActivityTitle
        {
            get { return this.lblTitle.Text; }
            set { this.lblTitle.Text = value; }
        }

        /// <summary>
        /// Gets the Id of toolbar to be surcharged by Reco algo
        /// </summary>
        public string ToolbarId
        {
            get { return this.tmmToolbar.ClientID; }
        }

        #endregion Properties

        #region Private Methods

        /// <summary>
        /// The instruction label gets the synthetic text. The screen helper gets a localized
        /// heading plus the tip title, tip text and detailed text, all from activity.Instruction,
        /// which must not be null.
        /// </summary>
        private void SetHelpInfoOnScreen(SubActivityDialogueExpressionWithReco activity)
        {
            Instruction instruction = activity.Instruction;
            lblInstruction.Text = instruction.SyntheticText;
            screenHelper.Text = LocalizationUtility.GetResourceString(@"STR_DISPLAY_INSTRUCTION_01");
            screenHelper.CssClass = @"screenHelper";
            screenHelper.TipTitle = instruction.TipTitle;
            screenHelper.TipText = instruction.TipText;
            screenHelper.DetailedText = instruction.DetailedText;
        }

        /// <summary>
        /// Only SubActivityControls[0] is used, because at most one control exists per page. The
        /// help text is refreshed after the data so both match the same sub-activity.
        /// </summary>
        private void LoadSubActivityData(SubActivityDialogueExpressionWithReco subActivity)
        {
            (this.SubActivityControls[0] as DialogueExpressionWithRecoSubActivityControl).LoadData(subActivity);

            SetHelpInfoOnScreen(subActivity);
        }

        /// <summary>
        /// CurrentSubActivityIndex must be a valid index into GetSubActivityData().
        /// </summary>
        private void LoadSubActivityData()
        {
            //Load the data of next sub activity to the 1st sub activity Control
            LoadSubActivityData(this.GetSubActivityData()[this.CurrentSubActivityIndex]);
        }

        #endregion Private Methods

        #region Private Functions

        private void InitToolbar()
        {
            DialogueExpressionWithRecoSubActivityControl ctrl = this.SubActivityControls[0] as DialogueExpressionWithRecoSubActivityControl;

            // Script, Word Translation and Sentence Translation (if enabled)
            string clientTriggerFunction = string.Empty;
            // The script button is needed only when the question and computer message, or the
            // locutions, are hidden.
            if ((PresentationActivityBehaviour.DialogueDisplayQuestionAndComputerMessage == false) ||
                (PresentationActivityBehaviour.DialogueDisplayLocutions == false))
            {
                if (!this.tmmToolbar.Buttons.Contains(ToolbarButtonType.Script))
                {
                    // Set index in toolbar
                    int indexForScriptButton = (this.tmmToolbar.Buttons.Count >= 3) ? 3 : this.tmmToolbar.Buttons.Count;
                    // Uses position 3, or the end of the list when there are fewer than 3 buttons;
                    // for example, with 2 buttons the index is 2, so it is appended. The Contains
                    // check keeps repeated LoadControls calls from adding a second Script button.
                    this.tmmToolbar.Buttons.Insert(indexForScriptButton, ToolbarButtonType.Script);
                }

                this.tmmToolbar.Script.Visible = true;

                // The two flags are formatted as "True" or "False" strings. They tell showScript
                // which parts are hidden, along with the question ids and the script button's
                // client id.
                clientTriggerFunction =
                    string.Format(@"showScript('{0}', '{1}', '{2}', '{3}', '{4}')",
                    ctrl.QuestionTextId,
                    ctrl.QuestionTextReplacerId,
                    (PresentationActivityBehaviour.DialogueDisplayQuestionAndComputerMessage == false),
                    (PresentationActivityBehaviour.DialogueDisplayLocutions == false),
                    this.tmmToolbar.Script.ClientID
                    );

                // Wires the script function to the answer list box on the client side.
                this.tmmToolbar.Script.ClientTriggerId = ctrl.AnswerListBoxId;
                this.tmmToolbar.Script.ClientTriggerFunction = clientTriggerFunction;
            }

            // Always calls showOrHideFlagButtons on the answer list box component. When a script
            // function was built above, it also calls that function on the same component; when
            // the string is empty, only the first call is emitted.
            string translateSentenceClientFunction =
                string.Format(@"$find('{0}').showOrHideFlagButtons('{1}');{2}",
                ctrl.AnswerListBoxId,
                ctrl.QuestionTranslationFlagButtonID,
                (string.IsNullOrEmpty(clientTriggerFunction) == false ?
                        string.Format(@"$find('{0}').{1};", ctrl.AnswerListBoxId, clientTriggerFunction) :
                            string.Empty)
                );

            // With form translation off, the word item is hidden and its click function becomes
            // the default translation action. Otherwise the sentence item is shown and runs the
            // combined script above.
            if (PresentationActivityBehaviour.EnableFormTranslation == false)
            {
                // FT Disabled -> Word translation (which does not need any call to the server)
                this.tmmToolbar.TranslationMenuItems.Word.Visible = false;
                this.tmmToolbar.TranslationDefaultAction = this.tmmToolbar.TranslationMenuItems.Word.ClientClickedJSFunction;
            }
            else
            {
                // FT is Enabled -> Sentence translation
                this.tmmToolbar.TranslationMenuItems.Sentence.Visible = true;
                this.tmmToolbar.TranslationMenuItems.Sentence.ClientClickedJSFunction = translateSentenceClientFunction;
            }
        }

        #endregion Private Functions


        #region Overridden methods

        protected override void InitControlProperties()
        {
            base.InitControlProperties();
            // Makes the base class reload sub-activities on every load, so the single control is
            // refilled each request.
            this.LoadsSubActivitiesOnEachLoad = true;

            // Title
            this.ActivityTitle = LocalizationUtility.GetResourceString(@"STR_DIALOG_EXPRESSION");

            this.tmmToolbar.PedagogicalToolsMenuItems.Conjugation.Visible = true;
            this.tmmToolbar.PedagogicalToolsMenuItems.Grammar.Visible = true;
            this.tmmToolbar.PedagogicalToolsMenuItems.Pronunciation.Visible = true;
            this.tmmToolbar.PedagogicalToolsMenuItems.PlaySound.Visible = true;

            this.activityInformation.ActivityControl = this;

            // Sub Activity
            this.SubActivityVirtualPath = SUBACTIVITY_VPATH_DIALOGUEEXPRESSION_WITHRECO;
            this.SubActivityContainer = this.pnlSubActivity;
            // One data item per page, and below, one control per page. This is why code elsewhere
            // can index SubActivityControls[0] and SubActivityDataCollection[0].
            this.MaxSubActivityDataNumberPerPage = 1;
            this.MaxSubActivityControlNumberPerPage = this.MaxSubActivityDataNumberPerPage;

            // The extender is created before its title client id is assigned.
            this.ActivityExtender = new ActivityExtender();

            this.ActivityInfoId = this.activityInformation.ClientID;
            this.ActivityExtender.ActivityTitleClientId = this.lblTitle.ClientID;
        }

        /// <summary>
        /// Use during web service RECO process
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void OnActivityDataLoaded(object sender, LoadActivityDataEventArgs<ActivityDialogueExpressionWithReco> e)
        {
            //We're only using Sentences for the Reco.
            //This is used at the end of the Reco.
            this.IsDialoge = true;

            // The flag is set before the base handling runs.
            base.OnActivityDataLoaded(sender, e);
        }

        #endregion 

        public override void OnSubActivityDataLoaded(object sender, SubActivityDataLoadedEventArgs<SubActivityDialogueExpressionWithReco> e)
        {
            base.OnSubActivityDataLoaded(sender, e);
            // With one item per page, element 0 is the current sub-activity. An empty collection
            // would throw here.
            LoadSubActivityData(e.SubActivityDataCollection[0]);
        }

        public void SetSpecialInstruction() // used by the reco
        {
            lblInstruction.Text = LocalizationUtility.GetResourceString(@"TMP_STR_INSTRUCTION_QUESTION_HAS_ONLY_ONE_ANSWER");
        }

        /// <summary>
        /// Exposes the base class result as a public member.
        /// </summary>
        public bool HasPreviousSubActivity()
        {
            // See LoadSubActivities in BpActivity and BpActivityDialogueExpressionWithReco
            return base.HasPreviousSubActivity();
        }

        public SelvivikLabel MessageLabel
        {
            get // used by the Reco
            {
                return this.lblMsg;
            }
        }

        public override void LoadControls()
        {
            base.LoadControls();

            // The direct cast throws if the master is not a DefaultMasterPage. The null check only
            // covers a page with no master.
            DefaultMasterPage templateMaster = (DefaultMasterPage)Page.Master;
            if (templateMaster != null)
            {
                templateMaster.DefineCurrentDiscipline(RecoLanguageId);
            }

            // InitToolbar reads SubActivityControls[0], so it runs after base.LoadControls.
            this.InitToolbar();
        }

        protected void tmmScript_Click(object sender, EventArgs e)
        {
            try
            {
                DialogueExpressionWithRecoSubActivityControl ctrl = this.SubActivityControls[0] as DialogueExpressionWithRecoSubActivityControl;
                // The flag is set before the reload so that LoadData runs with it on. Only a
                // PresentationException is handled here; other exceptions propagate.
                ctrl.IsToGetScriptOrTranslation = true;

                this.LoadSubActivityData();
                ctrl.DisplayAllQuestionAndAnswers();
            }
            catch (PresentationException exc)
            {
                ExceptionHandler.HandleException(exc);
            }
        }
    }
}
