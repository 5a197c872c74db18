/*
 * Offers static methods that each create a new instance of one of four word-order user control
 * classes and return it typed as object. The class holds no state, so every call yields a fresh
 * control.
 */
namespace __ASP {
    internal class FastObjectFactory_app_web_5nt_tn3k {
        
        /// <summary>
        /// The empty private constructor keeps code outside the class from creating instances.
        /// </summary>
        private FastObjectFactory_app_web_5nt_tn3k() {
        }
        
        private static object Create_ASP_objects_usercontrols_learning_training_wordorder_wordorderwithoutrecoactivitycontrol_ascx() {
            return new ASP.objects_usercontrols_learning_training_wordorder_wordorderwithoutrecoactivitycontrol_ascx();
        }
        
        private static object Create_ASP_objects_usercontrols_learning_training_wordorder_wordorderwithrecosubactivitycontrol_ascx() {
            return new ASP.objects_usercontrols_learning_training_wordorder_wordorderwithrecosubactivitycontrol_ascx();
        }
        
        private static object Create_ASP_objects_usercontrols_learning_training_wordorder_wordorderwithrecoactivitycontrol_ascx() {
            return new ASP.objects_usercontrols_learning_training_wordorder_wordorderwithrecoactivitycontrol_ascx();
        }
        
        /// <summary>
        /// Creates the control class that declares the virtual path and control tree shown above.
        /// </summary>
        private static object Create_ASP_objects_usercontrols_learning_training_wordorder_wordorderwithoutrecosubactivitycontrol_ascx() {
            return new ASP.objects_usercontrols_learning_training_wordorder_wordorderwithoutrecosubactivitycontrol_ascx();
        }
    }
}
