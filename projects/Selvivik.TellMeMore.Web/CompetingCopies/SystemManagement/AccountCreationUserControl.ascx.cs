/*
 * Handles a form that creates a new client account from a typed user name. btnOk_OnClick reads the
 * name field and passes the trimmed names to LanguageUiManagement.CreateNewClient. On success it
 * logs the client in, copies the template, commits configuration and drops the cached profile
 * item, then calls OnRightTry. A duplicate-name result stores a warning and calls OnWrongTry.
 * OnPreRender then acts on testPageTestResult.Val: it shows the warning and restores the name,
 * redirects to m_PassedWebForm, or reports an error.
 */
using System;
using Selvivik.CommonTools.Exception;
using Selvivik.TellMeMore.WebControls;
using System.Web.UI.WebControls;
using Selvivik.TellMeMore.WebControls.Utils;
using System.Web.UI;
using Selvivik.Tellmemore.ListService;
using Selvivik.TellMeMore.LanguageUiManagementGet;
using Selvivik.CachingSystem.Client;
using Selvivik.Web.WebControls;
using Selvivik.Web;
using Selvivik.TellMeMore.WebControls.CachingClient;
using NVelocity;
using Selvivik.TellMeMore.WebControls.LanguageSpecific;
using Selvivik.TellMeMore.WebControls.Learning;

namespace Selvivik.TellMeMore.Web.SystemManagement
{
    public partial class AccountCreation : WebUserControlBase
    {
        #region Event handlers

        override protected void OnPreRender(EventArgs e)
        {
            // ASP.NET raises postback click handlers before PreRender, so m_FailedMessageText and
            // m_Username set in btnOk_OnClick during the same request are readable here.
            switch (testPageTestResult.Val)
            {
                case "failed":
                    lblMessage.Text = m_FailedMessageText;
                    plhMessage.Visible = true;
                    txtUserName.Text = m_Username;
                    break;
                case "passed":
                    RedirectTo(m_PassedWebForm);
                    break;
                // An empty result means nothing to act on, so the form renders unchanged.
                case "":
                    break;
                default:
                    OnError(null, UserMessageKey.Label_Error_Label, Profile.UserProfile.LearningSystemLanguageCode, SelviVikException.LOG_ERROR);
                    break;
            }

            base.OnPreRender(e);
        }

        protected void btnOk_OnClick(object sender, EventArgs e)
        {
            m_Username = GetSpecificFieldValue("txtUserName");

            // Names are trimmed before the account is created, and the login below uses the
            // same trimmed values.
            int ret = LanguageUiManagement.CreateNewClient(Profile.UserProfile.LearningSystemLanguageCode, UserName.Trim(), m_Username.Trim());

            // 0 means created and 2 means the name is taken; every other code ends in the generic
            // error.
            switch (ret)
            {
                case 0:
                    ClientUserInfoManager.Current.LogIn(Request.UserHostAddress, UserName.Trim(), m_Username.Trim());
                    LanguageUiManagement.CopyTemplateToClient();
                    LearningSystemConfigurationUpdateManager.commitAll();
                    // The cache item keyed by the profile's user name is removed after the commit.
                    CachingManager.RemoveCachedItem(Profile.UserName);
                    OnRightTry();
                    break;

                case 2:
                    // Kept in a field so the "failed" branch of OnPreRender can display it.
                    m_FailedMessageText = GetGlobalResourceObject("SelvivikTMM", "UserName_Duplicate_Warning").ToString();
                    OnWrongTry();
                    break;

                default:
                    OnError(null, UserMessageKey.Label_Error_Label, Profile.UserProfile.LearningSystemLanguageCode, SelviVikException.LOG_ERROR);
                    break;
            }            
        }

        protected void btnCancel_OnClick(object sender, EventArgs e)
        {
            OnUseCancelled();
        }

        #endregion
    }
}
