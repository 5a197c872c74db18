/*
 * Defines five page handler classes, each extending a page base class and building that page's
 * fixed control tree in code. On first construction each class builds its list of source-file
 * dependencies once and keeps it in static fields. On each request, FrameworkInitialize then calls
 * the base, builds the tree, attaches those dependencies and turns on request input validation, in
 * that order. The exception-information and redirect-help pages write their whole HTML document
 * themselves. The other three set the Default master page and hand their content to it as a
 * template keyed "c". Each builder stores the control it creates in the matching inherited field
 * before returning it, so those fields hold the live instances.
 */
namespace ASP {
    using System;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    /// <summary>
    /// Handler for ~/ExceptionInformation.aspx: a standalone XHTML page that shows localized title
    /// and description text, two links and a collapsible block holding the inherited
    /// ExceptionDetail text.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class exceptioninformation_aspx : Selvivik.TellMeMore.Web.ExceptionInformation, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {

        /// <summary>
        /// Becomes true once the shared dependency object below has been built, and then stays true
        /// for the life of the type.
        /// </summary>
        private static bool @__initialized;


        /// <summary>
        /// Opaque value from GetWrappedFileDependencies for the single path listed in the
        /// constructor; FrameworkInitialize passes it to AddWrappedFileDependencies on every
        /// request.
        /// </summary>
        private static object @__fileDependencies;

        [System.Diagnostics.DebuggerNonUserCode()]
        public exceptioninformation_aspx() {
            string[] dependencies;
            // Set on every instance rather than once, because this is an instance property and
            // each request gets its own page object.
            this.AppRelativeVirtualPath = "~/ExceptionInformation.aspx";
            // The dependency list is loaded only on the first construction and is then shared
            // through a static field by every later instance of this page type. The check is not
            // locked, so two first requests can both run the block; each stores equivalent values.
            if ((global::ASP.exceptioninformation_aspx.@__initialized == false)) {
                // One entry only, this page's own markup file, since the page uses no master page
                // or user controls.
                dependencies = new string[1];
                dependencies[0] = "~/ExceptionInformation.aspx";
                global::ASP.exceptioninformation_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.exceptioninformation_aspx.@__initialized = true;
            }
        }

        /// <summary>
        /// Casts the request's profile object; if Context.Profile is some other profile type, the
        /// cast throws InvalidCastException.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Typed view of the running application object; the cast throws if that object is not a
        /// global_asax.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlMeta @__BuildControl__control2() {
            System.Web.UI.HtmlControls.HtmlMeta @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlMeta();
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("http-equiv", "X-UA-Compatible");
            @__ctrl.Content = "IE=7";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlTitle @__BuildControl__control3() {
            System.Web.UI.HtmlControls.HtmlTitle @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTitle();
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlHead @__BuildControlHead1() {
            System.Web.UI.HtmlControls.HtmlHead @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlHead("head");
            this.Head1 = @__ctrl;
            @__ctrl.ID = "Head1";
            System.Web.UI.HtmlControls.HtmlMeta @__ctrl1;
            @__ctrl1 = this.@__BuildControl__control2();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            System.Web.UI.HtmlControls.HtmlTitle @__ctrl2;
            @__ctrl2 = this.@__BuildControl__control3();
            @__parser.AddParsedSubObject(@__ctrl2);
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Localize @__BuildControllocTitle() {
            System.Web.UI.WebControls.Localize @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Localize();
            this.locTitle = @__ctrl;
            @__ctrl.ID = "locTitle";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Localize @__BuildControllocDescription() {
            System.Web.UI.WebControls.Localize @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Localize();
            this.locDescription = @__ctrl;
            @__ctrl.ID = "locDescription";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.HyperLink @__BuildControllinkHome1() {
            System.Web.UI.WebControls.HyperLink @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.HyperLink();
            this.linkHome1 = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "linkHome1";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.HyperLink @__BuildControllinkHome2() {
            System.Web.UI.WebControls.HyperLink @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.HyperLink();
            this.linkHome2 = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "linkHome2";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Localize @__BuildControllocViewDetail() {
            System.Web.UI.WebControls.Localize @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Localize();
            this.locViewDetail = @__ctrl;
            @__ctrl.ID = "locViewDetail";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlform1() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.form1 = @__ctrl;
            @__ctrl.ID = "form1";
            System.Web.UI.WebControls.Localize @__ctrl1;
            @__ctrl1 = this.@__BuildControllocTitle();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            System.Web.UI.WebControls.Localize @__ctrl2;
            @__ctrl2 = this.@__BuildControllocDescription();
            @__parser.AddParsedSubObject(@__ctrl2);
            System.Web.UI.WebControls.HyperLink @__ctrl3;
            @__ctrl3 = this.@__BuildControllinkHome1();
            @__parser.AddParsedSubObject(@__ctrl3);
            System.Web.UI.WebControls.HyperLink @__ctrl4;
            @__ctrl4 = this.@__BuildControllinkHome2();
            @__parser.AddParsedSubObject(@__ctrl4);
            System.Web.UI.WebControls.Localize @__ctrl5;
            @__ctrl5 = this.@__BuildControllocViewDetail();
            @__parser.AddParsedSubObject(@__ctrl5);
            // With a render delegate installed, the form writes its body through __Renderform1
            // instead of rendering its children one after another; each child appears only where
            // the delegate calls it.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Renderform1));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes fixed markup interleaved with the form's children by index: 0 locTitle, 1
        /// locDescription, 2 linkHome1, 3 linkHome2, 4 locViewDetail. Reordering the
        /// AddParsedSubObject calls in __BuildControlform1 without changing these indexes would put
        /// each control in the wrong slot.
        /// </summary>
        private void @__Renderform1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n    <div class=\"wraper\">\r\n        <div class=\"headArea\">\r\n        </div>\r\n    " +
                    "    <dl class=\"errorWraper\">\r\n            <dt><span class=\"text\">\r\n       " +
                    "         ");
            parameterContainer.Controls[0].RenderControl(@__w);
            @__w.Write("</span> </dt>\r\n            <dd class=\"return\">\r\n                <p>\r\n            " +
                    "        ");
            parameterContainer.Controls[1].RenderControl(@__w);
            @__w.Write("</p>\r\n                ");
            parameterContainer.Controls[2].RenderControl(@__w);
            @__w.Write("\r\n                ");
            parameterContainer.Controls[3].RenderControl(@__w);
            // The button span calls showErrorDetail from the script at the end of the page; the
            // control written next is the button's visible label.
            @__w.Write("\r\n            </dd>\r\n            <dd>\r\n                <div class=\"errorPopUp\">\r\n " +
                    "                   <span class=\"buttonArea\" onclick=\"showErrorDetail(this)" +
                    "\"><a class=\"detail\"><span>\r\n                        ");
            parameterContainer.Controls[4].RenderControl(@__w);
            // The detail block starts hidden by its inline style, and its id errorPopUp is the
            // element that showErrorDetail looks up.
            @__w.Write("</span></a><a class=\"open\"><span>&nbsp;</span></a></span>\r\n                  " +
                    "  <div id=\"errorPopUp\" class=\"popText\" style=\"display: none;\">\r\n               " +
                    "         ");
            // Null detail becomes empty. Encoding runs before the line-break replacement, so the
            // inserted tags stay markup: "a<b\r\nc" becomes "a&lt;b<br/>c". Only \r\n pairs are
            // converted; a lone \n stays a plain newline.
            @__w.Write(HttpUtility.HtmlEncode(this.ExceptionDetail ?? String.Empty).Replace("\r\n", "<br/>"));
            @__w.Write("\r\n                    </div>\r\n                </div>\r\n            </dd>\r\n        " +
                    "</dl>\r\n    </div>\r\n    ");
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(exceptioninformation_aspx @__ctrl) {
            // Theme and scroll-position settings are applied before InitializeCulture and before
            // any child control is built.
            @__ctrl.Theme = "Default";
            @__ctrl.MaintainScrollPositionOnPostBack = true;
            // InitializeCulture is the page's hook for setting culture; calling it here means it
            // runs before any child control exists.
            this.InitializeCulture();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // With no master page, the page writes its own doctype and opening html element as
            // literal text and builds head, body and form itself.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org" +
                        "/TR/xhtml1/DTD/xhtml1-transitional.dtd\">\r\n<html xmlns=\"http://www.w3.org/1999/" +
                        "xhtml\">\r\n"));
            System.Web.UI.HtmlControls.HtmlHead @__ctrl1;
            @__ctrl1 = this.@__BuildControlHead1();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n<body>\r\n    "));
            System.Web.UI.HtmlControls.HtmlForm @__ctrl2;
            @__ctrl2 = this.@__BuildControlform1();
            @__parser.AddParsedSubObject(@__ctrl2);
            // Each click flips errorPopUp between display none and block. Because the element is
            // found by a fixed id, only one such block on the page can be toggled.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <script type=\"text/javascript\">\r\n        function showErrorDetail(sender)\r\n        {\r\n" +
                    "            var popUp = document.getElementById(\"errorPopUp\");\r\n" +
                    "            popUp.style.display = (popUp.style.display == \"none\") ? \"block\" : \"none\";\r\n        }\r\n" +
                    "    </script>\r\n</body>\r\n</html>\r\n"));
        }
        
        /// <summary>
        /// Order matters: base initialization, then the tree, then the shared dependencies, then
        /// validation. ValidateInput only marks the request; form, query string and cookie values
        /// are checked when first read, and input that looks like markup then raises
        /// HttpRequestValidationException.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.exceptioninformation_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return -760015081;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
namespace ASP {
    using System;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    /// <summary>
    /// Handler for ~/RedirectHelp.aspx: a standalone page whose form holds a ScriptManager and one
    /// message-box control skinned as UrlError; its content is set through the inherited smMain and
    /// tmmMessageBox fields.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class redirecthelp_aspx : Selvivik.TellMeMore.Web.RedirectHelp, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {

        /// <summary>
        /// Becomes true once the shared dependency object has been built by the first instance.
        /// </summary>
        private static bool @__initialized;

        /// <summary>
        /// Opaque dependency value shared by all instances and attached to each request in
        /// FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;

        [System.Diagnostics.DebuggerNonUserCode()]
        public redirecthelp_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/RedirectHelp.aspx";
            // Same unlocked first-instance setup as the exception page, with one dependency: this
            // page's own markup file.
            if ((global::ASP.redirecthelp_aspx.@__initialized == false)) {
                dependencies = new string[1];
                dependencies[0] = "~/RedirectHelp.aspx";
                global::ASP.redirecthelp_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.redirecthelp_aspx.@__initialized = true;
            }
        }

        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlMeta @__BuildControl__control3() {
            System.Web.UI.HtmlControls.HtmlMeta @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlMeta();
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("http-equiv", "X-UA-Compatible");
            @__ctrl.Content = "IE=7";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlTitle @__BuildControl__control4() {
            System.Web.UI.HtmlControls.HtmlTitle @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTitle();
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlHead @__BuildControl__control2() {
            System.Web.UI.HtmlControls.HtmlHead @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlHead("head");
            System.Web.UI.HtmlControls.HtmlMeta @__ctrl1;
            @__ctrl1 = this.@__BuildControl__control3();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            System.Web.UI.HtmlControls.HtmlTitle @__ctrl2;
            @__ctrl2 = this.@__BuildControl__control4();
            @__parser.AddParsedSubObject(@__ctrl2);
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.ScriptManager @__BuildControlsmMain() {
            System.Web.UI.ScriptManager @__ctrl;
            @__ctrl = new System.Web.UI.ScriptManager();
            this.smMain = @__ctrl;
            @__ctrl.ID = "smMain";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private Selvivik.TellMeMore.WebControls.DialogueWindowInformationControl @__BuildControltmmMessageBox() {
            Selvivik.TellMeMore.WebControls.DialogueWindowInformationControl @__ctrl;
            @__ctrl = new Selvivik.TellMeMore.WebControls.DialogueWindowInformationControl();
            this.tmmMessageBox = @__ctrl;
            @__ctrl.SkinID = "UrlError";
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "tmmMessageBox";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlform1() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.form1 = @__ctrl;
            @__ctrl.ID = "form1";
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            System.Web.UI.ScriptManager @__ctrl1;
            @__ctrl1 = this.@__BuildControlsmMain();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <div>\r\n        "));
            Selvivik.TellMeMore.WebControls.DialogueWindowInformationControl @__ctrl2;
            @__ctrl2 = this.@__BuildControltmmMessageBox();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    </div>\r\n    "));
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(redirecthelp_aspx @__ctrl) {
            @__ctrl.Theme = "Default";
            @__ctrl.MaintainScrollPositionOnPostBack = true;
            this.InitializeCulture();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // Doctype and opening html element are written as literal text; the closing body and
            // html tags come as one literal after the form.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org" +
                        "/TR/xhtml1/DTD/xhtml1-transitional.dtd\">\r\n\r\n<html xmlns=\"http://www.w3.org/199" +
                        "9/xhtml\" >\r\n"));
            System.Web.UI.HtmlControls.HtmlHead @__ctrl1;
            @__ctrl1 = this.@__BuildControl__control2();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n<body>\r\n    "));
            System.Web.UI.HtmlControls.HtmlForm @__ctrl2;
            @__ctrl2 = this.@__BuildControlform1();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n</body>\r\n</html>\r\n"));
        }
        
        protected override void FrameworkInitialize() {
            // Same order as on the exception page: base initialization, tree, shared dependencies,
            // then lazy input validation.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.redirecthelp_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return 1620504469;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
namespace ASP {
    using System;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    /// <summary>
    /// Handler for ~/InputOfTheActivationKey.aspx: a content page for the Default master whose only
    /// content is an UpdatePanel holding one activation-key input user control.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class inputoftheactivationkey_aspx : Selvivik.TellMeMore.Web.InputOfTheActivationKey, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {

        /// <summary>
        /// Becomes true once the seven-path dependency object has been built.
        /// </summary>
        private static bool @__initialized;


        /// <summary>
        /// Opaque dependency value for all seven paths, shared by every instance.
        /// </summary>
        private static object @__fileDependencies;

        [System.Diagnostics.DebuggerNonUserCode()]
        public inputoftheactivationkey_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/InputOfTheActivationKey.aspx";
            if ((global::ASP.inputoftheactivationkey_aspx.@__initialized == false)) {
                // Seven entries: this page, its master page file and five user control files, the
                // last being the one this page creates itself. A change to any listed file marks
                // the page out of date.
                dependencies = new string[7];
                dependencies[0] = "~/InputOfTheActivationKey.aspx";
                dependencies[1] = "~/Objects/MasterPages/Default.master";
                dependencies[2] = "~/Objects/UserControls/Common/GlobalNavigationHeader.ascx";
                dependencies[3] = "~/Objects/UserControls/Common/LanguageSwitch/LanguageSwitchUserControl.ascx";
                dependencies[4] = "~/Objects/UserControls/Common/LegalInformation/LegalInformationBar.ascx";
                dependencies[5] = "~/Objects/UserControls/SystemManagement/SessionManagement/DisconnectionUserCon" +
                    "trol.ascx";
                dependencies[6] = "~/Objects/UserControls/SystemManagement/TMMEntry/InputOfTheActivationKeyUserC" +
                    "ontrol.ascx";
                global::ASP.inputoftheactivationkey_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.inputoftheactivationkey_aspx.@__initialized = true;
            }
        }

        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private objects_usercontrols_systemmanagement_tmmentry_inputoftheactivationkeyusercontrol_ascx @__BuildControlInputOfTheActivationKeyUserControl1() {
            objects_usercontrols_systemmanagement_tmmentry_inputoftheactivationkeyusercontrol_ascx @__ctrl;
            @__ctrl = new objects_usercontrols_systemmanagement_tmmentry_inputoftheactivationkeyusercontrol_ascx();
            this.InputOfTheActivationKeyUserControl1 = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("Id", "InputOfTheActivationKeyUserControl1");
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControl__control2(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            "));
            objects_usercontrols_systemmanagement_tmmentry_inputoftheactivationkeyusercontrol_ascx @__ctrl1;
            @__ctrl1 = this.@__BuildControlInputOfTheActivationKeyUserControl1();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        "));
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.UpdatePanel @__BuildControlupContainer() {
            System.Web.UI.UpdatePanel @__ctrl;
            @__ctrl = new System.Web.UI.UpdatePanel();
            this.upContainer = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ContentTemplate = new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl__control2));
            @__ctrl.ID = "upContainer";
            @__ctrl.UpdateMode = UpdatePanelUpdateMode.Conditional;
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlconMain(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            System.Web.UI.UpdatePanel @__ctrl1;
            @__ctrl1 = this.@__BuildControlupContainer();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(inputoftheactivationkey_aspx @__ctrl) {
            @__ctrl.MasterPageFile = "~/Objects/MasterPages/Default.master";
            @__ctrl.Theme = "Default";
            @__ctrl.MaintainScrollPositionOnPostBack = true;
            this.InitializeCulture();
            // The key "c" must match the ID of a content placeholder in Default.master; if none
            // matches, an error is raised when the master is applied.
            this.AddContentTemplate("c", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlconMain)));
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // Only whitespace sits outside the content template, since a content page may hold
            // nothing else at its top level.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        protected override void FrameworkInitialize() {
            // Same order as the standalone pages: base initialization, tree, the seven-path
            // dependencies, then lazy input validation.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.inputoftheactivationkey_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return -741738158;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
namespace ASP {
    using System;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    /// <summary>
    /// Handler for ~/ProductAndServiceSitePage.aspx: a content page for the Default master that
    /// writes base-class string properties into markup, followed by a script that resizes an iframe
    /// to fit its loaded content.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class productandservicesitepage_aspx : Selvivik.TellMeMore.Web.ProductAndServiceSitePage, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {

        /// <summary>
        /// Becomes true once the six-path dependency object has been built.
        /// </summary>
        private static bool @__initialized;


        /// <summary>
        /// Opaque dependency value for all six paths, shared by every instance.
        /// </summary>
        private static object @__fileDependencies;

        [System.Diagnostics.DebuggerNonUserCode()]
        public productandservicesitepage_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/ProductAndServiceSitePage.aspx";
            if ((global::ASP.productandservicesitepage_aspx.@__initialized == false)) {
                // Six entries: this page, the master and four user control files. This page
                // creates no user control itself, so unlike the activation-key pages no seventh
                // entry is listed.
                dependencies = new string[6];
                dependencies[0] = "~/ProductAndServiceSitePage.aspx";
                dependencies[1] = "~/Objects/MasterPages/Default.master";
                dependencies[2] = "~/Objects/UserControls/Common/GlobalNavigationHeader.ascx";
                dependencies[3] = "~/Objects/UserControls/Common/LanguageSwitch/LanguageSwitchUserControl.ascx";
                dependencies[4] = "~/Objects/UserControls/Common/LegalInformation/LegalInformationBar.ascx";
                dependencies[5] = "~/Objects/UserControls/SystemManagement/SessionManagement/DisconnectionUserCon" +
                    "trol.ascx";
                global::ASP.productandservicesitepage_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.productandservicesitepage_aspx.@__initialized = true;
            }
        }

        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent1(System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent1));
        }
        
        /// <summary>
        /// Writes the base-class values InnerHTML, ContentPageId, ContentAddress and ShowIframe
        /// into the markup as given, so each must already fit its spot: markup, an element id, a
        /// URL, and a CSS display value such as none or block.
        /// </summary>
        private void @__RenderContent1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n<div class=\"sitePageContent\">\r\n");
            @__w.Write(this.InnerHTML);
            @__w.Write("</div>\r\n<iframe id=\"");
            // ContentPageId is written three times: as the iframe id and in both $get lookups in
            // the script. All three must match for the resize to find the frame.
            @__w.Write(this.ContentPageId);
            @__w.Write("\" src=\"");
            @__w.Write(this.ContentAddress);
            // 900px is only the starting height; the load handler below replaces it once the
            // frame's document loads.
            @__w.Write("\" frameborder=\"0\" style=\"width:100%; height:900px;display:");
            @__w.Write(this.ShowIframe);
            // On client init, finds the frame by id and, if it exists, adds a load handler that
            // sets its height to the body scrollHeight of the loaded document. Any error, such as
            // reading a document from another origin, is caught and ignored, leaving the height at
            // 900px.
            @__w.Write(";\" ></iframe>\r\n<script language=\"javascript\" type=\"text/javascript\">\r\n    Sy" +
                    "s.Application.add_init(function()\r\n    {\r\n        var frame = $get(\'");
            @__w.Write(this.ContentPageId);
            @__w.Write("\');\r\n        if (frame != null) $addHandler(frame, \"load\", function(){\r\n   " +
                    "      try {  var iframe = $get(\'");
            @__w.Write(this.ContentPageId);
            @__w.Write("');\r\n" +
                    "                iframe.style.height = iframe.contentWindow.document.body.scrollHeight + \"px\"; } catch (ex) { }\r\n" +
                    "        });\r\n    });\r\n</script>\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(productandservicesitepage_aspx @__ctrl) {
            // Clears the page title; master page, theme and scroll settings follow, all before
            // InitializeCulture.
            @__ctrl.Title = "";
            @__ctrl.MasterPageFile = "~/Objects/MasterPages/Default.master";
            @__ctrl.Theme = "Default";
            @__ctrl.MaintainScrollPositionOnPostBack = true;
            this.InitializeCulture();
            // Registers the content for the master's placeholder keyed "c"; its builder only
            // installs the render delegate.
            this.AddContentTemplate("c", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent1)));
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        protected override void FrameworkInitialize() {
            // Same initialization order as the other pages; validation stays lazy, so it applies
            // only to input the base class reads.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.productandservicesitepage_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return 1969403225;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
namespace ASP {
    using System;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    /// <summary>
    /// Handler for ~/RetrievalOfActivationKey.aspx, built the same way as the input page but around
    /// the activation-key retrieval user control.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class retrievalofactivationkey_aspx : Selvivik.TellMeMore.Web.RetrievalOfActivationKey, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {

        /// <summary>
        /// Becomes true once the seven-path dependency object has been built.
        /// </summary>
        private static bool @__initialized;


        /// <summary>
        /// Opaque dependency value for all seven paths, shared by every instance.
        /// </summary>
        private static object @__fileDependencies;

        [System.Diagnostics.DebuggerNonUserCode()]
        public retrievalofactivationkey_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/RetrievalOfActivationKey.aspx";
            if ((global::ASP.retrievalofactivationkey_aspx.@__initialized == false)) {
                // Seven entries: this page, its master and five user control files, the last being
                // the retrieval control this page creates. A change to any of them marks the page
                // out of date.
                dependencies = new string[7];
                dependencies[0] = "~/RetrievalOfActivationKey.aspx";
                dependencies[1] = "~/Objects/MasterPages/Default.master";
                dependencies[2] = "~/Objects/UserControls/Common/GlobalNavigationHeader.ascx";
                dependencies[3] = "~/Objects/UserControls/Common/LanguageSwitch/LanguageSwitchUserControl.ascx";
                dependencies[4] = "~/Objects/UserControls/Common/LegalInformation/LegalInformationBar.ascx";
                dependencies[5] = "~/Objects/UserControls/SystemManagement/SessionManagement/DisconnectionUserCon" +
                    "trol.ascx";
                dependencies[6] = "~/Objects/UserControls/SystemManagement/TMMEntry/RetrievalOfActivationKeyUser" +
                    "Control.ascx";
                global::ASP.retrievalofactivationkey_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.retrievalofactivationkey_aspx.@__initialized = true;
            }
        }

        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private objects_usercontrols_systemmanagement_tmmentry_retrievalofactivationkeyusercontrol_ascx @__BuildControlRetrievalOfActivationKeyUserControl1() {
            objects_usercontrols_systemmanagement_tmmentry_retrievalofactivationkeyusercontrol_ascx @__ctrl;
            @__ctrl = new objects_usercontrols_systemmanagement_tmmentry_retrievalofactivationkeyusercontrol_ascx();
            this.RetrievalOfActivationKeyUserControl1 = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("Id", "RetrievalOfActivationKeyUserControl1");
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControl__control2(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            "));
            objects_usercontrols_systemmanagement_tmmentry_retrievalofactivationkeyusercontrol_ascx @__ctrl1;
            @__ctrl1 = this.@__BuildControlRetrievalOfActivationKeyUserControl1();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        "));
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.UpdatePanel @__BuildControlupContainer() {
            System.Web.UI.UpdatePanel @__ctrl;
            @__ctrl = new System.Web.UI.UpdatePanel();
            this.upContainer = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ContentTemplate = new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl__control2));
            @__ctrl.ID = "upContainer";
            @__ctrl.UpdateMode = UpdatePanelUpdateMode.Conditional;
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlconMain(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            System.Web.UI.UpdatePanel @__ctrl1;
            @__ctrl1 = this.@__BuildControlupContainer();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(retrievalofactivationkey_aspx @__ctrl) {
            @__ctrl.MasterPageFile = "~/Objects/MasterPages/Default.master";
            @__ctrl.Theme = "Default";
            @__ctrl.MaintainScrollPositionOnPostBack = true;
            this.InitializeCulture();
            this.AddContentTemplate("c", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlconMain)));
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        protected override void FrameworkInitialize() {
            // Base initialization, tree, shared dependencies, then lazy input validation, in that
            // order.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.retrievalofactivationkey_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return 2008398459;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
