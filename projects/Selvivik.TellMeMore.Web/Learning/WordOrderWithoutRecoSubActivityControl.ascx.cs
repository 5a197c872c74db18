/*
 * Sets up the server side of a word-order exercise without speech recognition. LoadData puts one
 * draggable item per sentence fragment in the question panel and one empty placeholder per
 * fragment in the correct-answer panel. It also stores three HTML renderings of each fragment as
 * processor state under "TextsList". InitializeControlProperties puts the three WordOrderPanel
 * zones under one drag-and-drop extender and sets up the Validate and Solution buttons, both
 * inactive at first. The Ajax binding properties pass the client IDs of these panels and buttons
 * to the client script.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using AjaxControlToolkit;
using Selvivik.Web;
using Selvivik.TellMeMore.WebControls;
using Selvivik.TellMeMore.WebControls.Learning;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.BusinessData.Content.WordOrder;
using Selvivik.Web.WebControls;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using System.Web.UI.WebControls;
using Selvivik.TellMeMore.BusinessData.Content.WordOrderWithoutReco;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes;

namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// These attributes link the control to its client script and to
    /// WordOrderWithoutRecoSubActivityProcessor, which answers the correction and solution
    /// callbacks.
    /// </summary>
    [ClientScriptResource("Selvivik.Web.WebControls.WordOrderWithoutRecoSubActivity", "Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.WordOrder.Script.WordOrderWithoutRecoSubActivity.js")]
    [CallbackProcessor("Selvivik.TellMeMore.Web.Learning.WordOrderWithoutRecoSubActivityProcessor", "Selvivik.TellMeMore.WebApplication")]
    public class WordOrderWithoutRecoSubActivityControl : SubActivityControlBase<SubActivityWordOrderWithoutReco>
    {
        #region Constants

        private const string WORD_ORDER_SOLUTION_ITEM_ID_PREFIX = "correctAnswerWordOrderItem";
        private const string WORD_ORDER_QUESTION_ITEM_ID_PREFIX = "questionWordOrderItem";
        private const string WORD_ORDER_USER_ANSWER_ITEM_ID_PREFIX = "userAnswerWordOrderItem";

        private const string PROP_NAME_CORRECT_ANSWER_TEXT = "CorrectAnswerText";

        #endregion

        #region Controls

        protected Selvivik.TellMeMore.WebControls.Learning.WordOrderPanel tmmQuestionZone;
        protected System.Web.UI.WebControls.Panel pnlUserAnswer;
        protected Selvivik.TellMeMore.WebControls.Learning.WordOrderPanel tmmUserAnswerZone;
        protected System.Web.UI.WebControls.Panel pnlCorrectAnswer;
        protected Selvivik.TellMeMore.WebControls.Learning.WordOrderPanel tmmCorrectAnswerZone;
        protected System.Web.UI.WebControls.Panel pnlCorrectionButton;
        protected Selvivik.Web.WebControls.SelvivikButton btnSolution;
        protected Selvivik.Web.WebControls.SelvivikButton btnCorrection;
        protected Selvivik.Web.WebControls.DragAndDropExtender tmmDragAndDropExtender;

        #endregion

        #region Binding properties

        /// <summary>
        /// Exposed to client script as subActivityDataIndex; the processor's callbacks expect the
        /// exercise index as their first argument.
        /// </summary>
        [ExtenderControlProperty, ClientPropertyName("subActivityDataIndex")]
        public int SubActivityDataIndex { get; set; }

        #endregion

        #region Ajax binding properties

        /// <summary>
        /// The client script receives the question zone as the drag panel and the user-answer zone
        /// as the drop panel.
        /// </summary>
        [ExtenderControlProperty, ClientPropertyName("dragPanelId")]
        public String DragPanelId
        {
            get { return this.tmmQuestionZone.ClientID; }
        }

        [ExtenderControlProperty, ClientPropertyName("dropPanelId")]
        public String DropPanelId
        {
            get { return this.tmmUserAnswerZone.ClientID; }
        }

        [ExtenderControlProperty, ClientPropertyName("correctAnswerPanelId")]
        public String CorrectAnswerPanelId
        {
            get { return this.tmmCorrectAnswerZone.ClientID; }
        }

        [ExtenderControlProperty, ClientPropertyName("correctionButtonId")]
        public String CorrectionButtonId
        {
            get { return this.btnCorrection.ClientID; }
        }

        [ExtenderControlProperty, ClientPropertyName("solutionButtonId")]
        public String SolutionButtonId
        {
            get { return this.btnSolution.ClientID; }
        }
        [ExtenderControlProperty, ClientPropertyName("dragAndDropExtenderId")]
        public String DragAndDropExtenderId
        {
            get { return tmmDragAndDropExtender.ClientID; }
        }

        #endregion

        #region Control life cycle

        /// <summary>
        /// Builds the panels for one sub-activity; a null argument leaves them untouched, and the
        /// item lists are cleared first so a repeated call doesn't pile up a second set.
        /// </summary>
        public void LoadData(SubActivity subActivity)
        {
            if (subActivity == null)
                return;

            string correctAnswerText;
            string questionText;
            string userAnswerResetText;
            string sentenceTranscriptionOriginal;
            SubActivityWordOrderWithoutReco swor = subActivity as SubActivityWordOrderWithoutReco;

            tmmQuestionZone.DragAndDropItems.Clear();
            tmmUserAnswerZone.DragAndDropItems.Clear();
            tmmCorrectAnswerZone.DragAndDropItems.Clear();

            Sentence word;

            // Holds one Triplet per fragment in Words order, so list index i matches question item
            // ID i; the processor looks texts up by these indices.
            List<System.Web.UI.Triplet> texts = new List<System.Web.UI.Triplet>();

            for (int i = 0, count = swor.Words.Count; i < count; i++)
            {
                word = swor.Words[i];
                // GetSentenceHtml renders the Original transcription, so the loop swaps other
                // transcriptions into that slot, renders them, and restores the saved value
                // afterwards; without the restore the caller's Sentence would stay modified.
                sentenceTranscriptionOriginal = word.Transcriptions[TranscriptionType.Original];

                questionText = LearningUtility.GetSentenceHtml(word, ActivityControl.TranslationLanguage, ActivityControl.ActivityExtender.SetLinks);

                // The Modified rendering becomes Triplet.First, which the solution uses for the
                // first position of the sentence.
                word.Transcriptions[TranscriptionType.Original] = word.Transcriptions[TranscriptionType.Modified];
                correctAnswerText = LearningUtility.GetSentenceHtml(word, ActivityControl.TranslationLanguage, ActivityControl.ActivityExtender.SetLinks);

                // The MonoReset rendering becomes Triplet.Third, which the solution uses for the
                // last position.
                word.Transcriptions[TranscriptionType.Original] = word.Transcriptions[TranscriptionType.MonoReset];
                userAnswerResetText = LearningUtility.GetSentenceHtml(word, ActivityControl.TranslationLanguage, ActivityControl.ActivityExtender.SetLinks);

                // Order is fixed: First is the Modified text, Second the Original (question) text,
                // Third the MonoReset text, matching how DisplayCorrectAnswer picks them.
                texts.Add(new System.Web.UI.Triplet(correctAnswerText, questionText, userAnswerResetText));

                word.Transcriptions[TranscriptionType.Original] = sentenceTranscriptionOriginal;

                // The question item carries its position as both ID and InitialIndex, for example
                // "2" for the third fragment, the same index that addresses the Triplet list.
                WordOrderItem wordOrderItem = new WordOrderItem();
                wordOrderItem.Text = questionText;
                wordOrderItem.State = (int)DragAndDropItemState.Normal;
                wordOrderItem.InitialIndex = i;
                wordOrderItem.InitialContainerClientId = this.tmmQuestionZone.ClientID;
                wordOrderItem.ExtenderId = this.tmmDragAndDropExtender.BehaviorID;
                wordOrderItem.ID = i.ToString();
                this.tmmQuestionZone.DragAndDropItems.Add(wordOrderItem);
                this.tmmQuestionZone.Controls.Add(wordOrderItem);

                // Text-less placeholder whose index is (i + 1) * 1000, giving 1000, 2000, 3000 for
                // three fragments, so its ID stays apart from the question IDs 0..999 while there
                // are at most 1000 fragments.
                wordOrderItem = new WordOrderItem();
                wordOrderItem.State = (int)DragAndDropItemState.Normal;
                wordOrderItem.InitialIndex = (i + 1) * 1000;
                wordOrderItem.InitialContainerClientId = this.tmmCorrectAnswerZone.ClientID;
                wordOrderItem.ID = wordOrderItem.InitialIndex.ToString();
                this.tmmCorrectAnswerZone.DragAndDropItems.Add(wordOrderItem);
                this.tmmCorrectAnswerZone.Controls.Add(wordOrderItem);
            }

            // The key must equal the processor's TextsListState constant, because
            // DisplayCorrectAnswer reads this list back.
            SetProcessorStateData("TextsList", texts);
        }

        public void ClearWordOrderWithoutRecoControls()
        {
            tmmQuestionZone.DragAndDropItems.Clear();
            tmmUserAnswerZone.DragAndDropItems.Clear();
            tmmCorrectAnswerZone.DragAndDropItems.Clear();
            pnlUserAnswer.Visible = true;
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
        }

        /// <summary>
        /// Both buttons start inactive; the localized strings supply their labels and tooltips.
        /// </summary>
        protected override void InitializeControlProperties()
        {
            base.InitializeControlProperties();

            this.SetCssClasses();
            btnCorrection.SetText(LocalizationUtility.GetResourceString("STR_VALIDER"));
            btnCorrection.SetInactiveCssClass("confirm");
            btnCorrection.SetActive(false);
            TooltipControl.SetTooltip(btnCorrection, LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_VALIDATE_BUTTON_TITLE"), LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_VALIDATE_BUTTON"));

            btnSolution.SetText(LocalizationUtility.GetResourceString("STR_SOLUTION"));
            btnSolution.SetInactiveCssClass("solution");
            btnSolution.SetActive(false);
            TooltipControl.SetTooltip(btnSolution, LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_SOLUTION_BUTTON_TITLE"), LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_SOLUTION_BUTTON_TEXTE"));

            // All three zones share one extender and the group "source", so items can move between
            // them. The correct-answer zone then has drag and drop turned off and only displays
            // items.
            tmmDragAndDropExtender.DragAndDropPanels.Add(tmmQuestionZone);
            tmmDragAndDropExtender.DragAndDropPanels.Add(tmmUserAnswerZone);
            tmmDragAndDropExtender.DragAndDropPanels.Add(tmmCorrectAnswerZone);
            tmmDragAndDropExtender.InvalidDropContainerId = this.tmmQuestionZone.ID;

            tmmQuestionZone.GroupName = "source";
            tmmUserAnswerZone.GroupName = "source";
            tmmCorrectAnswerZone.GroupName = "source";

            //Setting of the principal properties of the panel
            tmmCorrectAnswerZone.AllowDrag = false;
            tmmCorrectAnswerZone.AllowDrop = false;

            tmmDragAndDropExtender.Enabled = true;
            // The parent activity control must be a WordOrderWithoutRecoActivityControl; otherwise
            // the as-cast yields null and reading Toolbar throws.
            base.ToolBarControlId = (base.ActivityControl as WordOrderWithoutRecoActivityControl).Toolbar.ID;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Maps item states to CSS classes per zone. Only the user-answer zone gets classes for
        /// Good, Bad, Disable and DisableRight, the kind of state codes DisplayMistake returns.
        /// </summary>
        private void SetCssClasses()
        {
            this.tmmQuestionZone.SetCssClass((int)DragAndDropPanelFieldType.ItemMiddle, 0, (int)DragAndDropItemState.Normal, "buttonNormal");

            this.tmmUserAnswerZone.SetCssClass((int)DragAndDropPanelFieldType.ItemMiddle, 0, (int)DragAndDropItemState.Normal, "buttonNormal");
            this.tmmUserAnswerZone.SetCssClass((int)DragAndDropPanelFieldType.ItemMiddle, 0, (int)DragAndDropItemState.Good, "buttonCorrect");
            this.tmmUserAnswerZone.SetCssClass((int)DragAndDropPanelFieldType.ItemMiddle, 0, (int)DragAndDropItemState.Bad, "buttonCorrectWrong");
            this.tmmUserAnswerZone.SetCssClass((int)DragAndDropPanelFieldType.ItemMiddle, 0, (int)DragAndDropItemState.Disable, "buttonDisable");
            this.tmmUserAnswerZone.SetCssClass((int)DragAndDropPanelFieldType.ItemMiddle, 0, (int)DragAndDropItemState.DisableRight, "buttonDisableRight");

            this.tmmCorrectAnswerZone.SetCssClass((int)DragAndDropPanelFieldType.ItemMiddle, 0, (int)DragAndDropItemState.None, "buttonNormal");

            // The inner part of items gets a text-wrapping class in the two zones that show
            // fragment text.
            this.tmmQuestionZone.SetCssClass((int)DragAndDropPanelFieldType.ItemInnerMiddle, 0, (int)DragAndDropItemState.None, "textWrap");
            this.tmmUserAnswerZone.SetCssClass((int)DragAndDropPanelFieldType.ItemInnerMiddle, 0, (int)DragAndDropItemState.None, "textWrap");
        }

#endregion
    }
}
