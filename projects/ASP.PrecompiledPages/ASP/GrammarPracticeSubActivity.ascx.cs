/*
 * Builds and renders one grammar practice question as a small answer form. FrameworkInitialize
 * calls __BuildControlTree, which creates four children: the question label, a soft keyboard and
 * two buttons. Each child is stored in its field and added in a fixed order. The render delegate
 * writes the question and answer markup, including a plain HTML input, an analysis paragraph and a
 * solution span whose ids come from base class properties, and renders the children by index, so
 * the build order and those indices must match.
 */
#pragma warning disable 1591

namespace ASP
{
    
    
    /// <summary>
    ///GrammarPracticeSubActivity class.
    ///</summary>
    /// <remarks>
    ///Auto-generated class.
    ///</remarks>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class objects_usercontrols_learning_training_grammarpractice_grammarpracticesubactivity_ascx : global::Selvivik.TellMeMore.Web.Learning.GrammarPracticeSubActivity {
        
        /// <summary>
        /// Gives typed access to the request's profile; the cast throws if the configured profile
        /// is not a DefaultProfile.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Gives typed access to the application object; the cast requires it to be the global_asax
        /// class.
        /// </summary>
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        #region Control Tree
        /// <summary>
        /// Like the other builders, this one creates the control, stores it in its field, applies
        /// the page's skin and then sets the ID.
        /// </summary>
        private global::System.Web.UI.WebControls.Label __BuildControllblQuestion() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Label();
            this.lblQuestion = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblQuestion";
            return @__ctrl;
        }
        
        private global::Selvivik.Web.WebControls.SoftKeyboard __BuildControltmmSoftKeyboard() {
            global::Selvivik.Web.WebControls.SoftKeyboard @__ctrl;
            @__ctrl = new global::Selvivik.Web.WebControls.SoftKeyboard();
            this.tmmSoftKeyboard = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "tmmSoftKeyboard";
            // The keyboard uses the three-row display mode; because this is set after the skin, it
            // overrides any skin value for that property.
            @__ctrl.DisplayMode = global::Selvivik.Web.WebControls.DisplayMode.Three_Rows;
            return @__ctrl;
        }
        
        private global::Selvivik.Web.WebControls.SelvivikButton __BuildControlbtnSolution() {
            global::Selvivik.Web.WebControls.SelvivikButton @__ctrl;
            @__ctrl = new global::Selvivik.Web.WebControls.SelvivikButton();
            this.btnSolution = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "btnSolution";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "display: none;");
            return @__ctrl;
        }
        
        private global::Selvivik.Web.WebControls.SelvivikButton __BuildControlbtnCorrection() {
            global::Selvivik.Web.WebControls.SelvivikButton @__ctrl;
            @__ctrl = new global::Selvivik.Web.WebControls.SelvivikButton();
            this.btnCorrection = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "btnCorrection";
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "display: none;");
            return @__ctrl;
        }
        
        /// <summary>
        /// Child indices: 0 question label, 1 soft keyboard, 2 solution button, 3 correction
        /// button; the render method depends on exactly this order.
        /// </summary>
        private void __BuildControlTree(global::ASP.objects_usercontrols_learning_training_grammarpractice_grammarpracticesubactivity_ascx @__ctrl) {
            global::System.Web.UI.IParserAccessor @__parser = (global::System.Web.UI.IParserAccessor)@__ctrl;
            global::System.Web.UI.WebControls.Label @__ctrl1 = this.__BuildControllblQuestion();
            @__parser.AddParsedSubObject(@__ctrl1);
            global::Selvivik.Web.WebControls.SoftKeyboard @__ctrl2 = this.__BuildControltmmSoftKeyboard();
            @__parser.AddParsedSubObject(@__ctrl2);
            global::Selvivik.Web.WebControls.SelvivikButton @__ctrl3 = this.__BuildControlbtnSolution();
            @__parser.AddParsedSubObject(@__ctrl3);
            global::Selvivik.Web.WebControls.SelvivikButton @__ctrl4 = this.__BuildControlbtnCorrection();
            @__parser.AddParsedSubObject(@__ctrl4);
            // The render delegate replaces default child rendering, so each child appears only
            // where __Render__control1 places it.
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        private void __Render__control1(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n<div id=\"");
            
            #line 16 "..\..\Objects\UserControls\Learning\Training\GrammarPractice\GrammarPracticeSubActivity.ascx"
            // The outer div takes this instance's ClientID, so several sub-activities on one page
            // get distinct ids.
            __w.Write(this.ClientID);
            
            #line default
            #line hidden
            // The outer div also carries a custom issub="true" attribute, and the question label
            // is placed inside the questionInner paragraph.
            @__w.Write("\" issub=\"true\">\r\n    <div class=\"questionAndAnswer\">\r\n        <div class=\"questionArea\">\r" +
                    "\n            <div class=\"questionInner\">\r\n                <p>\r\n                  " +
                    "  ");
            
            #line 20 "..\..\Objects\UserControls\Learning\Training\GrammarPractice\GrammarPracticeSubActivity.ascx"
            parameterContainer.Controls[0].RenderControl(__w);
            
            #line default
            #line hidden
            @__w.Write("\r\n                </p>\r\n            </div>\r\n        </div>\r\n        <div class=\"ans" +
                    "werArea\">\r\n            <input id=\"");
            
            #line 24 "..\..\Objects\UserControls\Learning\Training\GrammarPractice\GrammarPracticeSubActivity.ascx"
            // The answer input is plain HTML rather than a server control, so no field refers to
            // it here; its id comes from InputTextBoxId, and it starts hidden.
            __w.Write(base.InputTextBoxId);
            
            #line default
            #line hidden
            @__w.Write("\" type=\"text\" class=\"normal\" style=\"display: none;\" />\r\n            <p id=\"");
            
            #line 25 "..\..\Objects\UserControls\Learning\Training\GrammarPractice\GrammarPracticeSubActivity.ascx"
            // The analysis paragraph is written empty, with its id taken from AnalysisDivId.
            __w.Write(base.AnalysisDivId);
            
            #line default
            #line hidden
            @__w.Write("\"></p>\r\n            <span id=\"");
            
            #line 26 "..\..\Objects\UserControls\Learning\Training\GrammarPractice\GrammarPracticeSubActivity.ascx"
            // The solution span is written empty and hidden, with its id taken from
            // SolutionSpanId.
            __w.Write(base.SolutionSpanId);
            
            #line default
            #line hidden
            @__w.Write("\" style=\"display: none;\"></span>\r\n            ");
            
            #line 27 "..\..\Objects\UserControls\Learning\Training\GrammarPractice\GrammarPracticeSubActivity.ascx"
            // Index 1, the soft keyboard, follows those elements inside the answer area.
            parameterContainer.Controls[1].RenderControl(__w);
            
            #line default
            #line hidden
            @__w.Write("\r\n        </div>\r\n        <div class=\"buttonList\">\r\n            ");
            
            #line 30 "..\..\Objects\UserControls\Learning\Training\GrammarPractice\GrammarPracticeSubActivity.ascx"
            // Index 2, the solution button, opens the buttonList block, and the correction button
            // follows it.
            parameterContainer.Controls[2].RenderControl(__w);
            
            #line default
            #line hidden
            @__w.Write("\r\n            ");
            
            #line 31 "..\..\Objects\UserControls\Learning\Training\GrammarPractice\GrammarPracticeSubActivity.ascx"
            parameterContainer.Controls[3].RenderControl(__w);
            
            #line default
            #line hidden
            @__w.Write("\r\n        </div>\r\n    </div>\r\n</div>\r\n");
        }
        
        #pragma warning disable 1591
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // The base setup runs first, then the four children are built and added.
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
        }
        
        #pragma warning restore 1591
        #endregion
        
        
        /// <summary>
        /// The flag is static and shared by every instance; it is set on the first construction
        /// only.
        /// </summary>
        private static bool @__initialized;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public objects_usercontrols_learning_training_grammarpractice_grammarpracticesubactivity_ascx() {
            // Records the app-relative path that ASP.NET uses to resolve relative URLs inside the
            // control.
            this.AppRelativeVirtualPath = "~/Objects/UserControls/Learning/Training/GrammarPractice/GrammarPracticeSubActivi" +
                "ty.ascx";
            if ((@__initialized == false)) {
                @__initialized = true;
            }
        }
    }
}

#pragma warning restore 1591
