/*
 * Code-behind for one writing exercise. It shows the prompt (a text, an image or a video) in
 * mediumHolder, sets up the solution button, the labels and the soft keyboard, and passes client
 * ids and settings to its client script object. The parent WritingActivityControl calls LoadData
 * with the first sub-activity. LoadData stores the prompt in Multimedium or TextMedium and builds
 * the prompt control. LoadControls runs the same builder earlier, when those properties may still
 * be empty. Client callbacks such as the word count and the solution request are handled by
 * WritingSubActivityProcessor, which the CallbackProcessor attribute names.
 */
using Selvivik.Web;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.BusinessData.Content.Writing;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.Web.WebControls;
using System.Web.UI.WebControls;
using AjaxControlToolkit;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.WebControls.Learning;


namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// Code behind for the WritingSubActivityControl partial control
    /// </summary>
    [CallbackProcessor("Selvivik.TellMeMore.Web.Learning.WritingSubActivityProcessor", "Selvivik.TellMeMore.WebApplication")]
    [ClientScriptResource("Selvivik.Web.WebControls.WritingSubActivityControl",
        "Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.Writing.WritingSubActivity.js")]
    public partial class WritingSubActivityControl : SubActivityControlBase<SubActivityWriting>
    {
        /// <summary>
        /// Sent to the client as disableCss through DisableCss. It holds a color value, not a CSS
        /// class name.
        /// </summary>
        private const string DisableColor = "#e9ecee";
        private const string NormalInputAreaCssName = "inputArea";
        private const string SelectedInputAreaCssName = "selectedInputArea";
        private const string SoftKeyBoardCss = "keyboard";

        /// <summary>
        /// Image or video prompt. LoadControlsInternal reads it only when TextMedium is null or
        /// empty.
        /// </summary>
        private Medium Multimedium
        {
            get;
            set;
        }

        /// <summary>
        /// Text prompt. When it is non-empty it takes precedence over Multimedium.
        /// </summary>
        private string TextMedium
        {
            get;
            set;
        }

        /// <summary>
        /// Client object id config
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("id")]
        public string JSObjectId
        {
            // Each property marked ExtenderControlProperty is sent to the client script object
            // under its ClientPropertyName, and the client script reads the value by that name.
            get
            {
                return ClientID;
            }
        }

        /// <summary>
        /// Solution button id config
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("solutionButtonId")]
        public string SolutionButtonId
        {
            get
            {
                return btnSolution.ClientID;
            }
        }

        /// <summary>
        /// Get word count, event name config
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("wordCountEventName")]
        public string WordCountEventName
        {
            get
            {
                // This must match the event name that
                // WritingSubActivityProcessor.OnProcessCallback compares against. If the two
                // differ, the word count request gets no result.
                return "getWordCount";
            }
        }

        /// <summary>
        /// Media holder id config
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("mediumHolderId")]
        public string MediumHolderId
        {
            get
            {
                return mediumHolder.ClientID;
            }
        }

        /// <summary>
        /// Word count id config
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("wordCountId")]
        public string WordCountId
        {
            get
            {
                return lbInputWordCount.ClientID;
            }
        }

        /// <summary>
        /// Suggestion id config
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("suggestionId")]
        public string SuggestionId
        {
            get
            {
                // The ids ending in _s, _sa, _i, _ia and _bt are built from ClientID, not taken
                // from server controls. The markup must therefore render elements with the same
                // suffixes; for example, a ClientID of ctl00_w gives ctl00_w_s.
                return this.ClientID + "_s";
            }
        }

        /// <summary>
        /// Solution area id config
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("solutionAreaId")]
        public string SolutionAreaId
        {
            get
            {
                return this.ClientID + "_sa";
            }
        }

        /// <summary>
        /// Input id config
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("inputId")]
        public string InputId
        {
            get
            {
                // The soft keyboard also receives this value as InputControlId, so the keyboard
                // and the client script refer to the same input element.
                return this.ClientID + "_i";
            }
        }

        /// <summary>
        /// Input area id config
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("inputAreaId")]
        public string InputAreaId
        {
            get
            {
                return this.ClientID + "_ia";
            }
        }

        /// <summary>
        /// Button area id config
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("buttonAreaId")]
        public string ButtonAreaId
        {
            get
            {
                return this.ClientID + "_bt";
            }
        }

        /// <summary>
        /// Media id config
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("mediaId")]
        public string MediaId
        {
            // LoadControlsInternal sets this to the ClientID of the prompt control it adds. It
            // stays unchanged when no prompt control is created.
            get;
            set;
        }

        /// <summary>
        /// Input title id config
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("inputTitleId")]
        public string InputTitleId
        {
            get
            {
                return lbInputTitle.ClientID;
            }
        }

        /// <summary>
        /// Disable css config
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("disableCss")]
        public string DisableCss
        {
            get
            {
                return DisableColor;
            }
        }

        /// <summary>
        /// Input finished title, contains the length of the user answer
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("inputFinishedTitle")]
        public string InputFinishedTitle
        {
            get
            {
                // Uses the same resource string that InitControlPropertiesInternal puts into
                // lbInputTitle.
                return LocalizationUtility.GetResourceString("STR_NB_WORDS");
            }
        }

        /// <summary>
        /// Normal input area css config
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("normalInputAreaCss")]
        public string NormalInputAreaCss
        {
            get
            {
                return NormalInputAreaCssName;
            }
        }

        /// <summary>
        /// Selected input area css config
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("selectedInputAreaCss")]
        public string SelectedInputAreaCss
        {
            get
            {
                return SelectedInputAreaCssName;
            }
        }

        /// <summary>
        /// Key board id config
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("keyBoardId")]
        public string KeyBoardId
        {
            get
            {
                return tmmSoftKeyboard.ClientID;
            }
        }

        /// <summary>
        /// Initializes the control's properties
        /// </summary>
        private void InitControlPropertiesInternal()
        {
            // Runs from InitializeControlProperties after the base setup. The solution button
            // starts inactive, and its tooltip class, title and text are set as HTML attributes.
            btnSolution.Text = LocalizationUtility.GetResourceString("STR_SOLUTION");
            btnSolution.SetInactiveCssClass("solution");
            btnSolution.SetActive(false);
            btnSolution.Attributes.Add("tooltipclass", "toolTipWithTitle");
            btnSolution.Attributes.Add("tooltiptitle", LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_SOLUTION_BUTTON_TITLE"));
            btnSolution.Attributes.Add("tooltiptext", LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_SOLUTION_BUTTON_TEXTE"));

            lbInputTitle.Text = LocalizationUtility.GetResourceString("STR_NB_WORDS");
            lbSuggestionTitle.Text = LocalizationUtility.GetResourceString("STR_SUGGESTED_WRITING");

            // Assumes the owning ActivityControl is a WritingActivityControl. With any other
            // parent, the as-cast gives null and this line throws.
            tmmSoftKeyboard.Characters = (ActivityControl as WritingActivityControl).KeyboardCharacters;
            tmmSoftKeyboard.TemplateHtml = "<div class=\"keyboardWrap\">{0}</div><div class=\"keyboardBot\"><p>{1}</p></div>";
            // The maximum number of keys per row comes from LearningConfigure.
            tmmSoftKeyboard.MaxRowKeysCount = LearningConfigure.MaxRowKeysCount;
            tmmSoftKeyboard.InputControlId = this.InputId;
            tmmSoftKeyboard.CssClass = SoftKeyBoardCss;
        }

        /// <summary>
        /// Loads the controls.
        /// </summary>
        private void LoadControlsInternal()
        {
            // A non-empty text prompt wins: it is added and the method returns, so Multimedium is
            // ignored even when it is set.
            if ((TextMedium != null) && (TextMedium != string.Empty))
            {
                TextMediumLabel textLabel = new TextMediumLabel();
                textLabel.Text = TextMedium;
                mediumHolder.Controls.Add(textLabel);
                MediaId = textLabel.ClientID;
                return;
            }

            // With no text and no medium, nothing is added and MediaId keeps its previous value.
            if (Multimedium != null)
            {
                // Only the Image and Video medium types produce a control. Any other type leaves
                // mediumHolder unchanged.
                if (Multimedium.MediumType == MediumType.Image)
                {
                    ImageHolder imageHolder = new ImageHolder();
                    imageHolder.ImageUrl = MediumUtility.GetMediumUrlAddress(Multimedium);
                    mediumHolder.Controls.Add(imageHolder);
                    MediaId = imageHolder.ClientID;
                }
                else if (Multimedium.MediumType == MediumType.Video)
                {
                    VideoHolder videoHolder = new VideoHolder();
                    // The video player has a fixed size of 354 by 316, with next and previous
                    // navigation turned off.
                    videoHolder.VideoControlWidth = 354;
                    videoHolder.VideoControlHeight = 316;
                    videoHolder.EnableNext = false;
                    videoHolder.EnablePrevious = false;
                    videoHolder.MediumReference = MediumUtility.GetMediumUrlAddress(Multimedium);
                    mediumHolder.Controls.Add(videoHolder);
                    MediaId = videoHolder.ClientID;
                }
            }
        }

        /// <summary>
        /// Initializes the control properties
        /// </summary>
        protected override void InitializeControlProperties()
        {
            // The base setup runs first, so this control's own settings are applied on top of it.
            base.InitializeControlProperties();
            InitControlPropertiesInternal();
        }

        /// <summary>
        /// Loads the data.
        /// </summary>
        /// <param name="subActivity">The sub activity data.</param>
        public void LoadData(SubActivity subActivity)
        {
            // Expects a SubActivityWriting. Any other sub-activity type makes writingSubAct null,
            // and the next line throws.
            SubActivityWriting writingSubAct = subActivity as SubActivityWriting;
            Multimedium = writingSubAct.Medium;
            TextMedium = writingSubAct.TextMedium;
            // The activity base loads the controls (LoadControls, still without data) before it hands
            // the data over, so the prompt is built here.
            LoadControlsInternal();
        }

        /// <summary>
        /// Loads the controls.
        /// </summary>
        public override void LoadControls()
        {
            // Runs the prompt builder before the base load. At this stage Multimedium and
            // TextMedium may not be set yet, and in that case nothing is added here.
            this.LoadControlsInternal();
            base.LoadControls();
        }
    }
}
