/*
 * Page hosting Workshop1; on each load its code only hides the master's language switch bar.
 */
using Selvivik.TellMeMore.Web.Common;
using System;
using System.Web.UI.WebControls;

namespace Selvivik.TellMeMore.Web
{
	public class Workshop : BasePage
	{
		protected global::Selvivik.TellMeMore.Web.SystemManagement.WorkshopUserControl Workshop1;

		protected void Page_Load(object sender, EventArgs e)
		{
			// Nothing is hidden when the master is not an IMasterPage.
			IMasterPage page = Page.Master as IMasterPage;

			if(page != null)
				page.LanguageSwitchBarVisible = false;
		}
	}
}
