/*
 * Builds the user options page on the Default master page and theme. Its content region "c"
 * contains one user options user control. As on the role choosing page, the constructor caches the
 * wrapped dependency list in static fields once per application domain. FrameworkInitialize builds
 * the tree, attaches those dependencies and enables request validation. Unlike that page, the ID
 * is set through the control's ID property, and no literal is added directly to the page after the
 * template is registered.
 */
using System.Web;
using System.Web.Security;
using System.Web.Caching;
using System.Web.Profile;
using System.Resources;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Selvivik.TellMeMore.Web.SystemManagement;

namespace ASP {
/// <summary>
/// The base class is UserOptions, and IRequiresSessionState gives read and write access to session
/// state.
/// </summary>
public class tellmemore_systemmanagement_useroptions_aspx : Selvivik.TellMeMore.Web.SystemManagement.UserOptions, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
    
    /// <summary>
    /// __BuildControluserOptions builds the user options user control.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode()]
    private objects_usercontrols_systemmanagement_useroptions_useroptionsusercontrol_ascx __BuildControluserOptions() {
        objects_usercontrols_systemmanagement_useroptions_useroptionsusercontrol_ascx @__ctrl;
        @__ctrl = new objects_usercontrols_systemmanagement_useroptions_useroptionsusercontrol_ascx();
        // The assignment is made before initialization, so the inherited userOptions member refers
        // to the instance that ends up in content region c.
        this.userOptions = @__ctrl;
        ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
        // The ID is set after InitializeAsUserControl, which ties the control to this page.
        @__ctrl.ID = "userOptions";
        return @__ctrl;
    }
    
    /// <summary>
    /// __BuildControlContent1 builds the sub-control hierarchy for content: c.
    /// </summary>
    /// <param name="__ctrl">The control to build.</param>
    [System.Diagnostics.DebuggerNonUserCode()]
    private void __BuildControlContent1(System.Web.UI.Control __ctrl) {
        System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
        // Whitespace literals on both sides of the control reproduce the markup layout.
        __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
        objects_usercontrols_systemmanagement_useroptions_useroptionsusercontrol_ascx @__ctrl3;
        @__ctrl3 = this.__BuildControluserOptions();
        __parser.AddParsedSubObject(@__ctrl3);
        __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
    }
    
    /// <summary>
    /// __BuildControlTree builds the control tree for control '@__ctrl'.
    /// </summary>
    /// <param name="__ctrl">The control to build.</param>
    [System.Diagnostics.DebuggerNonUserCode()]
    private void __BuildControlTree(tellmemore_systemmanagement_useroptions_aspx __ctrl) {
        // Master page, theme and scroll restoration on postback are fixed here for every request
        // to this page.
        __ctrl.MasterPageFile = "~/Objects/MasterPages/Default.master";
        __ctrl.Theme = "Default";
        __ctrl.MaintainScrollPositionOnPostBack = true;
        // Culture is initialized before the content template is registered.
        this.InitializeCulture();
        // The user options control is not created here. It is built only when the master page
        // instantiates template "c", so userOptions stays null until then.
        this.AddContentTemplate(@"c", new System.Web.UI.CompiledTemplateBuilder(new BuildTemplateMethod(this.__BuildControlContent1)));
    }
    
    /// <summary>
    /// FrameworkInitialize initializes the tellmemore_systemmanagement_useroptions_aspx control.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode()]
    protected override void FrameworkInitialize() {
        // Dependencies are attached only after the base setup and the tree are complete.
        // ValidateInput turns on validation for later reads of request collections.
        base.FrameworkInitialize();
        this.__BuildControlTree(this);
        this.AddWrappedFileDependencies(__fileDependencies);
        this.Request.ValidateInput();
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    public override int GetTypeHashCode() {
        // Returns a fixed value that is shared by all instances of this page type.
        return -530809621;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    public override void ProcessRequest(System.Web.HttpContext context) {
        // Delegates directly to the base implementation.
        base.ProcessRequest(context);
    }


    /// <summary>
    /// A static flag, so only the first instance in the application domain builds the dependency
    /// list.
    /// </summary>
    private static bool __initialized = false;
    
    /// <summary>
    /// Shared wrapped dependency list that FrameworkInitialize adds to each instance.
    /// </summary>
    private static object __fileDependencies;

    [System.Diagnostics.DebuggerNonUserCode()]
    public tellmemore_systemmanagement_useroptions_aspx() {
        string[] dependencies;
        // Assigned on every construction, not only the first.
        this.AppRelativeVirtualPath = "~/TellMeMore/SystemManagement/UserOptions.aspx";
        if ((tellmemore_systemmanagement_useroptions_aspx.__initialized == false)) {
            // Seven paths: this page, the master page and five user controls, ending with the user
            // options control.
            dependencies = new string[7];
            dependencies[0] = "~/TellMeMore/SystemManagement/UserOptions.aspx";
            dependencies[1] = "~/Objects/MasterPages/Default.master";
            dependencies[2] = "~/Objects/UserControls/Common/GlobalNavigationHeader.ascx";
            dependencies[3] = "~/Objects/UserControls/Common/LanguageSwitch/LanguageSwitchUserControl.ascx";
            dependencies[4] = "~/Objects/UserControls/Common/LegalInformation/LegalInformationBar.ascx";
            dependencies[5] = "~/Objects/UserControls/SystemManagement/SessionManagement/DisconnectionUserControl.ascx";
            dependencies[6] = "~/Objects/UserControls/SystemManagement/UserOptions/UserOptionsUserControl.ascx";
            __fileDependencies = this.GetWrappedFileDependencies(dependencies);
            tellmemore_systemmanagement_useroptions_aspx.__initialized = true;
        }
    }

    protected System.Web.Profile.DefaultProfile Profile {
        get {
            // Throws InvalidCastException when the context profile is of another type.
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }

    protected global_asax ApplicationInstance {
        get {
            // Throws InvalidCastException when the application instance is not a global_asax.
            return ((global_asax)(this.Context.ApplicationInstance));
        }
    }
}
}
