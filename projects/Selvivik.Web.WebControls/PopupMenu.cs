using System;
using System.ComponentModel.Design;
using System.Collections.ObjectModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.Design;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using System.Web.Script.Serialization;
using AjaxControlToolkit;
using Selvivik.Web.WebControls;

namespace Selvivik.Web.WebControls {
    /// <summary>
    /// Renders an empty container plus a hidden anchor, and publishes the nested items as JSON; the
    /// client script builds the menu from that JSON, and item clicks post back as a path of
    /// indexes.
    /// </summary>
    [ClientScriptResourceAttribute("Selvivik.Web.WebControls.PopupMenu", "Selvivik.Web.WebControls.PopupMenu.PopupMenu.js")]
    public class PopupMenu : AjaxScriptControlBase, IPostBackEventHandler {

        /// <summary>
        /// Placeholders: {0} client id of the menu div, {1} css class, {2} display value, {3} id of
        /// the hidden anchor. The anchor stays in the layout flow but is invisible, so it can serve
        /// as a target="_blank" link.
        /// </summary>
        private const string HTML_FORMAT = "<div id=\"{0}\" class=\"{1}\" style=\"display:{2};\"></div><a id=\"{3}\" target=\"_blank\" rel=\"pdf\" style=\"display:block;visibility:hidden;position:absolute;\"></a>";

        /// <summary>
        /// a collection for the menus
        /// </summary>
        public Collection<PopupMenuItem> Items {
            get {
                // The collection is created once and written back into state, so items added
                // through the returned reference persist for the rest of the request.
                Collection<PopupMenuItem> items = this.GetStateValue<Collection<PopupMenuItem>>(
                    "Items", null);
                if(items == null) {
                    items = new Collection<PopupMenuItem>();
                    this.SetStateValue<Collection<PopupMenuItem>>("Items", items);
                }
                return items;
            }
        }

        [ExtenderControlProperty()]
        [ClientPropertyName("serverId")]
        public string ServerId {
            // UniqueID rather than ClientID, because postbacks are routed to IPostBackEventHandler
            // by the unique id.
            get { return this.UniqueID; }
        }

        [ExtenderControlProperty()]
        [ClientPropertyName("pdfLinkProxyId")]
        public string PdfLinkProxyId {
            // The "|" separator cannot occur in a ClientID, so this id cannot collide with another
            // control's id.
            get { return this.ClientID + "|" + "PdfLinkProxy"; }
        }

        /// <summary>
        /// the serialized items for the JScript
        /// </summary>
        [ExtenderControlProperty()]
        [ClientPropertyName("jsonItems")]
        public string JsonItems {
            get {
                // The whole item tree, children and attributes included, is serialized on every
                // read; a cycle in the item tree would break serialization.
                JavaScriptSerializer jss = new JavaScriptSerializer();

                return jss.Serialize(this.Items);
            }
        }

        /// <summary>
        /// set it to true to show the popup menu
        /// </summary>
        public bool Display {
            get {
                return this.GetStateValue<bool>("Display", false);
            }
            set {
                this.SetStateValue<bool>("Display", value);
            }
        }

        /// <summary>
        /// if is absolute position
        /// </summary>
        [ClientPropertyName("isAbsolutePosition")]
        [ExtenderControlProperty()]
        public bool IsAbsolutePosition {
            get {
                return this.GetStateValue<bool>("IsAbsolutePosition", false);
            }
            set {
                this.SetStateValue<bool>("IsAbsolutePosition", value);
            }
        }

        /// <summary>
        /// the absolute x position
        /// </summary>
        [ExtenderControlProperty()]
        [ClientPropertyName("absolutePositionX")]
        public int AbsolutePositionX {
            get {
                // -1 means no explicit position has been set.
                return this.GetStateValue<int>("AbsolutePositionX", -1);
            }
            set {
                this.SetStateValue<int>("AbsolutePositionX", value);
            }
        }

        /// <summary>
        /// the absolute y position
        /// </summary>
        [ExtenderControlProperty()]
        [ClientPropertyName("absolutePositionY")]
        public int AbsolutePositionY {
            get {
                return this.GetStateValue<int>("AbsolutePositionY", -1);
            }
            set {
                this.SetStateValue<int>("AbsolutePositionY", value);
            }
        }

        [ClientPropertyName("anchorByMouse")]
        [ExtenderControlProperty()]
        public bool AnchorByMouse {
            get {
                return this.GetStateValue<bool>("AnchorByMouse", false);
            }
            set {
                this.SetStateValue<bool>("AnchorByMouse", value);
            }
        }

        public BerthPosition BerthPosition {
            get {
                // Defaults to LeftBottom when no value has been stored.
                return this.GetStateValue<BerthPosition>("BerthPosition", Selvivik.Web.WebControls.BerthPosition.LeftBottom);
            }
            set {
                this.SetStateValue<BerthPosition>("BerthPosition", value);
            }
        }

        [ExtenderControlProperty()]
        [ClientPropertyName("relativeBerthPosition")]
        public int RelativeBerthPosition {
            get {
                // The client receives the enum's numeric value, so reordering or renumbering
                // BerthPosition changes what the script sees.
                return (int)this.BerthPosition;
            }
        }

        [ExtenderControlProperty()]
        [ClientPropertyName("relativeAimId")]
        public string RelativeBerthAimClientId {
            get {
                return this.GetStateValue<string>("RelativeBerthAimClientId", string.Empty);
            }
            set {
                this.SetStateValue<string>("RelativeBerthAimClientId", value);
            }
        }

        [ClientPropertyName("isSettingMinWidthReferAim")]
        [ExtenderControlProperty()]
        public bool IsSettingMinWidthReferAim { get; set; }

        [ClientPropertyName("cssClass")]
        [ExtenderControlProperty()]
        public string CssClass {
            get {
                return this.GetStateValue<string>("CssClass", string.Empty);
            }
            set {
                this.SetStateValue<string>("CssClass", value);
            }
        }

        [ExtenderControlProperty()]
        [ClientPropertyName("isKeepingRawPosition")]
        public bool IsKeepingRawPosition { get; set; }

        public event EventHandler<PopupMenuClickedEventArgs> ItemClicked;
        /// <summary>
        /// An empty argument is ignored. Otherwise handlers receive the resolved item, which may be
        /// null when the path does not resolve.
        /// </summary>
        public void RaisePostBackEvent(string eventArgument) {
            if(string.IsNullOrEmpty(eventArgument)) {
                return;
            }

            PopupMenuClickedEventArgs e = new PopupMenuClickedEventArgs(this.FindItem(eventArgument));
            if(this.ItemClicked != null) {
                this.ItemClicked(this, e);
            }
        }

        /// <summary>
        /// find the item by the serial calculation
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public PopupMenuItem FindItem(string index) {
            // The argument is a "|"-separated index path whose first segment is skipped, e.g.
            // "x|2|0" gives Items[2].Items[0]. A non-numeric segment throws FormatException; a
            // negative index throws from the collection.
            string[] serial = index.Split('|');
            Collection<PopupMenuItem> items = this.Items;
            PopupMenuItem result = null;
            for(int i = 1; i < serial.Length; i++) {
                int currentIndex = Convert.ToInt32(serial[i], System.Globalization.CultureInfo.InvariantCulture);
                if(currentIndex < items.Count) {
                    result = items[currentIndex];
                    items = result.Items;
                } else {
                    // An index past the end at any depth gives null instead of throwing. A path
                    // with no index segments also gives null.
                    return null; //error
                }
            }

            return result;
        }

        protected override void OnPreRender(EventArgs e) {
            base.OnPreRender(e);
            // Throws NullReferenceException if the page has no ScriptManager.
            ScriptManager sMgr = ScriptManager.GetCurrent(this.Page);
            sMgr.RegisterScriptDescriptors(this);
        }

        protected override void Render(HtmlTextWriter writer) {
            string display = "none";
            if(Display) {
                display = "block";
            }
            // Only the markup is written; items are sent to the client through the JsonItems
            // script property.
            writer.Write(HTML_FORMAT, this.ClientID, this.CssClass, display, this.PdfLinkProxyId);
        }
    }

    /// <summary>
    /// Serializable, so the item tree can be kept in control state; everything it holds must also
    /// be serializable.
    /// </summary>
    [Serializable()]
    public class PopupMenuItem : IAttributeAccessor {
        private bool _usePostBack;

        /// <summary>
        /// set true to let the item behaves like a link
        /// </summary>
        public bool IsLink { get; set; }

        /// <summary>
        /// the href url of link
        /// </summary>
        public string LinkHref { get; set; }

        /// <summary>
        /// the target of the link. set it to _blank could open a new window
        /// </summary>
        public string LinkTarget { get; set; }

        /// <summary>
        /// the value of the link
        /// </summary>
        public string LinkValue { get; set; }

        /// <summary>
        /// the rel="..." attribute of the link
        /// </summary>
        public string LinkRelationship { get; set; }

        /// <summary>
        /// a unique string for the item, you could query the client api with it
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// the displayed text
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// the value
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// set special css style to this item (the default style uesed if not asigned)
        /// </summary>
        public string CssClass { get; set; }

        /// <summary>
        /// the css style for the icon
        /// </summary>
        public string IconCssClass { get; set; }

        /// <summary>
        /// the highlight style (mouse over style) for the item
        /// </summary>
        public string HighlightCssClass { get; set; }

        /// <summary>
        /// the url of the icon
        /// </summary>
        public string IconUrl { get; set; }

        /// <summary>
        /// set true to prevent the menu from closing on item clicked
        /// </summary>
        public bool IsKeepingMenuOnClick { get; set; }

        /// <summary>
        /// the separator
        /// </summary>
        public bool IsSeparator { get; set; }

        /// <summary>
        /// hide the item
        /// </summary>
        public bool Visible { get; set; }

        /// <summary>
        /// if the item is hidden
        /// </summary>
        public bool IsHide { get; set; }

        /// <summary>
        /// the children items
        /// </summary>
        public Collection<PopupMenuItem> Items {
            get {
                return this._items;
            }
        }

        /// <summary>
        /// the items' attributes, will be generated as [Attribute Key]="[Attribute Value]"
        /// </summary>
        public Collection<KeyValuePair<string, string>> ElementAttributes {
            get {
                return this._elementAttributes;
            }
        }

        /// <summary>
        /// add after-click attribute to this item
        /// notice, the attribute will be only effect during the refresh period
        /// </summary>
        /// <param name="attributeName"></param>
        /// <param name="attributeValue"></param>
        public void AddElementAttribute(string attributeName, string attributeValue) {
            // Duplicate names are allowed. GetElementAttribute returns the first match, so a later
            // value for the same name is never read back.
            this._elementAttributes.Add(new KeyValuePair<string, string>(attributeName, attributeValue));
        }

        public string GetElementAttribute(string attributeName) {
            foreach(KeyValuePair<string, string> attribute in this._elementAttributes) {
                if(attribute.Key == attributeName) {
                    return attribute.Value;
                }
            }
            // Null means no attribute with this name; matching uses ordinal, case-sensitive
            // equality.
            return null;
        }

        /// <summary>
        /// set it to true to make this menu behavers like a button, and raise serverside click event
        /// </summary>
        public bool UsePostBack {
            get {
                // if the item contains children, post back always false
                if(this._items != null && this._items.Count > 0) {
                    return false;
                }

                return this._usePostBack;
            }
            set {
                this._usePostBack = value;
            }
        }

        public string ClientClickedJSFunction {
            get;
            set;
        }

        #region IAttributeAccessor Members

        /// <summary>
        /// if to disable the element
        /// </summary>
        public bool Disable { get; set; }

        /// <summary>
        /// get attribute with key
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public string GetAttribute(string key) {
            return this.GetElementAttribute(key);
        }

        public void SetAttribute(string key, string value) {
            // This appends rather than replaces, so repeated sets of one key keep the first value
            // visible to GetAttribute.
            this.AddElementAttribute(key, value);
        }

        #endregion
        private Collection<PopupMenuItem> _items = new Collection<PopupMenuItem>();
        private Collection<KeyValuePair<string, string>> _elementAttributes = new Collection<KeyValuePair<string, string>>();
    }

    /// <summary>
    /// PopupMenu clicked the event args
    /// </summary>
    [Serializable()]
    public class PopupMenuClickedEventArgs : EventArgs {
        public PopupMenuClickedEventArgs() { }

        public PopupMenuClickedEventArgs(PopupMenuItem clickedItem) {
            this._clickedItem = clickedItem;
        }

        private PopupMenuItem _clickedItem;

        public PopupMenuItem ClickedItem {
            get {
                return this._clickedItem;
            }
        }
    }
}
