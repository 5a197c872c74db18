namespace Selvivik.TellMeMore.BusinessData.Content.Global
{
    /// <summary>
    /// Names of the library contents given to the BpAspect aspects.
    /// </summary>
    public static class TmmConstants
    {
        public const string NameActivity = "Activity";
        public const string NameActivityTranslation = "ActivityTranslation";
    }
}
