namespace Selvivik.TellMeMore.BusinessData.Content.Global
{
    /// <summary>
    /// Names of the content libraries named by the business process aspects.
    /// </summary>
    public static class TmmConstants
    {
        public const string NameActivity = "Activity";
        public const string NameActivityTranslation = "ActivityTranslation";
    }
}
