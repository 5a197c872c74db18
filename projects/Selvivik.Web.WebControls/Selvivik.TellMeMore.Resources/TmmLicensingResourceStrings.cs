namespace Selvivik.TellMeMore.Resources
{
    /// <summary>
    /// Keys of the licensing resource strings, read through LocalizationUtility.GetResourceString.
    /// Each key is the name of its string in the resource tables.
    /// </summary>
    public static class TmmLicensingResourceStrings
    {
        /// <summary>
        /// Page label of the pagination: {0} is the current page, {1} the total page count.
        /// </summary>
        public const string STR_PAGE_FORMAT = "STR_PAGE_FORMAT";
    }
}
