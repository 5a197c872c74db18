namespace __ASP {
    
    
    /// <summary>
    /// This class contains methods that are used to initialize instace of classes quickly
    /// </summary>
    internal class FastObjectFactory_app_web_edydtued {
        
        private FastObjectFactory_app_web_edydtued() {
        }
        
        // these methods provide very compact, highly efficient, reflection-safe
        // incantations for invoking parameterless constructors
        private static object Create_ASP_objects_usercontrols_learning_training_writing_writingactivitycontrol_ascx() {
            return new ASP.objects_usercontrols_learning_training_writing_writingactivitycontrol_ascx();
        }
        
        private static object Create_ASP_objects_usercontrols_learning_training_writing_writingsubactivitycontrol_ascx() {
            return new ASP.objects_usercontrols_learning_training_writing_writingsubactivitycontrol_ascx();
        }
    }
}
