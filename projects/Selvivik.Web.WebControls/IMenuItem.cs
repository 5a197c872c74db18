using System;

using System.Web.UI;

namespace Selvivik.Web.WebControls
{
	/// <summary>
	/// Summary description for IMenuItem.
	/// </summary>
	public interface IMenuItem
	{
		/// <summary>
		/// Raised on the server when the item is clicked.
		/// </summary>
		event EventHandler ServerClick;

		string Text {get;set;}
	}
}
