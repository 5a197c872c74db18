using System;
using System.Web.UI;
using Selvivik.TellMeMore.Web.Common;

namespace Selvivik.TellMeMore.Web
{
    /// <summary>
    /// The page prompt need to activate the product.
    /// </summary>
    public partial class WelcomeNeedActivation : BasePage
    {
        /// <summary>
        /// Hide navigation bar
        /// </summary>
        private void HideNavigationBar()
        {
            ((DefaultMasterPage)Page.Master).SetNavigationVisible(false);
        }

        /// <summary>
        /// Register Selvivik.Web.WebControls PopupContainer script
        /// </summary>
        private void RegisterScript()
        {
            // The popup script is loaded from the WebControls assembly as an embedded resource;
            // its name must match exactly.
            ScriptManager.GetCurrent(Page).Scripts.Add(
                new ScriptReference(
                    "Selvivik.Web.WebControls.Common.Script.PopupContainer.js", "Selvivik.Web.WebControls")); 
        }

        #region Event Handlers
        /// <summary>
        /// Handles the Load event of the Page control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Navigation is hidden; unlike the activation pages, the language switcher stays.
            HideNavigationBar();
            RegisterScript();
        }
        #endregion
    }
}
