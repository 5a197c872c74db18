/*
 * Builds the certification tests page on top of its code-behind base class. The constructor
 * records, once per type, the virtual paths the page depends on. FrameworkInitialize then applies
 * the page settings, registers a content template for the master page, attaches the shared
 * dependency list and turns on request validation. The content template runs only when the master
 * page instantiates it; it then creates the certification tests user control and places it between
 * two whitespace literals.
 */
#pragma warning disable 1591

namespace ASP {
    
    
    /// <summary>
    /// tellmemore_learning_tests_certificationtests_aspx 的类
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class tellmemore_learning_tests_certificationtests_aspx : global::Selvivik.TellMeMore.Web.TellMeMore.Learning.Tests.CertificationTests, global::System.Web.SessionState.IRequiresSessionState, global::System.Web.IHttpHandler {
        
        /// <summary>
        /// Set after the first constructor run, so the dependency list below is built once and then
        /// shared by every later instance of this page type.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the wrapped dependency list. FrameworkInitialize reads it, and the constructor has
        /// already filled it by then because the constructor always runs first.
        /// </summary>
        private static object @__fileDependencies;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public tellmemore_learning_tests_certificationtests_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/TellMeMore/Learning/Tests/CertificationTests.aspx";
            if ((global::ASP.tellmemore_learning_tests_certificationtests_aspx.@__initialized == false)) {
                dependencies = new string[8];
                dependencies[0] = "~/TellMeMore/Learning/Tests/CertificationTests.aspx";
                dependencies[1] = "~/Objects/MasterPages/Default.master";
                dependencies[2] = "~/Objects/UserControls/Common/GlobalNavigationHeader.ascx";
                dependencies[3] = "~/Objects/UserControls/Common/LanguageSwitch/LanguageSwitchUserControl.ascx";
                dependencies[4] = "~/Objects/UserControls/Common/LegalInformation/LegalInformationBar.ascx";
                dependencies[5] = "~/Objects/UserControls/SystemManagement/SessionManagement/DisconnectionUserControl.ascx";
                dependencies[6] = "~/Objects/UserControls/Tests/CertificationTestResultUserControl.ascx";
                dependencies[7] = "~/Objects/UserControls/Tests/CertificationTestsUserControl.ascx";
                // GetWrappedFileDependencies turns the eight virtual paths into one object that
                // AddWrappedFileDependencies can attach to each page instance.
                global::ASP.tellmemore_learning_tests_certificationtests_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.tellmemore_learning_tests_certificationtests_aspx.@__initialized = true;
            }
        }

        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                // The cast throws InvalidCastException if the context profile is of another type.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.objects_usercontrols_tests_certificationtestsusercontrol_ascx @__BuildControlucCertificationTests() {
            global::ASP.objects_usercontrols_tests_certificationtestsusercontrol_ascx @__ctrl;
            @__ctrl = new global::ASP.objects_usercontrols_tests_certificationtestsusercontrol_ascx();
            // The instance is stored in the page's ucCertificationTests member before it is
            // initialized, so the page's other code works on the same control that goes into the
            // tree.
            this.ucCertificationTests = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("ID", "ucCertificationTests");
            return @__ctrl;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent1(global::System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            global::ASP.objects_usercontrols_tests_certificationtestsusercontrol_ascx @__ctrl1 = this.@__BuildControlucCertificationTests();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.tellmemore_learning_tests_certificationtests_aspx @__ctrl) {
            @__ctrl.Title = "";
            @__ctrl.MasterPageFile = "~/Objects/MasterPages/Default.master";
            @__ctrl.Theme = "Default";
            @__ctrl.MaintainScrollPositionOnPostBack = true;
            // InitializeCulture runs after the page settings are applied and before the content
            // template is registered.
            this.InitializeCulture();
            // The template is registered under the placeholder ID "c". Its build method does not
            // run here; it runs only when the master page instantiates that placeholder.
            this.AddContentTemplate("c", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent1)));
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.tellmemore_learning_tests_certificationtests_aspx.@__fileDependencies);
            // Turns on validation of the request collections, so reading form, query string or
            // cookie values that look like markup raises an exception.
            this.Request.ValidateInput();
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -1579061142;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            // Hands the request to the base page handler unchanged.
            base.ProcessRequest(context);
        }
    }
}
#pragma warning restore 1591
