/*
 * Resource keys for the system-management controls, gathered as constants so that every control
 * uses one spelling of each key instead of repeating string literals. Being const, the values are
 * copied into the calling assemblies when they compile, so changing a value takes effect only
 * after those callers are rebuilt.
 */
namespace Selvivik.TellMeMore.Web.SystemManagement
{
    /// <summary>
    /// Keys of the localized strings read through LocalizationUtility.GetResourceString by the
    /// system-management controls. Each key is its own name.
    /// </summary>
    public static class LocalizationKeysConstants
    {
        /// <summary>
        /// The value, not the constant's name, is what reaches the resource lookup, so a renamed
        /// constant still reads the same string as long as its value stays the same.
        /// </summary>
        public const string STR_ACTIVATION_KEY_CATCH_PROCESS_SCREENS_TITLE = "STR_ACTIVATION_KEY_CATCH_PROCESS_SCREENS_TITLE";
        public const string STR_ACTIVATION_KEY_LABEL = "STR_ACTIVATION_KEY_LABEL";
        public const string STR_ACTIVATION_KEY_PROCESS_STEP5_CATCH_KEY = "STR_ACTIVATION_KEY_PROCESS_STEP5_CATCH_KEY";
        public const string STR_ACTIVATION_KEY_SEND_BY_MAIL_Yes = "STR_ACTIVATION_KEY_SEND_BY_MAIL_Yes";
        public const string STR_ACTIVATION_PDF_ACCESS = "STR_ACTIVATION_PDF_ACCESS";
        public const string STR_ACTIVATION_PDF_HYPERLINK = "STR_ACTIVATION_PDF_HYPERLINK";
        public const string STR_CANCEL_BUTTON = "STR_CANCEL_BUTTON";
        public const string STR_CORRECT = "STR_CORRECT";
        public const string STR_DONE = "STR_DONE";
        public const string STR_FINISH_BUTTON = "STR_FINISH_BUTTON";
        public const string STR_FREE_MODE_HOME_WRITE_WORKSHOP_TITLE = "STR_FREE_MODE_HOME_WRITE_WORKSHOP_TITLE";
        public const string STR_GUIDED_TOUR = "STR_GUIDED_TOUR";
        public const string STR_GUIDED_TOUR_CATCHPHRASE = "STR_GUIDED_TOUR_CATCHPHRASE";
        public const string STR_PREVIOUS_BUTTON = "STR_PREVIOUS_BUTTON";
        public const string STR_PRINT_THIS_PAGE_Hyperlink = "STR_PRINT_THIS_PAGE_Hyperlink";
        public const string STR_WRITE_WORKSHOP_SUBJECT_CHOICE = "STR_WRITE_WORKSHOP_SUBJECT_CHOICE";
    }
}
