/*
 * Server side of one sentence-practice item. It renders the source sentence as linked HTML, sets
 * up validate and solution buttons that both start inactive, and attaches a soft keyboard to the
 * answer input. Its ExtenderControlProperty members pass element ids, CSS class names, focus and
 * data index to the client script named in ClientScriptResource. The parent
 * SentencePracticeActivityControl calls LoadData and sets SubActivityDataIndex, KeyboardCharacters
 * and, for its first item only, Focus. InitializeControlProperties expects that parent type as its
 * ActivityControl.
 */
using System;
using System.Collections.ObjectModel;
using System.Web.UI.WebControls;
using AjaxControlToolkit;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.Practice;
using Selvivik.TellMeMore.BusinessData.Content.SentencePractice;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Web;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.Web;
using Selvivik.Web.WebControls;
using LearningUtility=Selvivik.TellMeMore.Web.Common.LearningUtility;

namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// Names the processor type and assembly that receive this control's callbacks; that processor
    /// reads a data index and the typed text from the event arguments.
    /// </summary>
    [CallbackProcessor("Selvivik.TellMeMore.Web.Learning.SentencePracticeSubActivityProcessor", "Selvivik.TellMeMore.WebApplication")]
    [ClientScriptResource("Selvivik.Web.WebControls.SentencePracticeSubActivity", "Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.SentencePractice.SentencePracticeSubActivity.js")]
    public class SentencePracticeSubActivity : SubActivityControlBase<SubActivitySentencePractice>
    {
        #region Constants
        // User answer CssClass
        const string CSSCLASS_GRAMMAR_PRACTICE_SUBACTIVITY_ERROR = "userAnswerItemBad";
        const string CSSCLASS_GRAMMAR_PRACTICE_SUBACTIVITY_FINISHED = "userAnswerItemFinished";
        const string CSSCLASS_GRAMMAR_PRACTICE_SUBACTIVITY_GOOD = "userAnswerItemGood";

        // Buttons CssClass
        const string CSSCLASS_GRAMMAR_PRACTICE_CORRECTION_BUTTON = "confirm";
        const string CSSCLASS_GRAMMAR_PRACTICE_SOLUTION_BUTTON = "solution";

        //SoftKeyboard CSSClass
        const string CSSCLASS_SOFT_KEYBOARD = "keyboard";

        const string TooltipOnButtonClass = "tooltipOnButton";
        #endregion

        #region Locals
        bool _focus;
        int _subActivityDataIndex;
        private ConsoleKey[] _consoleKey = {ConsoleKey.Enter};
        /// <summary>
        /// Largest number of keys per row handed to the soft keyboard in
        /// InitializeControlProperties.
        /// </summary>
        private int KEYBOARD_MAX_KEY_COUNT = 7;
        System.Collections.ObjectModel.Collection<char> _keyboardCharacters;

        protected Label lblQuestion;
        protected SoftKeyboard tmmSoftKeyboard;
        protected SelvivikButton btnSolution;
        protected SelvivikButton btnCorrection;

        #endregion

        #region Callback properties

        [ExtenderControlProperty, ClientPropertyName("inputTextBoxId")]
        public string InputTextBoxId
        {
            // Each suffixed id appends a fixed suffix to ClientID, so every instance on the page
            // gets distinct ids. With ClientID "x_sub0", the input, analysis and solution span ids
            // are "x_sub0_t", "x_sub0_a" and "x_sub0_s".
            get { return this.ClientID + "_t"; }
        }

        [ExtenderControlProperty, ClientPropertyName("analysisDivId")]
        public string AnalysisDivId
        {
            get { return this.ClientID + "_a"; }
        }

        [ExtenderControlProperty, ClientPropertyName("correctionButtonId")]
        public string CorrectionButtonId
        {
            // Unlike the suffixed ids, the button and keyboard ids come from the child controls'
            // own ClientID.
            get { return this.btnCorrection.ClientID; }
        }

        [ExtenderControlProperty, ClientPropertyName("solutionButtonId")]
        public string SolutionButtonId
        {
            get { return this.btnSolution.ClientID; }
        }

        [ExtenderControlProperty, ClientPropertyName("solutionSpanId")]
        public string SolutionSpanId
        {
            get { return this.ClientID + "_s"; }
        }

        [ExtenderControlProperty, ClientPropertyName("keyBoardId")]
        public string KeyBoardId
        {
            get { return tmmSoftKeyboard.ClientID; }
        }


        [ExtenderControlProperty, ClientPropertyName("errorTextCss")]
        public string ErrorTextCss
        {
            // Class names handed to the client script as errorTextCss, textDisableCss and
            // correctAnswerCss; only their values are set on the server.
            get { return CSSCLASS_GRAMMAR_PRACTICE_SUBACTIVITY_ERROR; }
        }

        [ExtenderControlProperty, ClientPropertyName("textDisableCss")]
        public string TextDisableCss
        {
            get { return CSSCLASS_GRAMMAR_PRACTICE_SUBACTIVITY_FINISHED; }
        }

        [ExtenderControlProperty, ClientPropertyName("correctAnswerCss")]
        public string CorrectAnswerCss
        {
            get { return CSSCLASS_GRAMMAR_PRACTICE_SUBACTIVITY_GOOD; }
        }



        [ExtenderControlProperty, ClientPropertyName("focused")]
        public bool Focus
        {
            // Defaults to false; the parent activity control sets it to true only on its first
            // subactivity.
            get { return this._focus; }
            set { this._focus = value; }
        }

        [ExtenderControlProperty, ClientPropertyName("subActivityDataIndex")]
        public int SubActivityDataIndex
        {
            // Position of this control's data in the parent's SubActivityDataCollection, assigned
            // in OnSubActivityDataLoaded; it defaults to 0.
            get { return this._subActivityDataIndex; }
            set { this._subActivityDataIndex = value; }
        }


        public Collection<Char> KeyboardCharacters
        {
            get { return this._keyboardCharacters; }
            // The setter also pushes the characters to tmmSoftKeyboard, so the keyboard and the
            // getter stay in step only when the value changes through this property, and
            // tmmSoftKeyboard must already exist.
            set
            {
                this.tmmSoftKeyboard.Characters = value;
                this._keyboardCharacters = value;
            }
        }

        #endregion

        #region Private helpers

        /// <summary>
        /// Initializes the control.
        /// </summary>
        protected override void InitializeControlProperties()
        {
            // Call Base Class Initiliaze Control
            base.InitializeControlProperties();

            // Confirmation Button
            this.btnCorrection.Text = LocalizationUtility.GetResourceString("STR_VALIDER");
            // Both buttons get their inactive CSS class and start inactive; the tooltip class,
            // title and text go out as plain HTML attributes holding localized strings.
            this.btnCorrection.SetInactiveCssClass(CSSCLASS_GRAMMAR_PRACTICE_CORRECTION_BUTTON);
            this.btnCorrection.SetActive(false);
            this.btnCorrection.Attributes.Add("tooltipclass", "toolTipWithTitle");
            this.btnCorrection.Attributes.Add("tooltiptitle", LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_VALIDATE_BUTTON_TITLE"));
            this.btnCorrection.Attributes.Add("tooltiptext", LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_VALIDATE_BUTTON"));

            // Solution Button
            this.btnSolution.Text = LocalizationUtility.GetResourceString("STR_SOLUTION");
            this.btnSolution.SetInactiveCssClass(CSSCLASS_GRAMMAR_PRACTICE_SOLUTION_BUTTON);
            this.btnSolution.SetActive(false);
            this.btnSolution.Attributes.Add("tooltipclass", "toolTipWithTitle");
            this.btnSolution.Attributes.Add("tooltiptitle", LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_SOLUTION_BUTTON_TITLE"));
            this.btnSolution.Attributes.Add("tooltiptext", LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_SOLUTION_BUTTON_TEXTE"));

            // Soft Keyboard
            this.tmmSoftKeyboard.CssClass = CSSCLASS_SOFT_KEYBOARD;
            this.tmmSoftKeyboard.TemplateHtml = "<div class=\"keyboardWrap\">{0}</div><div class=\"keyboardBot\"><p>{1}</p></div>";
            // Binds the keyboard to the answer input through the same "_t" id that the client
            // receives as inputTextBoxId.
            this.tmmSoftKeyboard.InputControlId = this.InputTextBoxId;
            this.tmmSoftKeyboard.MaxRowKeysCount = KEYBOARD_MAX_KEY_COUNT;
            this.tmmSoftKeyboard.IsAverageLayout = true;

            //
            // Toolbar
            //
            SentencePracticeActivityControl activityControl = (this.ActivityControl as SentencePracticeActivityControl);
            // The as-cast requires the parent ActivityControl to be a
            // SentencePracticeActivityControl; any other parent makes activityControl null here.
            this.ToolBarControlId = activityControl.Toolbar.ID;

        }

        /// <summary>
        /// Load data in control
        /// </summary>
        /// <param name="subActivityData">The sub activity data</param>
        public void LoadData(SubActivitySentencePractice subActivityData)
        {
            // Uses the parent's translation language and the SetLinks method of the extender the
            // parent created in InitControlProperties; only the source sentence is rendered.
            this.lblQuestion.Text = LearningUtility.GetSentenceHtml(subActivityData.SourceSentence, this.ActivityControl.TranslationLanguage, this.ActivityControl.ActivityExtender.SetLinks);
        }


        #endregion
    }
}
