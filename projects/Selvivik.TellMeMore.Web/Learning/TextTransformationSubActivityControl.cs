/*
 * Renders one text-transformation sub-activity and exposes its client element IDs to the client
 * script named in the class attributes. LoadData takes the sub-activity data and writes
 * help-on-word HTML for its source sentences into textArea. It also concatenates their basic
 * transcriptions into _sourceSentence, pushes the instruction up to the parent activity and copies
 * the translation language. LoadControls may re-render the read area and sizes the input and
 * validation areas from the first sub-activity's sentences. It also rebuilds the soft keyboard
 * from the parent's keyboard characters. InitializeControlProperties sets up the confirm and
 * solution buttons as inactive with tooltip attributes and registers the sound player script.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using AjaxControlToolkit;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.TextTransformation;
using Selvivik.TellMeMore.Controls.WebComponents;
using Selvivik.TellMeMore.Localization;
using Selvivik.Web;
using Selvivik.Web.WebControls;
using Selvivik.TellMeMore.Web.Common;

namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// Text Transformation subactivity class.
    /// </summary>
    [CallbackProcessor("Selvivik.TellMeMore.Web.Learning.TextTransformationSubActivityProcessor", "Selvivik.TellMeMore.WebApplication"), ClientScriptResource("Selvivik.Web.WebControls.TextTransformationSubActivityControl", "Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.TextTransformation.TextTransformationSubActivity.js")]
    public class TextTransformationSubActivityControl : SubActivityControlBase<SubActivityTextTransformation>
    {
        /// <summary>
        /// Key-count limit: up to 7 keys share one row of at most 7; more keys are spread over rows
        /// of about half the count.
        /// </summary>
        private const int MAX_KEYBOARD_ROW_COUNT = 7;

        private const string TOOLTIP_ON_BUTTON_CLASS = "tooltipOnButton";

        // we store the translation language to be able to retrieve it before the LoadData
        private string _translationLanguage;
        /// <summary>
        /// Filled by LoadData. Its length drives the heights computed in InitializeInputArea and
        /// InitializeArrow; while empty, those methods use a default height of 100.
        /// </summary>
        private string _sourceSentence = string.Empty;
        private string _keyboardCssName = "keyboard";
        /// <summary>
        /// Empty until InitializeKeyboard adds a keyboard, then that keyboard's ClientID.
        /// </summary>
        private string _keyboardId = string.Empty;

        #region Control Declarations
        protected Label definitionLabel;
        protected HtmlGenericControl readArea;
        protected HtmlGenericControl textArea;
        protected HtmlGenericControl arrowArea;
        protected HtmlGenericControl inputArea;
        protected HtmlGenericControl validationArea;
        protected HtmlGenericControl keyboardArea;
        protected SoundPlayerCtrl tmmSoundPlayer;
        protected SelvivikButton solutionButton;
        protected SelvivikButton confirmButton;
        protected HtmlGenericControl solutionArea;
        #endregion

        /// <summary>
        /// Reference to read area control.
        /// </summary>
        [ExtenderControlPropertyAttribute, ClientPropertyName("readAreaId")]
        public string ReadAreaId
        {
            get
            {
                // Returns an empty string instead of a ClientID when readArea is not assigned;
                // ArrowAreaId does the same for arrowArea.
                if (this.readArea == null)
                {
                    return string.Empty;
                }
                else
                {
                    return this.readArea.ClientID;
                }
            }
        }

        /// <summary>
        /// Reference to arrow control
        /// </summary>
        [ExtenderControlPropertyAttribute, ClientPropertyName("arrowAreaId")]
        public string ArrowAreaId
        {
            get
            {
                if (this.arrowArea == null)
                {
                    return string.Empty;
                }
                else
                {
                    return this.arrowArea.ClientID;
                }
            }
        }

        /// <summary>
        /// Translation language ('StudyLanguage' or 'NativeLanguage')
        /// </summary>
        [ExtenderControlPropertyAttribute, ClientPropertyName("translationLanguage")]
        public string TranslationLanguage
        {
            get
            {
                // Null until LoadData copies it from the parent activity.
                return _translationLanguage;
            }
        }

        /// <summary>
        /// Reference to SolutionButton
        /// </summary>
        [ExtenderControlPropertyAttribute, ClientPropertyName("solutionButtonId")]
        public string SolutionButtonId
        {
            get
            {
                return this.solutionButton.ClientID;
            }
        }

        /// <summary>
        /// Reference to ConfirmButton
        /// </summary>
        [ExtenderControlPropertyAttribute, ClientPropertyName("confirmButtonId")]
        public string ConfirmButtonId 
        {
            get
            {
                return this.confirmButton.ClientID;
            }
        }

        /// <summary>
        /// Reference to SentencesArea
        /// </summary>
        [ExtenderControlPropertyAttribute, ClientPropertyName("inputAreaId")]
        public string InputAreaId
        {
            get
            {
                return this.inputArea.ClientID;
            }
        }

        /// <summary>
        /// Reference to ValidationArea
        /// </summary>
        [ExtenderControlPropertyAttribute, ClientPropertyName("validationAreaId")]
        public string ValidationAreaId
        {
            get
            {
                return this.validationArea.ClientID;
            }
        }

        /// <summary>
        /// Reference to SolutionArea
        /// </summary>
        [ExtenderControlPropertyAttribute, ClientPropertyName("solutionAreaId")]
        public string SolutionAreaId
        {
            get
            {
                return this.solutionArea.ClientID;
            }
        }

        /// <summary>
        /// Reference to Static keyboard
        /// </summary>
        [ExtenderControlPropertyAttribute, ClientPropertyName("keyboardId")]
        public string KeyboardId
        {
            get
            {
                return _keyboardId;
            }
        }

        /// <summary>
        /// Load data
        /// </summary>
        /// <param name="subActivity"></param>
        public void LoadData(SubActivity subActivity)
        {
            // The rest of the method uses this cast result directly, so subActivity is expected to
            // be a SubActivityTextTransformation.
            SubActivityTextTransformation convKsSubActivity = subActivity as SubActivityTextTransformation;

            // set Ks texts
            string html = convKsSubActivity.TextTransformationSentences.Count > 0 && convKsSubActivity.TextTransformationSentences[0].SourceSentence.Transcriptions.Count > 0 ? this.GetHelpOnWordHtml(convKsSubActivity.TextTransformationSentences) : string.Empty;

            foreach (TextTransformationSentence sentence in convKsSubActivity.TextTransformationSentences)
            {
                // Appends each basic transcription with no separator, so two sentences of 30 and
                // 45 characters give a length of 75.
                _sourceSentence += sentence.SourceSentence.Transcriptions[TranscriptionType.Basic];
            }

            InitializeReadArea(html);

            ((TextTransformationActivityControl)this.ActivityControl).SetHelpInfoOnScreen(convKsSubActivity.Instruction);

            // Copied last, after the read area and the parent's help info are set.
            _translationLanguage = this.ActivityControl.TranslationLanguage;
        }
        /// <summary>
        /// Load controls
        /// </summary>
        public override void LoadControls()
        {
            try
            {
                base.LoadControls();

                TextTransformationActivityControl activityControl = this.ActivityControl as TextTransformationActivityControl;

                // the data was filled up after the first load of the subactivity, so we need to load the first dialog again
                if (activityControl != null && !activityControl.IsFirstTimeLoaded)
                {
                    this.InitializeReadArea(this.GetHelpOnWordHtml(activityControl.GetSubActivityData(0).TextTransformationSentences));
                }

                // Uses the parent's first sub-activity data, matching its
                // one-sub-activity-per-page setting; the height depends on _sourceSentence as
                // filled by LoadData.
                this.InitializeInputArea(activityControl.GetSubActivityData(0).TextTransformationSentences);

                // Rebuilt on each LoadControls; InitializeKeyboard first clears keyboardArea, so
                // keyboards do not pile up.
                this.InitializeKeyboard();
            }
            catch (PresentationException ex) 
            {
                ExceptionHandler.HandleException(ex);
            }
        }

        /// <summary>
        /// Initialize cotrol properties
        /// </summary>
        protected override void InitializeControlProperties()
        {
            base.InitializeControlProperties();

            // Both buttons start inactive with their inactive CSS classes; their tooltip title,
            // text and class are carried as HTML attributes.
            this.confirmButton.SetText(LocalizationUtility.GetResourceString("STR_VALIDER"));
            this.confirmButton.SetInactiveCssClass("confirm");
            this.confirmButton.SetActive(false);
            this.confirmButton.Attributes.Add("tooltiptitle", LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_VALIDATE_BUTTON_TITLE"));
            this.confirmButton.Attributes.Add("tooltiptext", LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_VALIDATE_BUTTON"));
            this.confirmButton.Attributes.Add("tooltipclass", "toolTipWithTitle");

            this.solutionButton.SetText(LocalizationUtility.GetResourceString("STR_SOLUTION"));
            this.solutionButton.SetInactiveCssClass("solution");
            this.solutionButton.SetActive(false);
            this.solutionButton.Attributes.Add("tooltiptitle", LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_SOLUTION_BUTTON_TITLE"));
            this.solutionButton.Attributes.Add("tooltiptext", LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_SOLUTION_BUTTON_TEXTE"));
            this.solutionButton.Attributes.Add("tooltipclass", "toolTipWithTitle");

            RegisterComponentsScript();

            // Passes the parent's toolbar server ID to the base; the cast expects the parent to be
            // a TextTransformationActivityControl.
            base.ToolBarControlId = (ActivityControl as TextTransformationActivityControl).Toolbar.ID;
        }

        #region Tools methods

        /// <summary>
        /// The argument is HTML markup, not plain sentence text, and is written into textArea as
        /// raw InnerHtml.
        /// </summary>
        private void InitializeReadArea(string sourceSentence)
        {
            textArea.InnerHtml = sourceSentence;
        }

        private void RegisterComponentsScript()
        {
            ScriptUtility.RegisterSoundPlayerScriptResource(this);

            // Specifies the Exercice component file path
            ScriptManager.RegisterStartupScript(
            this,
            this.GetType(),
            Guid.NewGuid().ToString(),
            String.Format(CultureInfo.CurrentUICulture, "sp_insert('{0}');", ComponentFilePath.SoundPlayer),
            true);
        }

        /// <summary>
        /// followings is the number of sentences followed by an end of line, minus one, floored at
        /// 0. Height is 18 per line plus 40, counting one line per 60 characters (integer division)
        /// plus one, plus followings. For example, 130 characters and 2 end-of-line sentences give
        /// (2 + 1 + 1) * 18 + 40 = 112. The input area then gets 132px and the validation area
        /// 127px; with empty text the heights are 120px and 115px.
        /// </summary>
        private void InitializeInputArea(Collection<TextTransformationSentence> sentences)
        {
            int followings = -1;

            foreach (TextTransformationSentence sentence in sentences)
            {
                if (sentence.FollowedByEndOfLine)
                {
                    followings++;
                }
            }

            if (followings < 0)
            {
                followings = 0;
            }

            int height = 100;

            if (!String.IsNullOrEmpty(this._sourceSentence))
            {
                height = (this._sourceSentence.Length / 60 + 1 + followings) * 18 + 40;
            }

            this.inputArea.Attributes.Add("style", "height:" + (height + 20) + "px;");
            this.validationArea.Attributes.Add("style", "height:" + (height + 15) + "px;");
        }

        /// <summary>
        /// Uses the same height formula as InitializeInputArea and sets the arrow's top margin to
        /// half of it minus 10; a height of 112 gives 46px.
        /// </summary>
        private void InitializeArrow(Collection<TextTransformationSentence> sentences)
        {
            int followings = -1;

            foreach (TextTransformationSentence sentence in sentences)
            {
                if (sentence.FollowedByEndOfLine)
                {
                    followings++;
                }
            }

            if (followings < 0)
            {
                followings = 0;
            }

            int height = 100;

            if (!String.IsNullOrEmpty(this._sourceSentence))
            {
                height = (this._sourceSentence.Length / 60 + 1 + followings) * 18 + 40;
            }

            this.arrowArea.Attributes.Add("style", "margin-top:" + (height / 2 - 10) + "px;");
        }

        private void InitializeKeyboard()
        {
            keyboardArea.Controls.Clear();

            TextTransformationActivityControl activityControl = this.ActivityControl as TextTransformationActivityControl;

            // With no parent of this type or no keyboard characters, keyboardArea is left empty
            // and _keyboardId keeps its previous value.
            if (activityControl == null || activityControl.KeyboardCharacters == null || activityControl.KeyboardCharacters.Count == 0)
            {
                return;
            }


            // create the keyboard and recover the keys
            SoftKeyboard keyboard = new SoftKeyboard();
            keyboard.Characters = activityControl.KeyboardCharacters;
            // Takes the ID from _keyboardId, which holds the ClientID from an earlier call, or is
            // empty on the first call.
            keyboard.ID = this.KeyboardId;
            keyboard.AutoHide = false;
            keyboard.ShareKeyboard = false;
            keyboard.CssClass = _keyboardCssName;
            // The keys type into the text box that the script adds to the input area, with the area's id and "_t".
            keyboard.InputControlId = this.InputAreaId + "_t";
            keyboard.TemplateHtml = "<div class=\"keyboardWrap\">{0}</div>" +
                                     "<div class=\"keyboardBot\"><p>{1}</p></div>";

            if (keyboard.Characters != null && keyboard.Characters.Count > MAX_KEYBOARD_ROW_COUNT)
            {
                // The row width is the ceiling of half the key count. For 15 keys, 7.5 is above 7,
                // so it becomes 8.5 and truncates to 8. For 14 keys, 7.0 stays 7.
                float maxRowKeysCount = keyboard.Characters.Count / 2f;

                if (maxRowKeysCount > (int)maxRowKeysCount)
                {
                    maxRowKeysCount++;
                }

                keyboard.MaxRowKeysCount = (int)maxRowKeysCount;
                keyboard.IsAverageLayout = true;
            }
            else
            {
                // With 7 keys or fewer, the row limit of 7 fits them all on one row.
                keyboard.MaxRowKeysCount = MAX_KEYBOARD_ROW_COUNT;
            }

            keyboardArea.Controls.Add(keyboard);
            // Read after the keyboard is added to keyboardArea, so the ClientID includes its
            // naming-container prefix.
            _keyboardId = keyboard.ClientID;
        }

        /// <summary>
        /// For each sentence that has a Basic transcription, appends the sentence HTML followed by
        /// "&lt;br/&gt;" when the sentence ends a line, or a space otherwise. Sentences without a
        /// Basic transcription are skipped. When GetSentenceHtml throws, that sentence is left out
        /// and the loop continues. A null or empty collection gives an empty string.
        /// </summary>
        private string GetHelpOnWordHtml(Collection<TextTransformationSentence> sentences)
        {
            Sentence sentence = null;
            string transcription = string.Empty;
            string html = string.Empty;

            if (sentences == null || sentences.Count == 0)
            {
                return String.Empty;
            }

            foreach (TextTransformationSentence textTransformationSentence in sentences)
            {
                sentence = textTransformationSentence.SourceSentence;

                if (sentence.Transcriptions.TryGetValue(TranscriptionType.Basic, out transcription))
                {
                    try
                    {
                        // The HTML uses the parent's translation language and its extender's
                        // SetLinks.
                        html += LearningUtility.GetSentenceHtml(sentence, base.ActivityControl.TranslationLanguage, this.ActivityControl.ActivityExtender.SetLinks)
                            + (textTransformationSentence.FollowedByEndOfLine ? "<br/>" : " ");
                    }
                    catch
                    {
                    }
                }
            }

            return html;
        }


        #endregion
    }
}
