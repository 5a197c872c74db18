namespace Selvivik.TellMeMore.WebControls
{
    using System;
    using System.Globalization;
    using System.Web;
    using System.Web.UI;

    using AjaxControlToolkit;

    using Selvivik.TellMeMore.Controls;
    using Selvivik.TellMeMore.WebControls;

    using Selvivik.Web;
    using Selvivik.Web.WebControls;

    /// <summary>
    /// Control for an information dialogue window.
    /// </summary>    
    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Common.TMMEntry.Popup.DialogueWindowInformation.Html.DialogueWindowInformation.htm", "Selvivik.TellMeMore.WebControls")]
    [ClientScriptResource("Selvivik.TellMeMore.WebControls.DialogueWindowInformationBehavior", 
        "Selvivik.TellMeMore.WebControls.Common.TMMEntry.Popup.DialogueWindowInformation.Script.DialogueWindowInformationBehavior.js")]
    [Themeable(true)]
    public class DialogueWindowInformationControl : AjaxScriptControlBase
    {
        /// <summary>
        /// the css for list.
        /// </summary>
        private const string CssListItem = "list";

        /// <summary>
        /// Gets or sets text for window title.
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Gets or sets text for confirmation text.
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets text for Ok button.
        /// </summary>
        public string OkButtonText { get; set; }

        /// <summary>
        /// the postback mode flag.
        /// </summary>
        private bool _isPostBackMode;
        /// <summary>
        /// Gets or sets a value indicating whether the control is in PostBack mode.
        /// </summary>
        public bool IsPostBackMode
        {
            get
            {
                return _isPostBackMode;
            }
            
            set
            {
                _isPostBackMode = value;

                // Setting false does not clear PostBackMode, so once true it stays "true" on this
                // instance.
                if (value)
                {
                    PostBackMode = "true";
                }                
            }
        }

        /// <summary>
        /// Gets CloseWindowFunction javascript name.
        /// </summary>
        protected string CloseWindowFunction
        {
            get
            {
                // Built from ClientID, so it only finds the behaviour after the script descriptors
                // have been registered in OnPreRender.
                return string.Format(CultureInfo.CurrentCulture, "$find('{0}').closeWindow()", ClientID);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating that window will popup as soon as possible.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("startRightNow")]
        public string StartRightNow { get; set; }        

        /// <summary>
        /// Gets or sets a value indicating that this control is in postback mode.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("postBackMode")]
        public string PostBackMode { get; set; }

        /// <summary>
        /// Gets or sets a value indicating OkEventHandlerFunction.
        /// </summary>        
        [ExtenderControlProperty]
        [ClientPropertyName("okEventHanlderFunction")]
        public string OkEventHandlerFunction { get; set; }

        /// <summary>
        /// Gets dialogue WindowId.
        /// </summary>
        [ClientPropertyName("dialogueWindowId")]
        [ExtenderControlProperty]
        public string DialogueWindowId
        {
            get
            {
                return this.ClientID;
            }
        }
        /// <summary>
        /// show the dialog window.
        /// </summary>
        public void Show()
        {
            // The value is a string, so the script sees "true" for show and an empty string after
            // CancelPop.
            StartRightNow = "true";
        }

        /// <summary>
        /// close the dilaog window.
        /// </summary>
        public void CancelPop()
        {
            StartRightNow = string.Empty;
        }

        /// <summary>
        /// handle the post data.
        /// </summary>
        private void HandlePostBackData()
        {
            // The client signals a close by posting this control's ClientID as the event argument.
            string temp = HttpContext.Current.Request.Form["__EVENTARGUMENT"];

            // Raised with null sender and args; any other event argument, including null, is
            // ignored.
            if (ClientID.Equals(temp))
            {
                if (OnClosed != null)
                {
                    OnClosed(null, null);
                }
            }
        }

        /// <summary>
        /// On Load event handler.
        /// </summary>
        /// <param name="e">
        /// Event args.
        /// </param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            HandlePostBackData();
        }

        /// <summary>
        /// On Preender event handler.
        /// </summary>
        /// <param name="e">
        /// Event args.
        /// </param>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            this.ScriptManager.RegisterScriptDescriptors(this);
        }

        /// <summary>
        /// the close event.
        /// </summary>
        public event EventHandler OnClosed;
    }
}
