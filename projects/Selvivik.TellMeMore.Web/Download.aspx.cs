/*
 * Stores the site's address from Paths.WebSite(false) on every load in a protected field that the
 * page's markup can read.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Selvivik.TellMeMore.Security;
using Selvivik.TellMeMore.BusinessProcesses.Product;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.Web.Learning;


namespace Selvivik.TellMeMore.Web
{
	public class Download : Page
	{
        protected string _serverAddress = string.Empty;

        protected void Page_Load(object sender, EventArgs e)
		{
            _serverAddress = Paths.WebSite(false);
        }
    }
}
