/*
 * Server side of a riddle sub-activity: a definition, a row of one-letter text boxes for the
 * hidden word, a soft keyboard, validate and solution buttons, and up to three numbered hint
 * panels. LoadData reads the riddle into private fields (solution, separators, hints, letter
 * cases, translation language). LoadControls rebuilds the input boxes and keyboard from those
 * fields, or from the activity control's stored data on later loads. The properties marked
 * ExtenderControlProperty hand those values and the generated client IDs to the client script
 * named in ClientScriptResource, and the CallbackProcessor attribute ties the control to
 * RiddleSubActivityProcessor.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.Riddle;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.WebControls;
using AjaxControlToolkit;
using Selvivik.Web;
using Selvivik.Web.WebControls;

namespace Selvivik.TellMeMore.Web.Learning
{
    [ClientScriptResource("Selvivik.Web.WebControls.RiddlesSubActivityControl",
    "Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.Riddles.RiddleSubActivity.js")]
    [CallbackProcessor("Selvivik.TellMeMore.Web.Learning.RiddleSubActivityProcessor", "Selvivik.TellMeMore.WebApplication")]
    public class RiddlesSubActivityControl : SubActivityControlBase<SubActivityRiddle>
    {
        /// <summary>
        /// Startup script template whose single placeholder receives the sound player component
        /// path.
        /// </summary>
        private const string SetupAudioPlayer = "sp_insert('{0}');";
        private const string TOOLTIP_ON_BUTTON_CLASS = "tooltipOnButton";

        protected System.Web.UI.WebControls.Label definitionLabel;
        protected System.Web.UI.WebControls.Label questionLabel;
        protected System.Web.UI.HtmlControls.HtmlGenericControl inputArea;
        protected System.Web.UI.HtmlControls.HtmlGenericControl keyboardArea;
        protected System.Web.UI.HtmlControls.HtmlGenericControl assistanceArea;
        protected SelvivikButton solutionButton;
        protected SelvivikButton confirmButton;
        protected System.Web.UI.HtmlControls.HtmlGenericControl hintArea;

        /// <summary>
        /// Each input box gets this prefix plus the position of its character in the solution.
        /// </summary>
        private string _inputTextBoxIDPrefix = "char";
        /// <summary>
        /// Separates the per-hint HTML fragments inside the Hints string.
        /// </summary>
        private char _hintsSeparator = '|';
        /// <summary>
        /// An underscore in the solution is never treated as a separator, even when it is missing
        /// from both letter sets.
        /// </summary>
        private char _underlineChar = '_';

        protected Selvivik.TellMeMore.Controls.WebComponents.SoundPlayerCtrl tmmSoundPlayer;

        #region callback properties

        [ClientPropertyName("controlIdPrefix"), ExtenderControlProperty]
        public string ControlIdPrefix
        { get; private set; }

        [ClientPropertyName("solutionButtonId"), ExtenderControlProperty]
        public string SolutionButtonId
        {
            get { return solutionButton.ClientID; }
        }

        [ClientPropertyName("confirmButtonId"), ExtenderControlProperty]
        public string ConfirmButtonId
        {
            get { return confirmButton.ClientID; }
        }

        [ClientPropertyName("tmmHeaderToolBarID"), ExtenderControlProperty]
        public string TmmHeaderToolBarID
        {
            // Reads the toolbar of the parent activity, so the control only works inside a
            // RiddlesActivityControl.
            get { return ((RiddlesActivityControl)ActivityControl).Toolbar.ClientID; }
        }

        private string _separators;

        [ClientPropertyName("separators"), ExtenderControlProperty]
        public string Separators
        {
            get { return _separators; }
        }

        [ClientPropertyName("inputAreaId"), ExtenderControlProperty]
        public string InputAreaId
        {
            get { return inputArea.ClientID; }
        }

        [ClientPropertyName("hintAreaId"), ExtenderControlProperty]
        public string HintAreaId
        {
            get { return hintArea.ClientID; }
        }

        private string _keyboardId;

        [ClientPropertyName("keyboardId"), ExtenderControlProperty]
        public string KeyboardId
        {
            // Set from the keyboard's ClientID in InitializeKeyboard, and stays null when no
            // keyboard characters exist.
            get { return _keyboardId; }
        }

        private string _solution;

        [ClientPropertyName("solution"), ExtenderControlProperty]
        public string Solution
        {
            get
            {
                return _solution;
            }
        }

        private string _cases;
        /// <summary>
        /// One flag per solution character: "1" uppercase, "0" lowercase, and a space at positions
        /// that hold a space.
        /// </summary>
        private string _upperCaseFlag = "1";
        private string _lowerCaseFlag = "0";

        [ClientPropertyName("cases"), ExtenderControlProperty]
        public string Cases
        {
            get
            {
                return _cases;
            }
        }

        /// <summary>
        /// Two non-breaking spaces, used for a space in the solution and as the gap after every
        /// character.
        /// </summary>
        private string _htmlSeparator = "&nbsp;&nbsp;";

        private string _hints;

        [ClientPropertyName("hints"), ExtenderControlProperty]
        public string Hints
        {
            get { return _hints; }
        }

        private string _inputBoxCssName = "inputBox";
        private string _hintLabelIdPrefix = "HintLabel";
        private string _hintPanelIdPrefix = "Hint";
        private string _activeInputBoxCssName = "activeInputBox";

        private string _currentHintCssName = "currentHint";
        private string _coveredHintCssName = "coveredHint";
        private string _keyboardCssName = "keyboard";

        /// <summary>
        /// Keyboards with up to this many keys keep it as the row width, and larger ones are split
        /// into two balanced rows.
        /// </summary>
        private const int MAX_KEYBOARD_ROW_COUNT = 7;

        private string _translationLanguage;
        [ClientPropertyName("translationLanguage"), ExtenderControlProperty]
        public string TranslationLanguage
        {
            get { return _translationLanguage; }
        }

        #endregion

        #region public methods
        /// <summary>
        /// The order matters: _solution must be set before InitializeCases, which indexes Solution
        /// for every case flag. The riddle is obtained with an "as" cast, so any other sub-activity
        /// type leads to a null access on its first use.
        /// </summary>
        public void LoadData(Selvivik.TellMeMore.BusinessData.Content.Global.SubActivity subActivity)
        {
            SubActivityRiddle riddle = subActivity as SubActivityRiddle;

            definitionLabel.Text = LearningUtility.GetSentenceHtml(riddle.Question, ActivityControl.TranslationLanguage, new SetLinksMethod(ActivityControl.ActivityExtender.SetLinks));
            _solution = riddle.Solution.Transcriptions[TranscriptionType.Default];
            // Example: for the solution "ice cream" with the letters a to z in both sets, the
            // separators are " ".
            _separators = FindOutSeparators(_solution, riddle.LowercaseLetters, riddle.UppercaseLetters);
            InitializeHintArea(riddle.Hints);
            InitializeCases(riddle.IsLetterUppercase);
            _translationLanguage = ActivityControl.TranslationLanguage;
        }

        public override void LoadControls()
        {
            try
            {
                // The input area and keyboard are rebuilt on every load because they are created
                // dynamically and are not persisted between requests.
                base.LoadControls();
                InitializeInputArea();
                InitializeKeyboard();

                RiddlesActivityControl activityControl = ActivityControl as RiddlesActivityControl;
                // On loads after the first, LoadData has not filled the hints or the definition,
                // so both are rebuilt from the first stored sub-activity.
                if (activityControl != null && !activityControl.IsFirstTimeLoaded)
                {
                    SubActivityRiddle subActivityRiddle = activityControl.GetSubActivityData(0);

                    InitializeHintArea(subActivityRiddle.Hints);
                    Sentence question = new Sentence();
                    question.Transcriptions = subActivityRiddle.Question.Transcriptions;
                    string htmlText = LearningUtility.GetSentenceHtml(question, ActivityControl.TranslationLanguage, new SetLinksMethod(ActivityControl.ActivityExtender.SetLinks));
                    // When the HTML rendering yields nothing, the raw default transcription is
                    // shown instead.
                    definitionLabel.Text = string.IsNullOrEmpty(htmlText) ? question.Transcriptions[TranscriptionType.Default] : htmlText; // rescue sentence
                }
            }
            catch (PresentationException exception)
            {
                // Only PresentationException is handled here; any other exception propagates to
                // the caller.
                ExceptionHandler.HandleException(exception);
            }
        }
        #endregion

        protected override void InitializeControlProperties()
        {
            base.InitializeControlProperties();

            confirmButton.SetText(LocalizationUtility.GetResourceString("STR_VALIDER"));
            confirmButton.SetInactiveCssClass("confirm");
            // Both buttons start inactive; only their inactive CSS classes are configured here.
            confirmButton.SetActive(false);
            confirmButton.Attributes.Add("tooltiptitle", LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_VALIDATE_BUTTON_TITLE"));
            confirmButton.Attributes.Add("tooltiptext", LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_VALIDATE_BUTTON"));
            confirmButton.Attributes.Add("tooltipclass", "toolTipWithTitle");

            solutionButton.SetText(LocalizationUtility.GetResourceString("STR_SOLUTION"));
            solutionButton.SetInactiveCssClass("solution");
            solutionButton.SetActive(false);
            solutionButton.Attributes.Add("tooltipclass", "toolTipWithTitle");
            solutionButton.Attributes.Add("tooltiptitle", LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_SOLUTION_BUTTON_TITLE"));
            solutionButton.Attributes.Add("tooltiptext", LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_SOLUTION_BUTTON_TEXTE"));

            ScriptUtility.RegisterSoundPlayerScriptResource(this);

            // A fresh GUID as the script key keeps this registration from being dropped as a
            // duplicate of another one registered with the same key.
            System.Web.UI.ScriptManager.RegisterStartupScript(this, GetType(), System.Guid.NewGuid().ToString(),
                string.Format(CultureInfo.CurrentUICulture, SetupAudioPlayer, ComponentFilePath.SoundPlayer), true);

            // Uses the toolbar's server ID, whereas TmmHeaderToolBarID exposes its client ID.
            ToolBarControlId = (ActivityControl as RiddlesActivityControl).Toolbar.ID;
        }

        /// <summary>
        /// Collects each distinct solution character that is neither an underscore nor found in
        /// either letter set, in order of first appearance. If any of the three strings is null or
        /// empty, no separators are returned and every character gets an input box.
        /// </summary>
        private string FindOutSeparators(string solution, string lowercaseLetters, string uppercaseLetters)
        {
            string separators = string.Empty;
            if (!string.IsNullOrEmpty(solution) && !string.IsNullOrEmpty(lowercaseLetters) && !string.IsNullOrEmpty(uppercaseLetters))
            {
                foreach (char charItem in solution)
                {
                    if (charItem != _underlineChar && !lowercaseLetters.Contains(charItem.ToString()) && !uppercaseLetters.Contains(charItem.ToString()) && !separators.Contains(charItem.ToString()))
                    {
                        separators += charItem;
                    }
                }
            }
            return separators;
        }

        private void InitializeInputArea()
        {
            inputArea.Controls.Clear();

            System.Web.UI.WebControls.Label separatorLabel = null;

            System.Web.UI.WebControls.TextBox inputTextBox = null;
            int index = 0;

            // _solution is empty when LoadData did not run for this request, so the solution and
            // separators are recovered from the first stored sub-activity. If there is no stored
            // data, the area is left empty.
            if (string.IsNullOrEmpty(_solution))
            {
                SortedDictionary<int, SubActivityRiddle> subActivityData = (ActivityControl as RiddlesActivityControl).GetSubActivityData();
                if (subActivityData == null || subActivityData.Count == 0)
                {
                    return;
                }
                SubActivityRiddle subActivityRiddle = subActivityData[0];
                _solution = subActivityRiddle.Solution.Transcriptions[TranscriptionType.Default];
                _separators = FindOutSeparators(_solution, subActivityRiddle.LowercaseLetters, subActivityRiddle.UppercaseLetters);
            }

            // Index counts every character, separators included, so box IDs skip separator
            // positions. For "ab c" the IDs are char0, char1 and char3, with a spaced label at
            // position 2.
            foreach (char charItem in Solution)
            {
                if (!_separators.Contains(charItem.ToString()))
                {
                    inputTextBox = new System.Web.UI.WebControls.TextBox();
                    inputTextBox.ID = _inputTextBoxIDPrefix + index;
                    // Only the box at position 0 starts active, so a solution that begins with a
                    // separator has no active box.
                    inputTextBox.CssClass = (index == 0) ? _activeInputBoxCssName : _inputBoxCssName;
                    inputArea.Controls.Add(inputTextBox);

                    if (String.IsNullOrEmpty(ControlIdPrefix))
                    {
                        // The prefix is the first box's ClientID with its ID removed, so the
                        // client can form any box's ID as prefix plus "char" plus index.
                        ControlIdPrefix = inputTextBox.ClientID.Replace(inputTextBox.ID, String.Empty);
                    }
                }
                else
                {
                    separatorLabel = new System.Web.UI.WebControls.Label();
                    separatorLabel.Text = charItem == ' ' ? _htmlSeparator : charItem.ToString();
                    inputArea.Controls.Add(separatorLabel);
                }

                // A spacing label follows every character, whether it became a box or a separator
                // label.
                separatorLabel = new System.Web.UI.WebControls.Label();
                separatorLabel.Text = _htmlSeparator;
                inputArea.Controls.Add(separatorLabel);
                index++;
            }
        }

        /// <summary>
        /// Builds one panel per hint, with IDs Hint0, Hint1 and so on; the first is styled as
        /// current and the rest as covered. The Hints string joins each hint's HTML with the
        /// separator, so three hints give "h1|h2|h3".
        /// </summary>
        private void InitializeHintArea(Collection<Sentence> hints)
        {
            string helpOnWordHtml = string.Empty;
            int hintsCount = 0;
            _hints = string.Empty;

            hintArea.Controls.Clear();

            System.Web.UI.WebControls.Panel hintPanel = null;
            System.Web.UI.WebControls.Panel labelInternalPanel = null;
            System.Web.UI.WebControls.Label hintLabel = null;

            Sentence hintSentence = null;
            for (int index = 0; index < hints.Count; index++)
            {
                hintSentence = hints[index];

                // A hint without transcriptions still gets an empty slot, so the positions in
                // Hints stay aligned with the panel indexes.
                helpOnWordHtml = (hintSentence.Transcriptions.Count > 0) ? GetHelpOnWordHtml(hintSentence) : string.Empty;

                // hintsCount rises in step with index, so no separator is appended after the last
                // hint.
                _hints += helpOnWordHtml + ((hintsCount++ < hints.Count - 1) ? _hintsSeparator.ToString() : string.Empty);

                hintLabel = new System.Web.UI.WebControls.Label();
                hintLabel.ID = _hintLabelIdPrefix + index;
                hintLabel.Text = GetHintTitle(index + 1);
                hintLabel.CssClass = "hintLabel";

                labelInternalPanel = new System.Web.UI.WebControls.Panel();
                labelInternalPanel.CssClass = "hintInternal";
                labelInternalPanel.Controls.Add(hintLabel);

                hintPanel = new System.Web.UI.WebControls.Panel();
                hintPanel.ID = _hintPanelIdPrefix + index;
                hintPanel.CssClass = index == 0 ? _currentHintCssName : _coveredHintCssName;
                hintPanel.Controls.Add(labelInternalPanel);

                hintArea.Controls.Add(hintPanel);
            }
        }

        /// <summary>
        /// Only positions 1 to 3 have a localized title; a fourth or later hint gets an empty
        /// label.
        /// </summary>
        private string GetHintTitle(int index)
        {
            switch (index)
            {
                case 1:
                    return LocalizationUtility.GetResourceString("STR_FIRST_CLUE");

                case 2:
                    return LocalizationUtility.GetResourceString("STR_SECOND_CLUE");

                case 3:
                    return LocalizationUtility.GetResourceString("STR_THIRD_CLUE");

                default:
                    return string.Empty;
            }
        }

        private string GetHelpOnWordHtml(Sentence sentence)
        {
            string transcription = string.Empty;
            string htmlString = string.Empty;

            if (sentence == null)
            {
                return string.Empty;
            }

            // help on word instruction
            if (sentence.Transcriptions.TryGetValue(TranscriptionType.Default, out transcription))
            {
                // title of the hints as link
                try
                {
                    htmlString += LearningUtility.GetSentenceHtml(sentence, ActivityControl.TranslationLanguage, new SetLinksMethod(ActivityControl.ActivityExtender.SetLinks));
                }
                catch
                {
                    // nothing to do
                }
            }

            return htmlString;
        }

        /// <summary>
        /// Iterates over the case flags and reads Solution at the same position, so there must not
        /// be more flags than solution characters. For example, "ab c" with flags true, false,
        /// false, true gives "10 1".
        /// </summary>
        private void InitializeCases(Collection<bool> letterCases)
        {
            _cases = string.Empty;
            for (int index = 0; index < letterCases.Count; index++)
            {
                _cases += (Solution[index] != ' ') ? ((letterCases[index]) ? _upperCaseFlag : _lowerCaseFlag) : " ";
            }
        }

        private void InitializeKeyboard()
        {
            keyboardArea.Controls.Clear();

            RiddlesActivityControl riddleActivityControl = ActivityControl as RiddlesActivityControl;

            // Without keyboard characters, no keyboard is added and KeyboardId keeps its previous
            // value.
            if (riddleActivityControl == null ||
                riddleActivityControl.KeyboardCharacters == null ||
                riddleActivityControl.KeyboardCharacters.Count == 0)
            {
                return;
            }

            SoftKeyboard keyboard = new SoftKeyboard();
            // ChangeCharsCase lowercases the activity control's own collection in place, so that
            // collection stays lowercased afterwards.
            keyboard.Characters = ChangeCharsCase(riddleActivityControl.KeyboardCharacters, false);
            keyboard.ID = KeyboardId;
            keyboard.AutoHide = false;
            keyboard.ShareKeyboard = false;
            keyboard.CssClass = _keyboardCssName;
            keyboard.TemplateHtml = "<div class=\"keyboardWrap\">{0}</div>" +
                                    "<div class=\"keyboardBot\"><p>{1}</p></div>";

            if (keyboard.Characters != null &&
                keyboard.Characters.Count > MAX_KEYBOARD_ROW_COUNT)
            {
                // Above seven keys the row width is the key count halved and rounded up: 9 keys
                // give 4.5, then 5; 8 keys give 4.
                float tempRowKeysCount = keyboard.Characters.Count / 2f;
                keyboard.MaxRowKeysCount = (int)((tempRowKeysCount > (int)tempRowKeysCount) ?
                                            tempRowKeysCount + 1 : tempRowKeysCount);
                keyboard.IsAverageLayout = true;
            }
            else
            {
                keyboard.MaxRowKeysCount = MAX_KEYBOARD_ROW_COUNT;
            }

            keyboardArea.Controls.Add(keyboard);
            // The client ID is only known after the keyboard has been added to its container.
            _keyboardId = keyboard.ClientID;
        }

        /// <summary>
        /// Rewrites each character in the given collection with the culture's upper- or lowercase
        /// form and returns the same collection. It returns null for a null or empty input.
        /// </summary>
        private Collection<char> ChangeCharsCase(Collection<char> chars, bool isUpperCase)
        {
            if (chars == null || chars.Count == 0)
            {
                return null;
            }

            for (int index = 0; index < chars.Count; index++)
            {
                chars[index] = (isUpperCase) ?
                               chars[index].ToString().ToUpper(CultureInfo.CurrentCulture)[0] :
                               chars[index].ToString().ToLower(CultureInfo.CurrentCulture)[0];
            }

            return chars;
        }
    }
}
