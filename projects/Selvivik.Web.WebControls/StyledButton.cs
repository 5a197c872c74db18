namespace Selvivik.Web.WebControls
{
    using System;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using AjaxControlToolkit;

    /// <summary>
    /// Implement StyledButton.
    /// </summary>
    [ClientScriptResource(
        "Selvivik.Web.WebControls.StyledButton",
        "Selvivik.Web.WebControls.StyledButton.StyledButton.js")]
    public class StyledButton : AjaxScriptControlBase
    {
        /// <summary>
        /// Initializes a new instance of the StyledButton class
        /// </summary>
        public StyledButton()
            : base(HtmlTextWriterTag.Span)
        {
        }

        /// <summary>
        /// Occurs when click event take place.
        /// </summary>
        public event EventHandler Click;

        /// <summary>
        /// Gets or sets the text/message of button
        /// </summary>
        [ClientPropertyName("text")]
        [ExtenderControlProperty]
        public string Text { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether is enabled
        /// </summary>
        [ClientPropertyName("isEnabled")]
        [ExtenderControlProperty]
        public bool IsEnabled { get; set; }

        /// <summary>
        /// Gets or sets the unique identity key of this control
        /// </summary>
        [ClientPropertyName("uniqueIdentity")]
        [ExtenderControlProperty]
        public string UniqueIdentity { get; set; }

        /// <summary>
        /// Gets or sets the name of StyledButton css class
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("styledButtonCssClass")]
        public string StyledButtonCssClass { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether using postback when the OnClientClick event is null or does not return false
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("usePostBack")]
        public bool UsePostBack { get; set; }

        /// <summary>
        /// Gets or sets the client code to execute during the client OnClick event
        /// </summary>
        [ExtenderControlEvent(true)]
        [ClientPropertyName("onClientClick")]
        public string OnClientClick { get; set; }

        /// <summary>
        /// Handles post back event
        /// </summary>
        /// <param name="eventArgument">event argument, not use currently</param>
        public override void RaisePostBackEvent(string eventArgument)
        {
            // The event argument is ignored; subscribers always receive EventArgs.Empty.
            if (this.Click != null)
            {
                this.Click(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Handles page load
        /// </summary>
        /// <param name="e">event argument</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The default is applied only when nothing was set, so a key given in markup or code
            // is kept; the page-wide UniqueID keeps two buttons from sharing a key.
            if (string.IsNullOrEmpty(this.UniqueIdentity))
            {
                this.UniqueIdentity = this.UniqueID;
            }

            if (string.IsNullOrEmpty(this.StyledButtonCssClass))
            {
                // The default class is set during Load, so values assigned later in the lifecycle
                // still override it.
                this.StyledButtonCssClass = "styledButton_DefaultStyle";
            }
        }

        /// <summary>
        /// Handles prerender
        /// </summary>
        /// <param name="e">event argument</param>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            // Descriptors are registered in PreRender, after Load has filled the defaults, so the
            // client receives the final values; a page without a ScriptManager fails here.
            ScriptManager.GetCurrent(this.Page).RegisterScriptDescriptors(this);
        }

        /// <summary>
        /// Renders the HTML markup for the Web server control
        /// </summary>
        /// <param name="writer">System.Web.UI.HtmlTextWriter that represents the output stream to render HTML content on the client</param>
        protected override void Render(HtmlTextWriter writer)
        {
            this.RenderBase(writer);
        }
    }
}
