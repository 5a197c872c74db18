/*
 * Delegate that maps one string value to another string.
 */
namespace Selvivik.Web.WebControls
{
	public delegate string ResolveString(string value);
}
