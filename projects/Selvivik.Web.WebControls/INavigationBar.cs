/*
 * Contract for a navigation bar tied to a site map node that can be chained to a child bar.
 */
using System.Web;

namespace Selvivik.Web.WebControls
{
	public interface INavigationBar
	{
		void SetCssClass(string cssClass);

		SiteMapNode SiteMapNode { get; set;}
		INavigationBar Child { get; set;}
	}
}
