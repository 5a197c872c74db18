/*
 * Builds the role choosing page, which uses the Default master page and theme and whose content
 * region "c" holds one role choosing user control. The constructor records the page's virtual
 * path. The first time any instance is constructed, it also stores the wrapped dependency list in
 * static fields. FrameworkInitialize then builds the control tree, attaches those dependencies and
 * turns on request validation. Building the tree only registers a content template. When that
 * template is instantiated, its builder creates the user control and stores it in the inherited
 * roleChoosing member.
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
/// Implementing IRequiresSessionState gives the page read and write access to session state while
/// it handles a request.
/// </summary>
public class tellmemore_systemmanagement_rolechoosingpage_aspx : Selvivik.TellMeMore.Web.SystemManagement.RoleChoosingPage, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
    
    /// <summary>
    /// __BuildControlroleChoosing builds the role choosing user control.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode()]
    private objects_usercontrols_systemmanagement_sessionmanagement_rolechoosingusercontrol_ascx __BuildControlroleChoosing() {
        objects_usercontrols_systemmanagement_sessionmanagement_rolechoosingusercontrol_ascx @__ctrl;
        @__ctrl = new objects_usercontrols_systemmanagement_sessionmanagement_rolechoosingusercontrol_ascx();
        // The assignment comes before initialization, so the inherited roleChoosing member refers
        // to the same instance that is added to the content region.
        this.roleChoosing = @__ctrl;
        ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
        ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("ID", "roleChoosing");
        return @__ctrl;
    }
    
    /// <summary>
    /// __BuildControlContent1 builds the sub-control hierarchy for content: c.
    /// </summary>
    /// <param name="__ctrl">The control to build.</param>
    [System.Diagnostics.DebuggerNonUserCode()]
    private void __BuildControlContent1(System.Web.UI.Control __ctrl) {
        System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
        // The literals before and after the control keep the surrounding markup whitespace in the
        // rendered output.
        __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
        objects_usercontrols_systemmanagement_sessionmanagement_rolechoosingusercontrol_ascx @__ctrl3;
        @__ctrl3 = this.__BuildControlroleChoosing();
        __parser.AddParsedSubObject(@__ctrl3);
        __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
    }
    
    /// <summary>
    /// __BuildControlTree builds the control tree for control '@__ctrl'.
    /// </summary>
    /// <param name="__ctrl">The control to build.</param>
    [System.Diagnostics.DebuggerNonUserCode()]
    private void __BuildControlTree(tellmemore_systemmanagement_rolechoosingpage_aspx __ctrl) {
        System.Web.UI.IParserAccessor __parser;
        // These values are set while the tree is built, so they are in place before the page
        // content is merged into the master page.
        __ctrl.MasterPageFile = "~/Objects/MasterPages/Default.master";
        __ctrl.Theme = "Default";
        __ctrl.MaintainScrollPositionOnPostBack = true;
        // Called before any content is registered, so culture setup happens first.
        this.InitializeCulture();
        // This step only registers the template. __BuildControlContent1 runs when the master page
        // instantiates the template into its placeholder named c, and roleChoosing remains null
        // until then.
        this.AddContentTemplate(@"c", new System.Web.UI.CompiledTemplateBuilder(new BuildTemplateMethod(this.__BuildControlContent1)));
        __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
        // This whitespace goes directly into the page's own control collection, not into the
        // content template.
        __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
    }
    
    /// <summary>
    /// FrameworkInitialize initializes the tellmemore_systemmanagement_rolechoosingpage_aspx control.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode()]
    protected override void FrameworkInitialize() {
        // The order is base setup, then the tree, then the shared dependencies. ValidateInput
        // makes later reads of form, query string and cookie values subject to ASP.NET request
        // validation.
        base.FrameworkInitialize();
        this.__BuildControlTree(this);
        this.AddWrappedFileDependencies(__fileDependencies);
        this.Request.ValidateInput();
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    public override int GetTypeHashCode() {
        // Returns a fixed value that is the same for every instance of this page type.
        return 1647214489;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    public override void ProcessRequest(System.Web.HttpContext context) {
        // Passes the request unchanged to the base page's handling.
        base.ProcessRequest(context);
    }


    /// <summary>
    /// Because this flag is static, the first page constructed in the application domain builds the
    /// dependency list, and later instances reuse it.
    /// </summary>
    private static bool __initialized = false;
    
    /// <summary>
    /// Holds the wrapped dependency list, which all instances share and FrameworkInitialize
    /// attaches.
    /// </summary>
    private static object __fileDependencies;

    [System.Diagnostics.DebuggerNonUserCode()]
    public tellmemore_systemmanagement_rolechoosingpage_aspx() {
        string[] dependencies;
        // Set on every instance, outside the one-time block.
        this.AppRelativeVirtualPath = "~/TellMeMore/SystemManagement/RoleChoosingPage.aspx";
        if ((tellmemore_systemmanagement_rolechoosingpage_aspx.__initialized == false)) {
            // Seven entries: this page, the master page and five user controls. The last entry is
            // the control placed in content region c.
            dependencies = new string[7];
            dependencies[0] = "~/TellMeMore/SystemManagement/RoleChoosingPage.aspx";
            dependencies[1] = "~/Objects/MasterPages/Default.master";
            dependencies[2] = "~/Objects/UserControls/Common/GlobalNavigationHeader.ascx";
            dependencies[3] = "~/Objects/UserControls/Common/LanguageSwitch/LanguageSwitchUserControl.ascx";
            dependencies[4] = "~/Objects/UserControls/Common/LegalInformation/LegalInformationBar.ascx";
            dependencies[5] = "~/Objects/UserControls/SystemManagement/SessionManagement/DisconnectionUserControl.ascx";
            dependencies[6] = "~/Objects/UserControls/SystemManagement/SessionManagement/RoleChoosingUserControl.ascx";
            __fileDependencies = this.GetWrappedFileDependencies(dependencies);
            tellmemore_systemmanagement_rolechoosingpage_aspx.__initialized = true;
        }
    }

    protected System.Web.Profile.DefaultProfile Profile {
        get {
            // The cast throws InvalidCastException if the context's profile is not a
            // DefaultProfile.
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }

    protected global_asax ApplicationInstance {
        get {
            // The cast throws InvalidCastException if the running application instance is not a
            // global_asax.
            return ((global_asax)(this.Context.ApplicationInstance));
        }
    }
}
}
