/*
 * Builds a sentence-practice sub-activity user control on top of SentencePracticeSubActivity.
 * During FrameworkInitialize it creates a question label, a soft keyboard and two hidden buttons,
 * and adds them as children in that fixed order. It then installs a render delegate that writes
 * the surrounding HTML and renders each child by its index in Controls. The markup also carries
 * element ids read from base-class properties (InputTextBoxId, AnalysisDivId, SolutionSpanId), so
 * other code can find the hidden input, the analysis paragraph and the solution span. The indices
 * used in rendering must match the order in which the children are added.
 */
namespace ASP {
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Web.Caching;
    using System.Web.Profile;
    using Selvivik.TellMeMore.Web.Learning;
    using Selvivik.Web.WebControls;
    using Selvivik.TellMeMore.WebControls;
    using Selvivik.TellMeMore.WebControls.Learning;
    using Selvivik.TellMeMore.Controls.WebComponents;
    using Selvivik.TellMeMore.Controls;

    public class objects_usercontrols_learning_training_sentencepractice_sentencepracticesubactivity_ascx : Selvivik.TellMeMore.Web.Learning.SentencePracticeSubActivity {

        /// <summary>
        /// Set to true by the first constructor call in the AppDomain; nothing else in this class
        /// reads it.
        /// </summary>
        private static bool __initialized;

        [System.Diagnostics.DebuggerNonUserCode()]
        public objects_usercontrols_learning_training_sentencepractice_sentencepracticesubactivity_ascx() {
            this.AppRelativeVirtualPath = "~/Objects/UserControls/Learning/Training/SentencePractice/SentencePracticeSubA" +
                "ctivity.ascx";
            if ((objects_usercontrols_learning_training_sentencepractice_sentencepracticesubactivity_ascx.__initialized == false)) {
                objects_usercontrols_learning_training_sentencepractice_sentencepracticesubactivity_ascx.__initialized = true;
            }
        }

        /// <summary>
        /// The explicit cast throws InvalidCastException if Context.Profile is some other profile
        /// type, while a null profile comes back as null.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Same pattern as Profile: the explicit cast fails unless the running application instance
        /// is a global_asax.
        /// </summary>
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label __BuildControllblQuestion() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Label();
            // lblQuestion is not declared here, so it is an inherited field, and assigning it is
            // how the base class gets hold of the label.
            this.lblQuestion = @__ctrl;
            // Applies the page theme's stylesheet skin, if the page has one, before the ID and
            // other properties are set.
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblQuestion";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Selvivik.Web.WebControls.SoftKeyboard __BuildControltmmSoftKeyboard() {
            global::Selvivik.Web.WebControls.SoftKeyboard @__ctrl;
            @__ctrl = new Selvivik.Web.WebControls.SoftKeyboard();
            this.tmmSoftKeyboard = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "tmmSoftKeyboard";
            // The keyboard is shown in its Small display mode.
            @__ctrl.DisplayMode = Selvivik.Web.WebControls.DisplayMode.Small;
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Selvivik.Web.WebControls.SelvivikButton __BuildControlbtnSolution() {
            global::Selvivik.Web.WebControls.SelvivikButton @__ctrl;
            @__ctrl = new Selvivik.Web.WebControls.SelvivikButton();
            this.btnSolution = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "btnSolution";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "display: none;");
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Selvivik.Web.WebControls.SelvivikButton __BuildControlbtnCorrection() {
            global::Selvivik.Web.WebControls.SelvivikButton @__ctrl;
            @__ctrl = new Selvivik.Web.WebControls.SelvivikButton();
            this.btnCorrection = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "btnCorrection";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "display: none;");
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(global::ASP.objects_usercontrols_learning_training_sentencepractice_sentencepracticesubactivity_ascx @__ctrl) {
            System.Web.UI.WebControls.Label @__ctrl1;
            // The add order fixes the Controls indices that __Render__control1 relies on: label 0,
            // keyboard 1, solution button 2, correction button 3.
            @__ctrl1 = this.__BuildControllblQuestion();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            Selvivik.Web.WebControls.SoftKeyboard @__ctrl2;
            @__ctrl2 = this.__BuildControltmmSoftKeyboard();
            @__parser.AddParsedSubObject(@__ctrl2);
            Selvivik.Web.WebControls.SelvivikButton @__ctrl3;
            @__ctrl3 = this.__BuildControlbtnSolution();
            @__parser.AddParsedSubObject(@__ctrl3);
            Selvivik.Web.WebControls.SelvivikButton @__ctrl4;
            @__ctrl4 = this.__BuildControlbtnCorrection();
            @__parser.AddParsedSubObject(@__ctrl4);
            // With a render delegate in place, the children appear only where __Render__control1
            // renders them, not in the default sequence.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }

        /// <summary>
        /// Wraps everything in a div whose id is the ClientID, so ids stay unique when several
        /// sub-activities share a page; issub="true" marks it as a sub-activity.
        /// </summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n<div id=\"");
            __w.Write(this.ClientID);
            __w.Write(@""" issub=""true"">
    <div class=""questionAndAnswer"">
        <div class=""questionArea"">
            <div class=""questionInner"">
                <p>
                    ");
            // The question label (index 0) goes inside the question paragraph.
            parameterContainer.Controls[0].RenderControl(__w);
            __w.Write("\r\n                </p>\r\n            </div>\r\n        </div>\r\n        <div class=\"" +
                    "answerArea\">\r\n            <input id=\"");
            // The text input is rendered hidden; its id comes from the base class so the input can
            // be located by that id.
            __w.Write(this.InputTextBoxId);
            __w.Write(@""" type=""normal"" class=""text"" style=""display: none;"" />
            <p id=""");
            __w.Write(this.AnalysisDivId);
            __w.Write("\"></p>\r\n            <span id=\"");
            __w.Write(this.SolutionSpanId);
            __w.Write("\" style=\"display: none;\"></span>\r\n            ");
            // The soft keyboard (index 1) sits in the answer area below the hidden input, analysis
            // paragraph and solution span.
            parameterContainer.Controls[1].RenderControl(__w);
            __w.Write("\r\n        </div>\r\n        <div class=\"buttonList\">\r\n            ");
            // The solution and correction buttons (indices 2 and 3) go into the button list in
            // that order.
            parameterContainer.Controls[2].RenderControl(__w);
            __w.Write("\r\n            ");
            parameterContainer.Controls[3].RenderControl(__w);
            __w.Write("\r\n        </div>\r\n    </div>\r\n</div>\r\n");
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // The tree is built right after base initialization, so the child controls and the
            // fields that point to them exist before later lifecycle stages run.
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
        }
    }
}
