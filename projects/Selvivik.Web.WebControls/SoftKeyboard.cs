/*
 * Server control for an on-screen keyboard of special characters, aimed at an input control by id.
 * The constructor seeds 22 default symbols and settings. RenderContents turns Characters into at
 * most two <p> rows of <i> keys plus a matching run of <b></b> breakers, optionally fills
 * TemplateHtml with them, and then either writes the HTML once for all shared keyboards or hands
 * it to the client as KeyboardHtml. Shared keyboards find the one holding the HTML through
 * KeyboardBaseId, read from Page.Items, so the first shared keyboard has to render before the
 * others.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Globalization;
using System.Text;
using System.Web.Script.Serialization;
using System.Web.UI;
using System.Web.UI.Design;
using AjaxControlToolkit;

namespace Selvivik.Web.WebControls {
    [ClientScriptResource("Selvivik.Web.WebControls.SoftKeyboard", "Selvivik.Web.WebControls.SoftKeyboard.Script.SoftKeyboard.js")]
    [Designer("Selvivik.Web.WebControls.SoftKeyboardDesigner, Selvivik.Web.WebControls.Learning")]
    public class SoftKeyboard: AjaxScriptControlBase, ISoftKeyboard {
        /// <summary>
        /// The key serves both as a client-script-block flag and as a Page.Items key that holds the
        /// first keyboard's client id.
        /// </summary>
        private const string KeyboardLoadedFlag = "__KeyboardLoadedFlag";
        /// <summary>
        /// Defaults: 22 punctuation keys, embedded display, auto hide and auto highlight on, shared
        /// keyboard on; MaxRowKeysCount stays 0 and ShowCloseButton false, so all keys fall in one
        /// row unless a page changes them.
        /// </summary>
        public SoftKeyboard() {
            Collection<char> tempCharacters = new Collection<char>();
            // Add charactors
            tempCharacters.Add('~');
            tempCharacters.Add('`');
            tempCharacters.Add('!');
            tempCharacters.Add('@');
            tempCharacters.Add('#');
            tempCharacters.Add('$');
            tempCharacters.Add('%');
            tempCharacters.Add('^');
            tempCharacters.Add('&');
            tempCharacters.Add('*');
            tempCharacters.Add('(');
            tempCharacters.Add(')');
            tempCharacters.Add('_');
            tempCharacters.Add('-');
            tempCharacters.Add('+');
            tempCharacters.Add('=');
            tempCharacters.Add('{');
            tempCharacters.Add('}');
            tempCharacters.Add('[');
            tempCharacters.Add(']');
            tempCharacters.Add('<');
            tempCharacters.Add('>');

            // Pages may replace the whole collection; it must not be null, since rendering reads
            // its Count.
            this.Characters = tempCharacters;
            this.DisplayMode = DisplayMode.Embedded;
            this.AutoHide = true;
            this.AutoHighlight = true;
            this.ShareKeyboard = true;
        }

        #region PUBLIC MEMBERS
        /// <summary>
        /// the characters of the keys
        /// </summary>
        public Collection<char> Characters { get; set; }

        /// <summary>
        /// the Textbox id to inject special character
        /// </summary>
        [ExtenderControlProperty()]
        [IDReferenceProperty]
        [ClientPropertyName("inputId")]
        public string InputControlId { get; set; }

        /// <summary>
        /// position reference 
        /// </summary>
        [ExtenderControlProperty()]
        [IDReferenceProperty]
        [ClientPropertyName("positionId")]
        public string PositionControlId { get; set; }

        /// <summary>
        /// the base keyboard control id 
        /// </summary>
        [ExtenderControlProperty()]
        [ClientPropertyName("kbBaseId")]
        public string KeyboardBaseId { get; private set; }


        /// <summary>
        /// DisplayMode: Embedded, Floating
        /// </summary>
        [ExtenderControlProperty()]
        [ClientPropertyName("displayMode")]
        public DisplayMode DisplayMode { get; set; }

        /// <summary>
        /// Auto hidden ?
        /// </summary>
        [ExtenderControlProperty()]
        [ClientPropertyName("autoHide")]
        public bool AutoHide { get; set; }

        /// <summary>
        /// Auto highlight ?
        /// </summary>
        [ExtenderControlProperty()]
        [ClientPropertyName("autoHighlight")]
        public bool AutoHighlight { get; set; }

        /// <summary>
        /// Show close button ?
        /// </summary>
        [ExtenderControlProperty()]
        [ClientPropertyName("showCloseButton")]
        public bool ShowCloseButton { get; set; }

        /// <summary>
        /// the compiled html of keyboard
        /// </summary>
        [ExtenderControlProperty()]
        [ClientPropertyName("kbHtml")]
        public string KeyboardHtml { get; private set; }

        /// <summary>
        /// Share the keyboard
        /// </summary>
        [Category("Selvivik")]
        [Bindable(true)]
        [Browsable(true)]
        [ExtenderControlProperty()]
        [ClientPropertyName("shareKb")]
        public bool ShareKeyboard { get; set; }

        /// <summary>
        /// Max Row Keys Count
        /// </summary>
        [ExtenderControlProperty()]
        [ClientPropertyName("maxRowKeysCount")]
        public int MaxRowKeysCount { get; set; }

        /// <summary>
        /// if average layout for rows
        /// </summary>
        [ClientPropertyName("isAverageLayout")]
        [ExtenderControlProperty()]
        public bool IsAverageLayout { get; set; }

        /// <summary>
        /// the template html of the keyboard
        /// </summary>
        public string TemplateHtml { get; set; }

        #endregion

        #region OVERRIDE
        /// <summary>
        /// Override AddAttributesToRender
        /// </summary>
        /// <param name="writer"></param>
        protected override void AddAttributesToRender(HtmlTextWriter writer) {
            base.AddAttributesToRender(writer);
            // The element starts hidden in every display mode; with no characters it is also made
            // invisible.
            writer.AddAttribute("iskeyboard", "true");
            writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
            if(this.Characters.Count == 0) {
                writer.AddStyleAttribute(HtmlTextWriterStyle.Visibility, "hidden");
            }
        }

        /// <summary>
        /// Override RenderContents
        /// </summary>
        /// <param name="writer"></param>
        protected override void RenderContents(HtmlTextWriter writer) {
            base.RenderContents(writer);

            StringBuilder holder = new StringBuilder();
            StringBuilder holder2 = new StringBuilder();
            string breaker = "<b></b>";

            // Rows split only when MaxRowKeysCount is positive, and at most once, because each
            // check fires at a single index, so there are never more than two rows.
            bool isNeedLimittingCount = this.MaxRowKeysCount > 0;
            bool isNewRow = false;
            bool isNeedProcessHolder2 = false;

            // For example 5 characters give a break at ceil(2.5)=3, so 3 keys and then 2; with
            // average layout MaxRowKeysCount only has to be positive, its value is not used.
            int averageLayoutBreakpoint = (int)Math.Ceiling(((float)this.Characters.Count / 2)); // 平均分布在两行中间, 如18/2=9, 第一行9个，第二行18-9=9个，只针对非常多的符号
            holder.Append("<p>");

            #region Keyboard keys
            for(int i = 0; i < this.Characters.Count; i++) {
                if(isNeedLimittingCount) {
                    if(this.IsAverageLayout) {
                        if(i == averageLayoutBreakpoint) {
                            isNewRow = true;
                            isNeedProcessHolder2 = true;
                        }
                    } else {
                        // The first row holds exactly MaxRowKeysCount keys and all the rest go
                        // into the second, e.g. 10 with 22 characters gives 10 and 12; a limit at
                        // or above the count leaves one row.
                        if(i == this.MaxRowKeysCount) {
                            isNewRow = true;
                            isNeedProcessHolder2 = true;
                        }
                    }
                }

                if(isNewRow) {
                    holder.Append("</p><p>");
                }

                // Not neceesary to add <b></b> to all <p>s except the first. <b></b> marks the end of Variant1.
                if(!isNeedProcessHolder2) {
                    // isNeedProcessHolder2 never resets, so holder2 gets one breaker per first-row
                    // key, e.g. ten <b></b> for a first row of 10.
                    holder2.Append(breaker);
                }

                holder.Append("<i>");
                holder.Append(this.Characters[i]);
                holder.Append("</i>");

                // Reset so that only the key at the break index opens a new row.
                isNewRow = false;
            }

            holder.Append("</p>");
            string variant1 = holder.ToString();
            // A first row of one key (1 or 2 characters with average layout) gets a second
            // breaker, so holder2 never holds exactly one; with no characters it stays empty.
            if(holder2.Length == breaker.Length) {
                holder2.Append(breaker);
            }
            #endregion

            if(!string.IsNullOrEmpty(this.TemplateHtml)) {
                // TemplateHtml is a composite format string: {0} receives the rows and {1} the
                // breakers, and any literal braces in it must be doubled or string.Format throws
                // FormatException.
                variant1 = string.Format(CultureInfo.CurrentUICulture, this.TemplateHtml, variant1, holder2.ToString());
            }

            if(this.ShareKeyboard) {
                // The flag is keyed by the runtime type, so each subclass has its own first
                // keyboard, while Page.Items has a single slot that each such first keyboard
                // overwrites.
                if(!this.Page.ClientScript.IsClientScriptBlockRegistered(this.GetType(), KeyboardLoadedFlag)) {
                    // Page.Items lives for the current request only, so each page reads the id of
                    // its own first keyboard.
                    this.Page.Items[KeyboardLoadedFlag] = this.KeyboardBaseId = this.ClientID;

                    // Only this keyboard writes key HTML; later shared keyboards write no keys.
                    writer.Write(variant1);
                    // The three-argument overload adds no script tags, so this empty block emits
                    // nothing and serves only as the per-request flag.
                    this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(), KeyboardLoadedFlag, string.Empty);
                } else {
                    // Later keyboards take the stored id; the as cast yields null if the slot
                    // holds no string.
                    this.KeyboardBaseId = this.Page.Items[KeyboardLoadedFlag] as string;
                }
            } else {
                // An unshared keyboard carries its own HTML to the client through KeyboardHtml and
                // writes it into the page only on the design surface.
                this.KeyboardHtml = variant1;
                if(this.DesignMode) {
                    writer.Write(variant1);
                }
            }
        }

        /// <summary>
        /// Override Render
        /// </summary>
        /// <param name="writer"></param>
        protected override void Render(HtmlTextWriter writer) {
            base.RenderBase(writer);
        }
        #endregion

        #region EVENTS
        [ExtenderControlEvent()]
        [ClientPropertyName("onInputting")]
        public string OnClientInputting {
            // A ClientInputting handler wins: its string form is returned and any string set
            // directly is ignored while the handler is set.
            get {
                if(this.ClientInputting != null) {
                    return this.ClientInputting.ToString();
                }

                return this._onClientInputting; 
            }
            set { this._onClientInputting = value; }
        }
        string _onClientInputting;


        /// <summary>
        /// ClientInputting property
        /// </summary>
        public ClientEventHandler ClientInputting { get; set; }

        [ExtenderControlEvent()]
        [ClientPropertyName("onInputted")]
        public string OnClientInputted {
            // Same precedence as OnClientInputting: ClientInputted wins over the stored string.
            get {
                if(this.ClientInputted != null) {
                    return this.ClientInputted.ToString();
                }

                return this._onClientInputted; 
            }
            set { this._onClientInputted = value; }
        }
        string _onClientInputted;

        /// <summary>
        /// ClientInputted property
        /// </summary>
        public ClientEventHandler ClientInputted { get; set; }
        #endregion
    }
}
