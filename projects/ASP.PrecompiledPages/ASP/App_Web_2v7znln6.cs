/*
 * Builds the child controls and the HTML output of a user control whose behaviour comes from its
 * base type. FrameworkInitialize calls __BuildControlTree, which runs one builder per control,
 * stores each new control in an inherited field and adds it to Controls in a fixed order.
 * Rendering is handed to __Render__control1, which writes static markup around those children and
 * reaches them only by position, Controls[0] through Controls[11]. The add order and the render
 * indexes must therefore stay in step. The emitted script takes a score, puts it in a hidden input
 * and posts the form back with this control as the event target.
 */
namespace ASP {
    using System;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;

    
    /// <summary>
    /// The base type supplies the fields the builders assign (lblUserName, btnLaunchTest and so on)
    /// and the LinkButtonDisconnect_Click handler wired below.
    /// </summary>
    public class objects_usercontrols_systemmanagement_tmmentry_identifiedhomewithoutlevelusercontrol_ascx : Selvivik.TellMeMore.Web.SystemManagement.IdentifiedHomeWithoutLevelUserControl {
        
        /// <summary>
        /// Static, so one flag is shared by every instance; the first constructor sets it to true
        /// and nothing here resets it.
        /// </summary>
        private static bool __initialized;
        
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public objects_usercontrols_systemmanagement_tmmentry_identifiedhomewithoutlevelusercontrol_ascx() {
            // The virtual path is split across two literals that are joined at compile time, so
            // any edit must keep the joined string intact.
            this.AppRelativeVirtualPath = "~/Objects/UserControls/SystemManagement/TMMEntry/IdentifiedHomeWithoutLevelUserC" +
                "ontrol.ascx";
            // Only the first instance constructed in the application domain takes this branch;
            // every later construction finds the flag already true.
            if ((global::ASP.objects_usercontrols_systemmanagement_tmmentry_identifiedhomewithoutlevelusercontrol_ascx.__initialized == false)) {
                global::ASP.objects_usercontrols_systemmanagement_tmmentry_identifiedhomewithoutlevelusercontrol_ascx.__initialized = true;
            }
        }
        
        /// <summary>
        /// Hides the inherited Profile with a typed view; the cast throws InvalidCastException if
        /// the context holds a profile of another type.
        /// </summary>
        new protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Same pattern as Profile: the cast fails with InvalidCastException unless the running
        /// application instance is global_asax.
        /// </summary>
        new protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.Label __BuildControllblUserName() {
            // Each builder assigns the field before configuring the control, and it applies the
            // page's stylesheet skin before setting ID and Text so that the explicit values set
            // afterwards override anything the skin supplies.
            global::System.Web.UI.WebControls.Label __ctrl;
            __ctrl = new System.Web.UI.WebControls.Label();
            this.lblUserName = __ctrl;
            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "lblUserName";
            // Text is set to empty here, while lblNoNetSolution and the test and notification
            // labels leave Text at its default.
            __ctrl.Text = "";
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.Label __BuildControllblIntroduction() {
            global::System.Web.UI.WebControls.Label __ctrl;
            __ctrl = new System.Web.UI.WebControls.Label();
            this.lblIntroduction = __ctrl;
            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "lblIntroduction";
            __ctrl.Text = "";
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.LinkButton __BuildControllbnDisconnect() {
            global::System.Web.UI.WebControls.LinkButton __ctrl;
            __ctrl = new System.Web.UI.WebControls.LinkButton();
            this.lbnDisconnect = __ctrl;
            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "lbnDisconnect";
            // With validation off, clicking the disconnect link posts back without running the
            // page's validators first.
            __ctrl.CausesValidation = false;
            // Removing the delegate before adding it keeps the handler attached only once; on a
            // freshly created button the removal does nothing.
            __ctrl.Click -= new System.EventHandler(this.LinkButtonDisconnect_Click);
            __ctrl.Click += new System.EventHandler(this.LinkButtonDisconnect_Click);
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.Label __BuildControllblActionTitle() {
            global::System.Web.UI.WebControls.Label __ctrl;
            __ctrl = new System.Web.UI.WebControls.Label();
            this.lblActionTitle = __ctrl;
            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "lblActionTitle";
            __ctrl.Text = "";
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.Label __BuildControllblNoNetSolution() {
            global::System.Web.UI.WebControls.Label __ctrl;
            __ctrl = new System.Web.UI.WebControls.Label();
            this.lblNoNetSolution = __ctrl;
            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "lblNoNetSolution";
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.Label __BuildControllblTestBlockTitle() {
            global::System.Web.UI.WebControls.Label __ctrl;
            __ctrl = new System.Web.UI.WebControls.Label();
            this.lblTestBlockTitle = __ctrl;
            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "lblTestBlockTitle";
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.Label __BuildControllblTestBlockText() {
            global::System.Web.UI.WebControls.Label __ctrl;
            __ctrl = new System.Web.UI.WebControls.Label();
            this.lblTestBlockText = __ctrl;
            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "lblTestBlockText";
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::Selvivik.Web.WebControls.SelvivikButton __BuildControlbtnLaunchTest() {
            global::Selvivik.Web.WebControls.SelvivikButton __ctrl;
            __ctrl = new global::Selvivik.Web.WebControls.SelvivikButton();
            this.btnLaunchTest = __ctrl;
            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "btnLaunchTest";
            ((System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("class", "assess");
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlpnlTestBlock() {
            System.Web.UI.HtmlControls.HtmlGenericControl __ctrl;
            System.Web.UI.IParserAccessor __parser;
            __ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.pnlTestBlock = __ctrl;
            ((System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("class", "levelItem");
            __ctrl.ID = "pnlTestBlock";
            // No render delegate is set on this div, so its children render in the order they are
            // added, with the literals supplying the h5 and p tags around the label and button
            // controls.
            __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            // The whitespace and tag text in these literals is emitted verbatim, so changing it
            // changes the rendered HTML.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        <h5>\r\n                            "));
            System.Web.UI.WebControls.Label __ctrl1;
            __ctrl1 = this.__BuildControllblTestBlockTitle();
            __parser.AddParsedSubObject(__ctrl1);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</h5>\r\n                        <p>\r\n                            "));
            System.Web.UI.WebControls.Label __ctrl2;
            __ctrl2 = this.__BuildControllblTestBlockText();
            __parser.AddParsedSubObject(__ctrl2);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</p>\r\n                        <p>\r\n                            "));
            global::Selvivik.Web.WebControls.SelvivikButton __ctrl3;
            __ctrl3 = this.__BuildControlbtnLaunchTest();
            __parser.AddParsedSubObject(__ctrl3);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        </p>\r\n                    "));
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.Label __BuildControllblNotificationModeTitle() {
            global::System.Web.UI.WebControls.Label __ctrl;
            __ctrl = new System.Web.UI.WebControls.Label();
            this.lblNotificationModeTitle = __ctrl;
            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "lblNotificationModeTitle";
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.Label __BuildControllblNotificationModeText() {
            global::System.Web.UI.WebControls.Label __ctrl;
            __ctrl = new System.Web.UI.WebControls.Label();
            this.lblNotificationModeText = __ctrl;
            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "lblNotificationModeText";
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::Selvivik.Web.WebControls.SelvivikButton __BuildControlbtnGoLevelList() {
            global::Selvivik.Web.WebControls.SelvivikButton __ctrl;
            __ctrl = new global::Selvivik.Web.WebControls.SelvivikButton();
            this.btnGoLevelList = __ctrl;
            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "btnGoLevelList";
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::ASP.objects_usercontrols_systemmanagement_tmmentry_commonusercontrol_guidedtourusercontrol_ascx __BuildControlGuidedTourUserControl1() {
            global::ASP.objects_usercontrols_systemmanagement_tmmentry_commonusercontrol_guidedtourusercontrol_ascx __ctrl;
            __ctrl = new global::ASP.objects_usercontrols_systemmanagement_tmmentry_commonusercontrol_guidedtourusercontrol_ascx();
            this.GuidedTourUserControl1 = __ctrl;
            __ctrl.InitializeAsUserControl(this.Page);
            __ctrl.ID = "GuidedTourUserControl1";
            __ctrl.IsToggleImageVisible = true;
            // Width and height are passed as strings; how the nested control uses them is up to
            // that control.
            __ctrl.ControlWidth = "360";
            __ctrl.ControlHeight = "260";
            __ctrl.CssClass = "rightArea2";
            __ctrl.TitleCssClass = "guid";
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::Selvivik.TellMeMore.WebControls.Learning.TestLauncher __BuildControltestLauncher() {
            global::Selvivik.TellMeMore.WebControls.Learning.TestLauncher __ctrl;
            __ctrl = new global::Selvivik.TellMeMore.WebControls.Learning.TestLauncher();
            this.testLauncher = __ctrl;
            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "testLauncher";
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::Selvivik.TellMeMore.WebControls.DialogueWindowInformationControl __BuildControltmmMessageBox() {
            global::Selvivik.TellMeMore.WebControls.DialogueWindowInformationControl __ctrl;
            __ctrl = new global::Selvivik.TellMeMore.WebControls.DialogueWindowInformationControl();
            this.tmmMessageBox = __ctrl;
            // SkinID must be set before ApplyStyleSheetSkin so that the "UrlError" skin is the one
            // applied; if it were set afterwards, the default skin would already have been used.
            __ctrl.SkinID = "UrlError";
            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "tmmMessageBox";
            return __ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(global::ASP.objects_usercontrols_systemmanagement_tmmentry_identifiedhomewithoutlevelusercontrol_ascx __ctrl) {
            System.Web.UI.IParserAccessor __parser;
            __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            System.Web.UI.WebControls.Label __ctrl1;
            __ctrl1 = this.__BuildControllblUserName();
            __parser.AddParsedSubObject(__ctrl1);
            System.Web.UI.WebControls.Label __ctrl2;
            __ctrl2 = this.__BuildControllblIntroduction();
            __parser.AddParsedSubObject(__ctrl2);
            System.Web.UI.WebControls.LinkButton __ctrl3;
            __ctrl3 = this.__BuildControllbnDisconnect();
            __parser.AddParsedSubObject(__ctrl3);
            System.Web.UI.WebControls.Label __ctrl4;
            __ctrl4 = this.__BuildControllblActionTitle();
            __parser.AddParsedSubObject(__ctrl4);
            System.Web.UI.WebControls.Label __ctrl5;
            __ctrl5 = this.__BuildControllblNoNetSolution();
            __parser.AddParsedSubObject(__ctrl5);
            System.Web.UI.HtmlControls.HtmlGenericControl __ctrl6;
            __ctrl6 = this.__BuildControlpnlTestBlock();
            __parser.AddParsedSubObject(__ctrl6);
            System.Web.UI.WebControls.Label __ctrl7;
            __ctrl7 = this.__BuildControllblNotificationModeTitle();
            __parser.AddParsedSubObject(__ctrl7);
            System.Web.UI.WebControls.Label __ctrl8;
            __ctrl8 = this.__BuildControllblNotificationModeText();
            __parser.AddParsedSubObject(__ctrl8);
            global::Selvivik.Web.WebControls.SelvivikButton __ctrl9;
            __ctrl9 = this.__BuildControlbtnGoLevelList();
            __parser.AddParsedSubObject(__ctrl9);
            global::ASP.objects_usercontrols_systemmanagement_tmmentry_commonusercontrol_guidedtourusercontrol_ascx __ctrl10;
            __ctrl10 = this.__BuildControlGuidedTourUserControl1();
            __parser.AddParsedSubObject(__ctrl10);
            global::Selvivik.TellMeMore.WebControls.Learning.TestLauncher __ctrl11;
            __ctrl11 = this.__BuildControltestLauncher();
            __parser.AddParsedSubObject(__ctrl11);
            global::Selvivik.TellMeMore.WebControls.DialogueWindowInformationControl __ctrl12;
            __ctrl12 = this.__BuildControltmmMessageBox();
            __parser.AddParsedSubObject(__ctrl12);
            // Once a render delegate is set, children no longer render on their own; each one
            // appears only where __Render__control1 calls RenderControl on it.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        /// <summary>
        /// parameterContainer is the control whose Controls collection was filled above, so each
        /// index picks out one child added by __BuildControlTree.
        /// </summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            // The script writes the score into the hidden input with the id hiddenUsertestResult,
            // then calls __doPostBack through setTimeout with a 1 ms delay. As a result, the form
            // is submitted from a new call stack.
            __w.Write("\r\n\r\n<script type=\"text/javascript\">    \r\n    function SetScoreFromTmmBrowser(score)\r\n    {\r\n        " +
                    "__trace(score);\r\n        document.getElementById(\"hiddenUsertestResult\").setAttribute(\"value" +
                    "\", score);\r\n        setTimeout(\"__doPostBack(\'");
            // The control's UniqueID becomes the first __doPostBack argument, naming this control
            // as the postback event target; the second argument is an empty string.
            __w.Write(this.UniqueID);
            __w.Write("\', \'\')\", 1);\r\n    }\r\n</script>\r\n\r\n<div class=\"TMMentry\" id=\"");
            // Using ClientID gives the outer div an id that stays distinct when the control
            // appears more than once on a page.
            __w.Write(this.ClientID);
            __w.Write("\">\r\n    <div class=\"homePage\">\r\n        <h2>\r\n            ");
            // Controls[0], the user name label, renders inside the heading.
            parameterContainer.Controls[0].RenderControl(__w);
            __w.Write("</h2>\r\n        <div class=\"guideReg\">\r\n            <p>\r\n                ");
            parameterContainer.Controls[1].RenderControl(__w);
            __w.Write("</p>\r\n            <p>\r\n                &gt;");
            // "&gt;" renders a ">" character in front of the disconnect link at Controls[2].
            parameterContainer.Controls[2].RenderControl(__w);
            __w.Write("</p>\r\n        </div>            \r\n        <div class=\"leftArea\">\r\n            <div class=" +
                    "\"start\">\r\n                <h2 class=\"firstItem\">\r\n                    ");
            parameterContainer.Controls[3].RenderControl(__w);
            __w.Write("\r\n                </h2>\r\n                <p>");
            parameterContainer.Controls[4].RenderControl(__w);
            __w.Write("</p>\r\n                <div class=\"levelConfirm\">\r\n                    ");
            // Controls[5] is the pnlTestBlock div, which renders its own markup; the levelItem div
            // written next is hand-coded around Controls[6] to [8], the notification labels and
            // btnGoLevelList.
            parameterContainer.Controls[5].RenderControl(__w);
            __w.Write("\r\n                    <div class=\"levelItem\">\r\n                        <h5>\r\n              " +
                    "              ");
            parameterContainer.Controls[6].RenderControl(__w);
            __w.Write("</h5>\r\n                        <p>\r\n                            ");
            parameterContainer.Controls[7].RenderControl(__w);
            __w.Write("</p>\r\n                        <p>\r\n                            ");
            parameterContainer.Controls[8].RenderControl(__w);
            // The enclosing div uses visibility:hidden, so the guided tour at Controls[9] still
            // takes up layout space but is not shown.
            __w.Write("\r\n                        </p>\r\n                    </div>\r\n                </div>\r\n     " +
                    "       </div>\r\n        </div>\r\n        <div class=\"otherTranning\" style=\"visibility:hidd" +
                    "en\">\r\n            ");
            parameterContainer.Controls[9].RenderControl(__w);
            // The hidden input's id must match the getElementById call in the script above, and
            // its name is the field submitted with the form. The div's value attribute is written
            // as a literal.
            __w.Write("\r\n        </div>                            \r\n    </div>\r\n</div>\r\n\r\n<div id=\"waitingTimeout\" v" +
                    "alue=\"60\" style=\"display:none\"></div>\r\n<input type=\"hidden\" id=\"hiddenUsertestResult\" name=" +
                    "\"hiddenUsertestResult\" />\r\n");
            // The test launcher and message box, Controls[10] and [11], render after the TMMentry
            // div and outside it.
            parameterContainer.Controls[10].RenderControl(__w);
            __w.Write("\r\n");
            parameterContainer.Controls[11].RenderControl(__w);
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        override protected void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
        }
    }
}
