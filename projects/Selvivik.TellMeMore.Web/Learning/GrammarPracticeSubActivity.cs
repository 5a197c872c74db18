/*
 * Server control for one grammar practice item. It shows the question sentence with its links,
 * sets up the validate and solution buttons and the soft keyboard, and passes element IDs and CSS
 * class names to the client script. The IDs of the input box, analysis div and solution span are
 * built from the control's ClientID plus a fixed suffix, so the server and the client agree on
 * them without storing any extra state. InitializeControlProperties wires the buttons and
 * keyboard, LoadData fills the question label, and GrammarPracticeSubActivityProcessor handles the
 * callbacks.
 */
using System;
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.BusinessData.Content.GrammarPractice;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.WebControls.Learning;
using System.Web.UI;
using AjaxControlToolkit;
using Selvivik.TellMeMore.Localization;
using Selvivik.Web.WebControls;
using Selvivik.Web;
using System.Web.UI.WebControls;

namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// Control for SubActivityGrammarPractice
    /// </summary>
    [ClientScriptResource(
		            "Selvivik.Web.WebControls.GrammarPracticeSubActivity",
		"Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.GrammarPractice.GrammarPracticeSubActivity.js")]
    [CallbackProcessor(
        "Selvivik.TellMeMore.Web.Learning.GrammarPracticeSubActivityProcessor",
        "Selvivik.TellMeMore.WebApplication")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
	public class GrammarPracticeSubActivity : SubActivityControlBase<SubActivityGrammarPractice>
    {
		#region private constants
		
		/// <summary>
		/// These suffixes are added to this control's ClientID: a ClientID of "sub0" gives "sub0_t"
		/// for the input box, "sub0_a" for the analysis div and "sub0_s" for the solution span.
		/// </summary>
		private const string InputTextBoxIdSuffix = "_t";
		private const string AnalysisDivIdSuffix = "_a";
		private const string SolutionSpanIdSuffix = "_s";

        /// <summary>
        /// These class names reach the client script through ErrorTextCss, TextDisableCss and
        /// CorrectAnswerCss to style a wrong, finished or correct answer.
        /// </summary>
        private const string CSSCLASS_GRAMMAR_PRACTICE_SUBACTIVITY_ERROR = "userAnswerItemBad";
        private const string CSSCLASS_GRAMMAR_PRACTICE_SUBACTIVITY_FINISHED = "userAnswerItemFinished";
        private const string CSSCLASS_GRAMMAR_PRACTICE_SUBACTIVITY_GOOD = "userAnswerItemGood";

        /// <summary>
        /// Used as the inactive CSS classes of the correction and solution buttons, and as the soft
        /// keyboard's class.
        /// </summary>
        private const string CSSCLASS_GRAMMAR_PRACTICE_CORRECTION_BUTTON = "confirm";
        private const string CSSCLASS_GRAMMAR_PRACTICE_SOLUTION_BUTTON = "solution";
        private const string CSSCLASS_SOFT_KEYBOARD = "keyboard";

		private const string TooltipOnButtonClass = "tooltipOnButton";
		#endregion

		#region private members
		
		private System.ConsoleKey[] _consoleKey = new System.ConsoleKey[] { System.ConsoleKey.Enter };
        /// <summary>
        /// Sets the most keys in one row of the soft keyboard, through MaxRowKeysCount.
        /// </summary>
        private int KEYBOARD_MAX_KEY_COUNT = 7;
        private bool _focus = false;
        /// <summary>
        /// Stored here and sent to the client as subActivityDataIndex.
        /// </summary>
        private int _subActivityDataIndex;
		private Collection<char> _keyboardCharacters;

		#endregion

		#region controls

		protected Label lblQuestion;
		protected SoftKeyboard tmmSoftKeyboard;
		protected SelvivikButton btnSolution;
		protected SelvivikButton btnCorrection;

		#endregion
		
		#region AjaxControlExtenderProperties
		
		#region client properties

        /// <summary>
        /// InputTextBoxId
        /// </summary>
        [ClientPropertyName("inputTextBoxId")]
        [ExtenderControlProperty]
        public string InputTextBoxId
        {
            // Built fresh on each read from ClientID, so the value depends on where the control
            // sits in the page's naming containers.
            get { return this.ClientID + InputTextBoxIdSuffix; }
        }

        /// <summary>
        /// AnalysisDivId
        /// </summary>
        [ClientPropertyName("analysisDivId")]
        [ExtenderControlProperty]
        public string AnalysisDivId
        {
            get { return this.ClientID + AnalysisDivIdSuffix; }
        }

        /// <summary>
        /// CorrectionButtonId
        /// </summary>
        [ClientPropertyName("correctionButtonId")]
        [ExtenderControlProperty]
        public string CorrectionButtonId
        {
            // Uses the button's own ClientID rather than a suffix, because the button is a
            // separate child control with its own generated ID.
            get { return this.btnCorrection.ClientID; }
        }

        /// <summary>
        /// SolutionButtonId
        /// </summary>
        [ClientPropertyName("solutionButtonId")]
        [ExtenderControlProperty]
        public string SolutionButtonId
        {
            get { return this.btnSolution.ClientID; }
        }

        /// <summary>
        /// SolutionSpanId
        /// </summary>
        [ClientPropertyName("solutionSpanId")]
        [ExtenderControlProperty]
        public string SolutionSpanId
        {
            get { return this.ClientID + SolutionSpanIdSuffix; }
        }

        /// <summary>
        /// KeyBoardId
        /// </summary>
        [ClientPropertyName("keyBoardId")]
        [ExtenderControlProperty]
        public string KeyBoardId
        {
            get { return this.tmmSoftKeyboard.ClientID; }
        }

        /// <summary>
        /// Error Text CssClass
        /// </summary>
        [ClientPropertyName("errorTextCss")]
        [ExtenderControlProperty]
        public string ErrorTextCss
        {
            get { return CSSCLASS_GRAMMAR_PRACTICE_SUBACTIVITY_ERROR; }
        }

        /// <summary>
        /// Text's disable css
        /// </summary>
        [ClientPropertyName("textDisableCss")]
        [ExtenderControlProperty]
        public string TextDisableCss
        {
            get { return CSSCLASS_GRAMMAR_PRACTICE_SUBACTIVITY_FINISHED; }
        }

        /// <summary>
        /// Correct answer text's css
        /// </summary>
        [ClientPropertyName("correctAnswerCss")]
        [ExtenderControlProperty]
        public string CorrectAnswerCss
        {
            get { return CSSCLASS_GRAMMAR_PRACTICE_SUBACTIVITY_GOOD; }
        }

        /// <summary>
        /// Focus
        /// </summary>
        [ClientPropertyName("focused")]
        [ExtenderControlProperty]
        public bool Focus
        {
            get
            {
                // Defaults to false and is sent to the client as "focused".
                return _focus;
            }
            set
            {
                _focus = value;
            }
        }

        /// <summary>
        /// SubActivityDataIndex
        /// </summary>
        [ClientPropertyName("subActivityDataIndex")]
        [ExtenderControlProperty]
        public int SubActivityDataIndex
        {
            get
            {
                return _subActivityDataIndex;
            }
            set
            {
                _subActivityDataIndex = value;
            }
        }
        
        /// <summary>
        /// KeyBoardCharacters
        /// </summary>
        public Collection<Char> KeyboardCharacters
        {
            get
            {
                return _keyboardCharacters;
            }
            // The setter writes to tmmSoftKeyboard first, so the keyboard control must already
            // exist. The getter returns the stored collection, which is null until it is set.
            set
            {
                tmmSoftKeyboard.Characters = value;
                _keyboardCharacters = value;
            }
        }
        #endregion

        #endregion

		#region protected methods
		
		/// <summary>
		/// Initialization of CorrectionButton,SolutionButton and SoftKeyboard.
		/// </summary>
        protected override void InitializeControlProperties()
        {
            // The base setup runs before this control's own button and keyboard settings.
            base.InitializeControlProperties();
            // Button labels and tooltips come from localized resources by key, so the rendered
            // text follows the current language.
            this.btnCorrection.Text = LocalizationUtility.GetResourceString("STR_VALIDER");
            this.btnCorrection.SetInactiveCssClass(CSSCLASS_GRAMMAR_PRACTICE_CORRECTION_BUTTON);
            // Both buttons start inactive and display their inactive CSS class.
            this.btnCorrection.SetActive(false);
			// These attributes are rendered on the button element: a tooltip class plus a
			// localized title and text.
			this.btnCorrection.Attributes.Add("tooltipclass", "toolTipWithTitle");
            this.btnCorrection.Attributes.Add("tooltiptitle", LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_VALIDATE_BUTTON_TITLE"));
            this.btnCorrection.Attributes.Add("tooltiptext", LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_VALIDATE_BUTTON"));

			this.btnSolution.Text = LocalizationUtility.GetResourceString("STR_SOLUTION");
            this.btnSolution.SetInactiveCssClass(CSSCLASS_GRAMMAR_PRACTICE_SOLUTION_BUTTON);
            this.btnSolution.SetActive(false);
			this.btnSolution.Attributes.Add("tooltipclass", "toolTipWithTitle");
			this.btnSolution.Attributes.Add("tooltiptitle", LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_SOLUTION_BUTTON_TITLE"));
			this.btnSolution.Attributes.Add("tooltiptext", LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_SOLUTION_BUTTON_TEXTE"));
            
            this.tmmSoftKeyboard.CssClass = CSSCLASS_SOFT_KEYBOARD;
            // The template holds two format placeholders, {0} inside the key wrapper and {1}
            // inside the bottom paragraph.
            this.tmmSoftKeyboard.TemplateHtml = "<div class=\"keyboardWrap\">{0}</div><div class=\"keyboardBot\"><p>{1}</p></div>";

            // The keyboard targets the input box by the same derived ID the client gets as
            // inputTextBoxId, so typed characters go into that box.
            this.tmmSoftKeyboard.InputControlId = this.InputTextBoxId;
            this.tmmSoftKeyboard.MaxRowKeysCount = KEYBOARD_MAX_KEY_COUNT;
            // MaxRowKeysCount caps each keyboard row at KEYBOARD_MAX_KEY_COUNT (7) keys, and
            // IsAverageLayout is switched on.
            this.tmmSoftKeyboard.IsAverageLayout = true;

            this.tmmSoftKeyboard.TemplateHtml = "<div class=\"keyboardWrap\">{0}</div><div class=\"keyboardBot\"><p>{1}</p></div>";

			// The as cast gives null if the activity control is not a
			// GrammarPracticeActivityControl, and reading Toolbar then throws. The server ID is
			// used here, not the ClientID.
			base.ToolBarControlId = (base.ActivityControl as GrammarPracticeActivityControl).Toolbar.ID;
        }

		/// <summary>
		/// Loads the practice's subactivity data.
		/// </summary>
		/// <param name="subActivityData"></param>
        public void LoadData(SubActivityGrammarPractice subActivityData)
        {
            // Builds the question HTML from the source sentence and the translation language.
            // Links are added through the activity extender's SetLinks delegate.
            this.lblQuestion.Text = LearningUtility.GetSentenceHtml(subActivityData.SourceSentence , base.ActivityControl.TranslationLanguage,
				new SetLinksMethod(this.ActivityControl.ActivityExtender.SetLinks));
				
        }
		#endregion
    }
}
