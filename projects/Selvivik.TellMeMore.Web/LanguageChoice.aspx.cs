using System;
using Selvivik.TellMeMore.Web.Common;

namespace Selvivik.TellMeMore.Web
{
    /// <summary>
    /// To select the native language if user is not authenticated.
    /// </summary>    
    public partial class LanguageChoice : BasePage
    {
        #region Method
        /// <summary>
        /// Hides the navigation bar.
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
            // Navigation is hidden but the language switcher stays, so an anonymous user can still
            // change language here.
            HideNavigationBar();
        }
        #endregion
    }
}
