namespace Selvivik.Web.WebControls
{
    using System;
    using System.Collections.Specialized;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using Selvivik.Types;
    using System.Globalization;

    /// <summary>
    /// SelvivikTextBox.
    /// </summary>
    public class SelvivikTextBox : AjaxScriptControlBase, IInputControl, IPostBackDataHandler
    {
        private TextBox _textBox;
        private Label _lblBrowse;
        private HiddenField _hiddenValue;
        private TextBoxMode _textMode;
        private int _maxLength;
        private bool _readOnly;
        private bool _hidden;
        private bool _autoPostBack;
        private static readonly object EventTextChanged = new object();

        #region Constructors and Fields

        /// <summary>
        /// Default constructor.
        /// </summary>
        public SelvivikTextBox()
            : this(string.Empty)
        {
        }

        private string _valueDataType = string.Empty;
        private ViewMode _viewMode = ViewMode.Insert;

        /// <summary>
        /// Initializes a new instance of the <see cref="SelvivikTextBox"/> class.
        /// </summary>
        public SelvivikTextBox(string uniqueObjectId)
            : base(uniqueObjectId)
        {
        }

        #endregion

        #region IPostBackDataHandler Members

        /// <summary>
        /// Load the post data.
        /// </summary>
        /// <param name="postDataKey">key of the posted value</param>
        /// <param name="postCollection">collection of posted values</param>
        /// <returns>true if the text changed</returns>
        bool IPostBackDataHandler.LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            string postTextValue = postCollection[postDataKey];
            string bodyTextValue = this.Text;

            // A read-only box ignores posted text, so the page cannot change it and no TextChanged
            // is raised.
            if (!this._readOnly)
            {
                // A null current value counts as changed, so the first post of any value, even an
                // empty one, raises TextChanged.
                if (bodyTextValue == null || bodyTextValue != postTextValue)
                {
                    this.Text = postTextValue;

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// To raise post data changed event.
        /// </summary>
        void IPostBackDataHandler.RaisePostDataChangedEvent()
        {
            this.OnTextChanged(EventArgs.Empty);
        }

        #endregion

        #region IInputControl Members

        /// <summary>
        /// Gets or sets the ID of the textbox control.
        /// </summary>
        public string Id
        {
            get
            {
                return this.ID;
            }
            set
            {
                this.ID = value;
            }
        }

        /// <summary>
        /// Gets or sets the Text property for textbox.
        /// </summary>
        public string Text
        {
            get
            {
                object text;
                this.ObjectState.TryGetValue("Text", out text);

                // A missing key or a non-string value both yield null.
                return text as string;
            }
            set
            {
                this.ObjectState["Text"] = value;
            }
        }

        /// <summary>
        /// The TextMode property for textbox.
        /// Default is TextMode.SingleLine.
        /// </summary>
        public TextBoxMode TextMode
        {
            get { return this._textMode; }
            set { this._textMode = value; }
        }

        /// <summary>
        /// The Maxlength property.
        /// </summary>
        public int MaxLength
        {
            get { return this._maxLength; }
            set { this._maxLength = value; }
        }

        /// <summary>
        /// The ReadOnly attribute.
        /// </summary>
        public bool ReadOnly
        {
            get { return this._readOnly; }
            set { this._readOnly = value; }
        }

        /// <summary>
        /// The Value property for textbox.
        /// </summary>
        public object Value
        {
            get
            {
                // The comparison is against the full type name, for example "System.DateTime"; any
                // other name returns the raw text.
                if (typeof(SelvivikId).ToString().Equals(this.ValueDataType))
                {
                    return new SelvivikId(Text);
                }
                else if (typeof(DateTime).ToString().Equals(this.ValueDataType))
                {
                    // Text is parsed with the UI culture and throws when it is null or not a date
                    // in that culture.
                    return DateTime.Parse(Text, CultureInfo.CurrentUICulture);
                }
                else
                {
                    return Text;
                }
            }
            set
            {
                SelvivikId id = value as SelvivikId;
                if (id != null)
                {
                    this.Text = id.Value;
                }
                else if (value is DateTime)
                {
                    // The date is formatted with the UI culture, the same culture used when
                    // reading back.
                    this.Text = ((DateTime)value).ToString(CultureInfo.CurrentUICulture);
                }
                else
                {
                    // A null value clears the text.
                    this.Text = value == null ? null : value.ToString();
                }
            }
        }

        /// <summary>
        /// Property ValueDataType of SelvivikTextBox class.
        /// </summary>
        public string ValueDataType
        {
            get
            {
                object obj;
                bool bSuccess = this.ObjectState.TryGetValue("ValueDataType", out obj);
                // Without a stored value the field is used, which holds the value of the last set
                // on this instance or empty.
                if (!bSuccess)
                {
                    return this._valueDataType;
                }

                return obj as string;
            }
            set
            {
                this._valueDataType = value;
                this.ObjectState["ValueDataType"] = value;
            }
        }

        /// <summary>
        /// Property Hidden of SelvivikTextBox class.
        /// </summary>
        public bool Hidden
        {
            get { return this._hidden; }
            set { this._hidden = value; }
        }

        /// <summary>
        /// Property ViewMode of SelvivikTextBox class.
        /// </summary>
        public ViewMode ViewMode
        {
            get { return this._viewMode; }
            set { this._viewMode = value; }
        }

        /// <summary>
        /// Property AutoPostBack of SelvivikTextBox class.
        /// </summary>
        public bool AutoPostBack
        {
            get { return this._autoPostBack; }
            set { this._autoPostBack = value; }
        }
        #endregion

        #region Render methods.

        /// <summary>
        /// Adds span additional attributes to the rendering.
        /// </summary>
        protected override void AddAttributesToRender(System.Web.UI.HtmlTextWriter writer)
        {
            // Hidden takes priority over ViewMode, so a hidden box renders as a hidden field even
            // in Browse mode.
            if (this.Hidden)
            {
                // create a new hidden value and render it
                this._hiddenValue = new HiddenField();
                this._hiddenValue.ID = this.UniqueID;
                this._hiddenValue.Value = this.Text;
            }
            else if (this.ViewMode == ViewMode.Browse)
            {
                this._lblBrowse = new Label();
                this._lblBrowse.ID = this.UniqueID;
                // The text is encoded because a Label writes its text as raw markup.
                this._lblBrowse.Text = HttpUtility.HtmlEncode(this.Text);
            }
            else
            {
                // create new text box and set attributes for it
                this._textBox = new TextBox();
                if (AutoPostBack)
                {
                    // The post back is deferred with setTimeout so the change event finishes
                    // before the page posts.
                    writer.AddAttribute(HtmlTextWriterAttribute.Onchange, string.Format(CultureInfo.CurrentCulture, "setTimeout('__doPostBack(\\'{0}\\',\\'\\')', 0)", this.UniqueID));
                }

                // The name is set to UniqueID so the posted value comes back under the key
                // LoadPostData reads.
                writer.AddAttribute(HtmlTextWriterAttribute.Name, this.UniqueID);
                this._textBox.Text = this.Text;
                this._textBox.TextMode = this._textMode;
                this._textBox.MaxLength = this._maxLength;
                this._textBox.ReadOnly = this._readOnly;
            }

            base.AddAttributesToRender(writer);
        }

        /// <summary>
        /// Renders the contents of the control to the specified writer.
        /// </summary>
        /// <param name="writer">An Html text writer which represents the output stream to render html content on the client.</param>
        protected override void Render(HtmlTextWriter writer)
        {
            // The child is created in AddAttributesToRender, so it must run before the child is
            // rendered or the field is still null.
            this.AddAttributesToRender(writer);

            if (this.Hidden)
            {
                this._hiddenValue.RenderControl(writer);
            }
            else if (this.ViewMode == ViewMode.Browse)
            {
                this._lblBrowse.RenderControl(writer);
            }
            else
            {
                this._textBox.RenderControl(writer);
            }
        }

        #endregion

        /// <summary>
        /// Occurs when the text property is changed and posted back to the server.
        /// </summary>
        public event EventHandler TextChanged
        {
            add
            {
                this.Events.AddHandler(EventTextChanged, value);
            }
            remove
            {
                this.Events.RemoveHandler(EventTextChanged, value);
            }
        }

        /// <summary>
        /// Raises the TextChanged event.
        /// </summary>
        protected virtual void OnTextChanged(EventArgs e)
        {
            // Handlers are kept in the Events list, so instances without subscribers store no
            // delegate.
            EventHandler handler = this.Events[EventTextChanged] as EventHandler;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}
