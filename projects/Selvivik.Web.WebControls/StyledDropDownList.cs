namespace Selvivik.Web.WebControls
{
    using System;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Web.Script.Serialization;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using AjaxControlToolkit;

    /// <summary>
    /// Implement StyledDropDownList.
    /// </summary>
    [ClientScriptResource("Selvivik.Web.WebControls.StyledDropDownList", "Selvivik.Web.WebControls.StyledDropDownList.StyledDropDownList.js")]
    public class StyledDropDownList : AjaxScriptControlBase
    {
        /// <summary>
        /// List of items in this control
        /// </summary>
        protected Collection<StyledDropDownListItem> _items;

        /// <summary>
        /// Occurs when the SelectedIndex property changes, either by direct assignment or by selection of an item in the list.
        /// </summary>
        public event EventHandler<SelectionEventArgs> SelectedIndexChanged;

        /// <summary>
        /// Initializes a new instance of the StyledDropDownList class
        /// </summary>
        public StyledDropDownList()
            : base(HtmlTextWriterTag.Div)
        {
            // Items exist only in memory; they must be added again on every request before
            // PreRender, or the list is empty.
            this._items = new Collection<StyledDropDownListItem>();
        }

        /// <summary>
        /// Gets or sets the name of the CSS class with normal state
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("normalStateCssClass")]
        public string NormalStateCssClass { get; set; }

        /// <summary>
        /// Gets or sets the name of the CSS class with highlighted state
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("highlightedStateCssClass")]
        public string HighlightedStateCssClass { get; set; }

        /// <summary>
        /// Gets or sets the name of the CSS class with selected state
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("selectedStateCssClass")]
        public string SelectedStateCssClass { get; set; }

        /// <summary>
        /// Gets or sets the name of the CSS class with rollover state
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("rolloverStateCssClass")]
        public string RolloverStateCssClass { get; set; }

        /// <summary>
        /// Gets or sets the name of the CSS class with disabled state
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("disabledStateCssClass")]
        public string DisabledStateCssClass { get; set; }

        /// <summary>
        /// Gets or sets the name of the CSS class for text with normal state
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("normalStateTextCssClass")]
        public string NormalStateTextCssClass { get; set; }

        /// <summary>
        /// Gets or sets the name of the CSS class for text with highlighted state
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("highlightedStateTextCssClass")]
        public string HighlightedStateTextCssClass { get; set; }

        /// <summary>
        /// Gets or sets the name of the CSS class for text with selected state
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("selectedStateTextCssClass")]
        public string SelectedStateTextCssClass { get; set; }

        /// <summary>
        /// Gets or sets the name of the CSS class for text with rollover state
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("rolloverStateTextCssClass")]
        public string RolloverStateTextCssClass { get; set; }

        /// <summary>
        /// Gets or sets the name of the CSS class for text with disabled state
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("disabledStateTextCssClass")]
        public string DisabledStateTextCssClass { get; set; }

        /// <summary>
        /// Gets or sets the name of the popup menu CSS class
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("popupMenuCssClass")]
        public string PopupMenuCssClass { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether is this control enabled
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("isEnabled")]
        public bool IsEnabled { get; set; }

        /// <summary>
        /// Gets the JSON String value of all Styled drop down list items
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("items")]
        public string Items
        {
            get
            {
                JavaScriptSerializer serializer = new JavaScriptSerializer();
                // The whole collection is sent to the client as JSON each time descriptors are
                // built, for example [{"Text":"French","Value":"fr"}].
                return serializer.Serialize(this._items);
            }
        }

        /// <summary>
        /// Gets the unique id
        /// </summary>
        [ClientPropertyName("uniqueId")]
        [ExtenderControlProperty]
        public string UniqueIdentity
        {
            get
            {
                // The client uses this name as the post back target, so it must match what the
                // server routes back to this control.
                return this.UniqueID;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to use the automatic post back feature
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("autoPostBack")]
        public bool AutoPostBack { get; set; }

        /// <summary>
        /// Gets or sets the client-side script that executes when the SelectedIndex property changes between posts to the server
        /// </summary>
        [ExtenderControlEvent(true)]
        [ClientPropertyName("selectedIndexChanged")]
        public string OnClientSelectedIndexChanged { get; set; }

        /// <summary>
        /// Gets or sets the text value
        /// </summary>
        [ClientPropertyName("text")]
        [ExtenderControlProperty]
        public string Text { get; set; }

        /// <summary>
        /// Handles the Load event
        /// </summary>
        /// <param name="e">An System.EventArgs object that contains the event data</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Each class defaults only when empty, so a class set in markup or before Load wins
            // over the defaults.
            if (string.IsNullOrEmpty(this.NormalStateCssClass))
            {
                this.NormalStateCssClass = "styledDropDownList_DefaultNormalState";
            }

            if (string.IsNullOrEmpty(this.NormalStateTextCssClass))
            {
                this.NormalStateTextCssClass = "styledDropDownList_DefaultNormalStateText";
            }

            if (string.IsNullOrEmpty(this.HighlightedStateCssClass))
            {
                this.HighlightedStateCssClass = "styledDropDownList_DefaultHighlightedState";
            }

            if (string.IsNullOrEmpty(this.HighlightedStateTextCssClass))
            {
                this.HighlightedStateTextCssClass = "styledDropDownList_DefaultHighlightedStateText";
            }

            if (string.IsNullOrEmpty(this.SelectedStateCssClass))
            {
                this.SelectedStateCssClass = "styledDropDownList_DefaultSelectedState";
            }

            if (string.IsNullOrEmpty(this.SelectedStateTextCssClass))
            {
                this.SelectedStateTextCssClass = "styledDropDownList_DefaultSelectedStateText";
            }

            if (string.IsNullOrEmpty(this.RolloverStateCssClass))
            {
                this.RolloverStateCssClass = "styledDropDownList_DefaultRolloverState";
            }

            if (string.IsNullOrEmpty(this.RolloverStateTextCssClass))
            {
                this.RolloverStateTextCssClass = "styledDropDownList_DefaultRolloverStateText";
            }

            if (string.IsNullOrEmpty(this.DisabledStateCssClass))
            {
                this.DisabledStateCssClass = "styledDropDownList_DefaultDisabledState";
            }

            if (string.IsNullOrEmpty(this.DisabledStateTextCssClass))
            {
                this.DisabledStateTextCssClass = "styledDropDownList_DefaultDisabledStateText";
            }

            if (string.IsNullOrEmpty(this.PopupMenuCssClass))
            {
                this.PopupMenuCssClass = "styledDropDownList_DefaultPopupMenuStyle";
            }
        }

        #region Methods as client script references.

        /// <summary>
        /// Add script reference.
        /// </summary>
        /// <param name="reference">script reference to add</param>
        protected void AddScriptReference(ScriptReference reference)
        {
            ScriptManager manager = ScriptManager.GetCurrent(Page);

            // Without a ScriptManager on the page the reference is silently skipped.
            if (manager == null)
            {
                return;
            }

            // The check keeps the same reference from being registered twice when several lists
            // share a page.
            if (!manager.Scripts.Contains(reference))
            {
                manager.Scripts.Add(reference);
            }
        }
        #endregion

        #region Render

        /// <summary>
        /// Raise prerender event.
        /// </summary>
        /// <param name="e">event argument</param>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
        }

        /// <summary>
        /// Render to writer
        /// </summary>
        /// <param name="writer">writer to render to</param>
        protected override void Render(HtmlTextWriter writer)
        {
            this.RenderBase(writer);
        }
        #endregion

        #region Handle collection

        /// <summary>
        /// Adds the specified item to the end of the list
        /// </summary>
        /// <param name="item">Item to append to the end of the list</param>
        public void AddNewItem(StyledDropDownListItem item)
        {
            this._items.Add(item);
        }

        /// <summary>
        /// Removes all items from the list
        /// </summary>
        public void ClearItems()
        {
            this._items.Clear();
        }

        /// <summary>
        /// Removes the specified item from the list
        /// </summary>
        /// <param name="item">Item to remove from the list</param>
        public void RemoveItem(StyledDropDownListItem item)
        {
            this._items.Remove(item);
        }

        /// <summary>
        /// Removes an item at the specified index
        /// </summary>
        /// <param name="index">Position at which to remove an item from the list</param>
        public void RemoveItemAt(int index)
        {
            // An index outside the collection throws ArgumentOutOfRangeException.
            this._items.RemoveAt(index);
        }

        /// <summary>
        /// Gets all items in this list
        /// </summary>
        /// <returns>list of items</returns>
        public Collection<StyledDropDownListItem> GetItems()
        {
            // The live collection is returned, so changes made by the caller affect what is
            // rendered.
            return this._items;
        }
        #endregion

        /// <summary>
        /// Handles the post back and raises the SelectedIndexChanged event
        /// </summary>
        /// <param name="eventArgument">event handler arguments</param>
        public override void RaisePostBackEvent(string eventArgument)
        {
            // The argument must hold at least three '|'-separated parts with an integer first;
            // otherwise parsing or indexing throws, and a '|' inside the value or text shifts the
            // parts.
            string[] args = eventArgument.Split('|');
            int selectedIndex = int.Parse(args[0], CultureInfo.CurrentCulture);
            string value = args[1];
            string text = args[2];

            if (this.SelectedIndexChanged != null)
            {
                SelectionEventArgs eventArg = new SelectionEventArgs
                {
                    SelectedIndex = selectedIndex,
                    SelectedValue = value,
                    SelectedText = text
                };

                this.SelectedIndexChanged(this, eventArg);
            }
        }
    }
}
