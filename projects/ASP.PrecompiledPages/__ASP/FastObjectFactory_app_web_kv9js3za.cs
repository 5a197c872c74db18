/*
 * Creates instances of the four media word association user-control classes through direct
 * constructor calls rather than reflection. Each private static method takes no arguments and
 * returns a new instance typed as object. The class holds no state.
 */
namespace __ASP {
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Web.Profile;
    using ASP;
    
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    internal class FastObjectFactory_app_web_kv9js3za {
        
        private FastObjectFactory_app_web_kv9js3za() {
        }
        
        /// <summary>
        /// DebuggerHidden keeps the debugger from stepping into these creation methods; each call
        /// returns a separate new control.
        /// </summary>
        [System.Diagnostics.DebuggerHidden()]
        private static object Create_ASP_objects_usercontrols_learning_training_mediawordassociation_mediawordassociationwithoutrecoactivitycontrol_ascx() {
            return new ASP.objects_usercontrols_learning_training_mediawordassociation_mediawordassociationwithoutrecoactivitycontrol_ascx();
        }
        
        [System.Diagnostics.DebuggerHidden()]
        private static object Create_ASP_objects_usercontrols_learning_training_mediawordassociation_mediawordassociationwithrecosubactivity_ascx() {
            return new ASP.objects_usercontrols_learning_training_mediawordassociation_mediawordassociationwithrecosubactivity_ascx();
        }
        
        [System.Diagnostics.DebuggerHidden()]
        private static object Create_ASP_objects_usercontrols_learning_training_mediawordassociation_mediawordassociationwithrecoactivitycontrol_ascx() {
            return new ASP.objects_usercontrols_learning_training_mediawordassociation_mediawordassociationwithrecoactivitycontrol_ascx();
        }
        
        [System.Diagnostics.DebuggerHidden()]
        private static object Create_ASP_objects_usercontrols_learning_training_mediawordassociation_mediawordassociationwithoutrecosubactivity_ascx() {
            return new ASP.objects_usercontrols_learning_training_mediawordassociation_mediawordassociationwithoutrecosubactivity_ascx();
        }
    }
}
