namespace Selvivik.TellMeMore.WebControls
{
    using System;
    using System.Globalization;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    using AjaxControlToolkit;

    using Selvivik.Web;
    using Selvivik.Web.WebControls;

    using Selvivik.TellMeMore.Controls;
    using Selvivik.TellMeMore.Localization;
    
    using Selvivik.TellMeMore.WebControls;
    
    /// <summary>
    /// Control for Dialogue Window.
    /// </summary>    
    [ToolboxData("<{0}:DialogueWindowConfirm runat=server></{0}:DialogueWindowConfirm>")]
    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Common.TMMEntry.Popup.DialogueWindowConfirm.Html.DialogueWindowConfirm.htm", "Selvivik.TellMeMore.WebControls")]
    [ClientScriptResource("Selvivik.TellMeMore.WebControls.DialogueWindowConfirm", 
      "Selvivik.TellMeMore.WebControls.Common.TMMEntry.Popup.DialogueWindowConfirm.Script.DialogueWindowConfirm.js")]
    [Themeable(true)]
    public class DialogueWindowConfirm : AjaxScriptControlBase
    {        
        /// <summary>
        /// The key from resources for OK button text string.
        /// </summary>
        private const string OK_BUTTON_TEXT_STRING_KEY = "STR_OK";

        /// <summary>
        /// The key from resources for Cancel button text string.
        /// </summary>
        private const string CANCEL_BUTTON_TEXT_STRING_KEY = "STR_CANCEL_BUTTON";

        /// <summary>
        /// The format for 'actual cancel button' JavaScript function onclick.
        /// </summary>
        private const string ACTUAL_CANCEL_BUTTON_CLIENT_FUNCTION_FORMAT =
            "javascript:{0};$find('{1}').closeWindow();";

        /// <summary>
        /// Gets or sets css class for window title.
        /// </summary>
        public string TitleCss { get; set; }

        /// <summary>
        /// Gets or sets the css class for window close button.
        /// </summary>
        public string CloseButtonCss { get; set; }

        /// <summary>
        /// Gets or sets the css class for window content text.
        /// </summary>
        public string TextCss { get; set; }

        /// <summary>
        /// Gets or sets the CSS class for buttons area.
        /// </summary>
        public string ButtonAreaCss { get; set; }

        /// <summary>
        /// Gets or sets css class for buttons.
        /// </summary>
        public string ButtonCss { get; set; }

        /// <summary>
        /// Gets or sets JavaScript function to be called when Cancel button clicked.
        /// </summary>
        public string CancelButtonClientFunction { get; set; }

        /// <summary>
        /// Gets or sets text for window title.
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Gets or sets text for confirmation text.
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets JavaScript function to be called when OK button clicked.
        /// </summary>
        public string OkButtonClientFunction { get; set; }

        /// <summary>
        /// Gets OK button text.
        /// </summary>
        public string OkButtonText { get; private set; }

        /// <summary>
        /// Gets Cancel button text.
        /// </summary>
        public string CancelButtonText { get; private set; }

        /// <summary>
        /// OnLoad override.
        /// </summary>
        /// <param name="e">
        /// Event arguments.
        /// </param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Fetched in OnLoad, so setting these texts before the load stage has no effect, since
            // the private setters get overwritten here.
            OkButtonText = LocalizationUtility.GetResourceString(OK_BUTTON_TEXT_STRING_KEY);
            CancelButtonText = LocalizationUtility.GetResourceString(CANCEL_BUTTON_TEXT_STRING_KEY);
        }

        /// <summary>
        /// OnPreRender override.
        /// </summary>
        /// <param name="e">
        /// Event arguments.
        /// </param>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            // Wraps the user function so closeWindow always runs after it; a null function formats
            // as empty and gives "javascript:;".
            CancelButtonClientFunction =
                string.Format(
                    CultureInfo.InvariantCulture,
                    ACTUAL_CANCEL_BUTTON_CLIENT_FUNCTION_FORMAT,
                    CancelButtonClientFunction,
                    ClientID);
            // Registration must come after the cancel function is wrapped, so the wrapped form is
            // what gets rendered.
            this.ScriptManager.RegisterScriptDescriptors(this);
        }
    }
}
