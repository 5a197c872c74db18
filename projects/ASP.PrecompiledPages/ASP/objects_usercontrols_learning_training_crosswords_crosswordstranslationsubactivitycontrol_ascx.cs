/*
 * Builds and renders the translation crosswords sub-activity: a crossword grid, a soft keyboard
 * and a button row with a hidden solution menu button, a hidden confirm button and a popup menu.
 * FrameworkInitialize runs the base setup and then __BuildControlTree, which creates five
 * children, binds each to its inherited field and adds them to Controls in a fixed order. The
 * render delegate it installs writes the wrapper markup and renders the children by index, so adds
 * and indexes must stay in step. The children, their settings and their client script strings
 * match the audio-diffusion sub-activity control; only the whitespace in the markup differs.
 */
namespace ASP {
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    
    
    /// <summary>
    /// Fills the fields inherited from the translation sub-activity base class while the child tree
    /// is built.
    /// </summary>
    public class objects_usercontrols_learning_training_crosswords_crosswordstranslationsubactivitycontrol_ascx : Selvivik.TellMeMore.Web.Learning.CrosswordsTranslationSubActivityControl {
        
        /// <summary>
        /// Shared by all instances; only the first constructor call changes it.
        /// </summary>
        private static bool @__initialized;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public objects_usercontrols_learning_training_crosswords_crosswordstranslationsubactivitycontrol_ascx() {
            this.AppRelativeVirtualPath = "~/Objects/UserControls/Learning/Training/Crosswords/CrosswordsTranslationSubActivityCon" +
                "trol.ascx";
            if ((global::ASP.objects_usercontrols_learning_training_crosswords_crosswordstranslationsubactivitycontrol_ascx.@__initialized == false)) {
                global::ASP.objects_usercontrols_learning_training_crosswords_crosswordstranslationsubactivitycontrol_ascx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Direct cast of the request's profile to DefaultProfile; another profile type throws
        /// InvalidCastException.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// Builds the crossword grid control, Controls[0], rendered first inside contentArea.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private Selvivik.TellMeMore.WebControls.Learning.CrosswordsControl @__BuildControlcrosswordControl() {
            Selvivik.TellMeMore.WebControls.Learning.CrosswordsControl @__ctrl;
            @__ctrl = new Selvivik.TellMeMore.WebControls.Learning.CrosswordsControl();
            this.crosswordControl = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "crosswordControl";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the soft keyboard, Controls[1], at the top of the softKeyboardArea div.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private Selvivik.Web.WebControls.SoftKeyboard @__BuildControltmmSoftKeyboard() {
            Selvivik.Web.WebControls.SoftKeyboard @__ctrl;
            @__ctrl = new Selvivik.Web.WebControls.SoftKeyboard();
            this.tmmSoftKeyboard = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "tmmSoftKeyboard";
            return @__ctrl;
        }

        /// <summary>
        /// Builds the solution button that lives inside the btnSolution div, so it holds no index
        /// in this control's Controls.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private Selvivik.Web.WebControls.SelvivikButton @__BuildControlmbtnSolution() {
            Selvivik.Web.WebControls.SelvivikButton @__ctrl;
            @__ctrl = new Selvivik.Web.WebControls.SelvivikButton();
            this.mbtnSolution = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "mbtnSolution";
            // A click uses $find to look up the client component with the fixed id in this string
            // and calls getCurrentSolution on it; the id is not taken from any control's ClientID.
            @__ctrl.Href = "javascript:$find(\'ctl00_c_t_ctl00_ctl01\').getCurrentSolution();";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the wrapper div, Controls[2]; having no render delegate, it renders its three
        /// children in the order added: whitespace, mbtnSolution, then the arrow link markup.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlbtnSolution() {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.btnSolution = @__ctrl;
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "display:none;float:left;");
            // Hidden and floated left by the inline style set just above; this div is the only
            // child not passed through ApplyStyleSheetSkin.
            @__ctrl.ID = "btnSolution";
            System.Web.UI.IParserAccessor @__parser;
            @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        "));
            Selvivik.Web.WebControls.SelvivikButton @__ctrl1 = this.@__BuildControlmbtnSolution();
            @__parser.AddParsedSubObject(@__ctrl1);
            // The arrow link opens the menu by a fixed client id ending in _popupMenu, which must
            // equal the popup menu's rendered client id for the call to reach it.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        <a class=\"popArrow\" href=\"javascript:$popupMenuManagerInst" +
                        "ance().showMenu(\'ctl00_c_t_ctl00_ctl01_popupMenu\');\"><span>&nbsp;</span></a>\r\n   " +
                        "                     "));
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the confirm button, Controls[3], hidden by an inline display:none.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private Selvivik.Web.WebControls.SelvivikButton @__BuildControlbtnConfirm() {
            Selvivik.Web.WebControls.SelvivikButton @__ctrl;
            @__ctrl = new Selvivik.Web.WebControls.SelvivikButton();
            this.btnConfirm = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "btnConfirm";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "display:none;");
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the popup menu, Controls[4], rendered in a plain div at the end of the button
        /// list.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private Selvivik.Web.WebControls.PopupMenu @__BuildControlpopupMenu() {
            Selvivik.Web.WebControls.PopupMenu @__ctrl;
            @__ctrl = new Selvivik.Web.WebControls.PopupMenu();
            this.popupMenu = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "popupMenu";
            return @__ctrl;
        }
        
        /// <summary>
        /// Adds the five children in the slots Controls[0] to Controls[4] read by
        /// __Render__control1; any change here needs the same change there.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.objects_usercontrols_learning_training_crosswords_crosswordstranslationsubactivitycontrol_ascx @__ctrl) {
            Selvivik.TellMeMore.WebControls.Learning.CrosswordsControl @__ctrl1 = this.@__BuildControlcrosswordControl();
            System.Web.UI.IParserAccessor @__parser;
            @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            Selvivik.Web.WebControls.SoftKeyboard @__ctrl2 = this.@__BuildControltmmSoftKeyboard();
            @__parser.AddParsedSubObject(@__ctrl2);
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl3 = this.@__BuildControlbtnSolution();
            @__parser.AddParsedSubObject(@__ctrl3);
            Selvivik.Web.WebControls.SelvivikButton @__ctrl4 = this.@__BuildControlbtnConfirm();
            @__parser.AddParsedSubObject(@__ctrl4);
            Selvivik.Web.WebControls.PopupMenu @__ctrl5 = this.@__BuildControlpopupMenu();
            @__parser.AddParsedSubObject(@__ctrl5);
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Writes the contentArea div with this ClientID, the grid (0), then softKeyboardArea with
        /// the keyboard (1) and buttonList holding the solution wrapper (2), the confirm button (3)
        /// and a div around the popup menu (4).
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n<div id=\"");
            __w.Write(this.ClientID);
            __w.Write("\" class=\"contentArea\">\r\n\r\n");
            parameterContainer.Controls[0].RenderControl(__w);
            __w.Write("\r\n     <!--SoftKeyBoard start-->\r\n            <div class=\"softKeyboardArea\"> " +
                    "\r\n            ");
            parameterContainer.Controls[1].RenderControl(__w);
            __w.Write("\r\n            <div class=\"buttonList\">\r\n             <!-- the solution menubutton" +
                    " start-->\r\n                        ");
            parameterContainer.Controls[2].RenderControl(__w);
            __w.Write("\r\n                        <!-- the solution menubutton end-->\r\n                 " +
                    "    ");
            parameterContainer.Controls[3].RenderControl(__w);
            __w.Write("\r\n                       \r\n                        <div>\r\n        ");
            // After the menu, the inner div, buttonList and softKeyboardArea close in that order,
            // and contentArea closes after the end marker.
            parameterContainer.Controls[4].RenderControl(__w);
            __w.Write("\r\n        </div>\r\n        </div>\r\n        </div>\r\n            <!--SoftKeyBoa" +
                    "rd end-->\r\n</div>");
        }
        /// <summary>
        /// The base setup runs first; building the tree afterwards also installs the render
        /// delegate on this instance.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            @__BuildControlTree(this);
        }
    }
}
