/*
 * Creates the children of the writing sub-activity user control and writes its HTML around them.
 * FrameworkInitialize runs the tree builder. It builds six children through one method each,
 * stores each in a field inherited from WritingSubActivityControl, and adds them to Controls in
 * order. The tree builder then sets __Render__control1 as the render delegate. That method renders
 * the children by index and also writes plain HTML elements: a textarea, a button area, an answer
 * area and a span. The id attributes of these elements come from the base-class properties
 * InputId, ButtonAreaId, SolutionAreaId and SuggestionId.
 */
using System.Diagnostics;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace ASP {
    
    /// <summary>
    /// mediumHolder, lbInputTitle and the other fields assigned here are not declared in this
    /// class, so they come from WritingSubActivityControl.
    /// </summary>
    public class objects_usercontrols_learning_training_writing_writingsubactivitycontrol_ascx : global::Selvivik.TellMeMore.Web.Learning.WritingSubActivityControl {
        
        private static bool @__initialized;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public objects_usercontrols_learning_training_writing_writingsubactivitycontrol_ascx() {
            // Sets the path of the .ascx markup, which ASP.NET uses to resolve app-relative (~/)
            // URLs for this control.
            this.AppRelativeVirtualPath = "~/Objects/UserControls/Learning/Training/Writing/WritingSubActivityControl.ascx";
            if ((@__initialized == false)) {
                @__initialized = true;
            }
        }
        
        /// <summary>
        /// Profile property.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                // The cast to DefaultProfile throws InvalidCastException if the configured profile
                // is another type. ApplicationInstance below behaves the same way for global_asax.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// ApplicationInstance property.
        /// </summary>
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Each builder method assigns its inherited field, applies the page's stylesheet-theme
        /// skin, then sets properties, so values set after the skin override it.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Panel __BuildControlmediumHolder() {
            global::System.Web.UI.WebControls.Panel @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Panel();
            this.mediumHolder = @__ctrl;
            this.mediumHolder.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "mediumHolder";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label __BuildControllbInputTitle() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Label();
            this.lbInputTitle = @__ctrl;
            this.lbInputTitle.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lbInputTitle";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label __BuildControllbInputWordCount() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Label();
            this.lbInputWordCount = @__ctrl;
            this.lbInputWordCount.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lbInputWordCount";
            // Adds a literal "0" as the label's parsed content, so the word-count label starts out
            // showing 0.
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("0"));
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Selvivik.Web.WebControls.SoftKeyboard __BuildControltmmSoftKeyboard() {
            global::Selvivik.Web.WebControls.SoftKeyboard @__ctrl;
            @__ctrl = new global::Selvivik.Web.WebControls.SoftKeyboard();
            this.tmmSoftKeyboard = @__ctrl;
            this.tmmSoftKeyboard.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "tmmSoftKeyboard";
            // Assigned after the skin is applied, so Anchored overrides any DisplayMode a skin
            // supplies.
            @__ctrl.DisplayMode = Selvivik.Web.WebControls.DisplayMode.Anchored;
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Selvivik.Web.WebControls.SelvivikButton __BuildControlbtnSolution() {
            global::Selvivik.Web.WebControls.SelvivikButton @__ctrl;
            @__ctrl = new global::Selvivik.Web.WebControls.SelvivikButton();
            this.btnSolution = @__ctrl;
            this.btnSolution.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "btnSolution";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label __BuildControllbSuggestionTitle() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Label();
            this.lbSuggestionTitle = @__ctrl;
            this.lbSuggestionTitle.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lbSuggestionTitle";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(objects_usercontrols_learning_training_writing_writingsubactivitycontrol_ascx __ctrl) {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            
            global::System.Web.UI.WebControls.Panel @__ctrl1 = this.__BuildControlmediumHolder();
            __parser.AddParsedSubObject(@__ctrl1);
            
            global::System.Web.UI.WebControls.Label @__ctrl2 = this.__BuildControllbInputTitle();
            __parser.AddParsedSubObject(@__ctrl2);
            
            global::System.Web.UI.WebControls.Label @__ctrl3 = this.__BuildControllbInputWordCount();
            __parser.AddParsedSubObject(@__ctrl3);
            
            global::Selvivik.Web.WebControls.SoftKeyboard @__ctrl4 = this.__BuildControltmmSoftKeyboard();
            __parser.AddParsedSubObject(@__ctrl4);
            
            global::Selvivik.Web.WebControls.SelvivikButton @__ctrl5 = this.__BuildControlbtnSolution();
            __parser.AddParsedSubObject(@__ctrl5);
            
            global::System.Web.UI.WebControls.Label @__ctrl6 = this.__BuildControllbSuggestionTitle();
            __parser.AddParsedSubObject(@__ctrl6);
            // With the delegate set, children appear only where __Render__control1 renders them by
            // index.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        /// <summary>
        /// parameterContainer is this control, so its Controls are the six children added above.
        /// The markup opens a contentArea div whose id is ClientID.
        /// </summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n<div class=\"contentArea\" id=\"");

            __w.Write(this.ClientID);


            __w.Write("\">\r\n\r\n        ");

            // mediumHolder (index 0) renders at the top of contentArea, before the questiongArea
            // div.
            parameterContainer.Controls[0].RenderControl(__w);


            __w.Write("\r\n\r\n    <div class=\"questiongArea\">\r\n        <h2 class=\"title\">\r\n            ");

            parameterContainer.Controls[1].RenderControl(__w);


            // The heading reads title, colon, count. For example, with a title of "Text" and the
            // initial count the h2 shows "Text:" followed by 0.
            __w.Write(":\r\n            ");

            parameterContainer.Controls[2].RenderControl(__w);


            // The textarea is plain markup, not a server control, so nothing in Controls stands
            // for it. Its id comes from InputId on the base class.
            __w.Write("</h2>\r\n        \r\n            <textarea name=\"\" rows=\"16\" id=\"");

            __w.Write(base.InputId);

            __w.Write("\" class=\"inputArea\"></textarea>\r\n        \r\n        <div class=\"funArea\" id=\"");

            // The element with ButtonAreaId wraps both the keyboard and the button list.
            __w.Write(base.ButtonAreaId);

            __w.Write("\">\r\n            <div class=\"writingkeyboard\">\r\n                ");

            // tmmSoftKeyboard (index 3) sits in the writingkeyboard div, and btnSolution (index 4)
            // sits in buttonList.
            parameterContainer.Controls[3].RenderControl(__w);


            __w.Write("\r\n            </div>\r\n            <div class=\"buttonList\">\r\n                ");

            parameterContainer.Controls[4].RenderControl(__w);


            __w.Write("\r\n            </div>\r\n        </div>\r\n        <div class=\"answerArea\" id=\"");

            // The answer area, id SolutionAreaId, holds lbSuggestionTitle (index 5) in an h2 and a
            // span whose id is SuggestionId. The span is written with no content.
            __w.Write(base.SolutionAreaId);

            __w.Write("\">\r\n            <h2 class=\"suggestionTitle\">\r\n                ");

            parameterContainer.Controls[5].RenderControl(__w);


            __w.Write("</h2>\r\n            <span class=\"text\" id=\"");

            __w.Write(base.SuggestionId);

            __w.Write("\"></span>\r\n        </div>\r\n    </div>\r\n</div>\r\n");
        }
        
        /// <summary>
        /// Runs before Init. The base goes first, and the tree is built here so the inherited
        /// fields and children exist before any Init or Load code in the base class.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
        }
    }
}
#pragma warning restore 1591
