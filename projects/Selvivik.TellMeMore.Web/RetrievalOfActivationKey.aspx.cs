/*
 * Shows the activation-key retrieval page with the master page's navigation bar and language
 * switch bar hidden.
 */
using System;
using System.Web.UI.WebControls;
using Selvivik.TellMeMore.Web.Common;

namespace Selvivik.TellMeMore.Web
{
    /// <summary>
    /// Retrieve the activation key
    /// </summary>
    public partial class RetrievalOfActivationKey : BasePage
    {
        private void HideNavigationBar()
        {
            (Page.Master as DefaultMasterPage).SetNavigationVisible(false);
        }

        /// <summary>
        /// Handles the Load event of the Page control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Both bars are hidden on postbacks too, since these calls are not guarded by
            // IsPostBack.
            HideNavigationBar();
            (Page.Master as DefaultMasterPage).HideLanguageSwitchBar();
        }
    }
}
