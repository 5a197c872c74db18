/*
 * Boolean as an enum by position, so False is 0 and True is 1.
 */
namespace Selvivik.TellMeMore.Web.Common
{
	public enum IntegerBoolValue
	{
        False,
        True,
	}
}
