using System;
using Selvivik.TellMeMore.Web.Common;

namespace Selvivik.TellMeMore.Web
{
    /// <summary>
    /// The page prompt need to activate the product.
    /// </summary>
    public partial class WelcomeNoActivation : BasePage
    {
        /// <summary>
        /// Hide navigation bar
        /// </summary>
        private void HideNavigationBar()
        {
            ((DefaultMasterPage)Page.Master).SetNavigationVisible(false);
        }

        #region Event Handlers
        /// <summary>
        /// Handles the Load event of the Page control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only navigation is hidden; the language switcher and footer remain.
            HideNavigationBar();
        }
        #endregion
    }
}
