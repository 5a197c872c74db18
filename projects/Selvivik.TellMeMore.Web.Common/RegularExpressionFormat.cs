/*
 * Validation patterns for email addresses, phone numbers (digits and hyphens, a digit at each end)
 * and user names.
 */
namespace Selvivik.TellMeMore.Web.Common
{
    public struct RegularExpressionFormat
    {
        public const string Email = "^([\\w-\\.]+)@((\\[[0-9]{1,3}\\.[0-9]{1,3}\\.[0-9]{1,3}\\.)|(([\\w-]+\\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\\]?)$";

        public const string PhoneNumber = @"^\d[0-9\-]*\d$";

        public const string UserName = @".{2,50}";
    }
}
