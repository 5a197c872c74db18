/*
 * Builds and renders a legal information footer for the LegalInformationBar user control. During
 * FrameworkInitialize a PopupMenu is created and added as the control's child, and a render
 * delegate takes over rendering. The delegate writes a footer link, renders that menu, and emits
 * client script that opens the menu when the link is clicked and restores the link's class when
 * the menu hides. A factory class in a second namespace creates instances of the control through a
 * parameterless static method.
 */
namespace ASP {
    using System.Drawing.Text;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using Selvivik.TellMeMore.Web;
    using Selvivik.Web.WebControls;
    
    
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class objects_usercontrols_common_legalinformation_legalinformationbar_ascx : Selvivik.TellMeMore.Web.LegalInformationBar {
        
        /// <summary>
        /// Static flag shared by all instances; the constructor sets it to true on the first
        /// construction.
        /// </summary>
        private static bool @__initialized;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public objects_usercontrols_common_legalinformation_legalinformationbar_ascx() {
            // Sets the app-relative path ASP.NET uses to resolve relative URLs inside this
            // control.
            base.AppRelativeVirtualPath = "~/Objects/UserControls/Common/LegalInformation/LegalInformationBar.ascx";
            if ((global::ASP.objects_usercontrols_common_legalinformation_legalinformationbar_ascx.@__initialized == false)) {
                global::ASP.objects_usercontrols_common_legalinformation_legalinformationbar_ascx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Casts the request's profile to DefaultProfile; a profile of another type makes the cast
        /// throw.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Creates the popup menu and stores it in the mnuLegalInformation field so the control's
        /// code can reach it. It applies the page's stylesheet skin before setting the ID and CSS
        /// class, then returns the menu to the tree builder.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::Selvivik.Web.WebControls.PopupMenu @__BuildControlmnuLegalInformation() {
            global::Selvivik.Web.WebControls.PopupMenu @__ctrl;
            @__ctrl = new global::Selvivik.Web.WebControls.PopupMenu();
            mnuLegalInformation = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "mnuLegalInformation";
            @__ctrl.CssClass = "popupMenu";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.objects_usercontrols_common_legalinformation_legalinformationbar_ascx @__ctrl) {
            global::Selvivik.Web.WebControls.PopupMenu @__ctrl1;
            @__ctrl1 = this.@__BuildControlmnuLegalInformation();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // Adding the menu as a parsed sub-object makes it Controls[0], which the render
            // delegate depends on when it renders the menu by index.
            @__parser.AddParsedSubObject(@__ctrl1);
            // From here the delegate, not default child rendering, decides where the menu appears
            // in the markup.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// The parameterContainer is the control the delegate was registered on, which is this
        /// control, so its first child is the menu.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n<div id=\"");
            
            __w.Write(this.ClientID);
            
            __w.Write("\" class=\"footer\">\r\n    <ul>\r\n        <li ><a id=\"");
            
            __w.Write(this.MenuTargetElementId);
            
            __w.Write(@""" class=""informations""><span >");
            
            __w.Write(this.ButtonText);
            
            __w.Write("</span></a></li>\r\n    </ul>\r\n </div>\r\n");
            
            // Renders the popup menu right after the footer list and before the script that looks
            // it up by MenuId.
            parameterContainer.Controls[0].RenderControl(__w);
            
            // On page load, clicking the element with id MenuTargetElementId shows the menu at
            // offset 0,0 and switches the link's class to SelectedCss.
            __w.Write("\r\n<script language=\"javascript\" type=\"text/javascript\">\r\n    Sys.Application.add_load(function()\r\n    {\r\n        var legalInformationButton = $get(\"");
            
            __w.Write(this.MenuTargetElementId);
            
            __w.Write("\");\r\n        if (legalInformationButton != null)\r\n        {\r\n            $addHandl" +
                    "er(legalInformationButton, \"click\", function()\r\n            {\r\n               " +
                    " $popupMenuManagerInstance().showMenu(\'");
            
            __w.Write(this.MenuId);
            
            __w.Write("\', 0, 0);\r\n                var lib = $get(\'");
            
            __w.Write(this.MenuTargetElementId);
            
            __w.Write("\');\r\n                lib.className = \'");
            
            __w.Write(this.SelectedCss);
            
            __w.Write("\';\r\n            });\r\n        }\r\n\r\n        var menu = $find(\'");
            
            __w.Write(this.MenuId);
            
            // When the menu hides, the link's class returns to 'informations', the class written
            // on the anchor above.
            __w.Write("\');\r\n        if (menu != null)\r\n        {\r\n            menu.add_menuHidden(fun" +
                    "ction() { b = $get(\'");
            
            __w.Write(this.MenuTargetElementId);
            
            // On unload, the link's handlers are removed through clearHandlersIncludeChildNode, a
            // client function the page's scripts must provide.
            __w.Write("'); if (b != null) b.className = 'informations'; });\r\n        }\r\n    });\r\n\r\n    Sys.Application.add_unload(function()\r\n    {\r\n        var legalInformationButton = $get(\"");
            
            __w.Write(this.MenuTargetElementId);
            
            __w.Write("\");\r\n        if (legalInformationButton != null) clearHandlersIncludeChildNode(l" +
                    "egalInformationButton);\r\n    });\r\n</script>");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // Base initialization runs first, and only then are the child tree and render delegate
            // built.
            base.FrameworkInitialize();
            @__BuildControlTree(this);
        }
    }
}
namespace __ASP {
    /// <summary>
    /// The private constructor stops this holder of a static creation method from being
    /// instantiated elsewhere.
    /// </summary>
    internal class FastObjectFactory_app_web_sutmhnla {
        
        private FastObjectFactory_app_web_sutmhnla() {
        }
        
        /// <summary>
        /// Returns a new control through its parameterless constructor, so each call also runs the
        /// path and flag setup.
        /// </summary>
        private static object Create_ASP_objects_usercontrols_common_legalinformation_legalinformationbar_ascx() {
            return new ASP.objects_usercontrols_common_legalinformation_legalinformationbar_ascx();
        }
    }
}
