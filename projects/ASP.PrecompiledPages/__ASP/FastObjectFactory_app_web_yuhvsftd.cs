/*
 * Creates user control instances through eight parameterless static methods, each building one
 * fixed control type and returning it as object. The methods share no state and need no call
 * order. Together they cover every pairing of comprehension or expression, with or without reco,
 * and activity or subactivity.
 */
namespace __ASP {
    internal class FastObjectFactory_app_web_yuhvsftd {
        
        /// <summary>
        /// The private constructor keeps other code from creating instances, so the class is used
        /// only through its static methods.
        /// </summary>
        private FastObjectFactory_app_web_yuhvsftd() {
        }
        
        /// <summary>
        /// Each call builds a fresh control and returns it typed as object, so the caller must cast
        /// it. Being private, these methods are reachable only from inside this class or by
        /// reflection.
        /// </summary>
        private static object Create_ASP_objects_usercontrols_learning_training_dialogue_dialoguecomprehensionwithrecoactivitycontrol_ascx() {
            return new ASP.objects_usercontrols_learning_training_dialogue_dialoguecomprehensionwithrecoactivitycontrol_ascx();
        }

        private static object Create_ASP_objects_usercontrols_learning_training_dialogue_dialoguecomprehensionwithoutrecosubactivitycontrol_ascx() {
            return new ASP.objects_usercontrols_learning_training_dialogue_dialoguecomprehensionwithoutrecosubactivitycontrol_ascx();
        }

        private static object Create_ASP_objects_usercontrols_learning_training_dialogue_dialoguecomprehensionwithrecosubactivitycontrol_ascx() {
            return new ASP.objects_usercontrols_learning_training_dialogue_dialoguecomprehensionwithrecosubactivitycontrol_ascx();
        }

        private static object Create_ASP_objects_usercontrols_learning_training_dialogue_dialoguecomprehensionwithoutrecoactivitycontrol_ascx() {
            return new ASP.objects_usercontrols_learning_training_dialogue_dialoguecomprehensionwithoutrecoactivitycontrol_ascx();
        }

        /// <summary>
        /// The expression methods repeat the four comprehension pairings, in a different order.
        /// </summary>
        private static object Create_ASP_objects_usercontrols_learning_training_dialogue_dialogueexpressionwithrecosubactivitycontrol_ascx() {
            return new ASP.objects_usercontrols_learning_training_dialogue_dialogueexpressionwithrecosubactivitycontrol_ascx();
        }

        private static object Create_ASP_objects_usercontrols_learning_training_dialogue_dialogueexpressionwithrecoactivitycontrol_ascx() {
            return new ASP.objects_usercontrols_learning_training_dialogue_dialogueexpressionwithrecoactivitycontrol_ascx();
        }

        private static object Create_ASP_objects_usercontrols_learning_training_dialogue_dialogueexpressionwithoutrecosubactivitycontrol_ascx() {
            return new ASP.objects_usercontrols_learning_training_dialogue_dialogueexpressionwithoutrecosubactivitycontrol_ascx();
        }

        /// <summary>
        /// This is the last of the eight combinations, expression without reco at activity level.
        /// </summary>
        private static object Create_ASP_objects_usercontrols_learning_training_dialogue_dialogueexpressionwithoutrecoactivitycontrol_ascx() {
            return new ASP.objects_usercontrols_learning_training_dialogue_dialogueexpressionwithoutrecoactivitycontrol_ascx();
        }
    }
}
