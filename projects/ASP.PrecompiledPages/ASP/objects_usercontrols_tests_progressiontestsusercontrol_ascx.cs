namespace ASP {
    
    
    /// <summary>
    /// Compiled form of ~/Objects/UserControls/Tests/ProgressionTestsUserControl.ascx, written from
    /// the code-behind's designer fields and the controls it looks up: the launch part, the score
    /// table (rptNotes, one row per test, filled by rptNotes_ItemDataBound; the arrow literal
    /// brings its own table cell), the comment and the encouragement panel.
    /// </summary>
    public class objects_usercontrols_tests_progressiontestsusercontrol_ascx : global::Selvivik.TellMeMore.Web.Objects.UserControls.Statistics.Synthesis.ProgressionTestsUserControl {
        
        private static bool @__initialized;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public objects_usercontrols_tests_progressiontestsusercontrol_ascx() {
            this.AppRelativeVirtualPath = "~/Objects/UserControls/Tests/ProgressionTestsUserControl.ascx";
            if ((global::ASP.objects_usercontrols_tests_progressiontestsusercontrol_ascx.@__initialized == false)) {
                global::ASP.objects_usercontrols_tests_progressiontestsusercontrol_ascx.@__initialized = true;
            }
        }
        
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal @__BuildControlLiteral(string id) {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Literal();
            @__ctrl.ID = id;
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label @__BuildControlLabel(string id) {
            global::System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Label();
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = id;
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControl__control2(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        <table>\r\n            <tr>\r\n                <th>"));
            @__parser.AddParsedSubObject(this.@__BuildControlLabel("lblNotes_HeaderTemplate_Note"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</th>\r\n                <th>"));
            @__parser.AddParsedSubObject(this.@__BuildControlLabel("lblNotes_HeaderTemplate_Date"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</th>\r\n                <th></th>\r\n            </tr>\r\n        "));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControl__control3(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            <tr>\r\n                <td>"));
            @__parser.AddParsedSubObject(this.@__BuildControlLabel("lblNotes_ItemTemplate_Note"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</td>\r\n                <td>"));
            @__parser.AddParsedSubObject(this.@__BuildControlLabel("lblNotes_ItemTemplate_Date"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</td>\r\n                "));
            @__parser.AddParsedSubObject(this.@__BuildControlLiteral("literalNotes_ItemTemplate_ArrowImage"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            </tr>\r\n        "));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControl__control4(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        </table>\r\n        "));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Repeater @__BuildControlrptNotes() {
            global::System.Web.UI.WebControls.Repeater @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Repeater();
            this.rptNotes = @__ctrl;
            @__ctrl.HeaderTemplate = new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl__control2));
            @__ctrl.ItemTemplate = new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl__control3));
            @__ctrl.FooterTemplate = new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl__control4));
            @__ctrl.ID = "rptNotes";
            @__ctrl.ItemDataBound += new System.Web.UI.WebControls.RepeaterItemEventHandler(this.rptNotes_ItemDataBound);
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Panel @__BuildControlpanelScores() {
            global::System.Web.UI.WebControls.Panel @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Panel();
            this.panelScores = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "panelScores";
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <h2>"));
            this.lblResults = this.@__BuildControlLiteral("lblResults");
            @__parser.AddParsedSubObject(this.lblResults);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</h2>\r\n    "));
            @__parser.AddParsedSubObject(this.@__BuildControlrptNotes());
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <p>"));
            this.lblComment = this.@__BuildControlLiteral("lblComment");
            @__parser.AddParsedSubObject(this.lblComment);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</p>\r\n"));
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Panel @__BuildControlpnlEncouragement() {
            global::System.Web.UI.WebControls.Panel @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Panel();
            this.pnlEncouragement = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "pnlEncouragement";
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <p>"));
            this.lblNotes_Encouragement = this.@__BuildControlLiteral("lblNotes_Encouragement");
            @__parser.AddParsedSubObject(this.lblNotes_Encouragement);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</p>\r\n"));
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.objects_usercontrols_tests_progressiontestsusercontrol_ascx @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n<h1>"));
            this.lblTitle = this.@__BuildControlLiteral("lblTitle");
            @__parser.AddParsedSubObject(this.lblTitle);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</h1>\r\n<h2>"));
            this.lblVerifyMyProgress = this.@__BuildControlLiteral("lblVerifyMyProgress");
            @__parser.AddParsedSubObject(this.lblVerifyMyProgress);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</h2>\r\n<p>"));
            this.lblProposal = this.@__BuildControlLiteral("lblProposal");
            @__parser.AddParsedSubObject(this.lblProposal);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</p>\r\n<p>"));
            this.btnLaunchTest = new global::Selvivik.Web.WebControls.SelvivikButton();
            this.btnLaunchTest.ApplyStyleSheetSkin(this.Page);
            this.btnLaunchTest.ID = "btnLaunchTest";
            @__parser.AddParsedSubObject(this.btnLaunchTest);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</p>\r\n"));
            @__parser.AddParsedSubObject(this.@__BuildControlpanelScores());
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            @__parser.AddParsedSubObject(this.@__BuildControlpnlEncouragement());
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            this.testLauncher = new global::Selvivik.TellMeMore.WebControls.Learning.TestLauncher();
            this.testLauncher.ApplyStyleSheetSkin(this.Page);
            this.testLauncher.ID = "testLauncher";
            @__parser.AddParsedSubObject(this.testLauncher);
            System.Web.UI.WebControls.PlaceHolder @__scoreScript = new System.Web.UI.WebControls.PlaceHolder();
            @__scoreScript.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderScoreScript));
            @__parser.AddParsedSubObject(@__scoreScript);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// The function the desktop window calls with the mark of the test it ran (formTest_Closing): posts the page
        /// back to this control with the mark as the event argument, which the code-behind stores.
        /// </summary>
        private void @__RenderScoreScript(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n<script type=\"text/javascript\">\r\n    function SetScoreFromTmmBrowser(score)\r\n    {\r\n        setTimeout(function () { __doPostBack('");
            @__w.Write(this.UniqueID);
            @__w.Write("', score); }, 1);\r\n    }\r\n</script>\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
        }
    }
}
