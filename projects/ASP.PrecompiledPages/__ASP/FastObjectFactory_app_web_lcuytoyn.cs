/*
 * Static methods each construct a new instance of one of the two page classes and return it typed
 * as object.
 */
namespace __ASP {
    using System.Web.UI;
    using System.Web;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.Caching;
    using System.Resources;
    
    internal class FastObjectFactory_app_web_lcuytoyn {
        
        /// <summary>
        /// The private constructor prevents instances, so the class is reached only through its
        /// static methods.
        /// </summary>
        private FastObjectFactory_app_web_lcuytoyn() {
        }
        
        private static object Create_ASP_tellmemore_systemmanagement_useroptions_aspx() {
            return new ASP.tellmemore_systemmanagement_useroptions_aspx();
        }
        
        private static object Create_ASP_tellmemore_systemmanagement_rolechoosingpage_aspx() {
            return new ASP.tellmemore_systemmanagement_rolechoosingpage_aspx();
        }
    }
}
