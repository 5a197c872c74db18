using System;
using Selvivik.TellMeMore.Web.Common;

namespace Selvivik.TellMeMore.Web
{
    /// <summary>
    /// The page display the online registration trail. 
    /// </summary>
    public partial class OnlineRegistration : BasePage
    {
        #region Methods
        /// <summary>
        /// Hides the navigation bar.
        /// </summary>
        private void HideNavigationBar()
        {
            ((DefaultMasterPage)Page.Master).SetNavigationVisible(false);
        }
        #endregion

        #region Event Handler
        /// <summary>
        /// Handles the Load event of the Page control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only navigation is hidden; the language switcher stays visible during registration.
            HideNavigationBar();
        }
        #endregion
    }
}
