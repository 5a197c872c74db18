using System;
using Selvivik.TellMeMore.BusinessData.Administration;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.Types;

namespace Selvivik.TellMeMore.Web
{
    /// <summary>
    /// The page allow user to enter a licence key to active a specific level.
    /// </summary>
    public partial class LicenceKeyForNewLevels : BasePage
    {
        #region Methods

        /// <summary>
        /// Hide navigation bar
        /// </summary>
        private void HideNavigationBar()
        {
            ((DefaultMasterPage)this.Page.Master).SetNavigationVisible(false);
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Handles the Load event of the Page control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Both the navigation and the language switch bar with footer are hidden while a
            // licence key is entered.
            HideNavigationBar();
            ((DefaultMasterPage)this.Page.Master).HideLanguageSwitchBar();
        }
        #endregion
    }
}
