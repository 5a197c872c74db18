using System;
using Selvivik.TellMeMore.Web.Common;

namespace Selvivik.TellMeMore.Web
{
    /// <summary>
    /// Input of the activation key
    /// </summary>
    public partial class InputOfTheActivationKey : BasePage
    {
        #region Methods
        /// <summary>
        /// Hide navigation bar
        /// </summary>
        private void HideNavigationBar()
        {
            ((DefaultMasterPage)Page.Master).SetNavigationVisible(false);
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
            // Hides navigation and then the language switcher and footer; activation key entry
            // shows neither.
            HideNavigationBar();
            ((DefaultMasterPage)Page.Master).HideLanguageSwitchBar();
        }
        #endregion
    }
}
