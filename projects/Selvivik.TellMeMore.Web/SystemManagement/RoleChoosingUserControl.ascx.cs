using System;
using System.Configuration.Provider;
using System.Web;
using System.Web.Security;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Security;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.Web;

namespace Selvivik.TellMeMore.Web.SystemManagement
{
    /// <summary>
    /// Control for user to choose role
    /// </summary>
    public partial class RoleChoosingUserControl : UserControl
    {
        #region Methods

        /// <summary>
        /// Initializes all role control according to the role of user.
        /// </summary>
        private void InitializeAccordingToRole()
        {
            // With several roles the user picks one; with exactly one the page redirects at once;
            // with none an error is shown and thrown.
            string[] roles = Roles.GetRolesForUser();

            if (roles.Length > 1)
            {
                rblRoles.DataSource = roles;
                rblRoles.DataBind();

                // Preselects the provider's current role; a current role absent from the list
                // makes SelectedValue throw.
                rblRoles.SelectedValue = ((SelvivikRoleProvider)Roles.Provider).CurrentRole;
            }
            else if (roles.Length == 1)
            {
                RedirectToStartPage(roles[0]);
            }
            else
            {
                // Can't get any role of user.
                string resStr = LocalizationUtility.GetResourceString("TMP_MSG_ERROR_USER_HAS_NO_ROLE");
                MessageUtility.Error(this, resStr);
                throw new PresentationException(resStr);
            }
        }

        /// <summary>
        /// Redirects to start page according to the role.
        /// </summary>
        /// <param name="role">The role.</param>
        private void RedirectToStartPage(string role)
        {
            string startUrl = getStartUrl(role);

            // An empty URL means no site map node grants the role.
            if (!string.IsNullOrEmpty(startUrl))
            {
                Response.Redirect(startUrl);
            }
            else
            {
                // Can't get any URL for the start page.
                string resStr = LocalizationUtility.GetResourceString("TMP_MSG_NOT_FOUND_START_URL");
                MessageUtility.Error(this, resStr);
                throw new PresentationException(resStr);
            }
        }

        /// <summary>
        /// Redirects to start page according to the 'Task' selected is choosed.
        /// </summary>
        private void RedirectToStartPage()
        {
            // The provider rejects unknown role names with ProviderException, which is turned into
            // a localised error before any redirect.
            try
            {
                ((SelvivikRoleProvider)Roles.Provider).CurrentRole = rblRoles.SelectedValue;
            }
            catch (ProviderException providerExp)
            {
                string resStr = LocalizationUtility.GetResourceString("TMP_MSG_INVAILD_ROLE_NAME");
                MessageUtility.Error(this, resStr);
                throw new PresentationException(resStr, providerExp);
            }

            RedirectToStartPage(rblRoles.SelectedValue);
        }

        /// <summary>
        /// Get the specific page URL according to the actor.
        /// </summary>
        /// <param name="actor">The actor.</param>
        /// <returns>The specific page URL according to the actor.</returns>
        private static string getStartUrl(string actor)
        {
            // Special design for bug 1333
            foreach (SiteMapNode grantedPageNode in SiteMap.RootNode.ChildNodes)
            {
                // Returns the first top-level site map node listing the role, so node order in the
                // site map decides the start page; matching is case-sensitive.
                foreach (string role in grantedPageNode.Roles)
                {
                    if (role.Equals(actor))
                    {
                        return grantedPageNode.Url;
                    }
                }
            }

            // Error: none role found.
            return string.Empty;
        }

        /// <summary>
        /// Initialize the page control properties.
        /// </summary>
        protected override void InitControlProperties()
        {
            btnConfirm.Text = LocalizationUtility.GetResourceString("STR_VALIDER");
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
                    // Initialize the page display according to the role of user.
                    InitializeAccordingToRole();

                    // Hide the page bars
                    ((DefaultMasterPage)Page.Master).SetNavigationVisible(false);
                }
            }
            catch (PresentationException presE)
            {
                ExceptionHandler.HandleException(presE);
            }
        }

        /// <summary>
        /// Handles the Click event of the ButtonConfirm control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void ButtonConfirm_Click(object sender, EventArgs e)
        {
            try
            {
                RedirectToStartPage();
            }
            catch (PresentationException presE)
            {
                ExceptionHandler.HandleException(presE);
            }
        }
        #endregion
    }
}
