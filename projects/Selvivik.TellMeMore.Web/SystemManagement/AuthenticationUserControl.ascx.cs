using System;
using System.Configuration.Provider;
using System.Web.Security;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Security;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.Web.TellMeMore.SystemManagement.TMMEntry;
using Selvivik.Types;
using Selvivik.Web;
using Selvivik.Web.WebControls;

namespace Selvivik.TellMeMore.Web.SystemManagement
{
    /// <summary>
    /// A user control to manher user to log on/log out TMM.
    /// </summary>
    public partial class AuthenticationUserControl : global::Selvivik.TellMeMore.Web.Common.UserControl
    {
        #region Constants
        /// <summary>
        /// Fill VirtualPath to avoid bug 1849
        /// </summary>
        private const string URL_ROLE_CHOOSING_PAGE = "~/TellMeMore/SystemManagement/RoleChoosingPage.aspx";

        /// <summary>
        /// Constant definition: CSS Class for Inactive button of UI style.
        /// </summary>
        private const string CSSCLASS_BUTTON_INACTIVE = "selvivikButton";
        #endregion

        #region Methods
        /// <summary>
        /// Validates the user using the user input information.
        /// </summary>
        private void ValidateUser()
        {
            // Both known failure types and a rejected password end as PresentationException after
            // showing a message; the caller reports it.
            try
            {
                // On success the session holds the provider's temporary authentication ID as user
                // name, and the same ID becomes the forms ticket name.
                if (Membership.ValidateUser(
                        tbUserName.Text,
                        tbPassword.Text))
                {
                    // Record the temporary username in session
                    UserContext.UserName =
                        ((SelvivikMembershipProvider)Membership.Provider).TemporaryAuthenticationId.Value;

                    // Record user time zone
                    UserContext.UserTimeZone = "Europe/Paris";

                    // Save decrypt user ID into session.
                    UserSession.SetSession(SessionType.UserId, new SelvivikId(tbUserName.Text));

                    // Set forms ticket cookies for authentication.
                    FormsAuthentication.SetAuthCookie(
                        ((SelvivikMembershipProvider)Membership.Provider).TemporaryAuthenticationId.Value, false);

                    // Redirect to the role choosing page.
                    PageRedirect();
                }
                else
                {
                    // Failed to validate user.
                    string innerMessage = LocalizationUtility.GetResourceString("TMP_MSG_FAILED_VALIDATE_USER");
                    // The message is shown first, then the exception stops the rest of the click
                    // handling.
                    MessageUtility.Error(this, innerMessage);
                    throw new PresentationException(innerMessage);
                }
            }
            catch (BadStringLengthException badStringExp)
            {
                string innerMessage = LocalizationUtility.GetResourceString("TMP_MSG_BAD_USER_INFO_LENGTH");
                MessageUtility.Warn(this, innerMessage);
                throw new PresentationException(innerMessage, badStringExp);
            }
            catch (ProviderException providerExp)
            {
                string innerMessage = LocalizationUtility.GetResourceString("TMP_MSG_INVAILD_USER_INFO");
                MessageUtility.Error(this, innerMessage);
                throw new PresentationException(innerMessage, providerExp);
            }
        }

        /// <summary>
        /// Page redirect to the start page for user to choose the role.
        /// </summary>
        private void PageRedirect()
        {
            // Redirect target is chosen by TMMEntryCatalogue, not by the role choosing URL
            // constant above.
            TMMEntryCatalogue.RedirectAfterLogin(Page);
        }

        /// <summary>
        /// Initialize the page control properties.
        /// </summary>
        protected override void InitControlProperties()
        {
            btnLogin.SetText(LocalizationUtility.GetResourceString("STR_VALIDER"));
            btnLogin.SetInactiveCssClass(CSSCLASS_BUTTON_INACTIVE);
            // The button starts inactive; client script is expected to activate it.
            btnLogin.SetActive(false);
            btnLogin.Click += LinkButtonConnect_Click;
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
                    // Hide navigation bar
                    ((DefaultMasterPage)Page.Master).SetNavigationVisible(false);

                    // If no need to log on, redirect to the role choosing page.
                    if (UserContext.UserAuthenticated)
                    {
                        // Hides the form before redirecting, in case the redirect does not end the
                        // response.
                        Visible = false;
                        PageRedirect();
                    }
                    else
                    {
                        // An empty session string for ReservedPageNeedActivationByLevel means no
                        // level activation is pending; GetSession must not return null here.
                        if (!TMMEntryCatalogue.HasLicenseNumberStoredOrAlreadyActivated()
                            && (UserSession.GetSession(SessionType.ReservedPageNeedActivationByLevel).Length == 0))
                        {
                            Response.Redirect("~/WelcomeNeedActivation.aspx");
                        }
                        else
                        {
                            // Load user count
                            int count = TMMEntryCatalogue.GetCountOfUser();

                            // Any existing user sends the visitor to the log-on page; zero users
                            // means the product is not yet activated for anyone.
                            if (count > 0)
                            {
                                Response.Redirect("~/Login.aspx");
                            }
                            else
                            {
                                Response.Redirect("~/WelcomeNoActivation.aspx");
                            }
                        }
                    }
                    // Lets Enter in the password box submit by clicking the log-on button on the
                    // client.
                    tbPassword.Attributes.Add("OnKeyPress", string.Format(
                        ApplicationCulture.DefaultCulture,
                        "if (event.keyCode == 13) document.getElementById('{0}').click();",
                        btnLogin.ClientID));
                }
            }
            catch (PresentationException presE)
            {
                ExceptionHandler.HandleException(presE);
            }
        }

        /// <summary>
        /// Handles the Click event of the LinkButtonConnect control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"></see> instance containing the event data.</param>
        protected void LinkButtonConnect_Click(object sender, EventArgs e)
        {
            try
            {
                ValidateUser();
            }
            catch (PresentationException presE)
            {
                ExceptionHandler.HandleException(presE);
            }
        }
        #endregion
    }
}
