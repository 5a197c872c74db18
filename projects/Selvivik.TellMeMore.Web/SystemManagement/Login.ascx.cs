/*
 * Shows one button per stored user account and logs in whichever one the user picks. OnInit signs
 * out of forms authentication on every request. OnLoad sends an unauthenticated visitor with no
 * stored or activated licence to the activation welcome page, then builds the account buttons.
 * Each button posts back to this control with the event name, the account id and the encoded user
 * name, and RaisePostBackEvent splits that argument, validates the user and redirects. A separate
 * button goes to account creation.
 */
using System;
using System.Collections.ObjectModel;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using Selvivik.TellMeMore.BusinessData.Administration.UsersAndRoles;
using Selvivik.TellMeMore.BusinessData.Product;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Security;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.Types;
using Selvivik.Web;
using Selvivik.Web.WebControls;


namespace Selvivik.TellMeMore.Web.SystemManagement
{
    public class Login : Selvivik.TellMeMore.Web.Common.UserControl, IPostBackEventHandler
    {
        /// <summary>
        /// Event name carried by every account button and checked first in RaisePostBackEvent.
        /// </summary>
        private const string ClickEventName = "accountSelect";

        protected Label lblChooseAccount;
        protected PlaceHolder phCourseLanguageList;
        protected SelvivikButton btnCreate;

        /// <summary>
        /// Redirect after login
        /// </summary>
        /// <param name="id">User Id</param>
        private void PageRedirect(string id)
        {
            // Hands the page and the wrapped id to TMMEntryCatalogue.RedirectAfterLogin.
            TMMEntryCatalogue.RedirectAfterLogin(Page, new SelvivikId(id));
        }

        private void LoadAccount()
        {
            Collection<UserAccount> tt = new Collection<UserAccount>();

            //-- Get user list
            tt = TMMEntryCatalogue.GetUserAccountList();

            // With no accounts the placeholder stays empty and only the create button shows.
            if (tt.Count > 0)
            {
                foreach (UserAccount f in tt)
                {
                    SelvivikButton b = new SelvivikButton();
                    b.SetInactiveCssClass("language");
                    b.SetText(f.UserName);
                    b.SetActive(false);
                    
                    b.ServerTrigger = this;
                    b.ServerTriggerEventName = ClickEventName;
                    // Arguments are added in the order id then name, which RaisePostBackEvent
                    // reads as items 1 and 2.
                    b.ServerTriggerEventArgs.Add(f.Id.Value);
                    // URL-encoding turns characters such as '|' into %7c, so a name cannot add
                    // extra items to the '|'-split argument; the result is then escaped for JSON.
                    b.ServerTriggerEventArgs.Add(
                        TMMEntryCatalogue.EncodeStringForJson(
                            HttpUtility.UrlEncode(f.UserName)
                    ));
                    phCourseLanguageList.Controls.Add(b);
                }
            }
        }

        /// <summary>
        /// Save user account in session during login
        /// </summary>
        /// <param name="userId">user Id</param>
        /// <param name="userName">user name</param>
        private void SetUserAccount(string userId, string userName)
        {
            // The user is validated before the redirect, which ends the response.
            TMMEntryCatalogue.ValidateUser(userId, userName);
            PageRedirect(userId);
        }

        /// <summary>
        /// Go to creation of account page
        /// </summary>
        private void CreateAccount()
        {
            Response.Redirect("~/AccountCreation.aspx");
        }

        /// <summary>
        /// Set buttons text and events
        /// </summary>
        private void SetButton()
        {
            btnCreate.Text = LocalizationUtility.GetResourceString("STR_CREATE_ACCOUNT_BUTTON");
            btnCreate.SetInactiveCssClass("validerButton");
            btnCreate.SetActive(false);
            btnCreate.Click += new EventHandler(btnCreate_Click);
        }

        /// <summary>
        /// Check certain conditions
        /// </summary>
        private void CheckRight()
        {
            // Authenticated users, and anyone with a licence stored or already activated, stay on
            // the page.
            if (UserContext.UserAuthenticated == false
                    && TMMEntryCatalogue.HasLicenseNumberStoredOrAlreadyActivated() == false)
            {
                Response.Redirect("~/WelcomeNeedActivation.aspx");
            }
        }

        private void ContextSetting()
        {
            string culture = System.Globalization.CultureInfo.CurrentCulture.ToString();
            TMMEntryCatalogue.GetProductSettings(culture);
            lblChooseAccount.Text = LocalizationUtility.GetResourceString("STR_CHOOSE_ACCOUNT");
        }
        #region IPostBackEventHandler Members

        public void RaisePostBackEvent(string eventArgument)
        {
            // Expects "accountSelect|id|name", and only item 2 is URL-decoded because the id was
            // added unencoded.
            string[] eventArg = eventArgument.Split('|');

            if (eventArg[0] == ClickEventName)
            {
                //-- Arg[1] => Watch creation of server trigger
                this.SetUserAccount(eventArg[1], HttpUtility.UrlDecode(eventArg[2]));
            }
        }

        /// <summary>
        /// Create button click event
        /// </summary>
        /// <param name="sender"/>
        /// <param name="e"/>
        protected void btnCreate_Click(object sender, EventArgs e)
        {
            this.CreateAccount();
        }

        /// <summary>
        /// Load event
        /// </summary>
        /// <param name="e"/>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            try
            {
                CheckRight();
                this.ContextSetting();
                this.LoadAccount();
            }
            catch (PresentationException ex)
            {
                ExceptionHandler.HandleException(ex);
            }
            
            // Kept outside the try, so the create button is wired even when loading accounts
            // fails.
            this.SetButton();
        }

        /// <summary>
        /// Init event
        /// </summary>
        /// <param name="e"/>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // Signing out on every init means that reaching this control always ends any
            // forms-authentication login.
            FormsAuthentication.SignOut();
        }

        #endregion

    }
}
