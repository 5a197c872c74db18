/*
 * Renders a search text box with a button next to it, plus a level drop-down built from Levels and
 * shown as a popup menu. CreateChildControls builds the level menu first, then the search button.
 * RenderContents writes the input, the button, a level label and a caption div that the menu
 * anchors to, with the menu written last. Element ids and CSS names reach the client script
 * through properties marked ExtenderControlProperty. SelectedLevelText is set to the first level
 * while the menu is built.
 */
using System;
using System.Web.UI;
using Selvivik.Web.WebControls;
using System.Collections.ObjectModel;
using AjaxControlToolkit;
using System.Globalization;
using Selvivik.Web.WebControls.SelvivikButtonStrategies;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    /// <summary>
    /// Backing class for the SearchTextAndLevelList control.
    /// </summary>
    [ClientScriptResource("Selvivik.TellMeMore.WebControls.Learning.SearchTextAndLevelList",
        "Selvivik.TellMeMore.WebControls.Learning.ConjugatedVerbs.SearchTextAndLevelList.Script.SearchTextAndLevelList.js")]
    [ToolboxData("<{0}:SearchTextAndLevelList runat=server></{0}:SearchTextAndLevelList>")]
    public class SearchTextAndLevelList: AjaxScriptControlBase
    {
        #region Private members

        /// <summary>
        /// Both stay null until CreateChildControls runs. LevelListId, PopupMenuId and
        /// SearchButtonId read them, so they throw before that point.
        /// </summary>
        private PopupMenu _levelList = null;
        private SelvivikButton _searchButton = null;
        
        /// <summary>
        /// Used as the input's inline onpaste handler. Returning false from an inline DOM handler
        /// cancels the paste, so nothing can be pasted into the search box.
        /// </summary>
        private const string PasteJs = "return false;";

        #endregion

        #region Public properties

        /// <summary>
        /// Default texbox value
        /// </summary>
        [ExtenderControlProperty, ClientPropertyName("defaultInputValue")]
        public string DefaultInputValue { get; set; }
        /// <summary>
        /// SearchButton text
        /// </summary>
        public string SearchButtonText { get; set; }
        /// <summary>
        /// Level text
        /// </summary>
        public string LevelText { get; set; }

        /// <summary>
        /// Level list
        /// </summary>
        public Collection<string> Levels
        {
            get
            {
                // The backing field is initialised and has no setter, so levels are added through
                // this collection before child controls are created.
                return _levels;
            }
        }
        
        #endregion

        #region Public properties

        /// <summary>
        /// Search textbox id
        /// </summary>
        [ExtenderControlProperty, ClientPropertyName("searchTextboxId")]
        public string SearchTextBoxId
        {
            get
            {
                // The id is ClientID followed by "s". RenderContents writes it on the text input.
                return ClientID + ObjectIdPrefix.SearchTextBox;
            }
        }

        /// <summary>
        /// level list id
        /// </summary>
        [ExtenderControlProperty, ClientPropertyName("levelListId")]
        public string LevelListId
        {
            get
            {
                // Returns the same client id as PopupMenuId.
                return _levelList.ClientID;
            }
        }

        /// <summary>
        /// Search button id
        /// </summary>
        [ExtenderControlProperty, ClientPropertyName("searchButtonId")]
        public string SearchButtonId
        {
            get
            {
                return _searchButton.ClientID;
            }
        }

        /// <summary>
        /// Search text normal css
        /// </summary>
        [ExtenderControlProperty, ClientPropertyName("searchTextNormalCss")]
        public string SearchTextNormalCss
        {
            get
            {
                return CssClassName.SearchTextNormal;
            }
        }

        /// <summary>
        /// Drop menu normal css
        /// </summary>
        [ExtenderControlProperty, ClientPropertyName("dropMenuNormalCss")]
        public string DropMenuNormalCss
        {
            get
            {
                return CssClassName.DropMenuNormal;
            }
        }

        /// <summary>
        /// Drop menu rollover css
        /// </summary>
        [ExtenderControlProperty, ClientPropertyName("dropMenuRolloverCss")]
        public string DropMenuRolloverCss
        {
            get
            {
                return CssClassName.DropMenuRollover;
            }
        }

        /// <summary>
        /// Drop menu selected css
        /// </summary>
        [ExtenderControlProperty, ClientPropertyName("dropMenuSelectedCss")]
        public string DropMenuSelectedCss
        {
            get
            {
                return CssClassName.DropMenuSelected;
            }
        }

        /// <summary>
        /// Search text selected css
        /// </summary>
        [ExtenderControlProperty, ClientPropertyName("searchTextSelectedCss")]
        public string SearchTextSelectedCss
        {
            get
            {
                return CssClassName.SearchTextSelected;
            }
        }

        /// <summary>
        /// Popup menu id
        /// </summary>
        [ExtenderControlProperty, ClientPropertyName("popupMenuId")]
        public string PopupMenuId
        {
            get
            {
                return _levelList.ClientID;
            }
        }

        /// <summary>
        /// Menu id
        /// </summary>
        [ExtenderControlProperty, ClientPropertyName("dropdownMenuId")]
        public string DropDownMenuId
        {
            get
            {
                return ClientID + ObjectIdPrefix.DropDownMenuId;
            }
        }

        /// <summary>
        /// Selected level text
        /// </summary>
        [ExtenderControlProperty, ClientPropertyName("selectedLevelText")]
        public string SelectedLevelText { get; set; }

        /// <summary>
        /// Default level text
        /// </summary>
        [ExtenderControlProperty, ClientPropertyName("defaultLevelText")]
        public string DefaultLevelText { get; set; }

        #endregion

        #region Private members

        /// <summary>
        /// Level
        /// </summary>
        private Collection<string> _levels = new Collection<string>();

        #endregion

        #region Private methods

        /// <summary>
        /// Create the drop menu
        /// </summary>
        private void CreateLevelList()
        {
            // The menu is anchored to the caption div whose id is DropDownMenuId.
            _levelList = new PopupMenu() { ID = ObjectIdPrefix.LevelList, CssClass = CssClassName.PopMenu, RelativeBerthAimClientId = DropDownMenuId };
            if (Levels != null)
            {
                for (int i = 0; i < Levels.Count; i++)
                {
                    // The first level overwrites any SelectedLevelText set earlier, so the caption
                    // starts on it. With no levels, SelectedLevelText keeps its earlier value.
                    if (i == 0)
                    {
                        this.SelectedLevelText = Levels[i];
                    }
                    // Menu values are one-based strings: levels ["Beginner", "Advanced"] get the
                    // values "1" and "2".
                    PopupMenuItem menuItem = new PopupMenuItem() { Text = Levels[i], Value = (i + 1).ToString(CultureInfo.CurrentUICulture), CssClass = CssClassName.MenuItem };
                    _levelList.Items.Add(menuItem);
                }
                // The menu joins Controls only inside the null check, so its ClientID is formed
                // under this control.
                this.Controls.Add(_levelList);
            }
        }

        #endregion

        #region Css class and id names

        /// <summary>
        /// Class names written into the markup or handed to the client script as properties.
        /// </summary>
        private struct CssClassName
        {
            public const string Search = "search";
            public const string KeySearch = "keySearch";
            public const string LevelSearch = "levelSearch";
            public const string ButtonNormal = "btnNormal";
            public const string ButtonRollover = "btnRollover";
            public const string SearchTextNormal = "normal";
            public const string SearchTextSelected = "selected";
            public const string PopMenu = "conjugatedVerbsPopupMenu";
            public const string MenuItem = "icoItem pronounceIcoItem";
            public const string DropMenuNormal = "styledDropDownList_DefaultNormalState";
            public const string DropMenuRollover = "styledDropDownList_DefaultRolloverState";
            public const string DropMenuSelected = "styledDropDownList_DefaultSelectedState";
        }

        /// <summary>
        /// Suffixes appended to ClientID (SearchTextBox, DropDownMenuId) or used as child control
        /// IDs (LevelList, SearchButton).
        /// </summary>
        private struct ObjectIdPrefix
        {
            public const string Menu = "m";
            public const string LevelList = "l";
            public const string SearchTextBox = "s";
            public const string SearchButton = "b";
            public const string DropDownMenuId = "d";
        }

        #endregion
        
        #region AjaxControlBase Overrides

        /// <summary>
        /// Specifies the <see cref="HtmlTextWriterTag"/> value that corresponds to this Web server control. This property is used primarily by control developers.
        /// </summary>
        protected override HtmlTextWriterTag TagKey
        {
            get
            {
                return HtmlTextWriterTag.Div;
            }
        }

        /// <summary>
        /// Overridden. Add attributes to render.
        /// </summary>
        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            base.AddAttributesToRender(writer);
        }

        /// <summary>
        /// Create child controls
        /// </summary>
        protected override void CreateChildControls()
        {
            base.CreateChildControls();
            // The level list is built first, so SelectedLevelText is already set before any
            // rendering reads it.
            CreateLevelList();
            // SearchButtonText is read once here, so changing it after the children exist doesn't
            // change the button.
            _searchButton = new SelvivikButton() { Text = SearchButtonText, ID = ObjectIdPrefix.SearchButton, StyleMode = SelvivikButtonStyle.Icon_text };
            _searchButton.SetStrategy(new ClientClickStrategy(""));
            Controls.Add(_searchButton);
            base.ChildControlsCreated = true;
        }

        /// <summary>
        /// Renders the contents of the control to the provided writer. This method is used primarily by control developers.
        /// </summary>
        /// <param name="writer">An HtmlTextWriter that represents the output stream to render HTML content on the client.</param>
        protected override void RenderContents(HtmlTextWriter writer)
        {
            // There is no EnsureChildControls call here, so child controls must already exist;
            // otherwise _searchButton and _levelList are null when rendered.
            writer.AddAttribute(HtmlTextWriterAttribute.Class, CssClassName.Search);
            writer.RenderBeginTag(HtmlTextWriterTag.Div);

            writer.AddAttribute(HtmlTextWriterAttribute.Class, CssClassName.KeySearch);
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "text");
            // The input starts with DefaultInputValue in grey inline colour and the "normal"
            // class.
            writer.AddAttribute(HtmlTextWriterAttribute.Value, this.DefaultInputValue);
            writer.AddAttribute(HtmlTextWriterAttribute.Style, "color:#DCDCDC;");
            writer.AddAttribute(HtmlTextWriterAttribute.Id, SearchTextBoxId);
            writer.AddAttribute(HtmlTextWriterAttribute.Class, CssClassName.SearchTextNormal);
            writer.AddAttribute("onpaste", PasteJs);
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();
            // The button is rendered inside the keySearch div, straight after the input.
            _searchButton.RenderControl(writer);
            writer.RenderEndTag();

            writer.AddAttribute(HtmlTextWriterAttribute.Class, CssClassName.LevelSearch);
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            writer.RenderBeginTag(HtmlTextWriterTag.Span);
            writer.Write(LevelText);
            writer.RenderEndTag();
            // The caption div carries DropDownMenuId, the id the level menu anchors to, and shows
            // the selected level.
            writer.AddAttribute(HtmlTextWriterAttribute.Id, DropDownMenuId);
            writer.AddAttribute(HtmlTextWriterAttribute.Class, CssClassName.DropMenuNormal);
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            writer.Write(SelectedLevelText);
            writer.RenderEndTag();
            writer.RenderEndTag();

            writer.RenderEndTag();

            // The level menu is written last, inside the control's outer div.
            _levelList.RenderControl(writer);
        }

        /// <summary>
        /// Overridden. Perform actual rendering.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            base.RenderBase(writer);

        }

        #endregion
    }
}
