/*
 * Builds and renders the speech-recognition variant of the word-order sub-activity, derived from
 * WordOrderWithRecoSubActivityControl and filling its fields with the built controls.
 * __BuildControlTree adds six top-level children: the recognition control, three panels that each
 * wrap one WordOrderPanel (question, user answer and correct answer), a panel holding the solution
 * and correction buttons, and a drag-and-drop extender. Each wrapping panel builds its own inner
 * zone, so the zones are grandchildren rather than direct children of this control.
 * __Render__control1 then places the six children by index inside fixed HTML, so it depends on the
 * order set in __BuildControlTree.
 */
namespace ASP {
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Web.Profile;
    using Selvivik.TellMeMore.WebControls;
    using Selvivik.Web.WebControls;
    using Selvivik.TellMeMore.Controls;
    using Selvivik.TellMeMore.Ajax;
    

    
    public class objects_usercontrols_learning_training_wordorder_wordorderwithrecosubactivitycontrol_ascx : Selvivik.TellMeMore.Web.Learning.WordOrderWithRecoSubActivityControl {
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public objects_usercontrols_learning_training_wordorder_wordorderwithrecosubactivitycontrol_ascx() {
            // Records the virtual path of the .ascx markup this class stands for; the two string
            // parts join into one path.
            this.AppRelativeVirtualPath = "~/Objects/UserControls/Learning/Training/WordOrder/WordOrderWithRecoSubActivit" +
                "yControl.ascx";
            // __initialized is static, so only the first instance in the application domain flips
            // it; every later instance finds it already true.
            if ((__initialized == false)) {
                __initialized = true;
            }
        }

        private static bool __initialized;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                // Casts the request's profile to DefaultProfile; a profile of another type throws
                // InvalidCastException, and a null profile yields null.
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        protected global_asax ApplicationInstance {
            get {
                // Gives a typed view of the request's application object, with the same cast rules
                // as Profile.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private Selvivik.TellMeMore.Ajax.SpeechRecognition.SpeechRecognition __BuildControltmmRecognition() {
            Selvivik.TellMeMore.Ajax.SpeechRecognition.SpeechRecognition @__ctrl;
            @__ctrl = new Selvivik.TellMeMore.Ajax.SpeechRecognition.SpeechRecognition();
            base.tmmRecognition = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "tmmRecognition";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private Selvivik.TellMeMore.WebControls.Learning.WordOrderPanel __BuildControltmmQuestionZone() {
            Selvivik.TellMeMore.WebControls.Learning.WordOrderPanel @__ctrl;
            @__ctrl = new Selvivik.TellMeMore.WebControls.Learning.WordOrderPanel();
            base.tmmQuestionZone = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "tmmQuestionZone";
            @__ctrl.CssClass = "wordOrderPanel";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Panel __BuildControlPanel1() {
            System.Web.UI.WebControls.Panel @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Panel();
            base.Panel1 = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "Panel1";
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                "));
            Selvivik.TellMeMore.WebControls.Learning.WordOrderPanel @__ctrl1;
            @__ctrl1 = this.__BuildControltmmQuestionZone();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            "));
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private Selvivik.TellMeMore.WebControls.Learning.WordOrderPanel __BuildControltmmUserAnswerZone() {
            Selvivik.TellMeMore.WebControls.Learning.WordOrderPanel @__ctrl;
            @__ctrl = new Selvivik.TellMeMore.WebControls.Learning.WordOrderPanel();
            base.tmmUserAnswerZone = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "tmmUserAnswerZone";
            @__ctrl.CssClass = "wordOrderPanel";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Panel __BuildControlpnlUserAnswer() {
            System.Web.UI.WebControls.Panel @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Panel();
            base.pnlUserAnswer = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "pnlUserAnswer";
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                "));
            Selvivik.TellMeMore.WebControls.Learning.WordOrderPanel @__ctrl1;
            @__ctrl1 = this.__BuildControltmmUserAnswerZone();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            "));
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private Selvivik.TellMeMore.WebControls.Learning.WordOrderPanel __BuildControltmmCorrectAnswerZone() {
            Selvivik.TellMeMore.WebControls.Learning.WordOrderPanel @__ctrl;
            @__ctrl = new Selvivik.TellMeMore.WebControls.Learning.WordOrderPanel();
            base.tmmCorrectAnswerZone = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "tmmCorrectAnswerZone";
            @__ctrl.IsFirstTimeLoaded = true;
            @__ctrl.CssClass = "wordOrderPanel";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Panel __BuildControlpnlCorrectAnswer() {
            System.Web.UI.WebControls.Panel @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Panel();
            base.pnlCorrectAnswer = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "pnlCorrectAnswer";
            // The panel is hidden with an inline visibility:hidden style rather than Visible
            // false, so it and its zone are still sent to the browser and keep their layout space;
            // showing it means changing that style, since Visible is already true.
            @__ctrl.Attributes.Add("style", "visibility:hidden");
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                "));
            Selvivik.TellMeMore.WebControls.Learning.WordOrderPanel @__ctrl1;
            @__ctrl1 = this.__BuildControltmmCorrectAnswerZone();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            "));
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private Selvivik.Web.WebControls.SelvivikButton __BuildControlbtnSolution() {
            Selvivik.Web.WebControls.SelvivikButton @__ctrl;
            @__ctrl = new Selvivik.Web.WebControls.SelvivikButton();
            base.btnSolution = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "btnSolution";
            // The solution button is hidden by the same inline style, so it is still rendered,
            // just not shown.
            @__ctrl.Attributes.Add("style", "visibility: hidden");
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private Selvivik.Web.WebControls.SelvivikButton __BuildControlbtnCorrection() {
            Selvivik.Web.WebControls.SelvivikButton @__ctrl;
            @__ctrl = new Selvivik.Web.WebControls.SelvivikButton();
            base.btnCorrection = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "btnCorrection";
            // The correction button is hidden the same way as the solution button.
            @__ctrl.Attributes.Add("style", "visibility: hidden");
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Panel __BuildControlpnlCorrectionButton() {
            System.Web.UI.WebControls.Panel @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Panel();
            base.pnlCorrectionButton = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "pnlCorrectionButton";
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // This literal opens a div with class buttonList, and the literal added after the
            // second button closes it; changing one of them without the other leaves the HTML
            // unbalanced.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                <div class=\"buttonList\">\r\n                    "));
            Selvivik.Web.WebControls.SelvivikButton @__ctrl1;
            @__ctrl1 = this.__BuildControlbtnSolution();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                    "));
            Selvivik.Web.WebControls.SelvivikButton @__ctrl2;
            @__ctrl2 = this.__BuildControlbtnCorrection();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                </div>\r\n         "));
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private Selvivik.Web.WebControls.DragAndDropExtender __BuildControltmmDragAndDropExtender() {
            Selvivik.Web.WebControls.DragAndDropExtender @__ctrl;
            @__ctrl = new Selvivik.Web.WebControls.DragAndDropExtender();
            base.tmmDragAndDropExtender = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "tmmDragAndDropExtender";
            // Names the correction-button panel by its server ID string, so renaming
            // pnlCorrectionButton means changing this string as well.
            @__ctrl.TargetControlID = "pnlCorrectionButton";
            // ShouldValidArea is turned on for this extender at build time.
            @__ctrl.ShouldValidArea = true;
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(objects_usercontrols_learning_training_wordorder_wordorderwithrecosubactivitycontrol_ascx @__ctrl) {
            Selvivik.TellMeMore.Ajax.SpeechRecognition.SpeechRecognition @__ctrl0;
            @__ctrl0 = this.__BuildControltmmRecognition();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl0);
            System.Web.UI.WebControls.Panel @__ctrl1;
            @__ctrl1 = this.__BuildControlPanel1();
            @__parser.AddParsedSubObject(@__ctrl1);
            System.Web.UI.WebControls.Panel @__ctrl2;
            @__ctrl2 = this.__BuildControlpnlUserAnswer();
            @__parser.AddParsedSubObject(@__ctrl2);
            System.Web.UI.WebControls.Panel @__ctrl3;
            @__ctrl3 = this.__BuildControlpnlCorrectAnswer();
            @__parser.AddParsedSubObject(@__ctrl3);
            System.Web.UI.WebControls.Panel @__ctrl4;
            @__ctrl4 = this.__BuildControlpnlCorrectionButton();
            @__parser.AddParsedSubObject(@__ctrl4);
            Selvivik.Web.WebControls.DragAndDropExtender @__ctrl5;
            @__ctrl5 = this.__BuildControltmmDragAndDropExtender();
            @__parser.AddParsedSubObject(@__ctrl5);
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        /// <summary>
        /// Writes a root div with this instance's ClientID and class contentArea. Controls[0] goes
        /// into speechRecoArea and Controls[1] into questionArea. Controls[2] and [3] share the
        /// buttonWrap of answerArea, so the hidden correct-answer panel follows the user-answer
        /// panel. Controls[4] comes after that wrapper, and directiveSymbolArea is written empty.
        /// </summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n\r\n<div id=\"");

            __w.Write(this.ClientID);

            __w.Write("\"  class=\"contentArea\">\r\n    <div class=\"speechRecoArea\">\r\n        <div class=\"s" +
                    "peechRecoControl\">\r\n            ");

            parameterContainer.Controls[0].RenderControl(__w);

            __w.Write("\r\n        </div>    \r\n    </div>\r\n    <div class=\"mainWithReco\">\r\n      <div" +
                    " class=\"questionArea\">\r\n        <div class=\"buttonWrap\">\r\n            ");

            parameterContainer.Controls[1].RenderControl(__w);

            __w.Write("\r\n        </div>\r\n      </div>\r\n      <div class=\"directiveSymbolArea\">\r\n      </" +
                    "div>\r\n      <div class=\"answerArea\">\r\n          <div class=\"buttonWrap\">\r\n            " +
                    "");

            parameterContainer.Controls[2].RenderControl(__w);

            __w.Write("\r\n            \r\n            ");

            parameterContainer.Controls[3].RenderControl(__w);

            // Closes the buttonWrap div before the correction-button panel, so the buttons sit
            // directly in answerArea.
            __w.Write("            \r\n          </div> \r\n          ");

            parameterContainer.Controls[4].RenderControl(__w);

            __w.Write("\r\n      </div>\r\n    </div>\r\n</div>\r\n\r\n");

            // The extender renders after the root div has closed, outside contentArea.
            parameterContainer.Controls[5].RenderControl(__w);

            __w.Write("\r\n");

        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            __BuildControlTree(this);
        }
    }
}
