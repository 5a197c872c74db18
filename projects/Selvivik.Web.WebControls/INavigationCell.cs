/*
 * Contract for a navigation cell that raises a click event and whose active state can be set.
 */
using System;

namespace Selvivik.Web.WebControls
{
	public interface INavigationCell
	{
		event EventHandler Click;

		void SetActive(bool isActive);
	}
}
