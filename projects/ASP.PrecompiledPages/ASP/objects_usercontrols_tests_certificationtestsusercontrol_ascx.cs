namespace ASP {
    
    
    /// <summary>
    /// Compiled form of ~/Objects/UserControls/Tests/CertificationTestsUserControl.ascx, written
    /// from the code-behind's designer fields: title, subtitle, explanation, the link to the levels
    /// document, the two test result controls and the test launcher. The result controls are
    /// loaded from their own .ascx path, as a Register Src of that control would give them.
    /// </summary>
    public class objects_usercontrols_tests_certificationtestsusercontrol_ascx : global::Selvivik.TellMeMore.Web.Objects.UserControls.Tests.CertificationTestsUserControl {
        
        private static bool @__initialized;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public objects_usercontrols_tests_certificationtestsusercontrol_ascx() {
            this.AppRelativeVirtualPath = "~/Objects/UserControls/Tests/CertificationTestsUserControl.ascx";
            if ((global::ASP.objects_usercontrols_tests_certificationtestsusercontrol_ascx.@__initialized == false)) {
                global::ASP.objects_usercontrols_tests_certificationtestsusercontrol_ascx.@__initialized = true;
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
        private global::Selvivik.TellMeMore.Web.Objects.UserControls.Tests.CertificationTestResultUserControl @__BuildControlTestResult(string id) {
            global::Selvivik.TellMeMore.Web.Objects.UserControls.Tests.CertificationTestResultUserControl @__ctrl;
            @__ctrl = ((global::Selvivik.TellMeMore.Web.Objects.UserControls.Tests.CertificationTestResultUserControl)(this.LoadControl("~/Objects/UserControls/Tests/CertificationTestResultUserControl.ascx")));
            @__ctrl.ID = id;
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.objects_usercontrols_tests_certificationtestsusercontrol_ascx @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n<h1>"));
            this.lblTitle = new global::System.Web.UI.WebControls.Label();
            this.lblTitle.ApplyStyleSheetSkin(this.Page);
            this.lblTitle.ID = "lblTitle";
            @__parser.AddParsedSubObject(this.lblTitle);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</h1>\r\n<h2>"));
            this.lblSubTitle = this.@__BuildControlLiteral("lblSubTitle");
            @__parser.AddParsedSubObject(this.lblSubTitle);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</h2>\r\n<p>"));
            this.lblExplanation = this.@__BuildControlLiteral("lblExplanation");
            @__parser.AddParsedSubObject(this.lblExplanation);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</p>\r\n<p>"));
            this.buttonDocumentLink = new global::Selvivik.Web.WebControls.SelvivikButton();
            this.buttonDocumentLink.ApplyStyleSheetSkin(this.Page);
            this.buttonDocumentLink.ID = "buttonDocumentLink";
            @__parser.AddParsedSubObject(this.buttonDocumentLink);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</p>\r\n"));
            this.ucTestResultOne = this.@__BuildControlTestResult("ucTestResultOne");
            @__parser.AddParsedSubObject(this.ucTestResultOne);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            this.ucTestResultTwo = this.@__BuildControlTestResult("ucTestResultTwo");
            @__parser.AddParsedSubObject(this.ucTestResultTwo);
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
