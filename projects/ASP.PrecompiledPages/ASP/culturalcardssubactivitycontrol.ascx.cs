/*
 * Builds a fixed tree of child controls for a user control during initialization, then renders
 * them inside hand-written HTML markup. FrameworkInitialize calls __BuildControlTree, which calls
 * one builder per top-level child in a set order. Each builder creates a control and stores it in
 * a member inherited from the base class, so base-class logic can reach it. It then applies the
 * page's skin, sets the ID and adds any nested children. Render delegates then write literal
 * markup and render children by their position in a Controls collection, so the order in which
 * children are added must match the indices the delegates read. A second namespace holds a factory
 * class whose static methods each return a new instance of one control type.
 */
namespace ASP
{
    using System;
    using System.Web;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using Selvivik.TellMeMore.Controls;
    using Selvivik.TellMeMore.WebControls.Learning;
    using Selvivik.Web.WebControls;

    /// <summary>
    /// Summary description for culturalcardssubactivitycontrol_ascx
    /// </summary>
    public class objects_usercontrols_learning_training_culturalcards_culturalcardssubactivitycontrol_ascx : Selvivik.TellMeMore.Web.Learning.CulturalCardsSubActivityControl
    {
        #region Static Fields

        /// <summary>
        /// Static, so one flag is shared by every instance in the application domain; the first
        /// constructor call sets it and it stays true for later instances.
        /// </summary>
        private static bool __initialized = false;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        ///  objects_usercontrols_learning_training_culturalcards_culturalcardssubactivitycontrol_ascx
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public objects_usercontrols_learning_training_culturalcards_culturalcardssubactivitycontrol_ascx()
        {
            // Relative URLs and theme lookups made through this control resolve against this
            // application-relative path, not against the hosting page's path.
            this.AppRelativeVirtualPath = "~/Objects/UserControls/Learning/Training/CulturalCards/CulturalCardsSubActivityControl.ascx";
            // Runs on every construction, but the body only changes state the first time.
            if ((__initialized == false))
            {
                __initialized = true;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Profile
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                // A direct cast: a profile of another type throws InvalidCastException, while a
                // null profile comes back as null.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Typed access to the running application object; the cast throws if the application
        /// instance is not a global_asax.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// __BuildControlLabelDisplay
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Label __BuildControlLabelDisplay()
        {
            System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Label();
            // The new label is stored in the inherited member before anything else, so the base
            // class sees the same object that ends up in the tree.
            this.LabelDisplay = @__ctrl;
            // The stylesheet-theme skin is applied before any property is set here, so a property
            // assigned afterwards overrides the skin's value.
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            // The ID must be set before the control is added to a parent, because ClientID and
            // FindControl are built from it and the naming container.
            @__ctrl.ID = "LabelDisplay";
            return @__ctrl;
        }

        /// <summary>
        /// __BuildControllblSelectedTheme
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Selvivik.Web.WebControls.SelvivikLabel __BuildControllblSelectedTheme()
        {
            Selvivik.Web.WebControls.SelvivikLabel @__ctrl;
            @__ctrl = new Selvivik.Web.WebControls.SelvivikLabel();
            this.lblSelectedTheme = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblSelectedTheme";
            return @__ctrl;
        }

        /// <summary>
        /// __BuildControlShowThemeMenu
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlShowThemeMenu()
        {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            // The string argument is the tag name, so this control renders as an li element with
            // the attributes added below.
            @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("li");
            this.ShowThemeMenu = @__ctrl;
            @__ctrl.ID = "ShowThemeMenu";
            @__ctrl.Attributes.Add("class", "selectedClass");
            Selvivik.Web.WebControls.SelvivikLabel __ctrl1;
            __ctrl1 = this.__BuildControllblSelectedTheme();
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // The label is this li's only child, which is why __RenderShowThemeMenu can find it at
            // Controls[0].
            __parser.AddParsedSubObject(__ctrl1);
            // The li still writes its own start and end tags, but the delegate replaces its normal
            // child rendering and supplies the content between the tags.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderShowThemeMenu));
            return @__ctrl;
        }

        /// <summary>
        /// __RenderShowThemeMenu
        /// </summary>
        private void __RenderShowThemeMenu(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer)
        {
            // The quotes around the client id are written as &#34; because the href value is
            // already inside double quotes, and a literal quote would end the attribute early. The
            // browser decodes the entity before it runs the script. As an example, for the id
            // "ctl00_x" the call is $find("ctl00_x")._onThemeSelect().
            __w.Write("<a class=\"select\" href=\"javascript:$find(&#34;");
            // This is the ClientID of the whole user control, not of the li, so the script call
            // reaches the client component registered under the control's id.
            __w.Write(this.ClientID);
            __w.Write("&#34;)._onThemeSelect();\">\r\n                ");
            // Renders the selected-theme label inside the anchor; if the li had no children this
            // index would throw ArgumentOutOfRangeException.
            parameterContainer.Controls[0].RenderControl(__w);
            __w.Write("\r\n            </a>");
        }

        /// <summary>
        /// __BuildControlisInterfaceLanguageHidden
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlInputHidden __BuildControlisInterfaceLanguageHidden()
        {
            System.Web.UI.HtmlControls.HtmlInputHidden @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlInputHidden();
            // Stores the hidden input in the inherited member; because it posts back, its value
            // can carry state between the browser and the server.
            this.isInterfaceLanguageHidden = @__ctrl;
            @__ctrl.ID = "isInterfaceLanguageHidden";
            @__ctrl.Attributes.Add("type", "hidden");
            return @__ctrl;
        }

        /// <summary>
        /// __BuildControlFilterArea
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlFilterArea()
        {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.FilterArea = @__ctrl;
            @__ctrl.ID = "FilterArea";
            // FilterArea has no render delegate, so its children render in the order they are
            // added below, literals included.
            @__ctrl.Attributes.Add("class", "research");
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // Static markup between server controls is kept as LiteralControl children; the text
            // is written as given, without encoding.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        <dt class=\"researchItem\">\r\n            <li class=\"title\">\r\n                "));
            System.Web.UI.WebControls.Label __ctrl1;
            __ctrl1 = this.__BuildControlLabelDisplay();
            // Child order inside FilterArea is literal, LabelDisplay, literal, ShowThemeMenu,
            // literal, hidden input, literal; reordering these calls reorders the output HTML.
            __parser.AddParsedSubObject(__ctrl1);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</li>\r\n            "));
            System.Web.UI.HtmlControls.HtmlGenericControl __ctrl2;
            __ctrl2 = this.__BuildControlShowThemeMenu();
            __parser.AddParsedSubObject(__ctrl2);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            "));
            System.Web.UI.HtmlControls.HtmlInputHidden __ctrl3;
            __ctrl3 = this.__BuildControlisInterfaceLanguageHidden();
            __parser.AddParsedSubObject(__ctrl3);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        </dt>\r\n    "));
            return @__ctrl;
        }

        /// <summary>
        /// __BuildControlSummaryCards
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Selvivik.Web.WebControls.SelvivikButton __BuildControlSummaryCards()
        {
            Selvivik.Web.WebControls.SelvivikButton @__ctrl;
            @__ctrl = new Selvivik.Web.WebControls.SelvivikButton();
            this.SummaryCards = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "SummaryCards";
            return @__ctrl;
        }

        /// <summary>
        /// __BuildControlCompleteCards
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Selvivik.Web.WebControls.SelvivikButton __BuildControlCompleteCards()
        {
            Selvivik.Web.WebControls.SelvivikButton @__ctrl;
            @__ctrl = new Selvivik.Web.WebControls.SelvivikButton();
            this.CompleteCards = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "CompleteCards";
            return @__ctrl;
        }

        /// <summary>
        /// __BuildControlTabAreaId
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlTabAreaId()
        {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.TabAreaId = @__ctrl;
            @__ctrl.ID = "TabAreaId";
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // TabAreaId also renders its children in order, placing each of the two buttons inside
            // its own li of the option list.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        <ul class=\"option\">\r\n            <li>\r\n                "));
            Selvivik.Web.WebControls.SelvivikButton __ctrl1;
            // Each button builder stores its button in an inherited member before it is added
            // here, so click handling can be wired to the same object.
            __ctrl1 = this.__BuildControlSummaryCards();
            __parser.AddParsedSubObject(__ctrl1);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            </li>\r\n            <li>\r\n                "));
            Selvivik.Web.WebControls.SelvivikButton __ctrl2;
            __ctrl2 = this.__BuildControlCompleteCards();
            __parser.AddParsedSubObject(__ctrl2);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            </li>\r\n        </ul>\r\n    "));
            return @__ctrl;
        }

        /// <summary>
        /// __BuildControlImageTitle
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlImageTitle()
        {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.ImageTitle = @__ctrl;
            @__ctrl.ID = "ImageTitle";
            @__ctrl.Attributes.Add("class", "imageTitle");
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // ImageTitle starts out holding only a whitespace literal; it has no other children
            // here.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            "));
            return @__ctrl;
        }

        /// <summary>
        /// __BuildControlThemeImage
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Image __BuildControlThemeImage()
        {
            System.Web.UI.WebControls.Image @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Image();
            this.ThemeImage = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "ThemeImage";
            return @__ctrl;
        }

        /// <summary>
        /// __BuildControlImageArea
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Label __BuildControlImageArea()
        {
            System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Label();
            this.ImageArea = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            // Set after the skin is applied, so this CSS class wins over any CssClass the skin
            // supplies.
            @__ctrl.CssClass = "image";
            @__ctrl.ID = "ImageArea";
            System.Web.UI.WebControls.Image __ctrl1;
            __ctrl1 = this.__BuildControlThemeImage();
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // The theme image becomes the label's only child, so the rendered span wraps the img
            // element.
            __parser.AddParsedSubObject(__ctrl1);
            return @__ctrl;
        }

        /// <summary>
        /// __BuildControlVideoPlayerControlBar
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Selvivik.TellMeMore.WebControls.Learning.VideoPlayerControlBar __BuildControlVideoPlayerControlBar()
        {
            Selvivik.TellMeMore.WebControls.Learning.VideoPlayerControlBar @__ctrl;
            @__ctrl = new Selvivik.TellMeMore.WebControls.Learning.VideoPlayerControlBar();
            this.VideoPlayerControlBar = @__ctrl;
            // The skin is applied to the video bar the same way as to the other web controls,
            // before its ID is set.
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "VideoPlayerControlBar";
            return @__ctrl;
        }

        /// <summary>
        /// __BuildControlThemeTitle
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Label __BuildControlThemeTitle()
        {
            System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Label();
            this.ThemeTitle = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "ThemeTitle";
            return @__ctrl;
        }

        /// <summary>
        /// __BuildControlCulturalCardTitle
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Label __BuildControlCulturalCardTitle()
        {
            System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Label();
            this.CulturalCardTitle = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            // CulturalCardTitle and KeywordTitle get fixed CSS classes after skinning; ThemeTitle
            // and KeywordArea keep whatever the skin gives them.
            @__ctrl.CssClass = "special";
            @__ctrl.ID = "CulturalCardTitle";
            return @__ctrl;
        }

        /// <summary>
        /// __BuildControlLinkToMap
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.HyperLink __BuildControlLinkToMap()
        {
            System.Web.UI.WebControls.HyperLink @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.HyperLink();
            this.LinkToMap = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "LinkToMap";
            // An invisible control writes nothing when rendered, so index 7 in __Render__control1
            // produces no output until code sets Visible to true.
            @__ctrl.Visible = false;
            return @__ctrl;
        }

        /// <summary>
        /// __BuildControlKeywordTitle
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Label __BuildControlKeywordTitle()
        {
            System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Label();
            this.KeywordTitle = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.CssClass = "keyword";
            @__ctrl.ID = "KeywordTitle";
            return @__ctrl;
        }

        /// <summary>
        /// __BuildControlKeywordArea
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Label __BuildControlKeywordArea()
        {
            System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Label();
            this.KeywordArea = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "KeywordArea";
            return @__ctrl;
        }

        /// <summary>
        /// __BuildControlScriptHeader
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlScriptHeader()
        {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.ScriptHeader = @__ctrl;
            @__ctrl.ID = "ScriptHeader";
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                    "));
            return @__ctrl;
        }

        /// <summary>
        /// __BuildControldisplayButotn
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlAnchor __BuildControldisplayButotn()
        {
            System.Web.UI.HtmlControls.HtmlAnchor @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlAnchor();
            this.displayButotn = @__ctrl;
            @__ctrl.Attributes.Add("class", "popUp");
            // An href of just the javascript: scheme means a click runs no script by default and
            // does not navigate.
            @__ctrl.HRef = "javascript:";
            @__ctrl.ID = "displayButotn";
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // The span's start and end tags come from two separate literals, with the ScriptHeader
            // div rendered between them, so the div sits inside the span.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("<span>\r\n                    "));
            System.Web.UI.HtmlControls.HtmlGenericControl __ctrl1;
            __ctrl1 = this.__BuildControlScriptHeader();
            __parser.AddParsedSubObject(__ctrl1);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                </span>"));
            return @__ctrl;
        }

        /// <summary>
        /// __BuildControlScriptSummaryText
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlScriptSummaryText()
        {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("div");
            // ScriptSummaryText and ScriptCompleteText each begin with only whitespace and are
            // nested in ScriptText in that order.
            this.ScriptSummaryText = @__ctrl;
            @__ctrl.ID = "ScriptSummaryText";
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                    "));
            return @__ctrl;
        }

        /// <summary>
        /// __BuildControlScriptCompleteText
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlScriptCompleteText()
        {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.ScriptCompleteText = @__ctrl;
            @__ctrl.ID = "ScriptCompleteText";
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                    "));
            return @__ctrl;
        }

        /// <summary>
        /// __BuildControlScriptText
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlScriptText()
        {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.ScriptText = @__ctrl;
            @__ctrl.ID = "ScriptText";
            // Unlike its two inner divs, ScriptText carries a class attribute.
            @__ctrl.Attributes.Add("class", "scriptText");
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                    "));
            System.Web.UI.HtmlControls.HtmlGenericControl __ctrl1;
            __ctrl1 = this.__BuildControlScriptSummaryText();
            __parser.AddParsedSubObject(__ctrl1);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                    "));
            System.Web.UI.HtmlControls.HtmlGenericControl __ctrl2;
            __ctrl2 = this.__BuildControlScriptCompleteText();
            __parser.AddParsedSubObject(__ctrl2);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                "));
            return @__ctrl;
        }

        /// <summary>
        /// __BuildControlPopupMenuThemes
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Selvivik.Web.WebControls.PopupMenu __BuildControlPopupMenuThemes()
        {
            Selvivik.Web.WebControls.PopupMenu @__ctrl;
            @__ctrl = new Selvivik.Web.WebControls.PopupMenu();
            this.PopupMenuThemes = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "PopupMenuThemes";
            // Removing the handler before adding it keeps exactly one subscription even if this
            // builder runs again on the same instance; removing a handler that is not attached
            // does nothing.
            @__ctrl.ItemClicked -= new System.EventHandler<Selvivik.Web.WebControls.PopupMenuClickedEventArgs>(this.ThemeItem_Click);
            // ThemeItem_Click comes from the base class and runs when the menu raises ItemClicked.
            @__ctrl.ItemClicked += new System.EventHandler<Selvivik.Web.WebControls.PopupMenuClickedEventArgs>(this.ThemeItem_Click);
            return @__ctrl;
        }

        /// <summary>
        /// __BuildControlPopupMenuThemesT
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private Selvivik.Web.WebControls.PopupMenu __BuildControlPopupMenuThemesT()
        {
            Selvivik.Web.WebControls.PopupMenu @__ctrl;
            @__ctrl = new Selvivik.Web.WebControls.PopupMenu();
            this.PopupMenuThemesT = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "PopupMenuThemesT";
            @__ctrl.ItemClicked -= new System.EventHandler<Selvivik.Web.WebControls.PopupMenuClickedEventArgs>(this.ThemeItem_Click);
            // Both popup menus are wired to the same ThemeItem_Click handler, so a click on either
            // one follows the same path.
            @__ctrl.ItemClicked += new System.EventHandler<Selvivik.Web.WebControls.PopupMenuClickedEventArgs>(this.ThemeItem_Click);
            return @__ctrl;
        }

        /// <summary>
        /// __BuildControlTree
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(@objects_usercontrols_learning_training_culturalcards_culturalcardssubactivitycontrol_ascx @__ctrl)
        {
            System.Web.UI.HtmlControls.HtmlGenericControl __ctrl1;
            // The order of the adds below sets the indices read by __Render__control1: 0
            // FilterArea, 1 TabAreaId, 2 ImageTitle, 3 ImageArea, 4 VideoPlayerControlBar, 5
            // ThemeTitle, 6 CulturalCardTitle, 7 LinkToMap, 8 KeywordTitle, 9 KeywordArea, 10
            // displayButotn, 11 ScriptText, 12 PopupMenuThemes, 13 PopupMenuThemesT.
            __ctrl1 = this.__BuildControlFilterArea();
            // The parameter is this control itself, passed in from FrameworkInitialize, so the
            // children land in this control's own Controls collection.
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            __parser.AddParsedSubObject(__ctrl1);
            System.Web.UI.HtmlControls.HtmlGenericControl __ctrl2;
            __ctrl2 = this.__BuildControlTabAreaId();
            __parser.AddParsedSubObject(__ctrl2);
            System.Web.UI.HtmlControls.HtmlGenericControl __ctrl3;
            __ctrl3 = this.__BuildControlImageTitle();
            __parser.AddParsedSubObject(__ctrl3);
            System.Web.UI.WebControls.Label __ctrl4;
            __ctrl4 = this.__BuildControlImageArea();
            __parser.AddParsedSubObject(__ctrl4);
            Selvivik.TellMeMore.WebControls.Learning.VideoPlayerControlBar __ctrl5;
            __ctrl5 = this.__BuildControlVideoPlayerControlBar();
            __parser.AddParsedSubObject(__ctrl5);
            System.Web.UI.WebControls.Label __ctrl6;
            __ctrl6 = this.__BuildControlThemeTitle();
            __parser.AddParsedSubObject(__ctrl6);
            System.Web.UI.WebControls.Label __ctrl7;
            __ctrl7 = this.__BuildControlCulturalCardTitle();
            __parser.AddParsedSubObject(__ctrl7);
            System.Web.UI.WebControls.HyperLink __ctrl8;
            __ctrl8 = this.__BuildControlLinkToMap();
            __parser.AddParsedSubObject(__ctrl8);
            System.Web.UI.WebControls.Label __ctrl9;
            __ctrl9 = this.__BuildControlKeywordTitle();
            __parser.AddParsedSubObject(__ctrl9);
            System.Web.UI.WebControls.Label __ctrl10;
            __ctrl10 = this.__BuildControlKeywordArea();
            __parser.AddParsedSubObject(__ctrl10);
            System.Web.UI.HtmlControls.HtmlAnchor __ctrl11;
            __ctrl11 = this.__BuildControldisplayButotn();
            __parser.AddParsedSubObject(__ctrl11);
            System.Web.UI.HtmlControls.HtmlGenericControl __ctrl12;
            __ctrl12 = this.__BuildControlScriptText();
            __parser.AddParsedSubObject(__ctrl12);
            Selvivik.Web.WebControls.PopupMenu __ctrl13;
            __ctrl13 = this.__BuildControlPopupMenuThemes();
            __parser.AddParsedSubObject(__ctrl13);
            Selvivik.Web.WebControls.PopupMenu __ctrl14;
            __ctrl14 = this.__BuildControlPopupMenuThemesT();
            __parser.AddParsedSubObject(__ctrl14);
            // Set after all fourteen children are added; from now on the delegate, not the default
            // child loop, decides where each child appears in the markup.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }

        /// <summary>
        /// __Render__control1
        /// </summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer)
        {
            // parameterContainer is this control, so Controls[i] below are the children in the
            // order __BuildControlTree added them.
            __w.Write("\r\n<div id=\"");
            // The outer div's id is the same ClientID string used in the $find call, so client
            // script can use one value for both the element and the component.
            __w.Write(this.ClientID);
            __w.Write("\">\r\n    ");
            // Adding, removing or reordering children in Controls before render shifts these
            // indices and puts the wrong control in each slot; an index past the end throws
            // ArgumentOutOfRangeException.
            parameterContainer.Controls[0].RenderControl(__w);
            __w.Write("\r\n    ");
            parameterContainer.Controls[1].RenderControl(__w);
            __w.Write("\r\n    <div class=\"contentArea\">\r\n        <div class=\"left\">\r\n            ");
            parameterContainer.Controls[2].RenderControl(__w);
            __w.Write("\r\n            ");
            parameterContainer.Controls[3].RenderControl(__w);
            // visibility: hidden hides the video bar but keeps its space in the layout, unlike
            // display: none.
            __w.Write("\r\n            <div id=\"videoPlayBar\" class=\"videoPlayBar\" style=\"visibility: hidden\">\r\n                ");
            // The video player bar is index 4, so it is the only control inside the hidden
            // videoPlayBar wrapper.
            parameterContainer.Controls[4].RenderControl(__w);
            __w.Write("\r\n            </div>\r\n        </div>\r\n        <div class=\"text\">\r\n            <div class=\"title\">\r\n                ");
            parameterContainer.Controls[5].RenderControl(__w);
            __w.Write("\r\n                ");
            parameterContainer.Controls[6].RenderControl(__w);
            __w.Write("\r\n                ");
            // Index 7 is LinkToMap, which renders nothing while it stays invisible, leaving only
            // the line break after the titles.
            parameterContainer.Controls[7].RenderControl(__w);
            __w.Write("\r\n                <br />\r\n            </div>\r\n            <div class=\"letter\">\r\n                ");
            parameterContainer.Controls[8].RenderControl(__w);
            __w.Write("\r\n                ");
            parameterContainer.Controls[9].RenderControl(__w);
            __w.Write("</div>\r\n            <div class=\"script\">\r\n                ");
            // Index 10 is the popUp anchor and index 11 the ScriptText div; both go inside the
            // script block.
            parameterContainer.Controls[10].RenderControl(__w);
            __w.Write("\r\n                ");
            parameterContainer.Controls[11].RenderControl(__w);
            __w.Write("\r\n            </div>\r\n        </div>\r\n    </div>\r\n    ");
            // The two popup menus are rendered last, outside contentArea but still inside the
            // outer div.
            parameterContainer.Controls[12].RenderControl(__w);
            __w.Write("\r\n    ");
            parameterContainer.Controls[13].RenderControl(__w);
            __w.Write("\r\n</div>\r\n");
        }

        /// <summary>
        /// FrameworkInitialize
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize()
        {
            // The base class initializes first, then the child tree is built, so the children and
            // inherited members exist before the Init and Load events run.
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
        }

        #endregion
    }
}

namespace __ASP
{

    /// <summary>
    /// FastObjectFactory_app_web_ocslils_
    /// </summary>
    internal class FastObjectFactory_app_web_ocslils_
    {
        /// <summary>
        /// A private constructor with only static methods means the class is used through its
        /// static methods and never instantiated from outside.
        /// </summary>
        private FastObjectFactory_app_web_ocslils_()
        {
        }

        /// <summary>
        /// Create_ASP_objects_usercontrols_learning_training_culturalcards_culturalcardactivitycontrol_ascx
        /// </summary>
        private static object Create_ASP_objects_usercontrols_learning_training_culturalcards_culturalcardactivitycontrol_ascx()
        {
            // Each call returns a fresh instance typed as object; the caller must cast it to the
            // control type it expects.
            return new global::ASP.objects_usercontrols_learning_training_culturalcards_culturalcardactivitycontrol_ascx();
        }

        /// <summary>
        /// Create_ASP_objects_usercontrols_learning_training_culturalcards_culturalcardsactivitycontrol_ascx
        /// </summary>
        private static object Create_ASP_objects_usercontrols_learning_training_culturalcards_culturalcardsactivitycontrol_ascx()
        {
            return new global::ASP.objects_usercontrols_learning_training_culturalcards_culturalcardsactivitycontrol_ascx();
        }

        /// <summary>
        /// Create_ASP_objects_usercontrols_learning_training_culturalcards_culturalcardssubactivitycontrol_ascx
        /// </summary>
        private static object Create_ASP_objects_usercontrols_learning_training_culturalcards_culturalcardssubactivitycontrol_ascx()
        {
            // Creates the control defined above, so every call runs its constructor, which sets
            // the virtual path before the control is used.
            return new global::ASP.objects_usercontrols_learning_training_culturalcards_culturalcardssubactivitycontrol_ascx();
        }
    }
}
