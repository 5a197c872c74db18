using System;
using System.Web.Security;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Security;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.Web;

namespace Selvivik.TellMeMore.Web.SystemManagement
{
    /// <summary>
    /// Interface to disconnect.
    /// </summary>
    public partial class DisconnectionUserControl : global::Selvivik.TellMeMore.Web.Common.UserControl
    {
        #region Methods

        /// <summary>
        ///  Initializes the disconnection visible.
        /// </summary>
        private void InitializeDisconnectionVisible()
        {
            // Hidden only on the first request; on postbacks the control keeps the visibility from
            // view state.
            if (!UserContext.UserAuthenticated)
            {
                lbnDisconnect.Visible = false;
            }
        }
        #endregion

        #region Method
        /// <summary>
        /// Initialize the page control properties.
        /// </summary>
        protected override void InitControlProperties()
        {
            lbnDisconnect.Text = LocalizationUtility.GetResourceString("STR_RF_DISCONNECTION");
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
            try
            {
                if (!IsPostBack)
                {
                    InitializeDisconnectionVisible();
                }
            }
            catch (PresentationException presE)
            {
                ExceptionHandler.HandleException(presE);
            }
        }

        /// <summary>
        /// Handles the Click event of the LinkButtonDisconnect control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"></see> instance containing the event data.</param>
        protected void LinkButtonDisconnect_Click(object sender, EventArgs e)
        {
            try
            {
                // Sign out first, then clear sessions, so no authenticated state survives before
                // the redirect.
                FormsAuthentication.SignOut();

                // Reset all sessions.
                UserSession.ResetSessions();

                // Redirect goes to the forms loginUrl from configuration.
                FormsAuthentication.RedirectToLoginPage();
            }
            catch (PresentationException presE)
            {
                ExceptionHandler.HandleException(presE);
            }
        }
        #endregion
    }
}
