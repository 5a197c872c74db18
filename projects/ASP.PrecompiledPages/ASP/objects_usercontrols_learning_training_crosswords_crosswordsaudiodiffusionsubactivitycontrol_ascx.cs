/*
 * Builds and renders the audio-diffusion crosswords sub-activity: a crossword grid, a soft
 * keyboard and a button row with a solution menu button, a confirm button and a popup menu.
 * FrameworkInitialize runs the base setup and then __BuildControlTree, which creates five
 * children, stores each in its inherited field and adds them to Controls in a fixed order. The
 * render delegate installed there writes the wrapper markup and renders each child by its index,
 * so that order and those indexes must stay in step. The solution wrapper and the confirm button
 * both start hidden through inline styles.
 */
namespace ASP {
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    
    
    /// <summary>
    /// Fills the fields inherited from the sub-activity base class (crosswordControl,
    /// tmmSoftKeyboard, btnSolution, mbtnSolution, btnConfirm, popupMenu) while the child tree is
    /// built.
    /// </summary>
    public class objects_usercontrols_learning_training_crosswords_crosswordsaudiodiffusionsubactivitycontrol_ascx : Selvivik.TellMeMore.Web.Learning.CrosswordsAudioDiffusionSubActivityControl {
        
        /// <summary>
        /// Shared by all instances; only the first constructor call changes it, from false to true.
        /// </summary>
        private static bool @__initialized;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public objects_usercontrols_learning_training_crosswords_crosswordsaudiodiffusionsubactivitycontrol_ascx() {
            this.AppRelativeVirtualPath = "~/Objects/UserControls/Learning/Training/Crosswords/CrosswordsAudioDiffusionSubActi" +
                "vityControl.ascx";
            if ((global::ASP.objects_usercontrols_learning_training_crosswords_crosswordsaudiodiffusionsubactivitycontrol_ascx.@__initialized == false)) {
                global::ASP.objects_usercontrols_learning_training_crosswords_crosswordsaudiodiffusionsubactivitycontrol_ascx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Direct cast of the request's profile to DefaultProfile, which throws
        /// InvalidCastException for any other profile type.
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
        /// Builds the crossword grid control, Controls[0], rendered first inside the contentArea
        /// div.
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
        /// Builds the soft keyboard, Controls[1], the first thing written inside the
        /// softKeyboardArea div.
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
        /// Builds the solution button; it is added inside the btnSolution div, not to this control,
        /// so it takes no index in this control's Controls.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private Selvivik.Web.WebControls.SelvivikButton @__BuildControlmbtnSolution() {
            Selvivik.Web.WebControls.SelvivikButton @__ctrl;
            @__ctrl = new Selvivik.Web.WebControls.SelvivikButton();
            this.mbtnSolution = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "mbtnSolution";
            // A click runs client script that uses $find to look up the client component whose id
            // is the fixed string given here and calls its getCurrentSolution method; that id is
            // written out literally, not taken from any control's ClientID.
            @__ctrl.Href = "javascript:$find(\'ctl00_c_t_ctl00_ctl01\').getCurrentSolution();";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the div that wraps the solution button, Controls[2]; it has no render delegate,
        /// so its three children (whitespace, mbtnSolution, then the arrow link markup) render in
        /// the order they are added.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlbtnSolution() {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.btnSolution = @__ctrl;
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "display:none;float:left;");
            // The inline style set just above hides the div and floats it left; unlike the other
            // children, this div is not passed through ApplyStyleSheetSkin.
            @__ctrl.ID = "btnSolution";
            System.Web.UI.IParserAccessor @__parser;
            @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        "));
            Selvivik.Web.WebControls.SelvivikButton @__ctrl1 = this.@__BuildControlmbtnSolution();
            @__parser.AddParsedSubObject(@__ctrl1);
            // The arrow link calls showMenu with a fixed client id that ends in _popupMenu, so it
            // only opens the menu when the popup menu's rendered client id equals that string.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        <a class=\"popArrow\" href=\"javascript:$popupMenuManagerInst" +
                        "ance().showMenu(\'ctl00_c_t_ctl00_ctl01_popupMenu\');\"><span>&nbsp;</span></a>\r\n   " +
                        "                     "));
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the confirm button, Controls[3]; the inline display:none is set after its ID, so
        /// it starts hidden.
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
        /// Builds the popup menu, Controls[4], rendered inside a plain div at the end of the button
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
        /// Adds the five children in the slots Controls[0] to Controls[4] that __Render__control1
        /// reads; any change here has to be mirrored there.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.objects_usercontrols_learning_training_crosswords_crosswordsaudiodiffusionsubactivitycontrol_ascx @__ctrl) {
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
        /// Writes a div with this control's ClientID and class contentArea, the grid (0), then the
        /// softKeyboardArea div holding the keyboard (1) and a buttonList div with the solution
        /// wrapper (2), the confirm button (3) and a plain div around the popup menu (4).
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n<div id=\"");
            __w.Write(this.ClientID);
            __w.Write("\" class=\"contentArea\">\r\n");
            parameterContainer.Controls[0].RenderControl(__w);
            __w.Write("\r\n<!--SoftKeyBoard start-->\r\n<div class=\"softKeyboardArea\"> \r\n");
            parameterContainer.Controls[1].RenderControl(__w);
            __w.Write("\r\n <div class=\"buttonList\">\r\n                         <!-- the solutio" +
                    "n menubutton start-->\r\n                        ");
            parameterContainer.Controls[2].RenderControl(__w);
            __w.Write("\r\n                        <!-- the solution menubutton end-->\r\n              " +
                    "       ");
            parameterContainer.Controls[3].RenderControl(__w);
            __w.Write("\r\n\r\n                        <div>\r\n        ");
            parameterContainer.Controls[4].RenderControl(__w);
            // Closes the inner div, buttonList and softKeyboardArea in that order, then after the
            // end marker the contentArea div.
            __w.Write("\r\n        </div>\r\n        </div>\r\n</div>\r\n<!--SoftKeyBoard end-->\r\n</div>\r\n\r\n\r\n");
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // The base setup must run before the tree is built, which also installs the render
            // delegate on this instance.
            base.FrameworkInitialize();
            @__BuildControlTree(this);
        }
    }
}
