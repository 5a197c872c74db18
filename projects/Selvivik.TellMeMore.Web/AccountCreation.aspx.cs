/*
 * Hosts the account-creation user control on a page that hides the site navigation bar on every
 * load, on first loads and postbacks alike. The page adds no logic of its own beyond that.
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
    public class AccountCreation : BasePage
    {
        #region Controls

        protected SystemManagement.AccountCreation AccountCreation1;

        #endregion

        #region Private Methods

        /// <summary>
        /// Hide navigation bar.
        /// </summary>
        private void HideNavigationBar()
        {
            ((DefaultMasterPage)Page.Master).SetNavigationVisible(false);
        }

        #endregion

        #region Events

        /// <summary>
        /// Handles the Load event of the Page control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The master page is cast straight to DefaultMasterPage, so this page must use that
            // master or the cast throws InvalidCastException.
            HideNavigationBar();
        }

        #endregion
    }
}
