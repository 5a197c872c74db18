namespace Selvivik.TellMeMore.Web.Learning
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Web.UI.WebControls;
    using AjaxControlToolkit;
    using Selvivik.Web;
    using Selvivik.Web.WebControls;
    using Selvivik.TellMeMore.Controls.WebComponents;
    using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
    using Selvivik.TellMeMore.BusinessData.Content.MysteryPhrase;
    using Selvivik.TellMeMore.Localization;
    using Selvivik.TellMeMore.Web.Common;
    using Selvivik.TellMeMore.WebControls.Learning;
    using Selvivik.TellMeMore.BusinessData.Content.Global;

    /// <summary>
    /// Defines the mystery phrase subactivity control class.
    /// </summary>
    [ClientScriptResource("Selvivik.Web.WebControls." + "MysteryPhraseSubActivityControl", "Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.MysteryPhrase.MysteryPhraseSubActivity.js")]
    [CallbackProcessor("Selvivik.TellMeMore.Web.Learning.MysteryPhraseSubActivityProcessor", "Selvivik.TellMeMore.WebApplication")]
    public class MysteryPhraseSubActivityControl : SubActivityControlBase<SubActivityMysteryPhrase>
    {
        #region CONSTANTS
        /// <summary>
        /// Defines the space character.
        /// </summary>
        private const char BLANK_CHAR = ' ';

        /// <summary>
        /// Define the js code to setup audio player.
        /// </summary>
        private const string SetupAudioPlayer = "sp_insert('{0}');";

        /// <summary>
        /// Defines the css style according to the tooltip on button.
        /// </summary>
        private const string TOOLTIP_ON_BUTTON_CSS = "tooltipOnButton";

        /// <summary>
        /// the max row count of keyboard when arranging the keys.
        /// </summary>
        private const int MAX_KEYBOARD_ROW_COUNT = 7;
        #endregion

        #region CONTROLS
        // The definition of the phrase.
        protected Label definitionLabel;

        // The zone displaying the phrase labels.
        protected Panel textZone;

        // The area holding the keyboards.
        protected Panel inputArea;

        // The text box receiving the typed characters.
        protected SelvivikTextBox phraseTextBox;

        // The solution button.
        protected SelvivikButton solutionButton;

        // The countdown image area.
        protected Panel countdownImageArea;

        // The countdown cells container.
        protected Panel countdownUl;

        // The countdown cells.
        protected Panel countdownCell1;
        protected Panel countdownCell2;
        protected Panel countdownCell3;
        protected Panel countdownCell4;
        protected Panel countdownCell5;
        protected Panel countdownCell6;
        protected Panel countdownCell7;

        // The sound player.
        protected SoundPlayerCtrl tmmSoundPlayer;
        #endregion

        #region PRIVATE MEMBERS
        /// <summary>
        /// Defines the counter id of the keyboard control.
        /// </summary>
        private int counter = 1;

        /// <summary>
        /// Defines the id prefix of keyboard control.
        /// </summary>
        private string _keyboardIdPrefix = "keyboard";

        /// <summary>
        /// Defines the css name of the keyboard control.
        /// </summary>
        private string _keyboardCssName = "mysteryPhraseKeyboard";

        /// <summary>
        /// Defines the css name of input area
        /// </summary>
        private string _inputAreaCssName = "inputArea";

        /// <summary>
        /// Defines the css name of he text zone
        /// </summary>
        private string _phraseTextBoxCssName = "phraseTextBox";
        /// <summary>
        /// Defines the id prefix of the phrase label controls.
        /// </summary>
        private string _phraseLabelIdPrefix = "phraseSelvivikLabel";

        /// <summary>
        /// Defines the css of countdown image area.
        /// </summary>
        private string _countdownUlCssClass = "countdownUl";

        /// <summary>
        /// Defines the css normal countdown cell.
        /// </summary>
        private string _normalCountdownCellCssClass = "normalCountdownCell";

        /// <summary>
        /// Defines the attribute value when the component should not display.
        /// </summary>
        private string _displayAttributeKeyName = "visibility";

        /// <summary>
        /// Defines the attribute value when the component should not display.
        /// </summary>
        private string _displayNoneAttributeValue = "hidden";

        /// <summary>
        /// Defines the attribute value when the component should display.
        /// </summary>
        private string _displayInlineAttributeValue = "visible";

        /// <summary>
        /// Indicates if the solution has blank space.
        /// </summary>
        private bool _hasBlankSpace;

        /// <summary>
        /// Defines the solution text.
        /// </summary>
        private string _solution;

        /// <summary>
        /// The translation language indicates which language to translate the audio given by.
        /// </summary>
        private string _translationLanguage;

        /// <summary>
        /// Defines a string to save all soft keyboard ids.
        /// </summary>
        private string _keyboardIds;

        /// <summary>
        /// Defines a string to keep all the phrase label's id.
        /// </summary>
        private string _phraseLabelIds;
        #endregion

        /// <summary>
        /// Gets divider to let the jss code know the meaning of character ','. 
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("divider")]
        public string Divider
        {
            get
            {
                return ",";
            }
        }

        /// <summary>
        /// Gets header toolbar id to let the js code know the toolbar.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("headerToolBarID")]
        public string HeaderToolBarID
        {
            get
            {
                return ((MysteryPhraseActivityControl)this.ActivityControl).Toolbar.ClientID;
            }
        }

        /// <summary>
        /// Gets a value indicating whether  the solution has blank space.
        /// </summary>
        [ClientPropertyName("hasBlankSpace")]
        [ExtenderControlProperty]
        public bool HasBlankSpace
        {
            get
            {
                return this._hasBlankSpace;
            }
        }

        /// <summary>
        /// Gets a solution.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("solution")]
        public string Solution
        {
            get
            {
                return this._solution;
            }
        }

        /// <summary>
        /// Gets the translation language.
        /// </summary>
        [ClientPropertyName("translationLanguage")]
        [ExtenderControlProperty]
        public string TranslationLanguage
        {
            get
            {
                return this._translationLanguage;
            }
        }

        /// <summary>
        /// Gets the clientid of solution button which will be used by the js code.
        /// </summary>
        [ClientPropertyName("solutionButtonId")]
        [ExtenderControlProperty]
        public string SolutionButtonId
        {
            get
            {
                return this.solutionButton.ClientID;
            }
        }

        /// <summary>
        /// Gets the id of text zone.
        /// </summary>
        [ClientPropertyName("textZoneId")]
        [ExtenderControlProperty]
        public string TextZoneId
        {
            get
            {
                return this.textZone.ClientID;
            }
        }

        /// <summary>
        /// Gets the id of the phrase text box.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("phraseTextBoxId")]
        public string PhraseTextBoxId
        {
            get
            {
                return this.phraseTextBox.ClientID;
            }
        }

        /// <summary>
        /// Gets the client ids of the keyboards.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("keyboardIds")]
        public string KeyboardIds
        {
            get
            {
                return this._keyboardIds;
            }
        }

        /// <summary>
        /// Gets the ids of the phare labels.
        /// </summary>
        [ClientPropertyName("phraseLabelIds")]
        [ExtenderControlProperty]
        public string PhraseLabelIds
        {
            get
            {
                return this._phraseLabelIds;
            }
        }

        /// <summary>
        /// Gets the html non-breaking space mark.
        /// </summary>
        [ClientPropertyName("htmlSpaceMark")]
        [ExtenderControlProperty]
        public string HtmlSpaceMark
        {
            get
            {
                return "&nbsp;";
            }
        }

        /// <summary>
        /// Gets a character used to empty character holder.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("emptyCharHolder")]
        public char EmptyCharHolder
        {
            get
            {
                return '_';
            }
        }

        /// <summary>
        /// Gets the max error amount of the user.
        /// </summary>
        [ClientPropertyName("maxErrorAmount")]
        [ExtenderControlProperty]
        public int MaxErrorAmount
        {
            get
            {
                return MAX_KEYBOARD_ROW_COUNT;
            }
        }

        /// <summary>
        /// Gets the id prefix of countdown cell according to given client id and index.
        /// </summary>
        [ClientPropertyName("countdownCellIdPrefix")]
        [ExtenderControlProperty]
        public string CountdownCellIdPrefix
        {
            get
            {
                return "countdownCell";
            }
        }

        /// <summary>
        /// Gets the client id of countdown image area.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("countdownImageAreaId")]
        public string CountdownImageAreaId
        {
            get
            {
                return countdownImageArea.ClientID;
            }
        }

        /// <summary>
        /// Gets the css of the countdown image.
        /// </summary>
        [ClientPropertyName("countdownImageCssPrefix")]
        [ExtenderControlProperty]
        public string CountdownImageCssPrefix
        {
            get
            {
                return "countDownArea";
            }
        }

        /// <summary>
        /// Gets client id of the tmm header toolbar.
        /// </summary>        
        [ClientPropertyName("tmmHeaderToolBarID")]
        [ExtenderControlProperty]
        public string TmmHeaderToolBarID
        {
            get
            {
                return (((MysteryPhraseActivityControl)this.ActivityControl).Toolbar.ClientID);
            }
        }

        /// <summary>
        /// Loads the subactivity data.
        /// </summary>
        /// <param name="subActivity">The subactivity instance.</param>
        public void LoadData(SubActivity subActivity)
        {
            // The "as" cast yields null for other sub activity types, and the next line would then
            // throw.
            SubActivityMysteryPhrase subActivityInstance = subActivity as SubActivityMysteryPhrase;
            definitionLabel.Text = LearningUtility.GetSentenceHtml(subActivityInstance.Definition, this.ActivityControl.TranslationLanguage, ActivityControl.ActivityExtender.SetLinks);
            // Only the Content transcription is used as the solution; the text zone and the client
            // script both work from this string.
            this._solution = subActivityInstance.Solution.Transcriptions[TranscriptionType.Content];
            this._translationLanguage = this.ActivityControl.TranslationLanguage;
            // On the first load LoadControls ran before the data was there: the text zone is built from it now.
            this.InitializeTextZone();
        }
        /// <summary>
        /// Loads the controls used by the MysteryPhraseSubActivityControl.
        /// </summary>
        public override void LoadControls()
        {
            base.LoadControls();
            // The text zone must be built before the keyboards and before ids are passed to the
            // client, because it fills _solution, _hasBlankSpace and _phraseLabelIds.
            this.InitializeTextZone();
            this.InitializeCountdown();
            this.InitializeKeyboard();
            MysteryPhraseActivityControl myActivityControl = this.ActivityControl as MysteryPhraseActivityControl;
            // On later loads LoadData is not called, so the definition is restored from the first
            // stored sub activity as plain Content text, without the sentence HTML built by
            // LoadData.
            if (myActivityControl != null && myActivityControl.IsFirstTimeLoaded == false)
            {
                SubActivityMysteryPhrase subActivityInstance = myActivityControl.GetSubActivityData(0);
                this.definitionLabel.Text = subActivityInstance.Definition.Transcriptions[TranscriptionType.Content];
            }
        }

        /// <summary>
        /// Gets the user answer.
        /// </summary>
        /// <returns>The user answer.</returns>
        public UserAnswer GetUserAnswer()
        {
            AnswerWrittenProduction answer = new AnswerWrittenProduction();
            answer.TypeOfAnswer = AnswerType.WrittenProduction;
            // The written production is always empty; this control does not send back what the
            // learner typed.
            answer.WrittenProduction = string.Empty;

            UserAnswer newUserAnswer = new UserAnswer();
            newUserAnswer.Answers.Add(answer);
            newUserAnswer.Date = DateTime.Now;
            return newUserAnswer;
        }

        #region PROTECTED METHODS
        /// <summary>
        /// Initialize the control properties.
        /// </summary>
        protected override void InitializeControlProperties()
        {
            base.InitializeControlProperties();
            this.solutionButton.SetText(LocalizationUtility.GetResourceString("STR_SOLUTION"));
            this.solutionButton.SetInactiveCssClass("solution");
            // The solution button starts inactive and hidden by CSS visibility, so it still takes
            // up layout space; the client script toggles it through SolutionButtonId.
            this.solutionButton.SetActive(false);
            this.SetSolutionButtonVisible(false);
            this.solutionButton.Attributes.Add("tooltipclass", "toolTipWithTitle");
            this.solutionButton.Attributes.Add("tooltiptitle", LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_SOLUTION_BUTTON_TITLE"));
            this.solutionButton.Attributes.Add("tooltiptext", LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_SOLUTION_BUTTON_TEXTE"));

            this.phraseTextBox.CssClass = _phraseTextBoxCssName;
            ScriptUtility.RegisterSoundPlayerScriptResource(this);
            // A new GUID key is used each time, so the sound player setup script is registered
            // again on every request instead of being deduplicated.
            System.Web.UI.ScriptManager.RegisterStartupScript(this, GetType(), Guid.NewGuid().ToString(), String.Format(CultureInfo.CurrentUICulture, SetupAudioPlayer, ComponentFilePath.SoundPlayer), true);
            this.ToolBarControlId = ((MysteryPhraseActivityControl)this.ActivityControl).Toolbar.ID;
        }

        /// <summary>
        /// Initialize the keyboard.
        /// </summary>
        private void InitializeKeyboard()
        {
            this.inputArea.CssClass = _inputAreaCssName;
            for (int i = this.inputArea.Controls.Count - 1; i >= 0; i--)
            {
                if (this.inputArea.Controls[i] is MysteryPhraseKeyboard)
                {
                    this.inputArea.Controls.RemoveAt(i);
                }
            }

            this._keyboardIds = null;
            this.counter = 1;

            MysteryPhraseActivityControl instance = this.ActivityControl as MysteryPhraseActivityControl;
            // Standard keyboards come first and extra characters second; the shared counter
            // therefore numbers ids keyboard1, keyboard2 and so on in that order.
            this.GenerateKeyboards(this.InitializeStandardKeys(instance.StandardKeyboardRowsLayout));
            if (instance != null && instance.KeyboardCharacters != null && instance.KeyboardCharacters.Count > 0)
            {
                this.GenerateKeyboards(instance.KeyboardCharacters);
            }

            // Each keyboard appends its id plus a comma, so the trailing comma is trimmed. For
            // example "a,b," becomes "a,b". This assumes at least one keyboard was made, because
            // TrimEnd on a null string throws.
            this._keyboardIds = this._keyboardIds.TrimEnd(Divider.ToCharArray());
        }

        /// <summary>
        /// Initialize the standard keys.
        /// </summary>
        /// <returns>Collection of the standard key collection.</returns>
        private List<Collection<char>> InitializeStandardKeys(Collection<string> standardChars)
        {
            List<Collection<char>> keyCollection = new List<Collection<char>>();
            // A null layout throws here, so activity data must already have stored
            // StandardKeyboardRowsLayout.
            foreach (string standardChar in standardChars)
            {
                keyCollection.Add(this.CovertStringToCollection(standardChar));
            }

            return keyCollection;
        }

        /// <summary>
        /// Generate the keyboard controls with the given characters.
        /// </summary>
        /// <param name="keyboardChars">The characters to generate the keyboard.</param>
        private void GenerateKeyboards(List<Collection<char>> keyboardChars)
        {
            if (keyboardChars == null || keyboardChars.Count == 0)
            {
                return;
            }

            MysteryPhraseKeyboard mysteryPhraseKeyboard = null;
            foreach (Collection<char> chars in keyboardChars)
            {
                mysteryPhraseKeyboard = new MysteryPhraseKeyboard();
                mysteryPhraseKeyboard.ID = this._keyboardIdPrefix + counter++;
                mysteryPhraseKeyboard.Characters = chars;
                mysteryPhraseKeyboard.CssClass = _keyboardCssName;
                mysteryPhraseKeyboard.AutoHide = false;
                mysteryPhraseKeyboard.InputControlId = this.phraseTextBox.ClientID;
                mysteryPhraseKeyboard.ShareKeyboard = false;
                mysteryPhraseKeyboard.AutoHighlight = false;
                this.inputArea.Controls.Add(mysteryPhraseKeyboard);
                // Each standard row becomes its own keyboard with no row limit set, unlike the
                // single extra keyboard below.
                this._keyboardIds += mysteryPhraseKeyboard.ClientID + Divider;
            }
        }

        /// <summary>
        /// Generate the keyboard control.
        /// </summary>
        /// <param name="keys">The keys to generate the keyboard.</param>
        private void GenerateKeyboards(Collection<char> keys)
        {
            if (keys == null || keys.Count == 0)
            {
                return;
            }

            MysteryPhraseKeyboard keyboard = new MysteryPhraseKeyboard();
            keyboard.Characters = keys;
            keyboard.ID = this._keyboardIdPrefix + counter++;
            keyboard.CssClass = _keyboardCssName;
            keyboard.AutoHide = false;
            keyboard.InputControlId = this.phraseTextBox.ClientID;
            keyboard.ShareKeyboard = false;
            keyboard.AutoHighlight = false;
            // Above seven keys the extra keyboard is split into two balanced rows. For example 9
            // keys gives 4.5, rounded up to 5 keys per row; 8 keys gives 4.
            if (keyboard.Characters != null && keyboard.Characters.Count > MAX_KEYBOARD_ROW_COUNT)
            {
                float result = keyboard.Characters.Count / 2f;
                keyboard.MaxRowKeysCount = (int)(result > (int)result ? result + 1 : result);
                keyboard.IsAverageLayout = true;
            }
            else
            {
                keyboard.MaxRowKeysCount = MAX_KEYBOARD_ROW_COUNT;
            }

            this.inputArea.Controls.Add(keyboard);
            this._keyboardIds += keyboard.ClientID + Divider;
        }

        /// <summary>
        /// Covert the string to Collection.
        /// </summary>
        /// <param name="content">The string to convert.</param>
        /// <returns>The converted collection.</returns>
        private Collection<char> CovertStringToCollection(string content)
        {
            Collection<char> keys = new Collection<char>();
            if (string.IsNullOrEmpty(content))
            {
                return keys;
            }

            for (int i = 0; i < content.Length; i++)
            {
                keys.Add(content[i]);
            }

            return keys;
        }

        /// <summary>
        /// Initialize the text zone to display the labels.
        /// </summary>
        private void InitializeTextZone()
        {
            // The zone is cleared so that a repeated LoadControls does not add labels twice.
            this.textZone.Controls.Clear();
            this._phraseLabelIds = null;

            Label phraseLabel = null;
            if (string.IsNullOrEmpty(this._solution))
            {
                SortedDictionary<int, SubActivityMysteryPhrase> subActivityMysteryPhrases = ((MysteryPhraseActivityControl)this.ActivityControl).GetSubActivityData();
                if (subActivityMysteryPhrases == null || subActivityMysteryPhrases.Count == 0)
                {
                    return;
                }

                // When LoadData has not run on this request, the solution falls back to the first
                // stored sub activity; with no data the zone stays empty and the flags stay unset.
                this._solution = subActivityMysteryPhrases[0].Solution.Transcriptions[TranscriptionType.Content];
            }

            this._hasBlankSpace = this._solution.Contains(MysteryPhraseSubActivityControl.BLANK_CHAR.ToString());
            for (int index = 0; index < this._solution.Length; index++)
            {
                phraseLabel = new Label();
                phraseLabel.ID = this._phraseLabelIdPrefix + index;
                phraseLabel.CssClass = "textInput";
                // Letters found on a keyboard are hidden behind the underscore placeholder; spaces
                // and characters on no keyboard are shown as they are.
                phraseLabel.Text = (!this.IsPunctuation(this._solution[index])) ? this.EmptyCharHolder.ToString() : this._solution[index].ToString(CultureInfo.CurrentUICulture);
                this.textZone.Controls.Add(phraseLabel);
                // Ids are joined with commas and no trailing comma, matching the Divider the
                // client splits on.
                this._phraseLabelIds += phraseLabel.ClientID + ((index < this._solution.Length - 1) ? Divider : string.Empty);

                // A non-breaking space label follows each character. It gets no id, so the client
                // does not address it.
                phraseLabel = new Label();
                phraseLabel.Text = this.HtmlSpaceMark;
                phraseLabel.CssClass = "textInput";
                this.textZone.Controls.Add(phraseLabel);
            }
        }

        /// <summary>
        /// Judge whether the given character is punctuation or not.
        /// </summary>
        /// <param name="letter">The letter to judge.</param>
        /// <returns>True if the given string is punctuation,otherwise false.</returns>
        private bool IsPunctuation(char letter)
        {
            // A space always counts as punctuation, so it is shown and never has to be guessed.
            if (letter == MysteryPhraseSubActivityControl.BLANK_CHAR)
            {
                return true;
            }

            MysteryPhraseActivityControl activityControl = this.ActivityControl as MysteryPhraseActivityControl;
            // The letter and the keys are compared in lower case, so upper and lower case of a key
            // both count as typeable.
            foreach (string standardKey in activityControl.StandardKeyboardRowsLayout)
            {
                if (standardKey.ToLower(CultureInfo.CurrentCulture).Contains(letter.ToString(CultureInfo.CurrentUICulture).ToLower(CultureInfo.CurrentCulture)))
                {
                    return false;
                }
            }

            // A null KeyboardCharacters collection means there are no extra characters, as in
            // InitializeKeyboard.
            if (activityControl.KeyboardCharacters == null)
            {
                return true;
            }

            foreach (char extraChar in activityControl.KeyboardCharacters)
            {
                if (extraChar.ToString(CultureInfo.CurrentUICulture).ToLower(CultureInfo.CurrentCulture).Equals(letter.ToString(CultureInfo.CurrentUICulture).ToLower(CultureInfo.CurrentCulture)))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Initialize the countdown controls.
        /// </summary>
        private void InitializeCountdown()
        {
            this.countdownUl.CssClass = _countdownUlCssClass;
            this.InitializeCountdownColor();
            this.InitializeCountdownImage();
        }

        /// <summary>
        /// Initiaize countdown colors from blue to red color.
        /// </summary>
        private void InitializeCountdownColor()
        {
            Panel countDownCell = null;
            // MaxErrorAmount reuses the value seven, which matches the seven countdown cells
            // declared in the markup; cells that are not found are skipped.
            for (int i = 1; i <= this.MaxErrorAmount; i++)
            {
                countDownCell = this.FindControl(this.CountdownCellIdPrefix + i) as Panel;
                if (countDownCell != null)
                {
                    countDownCell.CssClass = this._normalCountdownCellCssClass;
                }
            }
        }

        /// <summary>
        /// Initialize count down image. 
        /// </summary>
        private void InitializeCountdownImage()
        {
            // The suffix 0 selects the starting countdown image class, "countDownArea0"; the
            // client script raises the suffix as errors grow.
            this.countdownImageArea.CssClass = this.CountdownImageCssPrefix + 0;
        }

        /// <summary>
        /// Set the solution button visibility.
        /// </summary>
        /// <param name="isVisible">Vibility of the solution button.</param>
        private void SetSolutionButtonVisible(bool isVisible)
        {
            // CSS visibility is used instead of Visible=false, so the button is still rendered and
            // the client script can show it later.
            this.solutionButton.Style.Add(_displayAttributeKeyName, isVisible ? _displayInlineAttributeValue : _displayNoneAttributeValue);
        }
        #endregion      
    }
}
