namespace Selvivik.TellMeMore.Types.Resources
{
    /// <summary>
    /// Keys of the localized strings of the free-mode (workshop) screens, read through
    /// LocalizationUtility.GetResourceString. Each key is its own name.
    /// </summary>
    public static class AuraFrmModeResources
    {
        public const string STR_DONE = "STR_DONE";
        public const string STR_FREE_MODE_HOME_LISTEN_WORKSHOP_TITLE = "STR_FREE_MODE_HOME_LISTEN_WORKSHOP_TITLE";
        public const string STR_LISTEN_WORKSHOP_MEDIA_CHOICE = "STR_LISTEN_WORKSHOP_MEDIA_CHOICE";
        public const string STR_LISTEN_WORKSHOP_SUBJECT_CHOICE = "STR_LISTEN_WORKSHOP_SUBJECT_CHOICE";
    }
}
