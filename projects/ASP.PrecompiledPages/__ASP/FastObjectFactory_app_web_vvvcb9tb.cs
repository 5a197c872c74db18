/*
 * Holds parameterless factory methods for the two grammar practice user controls; each Create
 * method constructs a new instance and returns it typed as object. The private constructor means
 * the class cannot be instantiated from outside, and all its other members are static.
 */
#pragma warning disable 1591

namespace __ASP {
    
    
    /// <summary>
    ///FastObjectFactory_app_web_vvvcb9tb class.
    ///</summary>
    /// <remarks>
    ///Auto-generated class.
    ///</remarks>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class FastObjectFactory_app_web_vvvcb9tb {
        
        private FastObjectFactory_app_web_vvvcb9tb() {
        }
        
        /// <summary>
        ///Create method.
        ///</summary>
        private static object Create_ASP_objects_usercontrols_learning_training_grammarpractice_grammarpracticesubactivity_ascx() {
            return new global::ASP.objects_usercontrols_learning_training_grammarpractice_grammarpracticesubactivity_ascx();
        }
        
        /// <summary>
        ///Create method.
        ///</summary>
        private static object Create_ASP_objects_usercontrols_learning_training_grammarpractice_grammarpracticeactivitycontrol_ascx() {
            return new global::ASP.objects_usercontrols_learning_training_grammarpractice_grammarpracticeactivitycontrol_ascx();
        }
    }
}

#pragma warning restore 1591
