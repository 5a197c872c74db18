/*
 * Renders one fill-in-the-blank question of the right-word activity without recognition. The
 * sentence parts around the gap go into the question control, each candidate word becomes a radio
 * proposal, and the gap width follows the longest proposal. LoadData copies the sentence parts and
 * words from a sub-activity, and LoadControls then builds the markup from them, so LoadData must
 * run first, as LoadControlsAgain does. Initialization sets the validate and solution buttons
 * inactive with tooltips and takes the toolbar ID from the parent activity control. The client IDs
 * of the question, the proposals and the buttons are passed to the client script object, and
 * answers are checked through the callback processor named on the class.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using Selvivik.TellMeMore.BusinessData.Content.RightWord;
using Selvivik.TellMeMore.Web.Common;
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.WebControls.Learning;
using Selvivik.TellMeMore.BusinessData.Content.RightWordWithoutReco;
using Selvivik.TellMeMore.Localization;
using AjaxControlToolkit;
using Selvivik.Web;
using Selvivik.Web.WebControls;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes;
using Selvivik.TellMeMore.BusinessProcesses.Activities;

namespace Selvivik.TellMeMore.Web.Learning
{
    #region [ SubActivity Control ]

    /// <summary>
    /// Represents a subactivity control for the right word without reco activity.
    /// </summary>
    [ClientScriptResource("Selvivik.Web.WebControls.RightWordWithoutRecoSubActivity", "Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.RightWord.RightWordWithoutRecoSubActivity.js")]
    [CallbackProcessor("Selvivik.TellMeMore.Web.Learning.RightWordWithoutRecoSubActivityProcessor", "Selvivik.TellMeMore.WebApplication")]
    public class RightWordWithoutRecoSubActivityControl : SubActivityControlBase<SubActivityRightWordWithoutReco>
    {
        #region [ Fields ]

        // subactivity fields
        private Collection<Sentence> _words = null;
        /// <summary>
        /// These stay null until LoadData runs; LoadControlsInternal skips rendering while all
        /// three are still null.
        /// </summary>
        private Sentence _leftPart = null;
        private Sentence _rightPart = null;

        // subactivity controls
        protected Question tmmQuestion;
        protected ProposalRadioGroup pnlProposal;
        protected SelvivikButton btnSolution;
        protected SelvivikButton btnCorrection;

        #endregion [ Fields ]

        #region [ Properties ]

        #region [ Fields Properties ]

        /// <summary>
        /// Gets or sets the displayed words.
        /// </summary>
        /// <value>The words.</value>
        private Collection<Sentence> Words
        {
            get { return _words; }
            set { _words = value; }
        }

        /// <summary>
        /// Gets or sets the left part of the sentence without the sought word.
        /// </summary>
        /// <value>The left part.</value>
        private Sentence LeftPart
        {
            get { return _leftPart; }
            set { _leftPart = value; }
        }

        /// <summary>
        /// Gets or sets the right part of the sentence without the sought word.
        /// </summary>
        /// <value>The right part.</value>
        private Sentence RightPart
        {
            get { return _rightPart; }
            set { _rightPart = value; }
        }

        #endregion [ Fields Properties ]

        #region [ ExtenderProperty ]

        /// <summary>
        /// Sets the js object id.
        /// </summary>
        /// <value>The id.</value>
        [ClientPropertyName("id"), ExtenderControlPropertyAttribute]
        public string JSObjectId
        {
            // These read-only properties pass the client IDs of this control and its children to
            // the client script object under the names given in ClientPropertyName, for example
            // correctionButtonId.
            get { return this.ClientID; }
        }

        /// <summary>
        /// Sets the correction button id.
        /// </summary>
        /// <value>The correction button id.</value>
        [ClientPropertyName("correctionButtonId"), ExtenderControlPropertyAttribute]
        public string CorrectionButtonId
        {
            get { return this.btnCorrection.ClientID; }
        }

        /// <summary>
        /// Sets the solution button id.
        /// </summary>
        /// <value>The solution button id.</value>
        [ClientPropertyName("solutionButtonId"), ExtenderControlPropertyAttribute]
        public string SolutionButtonId
        {
            get { return this.btnSolution.ClientID; }
        }

        /// <summary>
        /// Sets the question id.
        /// </summary>
        /// <value>The question id.</value>
        [ClientPropertyName("questionId"), ExtenderControlPropertyAttribute]
        public string QuestionId
        {
            get { return this.tmmQuestion.ClientID; }
        }

        /// <summary>
        /// Sets the proposal group id.
        /// </summary>
        /// <value>The proposal group id.</value>
        [ClientPropertyName("proposalGroupId"), ExtenderControlPropertyAttribute]
        public string ProposalGroupId
        {
            get { return this.pnlProposal.ClientID; }
        }

        #endregion [ ExtenderProperty ]

        #endregion [ Properties ]

        #region [ Methods ]

        private void InitControlPropertiesInternal()
        {
            this.btnCorrection.Text = LocalizationUtility.GetResourceString("STR_VALIDER");
            this.btnCorrection.SetInactiveCssClass("confirm");
            // Both buttons start inactive with their inactive CSS classes; the tooltip attributes
            // carry a fixed class plus a localized title and text.
            this.btnCorrection.SetActive(false);
            this.btnCorrection.Attributes.Add("tooltipclass", "toolTipWithTitle");
            this.btnCorrection.Attributes.Add("tooltiptitle", LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_VALIDATE_BUTTON_TITLE"));
            this.btnCorrection.Attributes.Add("tooltiptext", LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_VALIDATE_BUTTON"));

            this.btnSolution.Text = LocalizationUtility.GetResourceString("STR_SOLUTION");
            this.btnSolution.SetInactiveCssClass("solution");
            this.btnSolution.SetActive(false);
            this.btnSolution.Attributes.Add("tooltipclass", "toolTipWithTitle");
            this.btnSolution.Attributes.Add("tooltiptitle", LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_SOLUTION_BUTTON_TITLE"));
            this.btnSolution.Attributes.Add("tooltiptext", LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_SOLUTION_BUTTON_TEXTE"));

            // The parent must be a RightWordWithoutRecoActivityControl or the cast throws; what
            // gets stored is the server-side ID of its toolbar, not its client ID.
            this.ToolBarControlId = ((RightWordWithoutRecoActivityControl)this.ActivityControl).Toolbar.ID;
        }

        private void LoadControlsInternal()
        {
            // Rendering is skipped only when all three parts are null, as they are before
            // LoadData; if any one of them is set, rendering goes ahead.
            if (this.LeftPart == null && this.RightPart == null && this.Words == null)
            {
                return;
            }

            // left / rght part of the sentence
            this.tmmQuestion.LeftPart = GetHelpOnWordHtml(this.LeftPart);
            // Both sentence parts go through the same HTML builder as the proposals, so their
            // words get the same help links.
            this.tmmQuestion.RightPart = GetHelpOnWordHtml(this.RightPart);

            // possibility answers
            int maxItemLen = 0;
            // index counts proposals from 0 in the order of Words, so the third word gets Index 2.
            int index = 0;
            ProposalItemWithRadio item = null;
            foreach (var word in this.Words)
            {
                item = new ProposalItemWithRadio();
                item.HelpWord = GetHelpOnWordHtml(word);
                // The radio value is the word's Normal transcription, and its length drives the
                // gap width.
                item.RadioValue = word.Transcriptions[TranscriptionType.Normal];
                item.Index = index;
                this.pnlProposal.Add(item);

                index++;
                // Keeps the running maximum: for the proposals go, went and gone the lengths 2, 4
                // and 4 leave maxItemLen at 4, which becomes the question's HoleWidth; with no
                // words it stays at 0.
                maxItemLen = this.GetMaxItemLen(item.RadioValue.Length, maxItemLen);
            }

            this.tmmQuestion.HoleWidth = maxItemLen;
        }

        /// <summary>
        /// Returns the larger of the two lengths and keeps the old maximum on a tie.
        /// </summary>
        private int GetMaxItemLen(int itemLen, int maxItemLen)
        {
            if (itemLen > maxItemLen)
                maxItemLen = itemLen;
            return maxItemLen;
        }

        private string GetHelpOnWordHtml(Sentence sentence)
        {
            string helpOnWordHtml = string.Empty;
            // Builds the sentence HTML in the activity's translation language and passes the
            // parent extender's SetLinks as a delegate, so the parent's ActivityExtender must
            // already exist.
            helpOnWordHtml = LearningUtility.GetSentenceHtml(sentence, this.ActivityControl.TranslationLanguage, new SetLinksMethod(this.ActivityControl.ActivityExtender.SetLinks));
            return helpOnWordHtml;
        }

        #endregion [ Methods ]

        #region [ Override Methods ]

        /// <summary>
        /// Overridden Init controls.
        /// </summary>
        protected override void InitializeControlProperties()
        {
            // Base initialization runs before the buttons and the toolbar ID are set.
            base.InitializeControlProperties();

            this.InitControlPropertiesInternal();
        }

        #endregion [ Override Methods ]

        #region [ Fonctionnal Methods ]

        /// <summary>
        /// Loads the controls.
        /// </summary>
        public void LoadControlsAgain(SubActivity subActivity)
        {
            // The data is copied before rendering so that LoadControls sees the new sentence parts
            // and words.
            this.LoadData(subActivity);
            this.LoadControls();
        }

        /// <summary>
        /// Set the value of the fields of the subactivity.
        /// </summary>
        /// <param name="subActivity"></param>
        public void LoadData(SubActivity subActivity)
        {
            // Callers must pass a SubActivityRightWordWithoutReco, because the as cast gives null
            // for any other type.
            var rightWordSubActivity = subActivity as SubActivityRightWordWithoutReco;
            this.Words = rightWordSubActivity.Words;
            this.LeftPart = rightWordSubActivity.LeftPart;
            this.RightPart = rightWordSubActivity.RightPart;
        }

        /// <summary>
        /// Loads the controls.
        /// </summary>
        public override void LoadControls()
        {
            // Base loading happens first; then the question and proposals are built from the
            // fields that LoadData set.
            base.LoadControls();

            this.LoadControlsInternal();
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
        }

        #endregion [ Fonctionnal Methods ]
    }

    #endregion [ SubActivity Control ]
}
