/*
 * Defines a user control that renders a global navigation header and exposes a factory that
 * creates it. When the control initializes, it adds a help popup menu and a quit-confirmation
 * dialogue as its children. It then replaces normal child rendering with a single render method.
 * That method writes the header markup, renders the two children by position, and emits a hidden
 * input and a client script. On page load, the script finds the help menu and, each time the menu
 * hides, resets the help button's CSS class.
 */
namespace ASP {
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Resources;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    public class objects_usercontrols_common_globalnavigationheader_ascx : Selvivik.TellMeMore.Web.GlobalNavigationHeader {
        
        /// <summary>
        /// Shared by all instances of this class; the constructor sets it to true the first time
        /// any instance is built.
        /// </summary>
        private static bool @__initialized;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public objects_usercontrols_common_globalnavigationheader_ascx() {
            // Ties this class to its .ascx path under the application root.
            this.AppRelativeVirtualPath = "~/Objects/UserControls/Common/GlobalNavigationHeader.ascx";
            if ((objects_usercontrols_common_globalnavigationheader_ascx.@__initialized == false)) {
                objects_usercontrols_common_globalnavigationheader_ascx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// The cast throws InvalidCastException if the context's profile is not a DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// The cast throws InvalidCastException if the running application object is not a
        /// global_asax.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private Selvivik.Web.WebControls.PopupMenu @__BuildControlmnuGlobalHelp() {
            Selvivik.Web.WebControls.PopupMenu @__ctrl;
            @__ctrl = new Selvivik.Web.WebControls.PopupMenu();
            // The new menu is stored in the mnuGlobalHelp member before its ID is set, so other
            // code on this control can reach it.
            this.mnuGlobalHelp = @__ctrl;
            // Applies the page's stylesheet theme to the menu before its ID is assigned.
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "mnuGlobalHelp";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private Selvivik.TellMeMore.WebControls.DialogueWindowConfirm @__BuildControldwcQuitConfirm() {
            Selvivik.TellMeMore.WebControls.DialogueWindowConfirm @__ctrl;
            @__ctrl = new Selvivik.TellMeMore.WebControls.DialogueWindowConfirm();
            this.dwcQuitConfirm = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "dwcQuitConfirm";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(objects_usercontrols_common_globalnavigationheader_ascx @__ctrl) {
            Selvivik.Web.WebControls.PopupMenu @__ctrl1;
            @__ctrl1 = this.@__BuildControlmnuGlobalHelp();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            Selvivik.TellMeMore.WebControls.DialogueWindowConfirm @__ctrl2;
            @__ctrl2 = this.@__BuildControldwcQuitConfirm();
            @__parser.AddParsedSubObject(@__ctrl2);
            // From here on, rendering runs only through __Render__control1, which receives this
            // control as parameterContainer.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// HtmlTextWriter.Write does not HTML-encode its argument, so the base properties written
        /// here reach the page exactly as they are.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n<div id=\"");
            __w.Write(this.ClientID);
            __w.Write("\" class=\"headArea\" > ");
            __w.Write(base.ActivityIdElement);
            __w.Write("\r\n    <ul class=\"topNav\">\r\n        ");
            __w.Write(base.FirstLevelItem);
            __w.Write("\r\n    </ul>\r\n</div>\r\n");
            // Index 0 is the help menu and index 1 is the quit dialogue, as added in
            // __BuildControlTree.
            parameterContainer.Controls[0].RenderControl(__w);
            __w.Write("\r\n");
            parameterContainer.Controls[1].RenderControl(__w);
            __w.Write("\r\n");
            __w.Write("<input id=\"");
            __w.Write("CloseTmmBrowserLink");
            __w.Write("\" name=\"");
            __w.Write("CloseTmmBrowserLink");
            // $find looks up the client component registered under GlobalHelpMenuId. If the lookup
            // returns null, no hide handler is attached.
            __w.Write("\" type=\"hidden\" />\r\n<script language=\"javascript\" type=\"text/javascript\">\r\n    Sys.Application.add_load(function()\r\n    {\r\n        var menu = $find(\'");
            __w.Write(base.GlobalHelpMenuId);
            __w.Write("\');\r\n        if (menu != null)\r\n        {\r\n            menu.add_menuHidden(function() { b = $get(\'");
            __w.Write(base.GlobalHelpButtonId);
            __w.Write("\'); if (b != null) b.className = \'");
            __w.Write(base.GlobalHelpButtonCss);
            __w.Write("\'; });\r\n        }\r\n    });\r\n</script>");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
        }
    }
}


namespace __ASP {
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Resources;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    /// <summary>
    /// The private constructor prevents instances of this class; the static method below returns a
    /// new header control typed as object.
    /// </summary>
    internal class FastObjectFactory_app_web_vzoqdltu {
        
        private FastObjectFactory_app_web_vzoqdltu() {
        }
        
        private static object Create_ASP_objects_usercontrols_common_globalnavigationheader_ascx() {
            object @__o;
            @__o = new ASP.objects_usercontrols_common_globalnavigationheader_ascx();
            return @__o;
        }
    }
}
