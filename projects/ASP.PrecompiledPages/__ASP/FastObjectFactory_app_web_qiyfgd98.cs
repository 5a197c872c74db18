/*
 * Holds static creation methods, each building one control class from the ASP namespace through
 * its parameterless constructor and returning it typed as object; the class keeps no state of its
 * own.
 */
namespace __ASP {
    using System;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    
    
    // Type __ASP.FastObjectFactory_app_web_qiyfgd98.
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    internal class FastObjectFactory_app_web_qiyfgd98 {
        /// <summary>
        /// The private constructor leaves the type reachable only through its static members.
        /// </summary>
        private FastObjectFactory_app_web_qiyfgd98() {
        }
        /// <summary>
        /// Each call yields a fresh instance; nothing is cached or shared between calls.
        /// </summary>
        private static object Create_ASP_objects_usercontrols_learning_training_audioandpdaexports_pda_ascx() {
            return new ASP.objects_usercontrols_learning_training_audioandpdaexports_pda_ascx();
        }
        private static object Create_ASP_objects_usercontrols_learning_training_audioandpdaexports_guidedmodeaudioandpda_ascx() {
            return new ASP.objects_usercontrols_learning_training_audioandpdaexports_guidedmodeaudioandpda_ascx();
        }
        private static object Create_ASP_objects_usercontrols_learning_training_audioandpdaexports_freemodeaudio_ascx() {
            return new ASP.objects_usercontrols_learning_training_audioandpdaexports_freemodeaudio_ascx();
        }
    }
}
