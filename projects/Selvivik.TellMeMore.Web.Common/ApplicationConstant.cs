/*
 * Holds the default date format: day, short month, year, then 24-hour time.
 */
namespace Selvivik.TellMeMore.Web.Common
{
    public struct ApplicationConstant
    {
        public const string DefaultDateFormatString = "dd MMM yyyy, HH:mm";
    }
}
