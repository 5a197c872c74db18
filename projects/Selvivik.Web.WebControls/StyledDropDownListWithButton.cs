namespace Selvivik.Web.WebControls
{
    using System;
    using System.Collections.ObjectModel;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using AjaxControlToolkit;

    /// <summary>
    /// Implement StyledDropDownListWithButton.
    /// </summary>
    [ClientScriptResource(
        "Selvivik.Web.WebControls.StyledDropDownListWithButton",
        "Selvivik.Web.WebControls.StyledDropDownListWithButton.StyledDropDownListWithButton.js")]
    public class StyledDropDownListWithButton : AjaxScriptControlBase
    {
        /// <summary>
        /// Default value for css class
        /// </summary>
        private const string DEFAULT_CSS_CLASS = "styledDropDownListWithButton_DefaultStyle";

        /// <summary>
        /// Store select argument, key to save in the session state.
        /// </summary>
        private string _objectStateKey;

        /// <summary>
        /// Occurs when item is selected
        /// </summary>
        public event EventHandler<SelectionEventArgs> SelectionSubmitted;

        /// <summary>
        /// Initializes a new instance of the StyledDropDownListWithButton class
        /// </summary>
        public StyledDropDownListWithButton()
            : base(HtmlTextWriterTag.Span)
        {
            this.DropDownList = new StyledDropDownList();
            // Both children are created in the constructor so ButtonText and the client id
            // properties work before OnInit.
            this.Button = new SelvivikButton();
        }

        #region Properties

        /// <summary>
        /// Gets or sets the SelvivikButton instance
        /// </summary>
        public SelvivikButton Button { get; set; }

        /// <summary>
        /// Gets or sets the StyledDropDownList instance
        /// </summary>
        public StyledDropDownList DropDownList { get; set; }

        /// <summary>
        /// Gets or sets button text
        /// </summary>
        public string ButtonText
        {
            get { return this.Button.Text; }
            set { this.Button.Text = value; }
        }

        /// <summary>
        /// Gets the unique identity key of the control
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("uniqueIdentity")]
        public string UniqueIdentity
        {
            get
            {
                return this.UniqueID;
            }
        }

        /// <summary>
        /// Gets the client id of drop down list control
        /// </summary>
        [ClientPropertyName("dropDownListClientId")]
        [ExtenderControlProperty]
        public string DropDownListClientId
        {
            get { return this.DropDownList.ClientID; }
        }

        /// <summary>
        /// Gets the client id of button control
        /// </summary>
        [ClientPropertyName("buttonClientId")]
        [ExtenderControlProperty]
        public string ButtonClientId
        {
            get { return this.Button.ClientID; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether using postback
        /// </summary>
        [ClientPropertyName("usePostBack")]
        [ExtenderControlProperty]
        public bool UsePostBack { get; set; }

        /// <summary>
        /// Gets or sets client side event when selection is submited
        /// </summary>
        [ClientPropertyName("onClientSelectionSubmitted")]
        [ExtenderControlEvent(true)]
        public string OnClientSelectionSubmitted { get; set; }

        /// <summary>
        /// Gets or sets the selected index
        /// </summary>
        [ClientPropertyName("selectedIndex")]
        [ExtenderControlProperty]
        public int SelectedIndex { get; set; }

        /// <summary>
        /// Gets or sets the value of the selected item
        /// </summary>
        [ClientPropertyName("selectedValue")]
        [ExtenderControlProperty]
        public string SelectedValue { get; set; }

        /// <summary>
        /// Gets or sets the text for the selected item
        /// </summary>
        [ClientPropertyName("selectedText")]
        [ExtenderControlProperty]
        public string SelectedText { get; set; }
        #endregion

        /// <summary>
        /// Handles the initialization
        /// </summary>
        /// <param name="e">event argument</param>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            this.DropDownList.ID = "DropDownList";
            this.DropDownList.AutoPostBack = false;
            this.DropDownList.IsEnabled = true;
            this.Controls.Add(this.DropDownList);

            this.Button.ID = "Button";
            // The button hands its click to this control's client object, which reads the
            // selection and posts back.
            this.Button.ClientTriggerId = this.ClientID;
            this.Button.ClientTriggerFunction = "_onButtonClick()";
            this.Button.StyleMode = SelvivikButtonStyle.AutoStyle;
            this.Controls.Add(this.Button);

            // The key includes UniqueID so two instances on one page keep separate selections in
            // object state.
            this._objectStateKey = this.UniqueID + "_SelectionData";
        }

        /// <summary>
        /// Raises the System.Web.UI.Control.Load event
        /// </summary>
        /// <param name="e">event handler arguments</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (string.IsNullOrEmpty(this.CssClass))
            {
                this.CssClass = DEFAULT_CSS_CLASS;
            }

            // The post data is read directly in Load, so the selection is known before PreRender
            // reads items; the argument has the form "index|value|text", for example
            // "2|fr|French".
            string uniqueId = HttpContext.Current.Request.Params["__EVENTTARGET"];
            string eventArgument = HttpContext.Current.Request.Params["__EVENTARGUMENT"];
            if (!string.IsNullOrEmpty(uniqueId)
                && !string.IsNullOrEmpty(eventArgument)
                && uniqueId == this.UniqueID)
            {
                SelectionEventArgs selectionData = SelectionEventArgs.Parse(eventArgument);
                this.SelectedIndex = selectionData.SelectedIndex;
                this.SelectedValue = selectionData.SelectedValue;
                this.SelectedText = selectionData.SelectedText;
                // Storing the parsed selection lets later requests without a post back from this
                // control restore it in the branch below.
                this.ObjectState[this._objectStateKey] = selectionData;
            }
            else if (this.ObjectState.ContainsKey(this._objectStateKey))
            {
                SelectionEventArgs selectionData = (SelectionEventArgs)this.ObjectState[this._objectStateKey];
                this.SelectedIndex = selectionData.SelectedIndex;
                this.SelectedValue = selectionData.SelectedValue;
                this.SelectedText = selectionData.SelectedText;
            }
        }

        /// <summary>
        /// Raises the System.Web.UI.Control.PreRender event
        /// </summary>
        /// <param name="e">event argument</param>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            Collection<StyledDropDownListItem> items = this.DropDownList.GetItems();
            if (items != null && items.Count > 0)
            {
                // get selected item
                if (this.SelectedIndex < 0 || this.SelectedIndex >= items.Count)
                {
                    this.SelectedIndex = 0;
                }

                StyledDropDownListItem selectedItem = items[this.SelectedIndex];
                this.SelectedValue = selectedItem.Value;
                this.SelectedText = selectedItem.Text;
                this.DropDownList.Text = this.SelectedText;

                // save selection changed event argument in object state
                SelectionEventArgs eventArgument = new SelectionEventArgs
                {
                    SelectedIndex = this.SelectedIndex,
                    SelectedValue = this.SelectedValue,
                    SelectedText = this.SelectedText
                };
                // The selection is saved again after items are bound, so the stored value and text
                // match the current items.
                this.ObjectState[this._objectStateKey] = eventArgument;
            }

            // Registration comes last so the client receives the selection resolved above.
            ScriptManager.GetCurrent(this.Page).RegisterScriptDescriptors(this);
        }

        /// <summary>
        /// Renders the HTML markup for the Web server control
        /// </summary>
        /// <param name="writer">System.Web.UI.HtmlTextWriter that represents the output stream to render HTML content on the client</param>
        protected override void Render(HtmlTextWriter writer)
        {
            // The wrapper spans let the style sheet place the list and the button separately.
            this.RenderBeginTag(writer);
            writer.WriteLine("<span class=\"dropDownListStyle\">");
            this.DropDownList.RenderControl(writer);
            writer.WriteLine("</span>");
            writer.WriteLine("<span class=\"buttonStyle\">");
            this.Button.RenderControl(writer);
            writer.WriteLine("</span>");
            this.RenderEndTag(writer);
        }

        /// <summary>
        /// Raises the post back
        /// </summary>
        /// <param name="eventArgument">event argument</param>
        public override void RaisePostBackEvent(string eventArgument)
        {
            base.RaisePostBackEvent(eventArgument);

            if (this.SelectionSubmitted != null)
            {
                // The argument is parsed again here rather than reused from OnLoad, so it must
                // keep the "index|value|text" form.
                this.SelectionSubmitted(this, SelectionEventArgs.Parse(eventArgument));
            }
        }
    }
}
