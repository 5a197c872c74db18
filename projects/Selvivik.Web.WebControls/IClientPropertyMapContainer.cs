/*
 * Contract for recording a link between a client property and a server control's property, and for
 * updating mapped values for a given control.
 */
using System.Web.UI;

namespace Selvivik.Web.WebControls
{
	public interface IClientPropertyMapContainer
	{
		void UpdateClientPropertyMapValue(Control control);

		void MapClientProperty(string clientId, string clientProperty,
			Control serverObject, string serverProperty,
			ClientPropertyOwnerType clientPropertyOwnerType, bool isReadOnly);
	}
}
