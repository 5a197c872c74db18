/*
 * Learning home page whose only server-side work is hiding its master page's language switch bar
 * on each load.
 */
using System;
using Selvivik.TellMeMore.Security;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.Web.Common;

namespace Selvivik.TellMeMore.Web.Learning
{
	public class Default : BasePage
	{
		protected global::System.Web.UI.WebControls.Panel upContainer;
		protected DefaultPageControl DefaultPageControl1;

        /// <summary>
        /// The cast requires the master to be a DefaultMasterPage; any other master makes it fail.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            //Hide language switch bar
            ((DefaultMasterPage)this.Page.Master).HideLanguageSwitchBar();
        }
	}
}
