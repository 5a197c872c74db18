/*
 * Represents one dictation sentence on the page. The parent DictationActivityControl passes each
 * sentence's data to LoadData, which stores the audio URL, the index and the starting area style
 * in private fields. The ExtenderControlProperty members hand those fields, element ids, CSS class
 * names, tooltips and the separator characters to the client script under their ClientPropertyName
 * names. InitializeControlProperties sets up the three buttons and the soft keyboard, and it reads
 * KeyboardCharacters and Toolbar from the parent activity control. Until LoadData runs, the
 * data-backed properties return null or 0.
 */
using System;
using System.Globalization;

using AjaxControlToolkit;

using Selvivik.TellMeMore.Localization;

using Selvivik.TellMeMore.BusinessData;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Solution;
using Selvivik.TellMeMore.BusinessData.Content.Dictation;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessProcesses.Activities;

using Selvivik.TellMeMore.Types;

using Selvivik.TellMeMore.Web.Common;

using Selvivik.Web;
using Selvivik.Web.WebControls;

namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// Binds the client script behaviour and names the server processor that handles this control's
    /// callbacks.
    /// </summary>
    [ClientScriptResource("Selvivik.Web.WebControls.DictationSubActivityControl",
    "Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.Dictation.DictationSubActivity.js")]
    [CallbackProcessor("Selvivik.TellMeMore.Web.Learning.DictationSubActivityProcessor", "Selvivik.TellMeMore.WebApplication")]
    public class DictationSubActivityControl :
        SubActivityControlBase<SubActivityDictation>
    {
        /// <summary>
        /// SaveSubActivityData compares a sub-activity's Index with this value to pick the sentence
        /// that starts in the rollover style.
        /// </summary>
        private const Int32 DefaultSubActivityIndex = 0;
        private const String SoftKeyBoardCss = "keyboard";
        /// <summary>
        /// Separator and space replacement are sent to the client script, which must use the same
        /// characters when building the answer.
        /// </summary>
        public const String SeparatorCharacter = "*";
        public const String SpaceReplacement = "□";
        /// <summary>
        /// Item state classes that reach the script through the matching ...ItemCss properties;
        /// ItemRolloverCss and ItemInitialCss are also the two possible values of AreaCss.
        /// </summary>
        private const String ItemInitialCss = "disableItem";
        private const String ItemGoodCss = "correctItem";
        private const String ItemActiveCss = "currentItem";
        private const String ItemErrorCss = "badItem";
        private const String ItemNormalCss = "normalItem";
        private const String ItemFinishedCss = "finishedItem";
        private const String ItemRolloverCss = "rolloverItem";
        private const String ItemSelectedCss = "choosedItem";

        /// <summary>
        /// AudioCss is the audio button's inactive class, and ErrorAnswerTextCss is sent to the
        /// client as errorTextCss.
        /// </summary>
        private const String AudioCss = "ico";
        private const String ErrorAnswerTextCss = "bad";

        /// Client props
        private DictationTextBoxStateType _state;
        /// <summary>
        /// These three fields are filled only by SaveSubActivityData, so they stay null or 0 until
        /// LoadData is called.
        /// </summary>
        private String _audioUrl;
        private String _areaCss;
        private Int32 _index;

        /// <summary>
        /// Configured in InitializeControlPropertiesInternal; their ClientIDs are passed to the
        /// script so it can find the rendered buttons.
        /// </summary>
        protected SelvivikButton btnAudio;
        protected SelvivikButton btnSolution;
        protected SelvivikButton btnCorrection;
        protected SoftKeyboard tmmSoftKeyboard;

        #region ExtenderControlProperties
        [ExtenderControlProperty]
        [ClientPropertyName("state")]
        public String State
        {
            get
            {
                // The client receives the enum's integer value as text, not its name; renumbering
                // the enum changes what the script sees.
                return ((Int32)_state).ToString(CultureInfo.CurrentUICulture);
            }
        }

        [ExtenderControlProperty]
        [ClientPropertyName("audiourl")]
        public String AudioMediumResource
        {
            // Empty when the loaded sub-activity is not a SubActivityDictation, because
            // GetAudioResource then returns String.Empty.
            get
            {
                return _audioUrl;
            }
        }

        [ClientPropertyName("id")]
        [ExtenderControlProperty]
        public String JSObjectId
        {
            // The same ClientID serves as the prefix for InputId, AnswerId and SolutionId.
            get
            {
                return ClientID;
            }
        }

        [ClientPropertyName("audioId")]
        [ExtenderControlProperty]
        public String AudioId
        {
            get
            {
                return btnAudio.ClientID;
            }
        }

        [ClientPropertyName("inputId")]
        [ExtenderControlProperty]
        public String InputId
        {
            get
            {
                // Input, answer and solution element ids are derived from ClientID with fixed
                // suffixes; the markup must render elements with these exact ids.
                return ClientID + "_i";
            }
        }
        [ClientPropertyName("answerId")]
        [ExtenderControlProperty]
        public String AnswerId
        {
            get
            {
                // For example, a ClientID of "ctl00_d1" gives "ctl00_d1_w" here and "ctl00_d1_s"
                // for SolutionId.
                return ClientID + "_w";
            }
        }
        [ExtenderControlProperty]
        [ClientPropertyName("solutionId")]
        public String SolutionId
        {
            get
            {
                return ClientID + "_s";
            }
        }
        [ExtenderControlProperty]
        [ClientPropertyName("keyBoardId")]
        public String KeyBoardId
        {
            get
            {
                return tmmSoftKeyboard.ClientID;
            }
        }
        /// <summary>
        /// Carries no ExtenderControlProperty attribute, so it is not sent with the script
        /// properties; it holds the class chosen in SaveSubActivityData.
        /// </summary>
        public String AreaCss
        {
            get
            {
                return _areaCss;
            }
        }
        [ExtenderControlProperty]
        [ClientPropertyName("errorTextCss")]
        public String ErrorTextCss
        {
            get
            {
                return ErrorAnswerTextCss;
            }
        }
        [ClientPropertyName("errorItemCss")]
        [ExtenderControlProperty]
        public String ErrorItemCss
        {
            get
            {
                return ItemErrorCss;
            }
        }
        [ClientPropertyName("goodItemCss")]
        [ExtenderControlProperty]
        public String GoodItemCss
        {
            get
            {
                return ItemGoodCss;
            }
        }

        [ClientPropertyName("rolloverItemCss")]
        [ExtenderControlProperty]
        public String RolloverItemCss
        {
            get
            {
                return ItemRolloverCss;
            }
        }

        /// <summary>
        /// The client property name is spelled "selectItemedCss" and the script must use that exact
        /// spelling.
        /// </summary>
        [ClientPropertyName("selectItemedCss")]
        [ExtenderControlProperty]
        public String SelectItemedCss
        {
            get
            {
                return ItemSelectedCss;
            }
        }

        [ClientPropertyName("initialItemCss")]
        [ExtenderControlProperty]
        public String InitialItemCss
        {
            get
            {
                return ItemInitialCss;
            }
        }

        [ClientPropertyName("activeItemCss")]
        [ExtenderControlProperty]
        public String ActiveItemCss
        {
            get
            {
                return ItemActiveCss;
            }
        }

        [ClientPropertyName("normalItemCss")]
        [ExtenderControlProperty]
        public String NormalItemCss
        {
            get
            {
                return ItemNormalCss;
            }
        }

        [ExtenderControlProperty]
        [ClientPropertyName("finishItemCss")]
        public String FinishItemCss
        {
            get
            {
                return ItemFinishedCss;
            }
        }

        /// <summary>
        /// The client name is spelled "playAllSetenceTooltips", and the script must read it under
        /// that spelling.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("playAllSetenceTooltips")]
        public String PlayAllTooltips
        {
            get
            {
                return LocalizationUtility.GetResourceString("STR_DICTATION_TOOLTIP_HP_all_sentences");
            }
        }

        [ExtenderControlProperty]
        [ClientPropertyName("playSentenceTooltips")]
        public String PlaySentenceTooltips
        {
            get
            {
                return LocalizationUtility.GetResourceString("STR_HELP_LISTEN");
            }
        }

        /// <summary>
        /// Square and SeparatorToClient expose the two public constants, so server and client use
        /// the same characters.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("square")]
        public String Square
        {
            get
            {
                return DictationSubActivityControl.SpaceReplacement;
            }
        }

        [ExtenderControlProperty]
        [ClientPropertyName("separator")]
        public String SeparatorToClient
        {
            get
            {
                return DictationSubActivityControl.SeparatorCharacter;
            }
        }

        [ExtenderControlProperty]
        [ClientPropertyName("index")]
        public Int32 Index
        {
            // Mirrors the sub-activity's Index as stored by SaveSubActivityData, for example 2 for
            // the third sentence if indexes start at 0.
            get
            {
                return _index;
            }
        }

        [ClientPropertyName("correctionButtonId")]
        [ExtenderControlProperty]
        public String CorrectionButtonId
        {
            get
            {
                return btnCorrection.ClientID;
            }
        }

        [ClientPropertyName("solutionButtonId")]
        [ExtenderControlProperty]
        public String SolutionButtonId
        {
            get
            {
                return btnSolution.ClientID;
            }
        }

        [ExtenderControlProperty]
        [ClientPropertyName("tooltipTextAttribute")]
        public String TooltipTextAttribute
        {
            // Matches the "tooltiptext" attribute added to the validate and solution buttons, so
            // the script can read their tooltip bodies by this name.
            get
            {
                return "tooltiptext";
            }
        }

        public DictationActivityControl ActivityDictationControl
        {
            get
            {
                // Yields null when the parent is any other activity control; PrimaryLinksClientId
                // and the keyboard setup dereference it directly.
                return ActivityControl as DictationActivityControl;
            }
        }

        [ClientPropertyName("primaryLinksClientId")]
        [ExtenderControlProperty]
        public string PrimaryLinksClientId
        {
            // Throws if the parent activity control is not a DictationActivityControl, since the
            // cast in ActivityDictationControl then yields null.
            get
            {
                return ActivityDictationControl.PrimaryLinksClientId;
            }
        }
        #endregion


        /// <summary>
        /// Returns an empty string for anything that is not a SubActivityDictation; a dictation
        /// item with no Audio throws instead.
        /// </summary>
        private String GetAudioResource(
            SubActivity subActivity)
        {
            // Stays empty unless the cast below succeeds.
            String audioUrl = String.Empty;
            SubActivityDictation result = subActivity as SubActivityDictation;
            if (result != null)
            {
                // Builds a new Medium from only the audio's MediumType and Reference, and lets
                // MediumUtility turn it into a URL.
                audioUrl = MediumUtility.GetMediumUrlAddress(
                    new Medium { MediumType = result.Audio.MediumType,
                    Reference = result.Audio.Reference });
            }
            return audioUrl;
        }

        /// <summary>
        /// Runs from InitializeControlProperties after the base call, so the button and keyboard
        /// fields are expected to exist by then.
        /// </summary>
        private void InitializeControlPropertiesInternal()
        {
            // Each of the validate and solution buttons gets localized text, an inactive class,
            // and tooltip class, title and text attributes.
            btnCorrection.Text = LocalizationUtility.GetResourceString("STR_VALIDER");
            btnCorrection.SetInactiveCssClass("confirm");
            // Validate, solution and audio buttons all start inactive; the client script is left
            // to activate them.
            btnCorrection.SetActive(false);
            btnCorrection.Attributes.Add("tooltipclass", "toolTipWithTitle");
            btnCorrection.Attributes.Add("tooltiptitle",
                LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_VALIDATE_BUTTON_TITLE"));
            btnCorrection.Attributes.Add("tooltiptext",
                LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_VALIDATE_BUTTON"));

            btnSolution.Text = LocalizationUtility.GetResourceString("STR_SOLUTION");
            btnSolution.SetInactiveCssClass("solution");
            btnSolution.SetActive(false);
            btnSolution.Attributes.Add("tooltipclass", "toolTipWithTitle");
            btnSolution.Attributes.Add("tooltiptitle",
                LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_SOLUTION_BUTTON_TITLE"));
            btnSolution.Attributes.Add("tooltiptext",
                LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_SOLUTION_BUTTON_TEXTE"));


            // The audio button shows only a non-breaking space, styled by AudioCss, and its
            // javascript:void(0) href stops a click from navigating.
            btnAudio.Text = "&nbsp;";
            btnAudio.SetInactiveCssClass(AudioCss);
            btnAudio.SetActive(false);
            btnAudio.Attributes.Add("tooltipclass", "tooltip");
            btnAudio.SetNavigateHref("javascript:void(0)");

            // Reads KeyboardCharacters from the parent activity control; this requires that
            // control to be a DictationActivityControl.
            tmmSoftKeyboard.Characters = ActivityDictationControl.KeyboardCharacters;
            tmmSoftKeyboard.TemplateHtml =
                "<div class=\"keyboardWrap\">{0}</div>" +
                "<div class=\"keyboardBot\"><p>{1}</p></div>";

            // Seven keys per row before the soft keyboard wraps to a new row.
            tmmSoftKeyboard.MaxRowKeysCount = LearningConfigure.MaxRowKeysCount;
            // The keyboard types into the element whose id is InputId, so the two must stay in
            // step.
            tmmSoftKeyboard.InputControlId = InputId;
            tmmSoftKeyboard.CssClass = SoftKeyBoardCss;

            // Uses the toolbar's server ID, not its ClientID. The direct cast throws
            // NullReferenceException when the parent is not a DictationActivityControl.
            ToolBarControlId = (ActivityControl as DictationActivityControl).Toolbar.ID;
        }

        /// <summary>
        /// Only the first item, index 0, starts with the rollover style; all others start as
        /// disabled items.
        /// </summary>
        private void SaveSubActivityData(SubActivity subActivity)
        {
            // The audio URL and index come from the same sub-activity, so one LoadData call keeps
            // AudioMediumResource and Index in step.
            _audioUrl = GetAudioResource(subActivity);
            _index = subActivity.Index;
            // For example, Index 0 gives "rolloverItem", while Index 1 or 5 gives "disableItem".
            if (subActivity.Index == DefaultSubActivityIndex)
            {
                _areaCss = ItemRolloverCss;
            }
            else
            {
                _areaCss = ItemInitialCss;
            }
        }

        #region Override
        protected override void InitializeControlProperties()
        {
            // The base initialisation runs first, and the dictation-specific button and keyboard
            // setup follows.
            base.InitializeControlProperties();
            InitializeControlPropertiesInternal();
        }

        public override void LoadControls()
        {
            // Adds nothing to the base loading.
            base.LoadControls();

        }
        #endregion

        /// <summary>
        /// Called once per sentence by DictationActivityControl.OnSubActivityDataLoaded with the
        /// data at the same position as this control.
        /// </summary>
        public void LoadData(SubActivity subActivity)
        {
            SaveSubActivityData(subActivity);
        }
    }
}
