/*
 * Contract for a control that exposes its mapping container and offers two mapping overloads that
 * take no server object argument.
 */
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Selvivik.Web.WebControls
{
	public interface IClientPropertyMapControl
	{
		IClientPropertyMapContainer ClientPropertyMapContainer { get;}

		void MapClientProperty(
			string clientId,
			string clientProperty, string serverProperty,
			ClientPropertyOwnerType clientPropertyOwnerType, bool isReadOnly);

		/// <summary>
		/// This overload omits the read-only flag, so what read-only value applies is left to the
		/// implementer.
		/// </summary>
		void MapClientProperty(
			string clientId,
			string clientProperty, string serverProperty,
			ClientPropertyOwnerType clientPropertyOwnerType);

		void InitializeClientPropertyMap();
	}
}
