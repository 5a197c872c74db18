/*
 * Builds the progression tests page over its code-behind base class, and also defines a small
 * factory that creates new instances of this page and of the certification tests page. The
 * constructor fills a static list of seven virtual paths the first time the type is used.
 * FrameworkInitialize then applies page settings, registers a content template for placeholder
 * "c", attaches that list and turns on request validation. When the master page instantiates the
 * template, it builds the progression tests user control and wraps it in whitespace literals.
 */
#pragma warning disable 1591

namespace ASP {
    
    
    /// <summary>
    /// tellmemore_learning_tests_progressiontests_aspx 的类
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class tellmemore_learning_tests_progressiontests_aspx : global::Selvivik.TellMeMore.Web.TellMeMore.Learning.Tests.ProgressionTests, global::System.Web.SessionState.IRequiresSessionState, global::System.Web.IHttpHandler {
        
        private static bool @__initialized;
        
        private static object @__fileDependencies;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public tellmemore_learning_tests_progressiontests_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/TellMeMore/Learning/Tests/ProgressionTests.aspx";
            // Only the first constructor call builds the list; later instances reuse the static
            // value.
            if ((global::ASP.tellmemore_learning_tests_progressiontests_aspx.@__initialized == false)) {
                dependencies = new string[7];
                dependencies[0] = "~/TellMeMore/Learning/Tests/ProgressionTests.aspx";
                dependencies[1] = "~/Objects/MasterPages/Default.master";
                dependencies[2] = "~/Objects/UserControls/Common/GlobalNavigationHeader.ascx";
                dependencies[3] = "~/Objects/UserControls/Common/LanguageSwitch/LanguageSwitchUserControl.ascx";
                dependencies[4] = "~/Objects/UserControls/Common/LegalInformation/LegalInformationBar.ascx";
                dependencies[5] = "~/Objects/UserControls/SystemManagement/SessionManagement/DisconnectionUserControl.ascx";
                dependencies[6] = "~/Objects/UserControls/Tests/ProgressionTestsUserControl.ascx";
                // Wraps the seven paths into one object, which FrameworkInitialize attaches to
                // each instance with AddWrappedFileDependencies.
                global::ASP.tellmemore_learning_tests_progressiontests_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.tellmemore_learning_tests_progressiontests_aspx.@__initialized = true;
            }
        }

        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        protected global::ASP.global_asax ApplicationInstance {
            get {
                // Throws InvalidCastException if the running application object is not of the
                // global_asax type.
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.objects_usercontrols_tests_progressiontestsusercontrol_ascx @__BuildControlucProgressionTests() {
            global::ASP.objects_usercontrols_tests_progressiontestsusercontrol_ascx @__ctrl;
            @__ctrl = new global::ASP.objects_usercontrols_tests_progressiontestsusercontrol_ascx();
            this.ucProgressionTests = @__ctrl;
            // InitializeAsUserControl ties the new control to this page before its ID is set and
            // before it joins the tree.
            @__ctrl.InitializeAsUserControl(this.Page);
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("ID", "ucProgressionTests");
            return @__ctrl;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent1(global::System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            global::ASP.objects_usercontrols_tests_progressiontestsusercontrol_ascx @__ctrl1 = this.@__BuildControlucProgressionTests();
            // Children are appended in call order, so the control renders between the leading line
            // break and indent and the trailing line break.
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.tellmemore_learning_tests_progressiontests_aspx @__ctrl) {
            @__ctrl.Title = "";
            // The master page file and theme are set here, during FrameworkInitialize. That stage
            // runs before PreInit, and after PreInit neither value can be changed.
            @__ctrl.MasterPageFile = "~/Objects/MasterPages/Default.master";
            @__ctrl.Theme = "Default";
            @__ctrl.MaintainScrollPositionOnPostBack = true;
            this.InitializeCulture();
            this.AddContentTemplate("c", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent1)));
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // The tree is built first; the shared dependencies stored by the constructor are
            // attached afterwards.
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.tellmemore_learning_tests_progressiontests_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Returns one fixed constant for every instance of this page type.
            return 1875787665;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
namespace __ASP {
    
    
    /// <summary>
    ///FastObjectFactory_app_web_cjzunorn 的辅助类
    /// </summary>
    internal class FastObjectFactory_app_web_cjzunorn {

        /// <summary>
        /// The private constructor leaves no way to create a factory object from outside; all its
        /// members are static.
        /// </summary>
        private FastObjectFactory_app_web_cjzunorn() {
        }

        /// <summary>
        /// Each Create method returns a fresh page instance typed as object, calling the
        /// constructor directly with no reflection.
        /// </summary>
        private static object @Create_ASP_tellmemore_learning_tests_progressiontests_aspx() {
            return new global::ASP.tellmemore_learning_tests_progressiontests_aspx();
        }

        private static object @Create_ASP_tellmemore_learning_tests_certificationtests_aspx() {
            return new global::ASP.tellmemore_learning_tests_certificationtests_aspx();
        }
    }
}
#pragma warning restore 1591
