/*
 * Shared separator characters: the HTTP path slash, space and comma.
 */
namespace Selvivik.TellMeMore.Web.Common
{
    public struct CommonConstant
	{
        public const char HttpPathSeparator = '/';
        public const char Space = ' ';

        public const char Comma = ',';
	}
}
