/*
 * Delegate that turns a control id string into a server control.
 */
using System.Web.UI;

namespace Selvivik.Web.WebControls
{
	public delegate Control ResolveServerControl(string controlId);
}
