/*
 * Shows an online registration screen and records the user's answer: register now, later or never.
 * The "RegisterNow" postback argument sets the status to Registred. The Register later button sets
 * Local, or Rejected when the never-register box is ticked. PageRedirect then sends users with
 * more than one discipline to the language choice page; otherwise it stores the discipline in
 * session and redirects to the learning page with a type chosen from the pupil's current level. A
 * failed status update is shown as an error and rethrown as PresentationException.
 */
using System;
using System.Collections.ObjectModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.BusinessProcesses;
using Selvivik.TellMeMore.BusinessProcesses.Administration.UsersAndRoles;
using Selvivik.TellMeMore.BusinessProcesses.Product;
using Selvivik.TellMeMore.BusinessData.Administration.UsersAndRoles;
using Selvivik.TellMeMore.BusinessData.Product;
using Selvivik.Types;
using Selvivik.TellMeMore.Security;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.Web;
using Selvivik.Web.WebControls;

namespace Selvivik.TellMeMore.Web.SystemManagement
{
    /// <summary>
    /// TMMEntry\OnlineRegistration control.
    /// </summary>
    public class OnlineRegistration : Common.UserControl, IPostBackEventHandler
    {
        #region Controls
        /// <summary>
        /// Page title label.
        /// </summary>
        protected Label lblPageTitle;

        /// <summary>
        /// Registration text label.
        /// </summary>
        protected Label lblRegistText;

        /// <summary>
        /// Advantage title label.
        /// </summary>
        protected Label lblAdvantageTitle;

        /// <summary>
        /// First advantage label.
        /// </summary>
        protected Label lblAdvantageText1;

        /// <summary>
        /// Second advantage label.
        /// </summary>
        protected Label lblAdvantageText2;

        /// <summary>
        /// Third advantage label.
        /// </summary>
        protected Label lblAdvantageText3;

        /// <summary>
        /// Fourth advantage label.
        /// </summary>
        protected Label lblAdvantageText4;

        /// <summary>
        /// Register later button.
        /// </summary>
        protected SelvivikButton btnRegisterLater;

        /// <summary>
        /// Never register checkbox.
        /// </summary>
        protected CheckBox cbxNeverRegister;
        #endregion

        #region page event
        /// <summary>
        /// Get register url.
        /// </summary>
        public string UrlForRegister
        {
            get
            {
                // Resolved again on every read, through the same GetUrlForRegister that
                // RegisterNow checks.
                return GetUrlForRegister();
            }
        }

        /// <summary>
        /// Get button text.
        /// </summary>
        public string RegisterNowButtonText
        {
            get
            {
                return LocalizationUtility.GetResourceString("STR_REGISTER_NOW_BUTTON");
            }
        }
        #endregion

        #region user event
        /// <summary>
        /// Page redirect.
        /// </summary>
        private void PageRedirect()
        {
            SelvivikId userId = new SelvivikId(UserContext.UserId);
            SelvivikId disciplineId = null;
            SelvivikId currentLevel = null;

            // The list is fetched on each call; its size decides between letting the user choose a
            // discipline and continuing straight to the learning page.
            Collection<Discipline> disciplineCollection = null;
            disciplineCollection = TMMEntryCatalogue.GetDisciplineList();
            // With more than one discipline the session is not touched, and the language choice
            // page sets the discipline instead.
            if (disciplineCollection != null && disciplineCollection.Count > 1)
            {
                // Response.Redirect(string) ends the current response, so nothing after a redirect
                // in this method runs.
                Response.Redirect("~/TellMeMore/SystemManagement/TMMEntry/LanguageChoice.aspx");
            }
            else
            {
                // Zero or one discipline reaches this branch. The first entry becomes the current
                // discipline in session, and glossary caching starts for it.
                if (disciplineCollection != null)
                {
                    UserSession.SetSession(
                           SessionType.CURRENT_DISCIPLINE_ID,
                           disciplineCollection[0].Id);

                    ActivityCatalogue.StartGlossaryCaching(disciplineCollection[0].Id);

                    SelvivikId connectionSessionId = new SelvivikId(UserContext.ConnectionSessionId);
                    // The connection session record is updated only when the user context carries
                    // a non-empty connection session id.
                    if (connectionSessionId.Value.Length > 0)
                    {
                        TMMEntryCatalogue.UpdateConnectionSessionWithDiscipline(
                            new SelvivikId(UserContext.UserId),
                            connectionSessionId,
                            disciplineCollection[0].Id);
                    }
                }

                // The level lookup uses CommonUtility.DefaultDisciplineId, not the discipline
                // stored above; when that default is empty, no lookup is made and currentLevel
                // stays null.
                disciplineId = CommonUtility.DefaultDisciplineId;
                if (!disciplineId.Equals(SelvivikId.Empty))
                {
                    currentLevel = TMMEntryCatalogue.GetPupilCurrentLevel(userId, disciplineId);
                }

                string redirectUrl = "~/TellMeMore/Learning/Default.aspx?{0}={1}";
                // A null or empty level selects type=01 and any other level type=02, giving for
                // example ~/TellMeMore/Learning/Default.aspx?type=02.
                if (null == currentLevel || SelvivikId.Empty.Equals(currentLevel))
                {
                    Response.Redirect(
                        string.Format(redirectUrl, "type", "01"));
                }
                else
                {
                    Response.Redirect(
                        string.Format(redirectUrl, "type", "02"));
                }
            }
        }

        /// <summary>
        /// Register now.
        /// </summary>
        private void RegisterNow()
        {
            string urlForRegister = GetUrlForRegister();
            // The status becomes Registred only when the resolved URL is not null, and
            // PageRedirect then moves the user on. There is no try block here, so a
            // PresentationException from SetUserRegisterDone propagates out of RaisePostBackEvent.
            if (urlForRegister != null)
            {
                SetUserRegisterDone();
                PageRedirect();
            }
        }

        /// <summary>
        /// Get register address.
        /// </summary>
        /// <returns>return the url of register page</returns>
        private string GetUrlForRegister()
        {
            // Looks up the address configured for the OnlineRegistration service and resolves an
            // app-relative path, such as one starting with ~/, into a URL usable by the client.
            return Page.ResolveUrl(CommonUtility.GetUrlByServiceType(ServiceType.OnlineRegistration));
        }

        /// <summary>
        /// Register later.
        /// </summary>
        private void RegisterLater()
        {
            try
            {
                // Stores RegistrationStatus.Local for the current user; because the catch
                // rethrows, PageRedirect runs only when this call succeeds.
                BpUsers.Instance.SetOnlineRegistrationStatus(
                    new SelvivikId(UserContext.UserId), RegistrationStatus.Local);
            }
            catch (BusinessException ex)
            {
                // The message is shown on the page currently handling the request, then wrapped in
                // a PresentationException, which btnRegisterLater_Click passes to
                // ExceptionHandler.
                Page page = HttpContext.Current.Handler as Page;
                string message = "Fail to set user state";
                MessageUtility.Error(page, message);
                throw new PresentationException(message, ex);
            }

            PageRedirect();
        }

        /// <summary>
        /// Never register.
        /// </summary>
        private void NeverRegister()
        {
            try
            {
                // Same flow as RegisterLater, but the status stored is
                // RegistrationStatus.Rejected.
                BpUsers.Instance.SetOnlineRegistrationStatus(
                    new SelvivikId(UserContext.UserId), RegistrationStatus.Rejected);
            }
            catch (BusinessException ex)
            {
                Page page = HttpContext.Current.Handler as Page;
                string message = "Fail to set user state";
                MessageUtility.Error(page, message);
                throw new PresentationException(message, ex);
            }

            PageRedirect();
        }

        /// <summary>
        /// Set user register done.
        /// </summary>
        private void SetUserRegisterDone()
        {
            try
            {
                // Unlike the other two status setters, this one does not redirect; RegisterNow
                // calls PageRedirect after it.
                BpUsers.Instance.SetOnlineRegistrationStatus(
                    new SelvivikId(UserContext.UserId), RegistrationStatus.Registred);
            }
            catch (BusinessException ex)
            {
                Page page = HttpContext.Current.Handler as Page;
                string message = "Fail to set user state";
                MessageUtility.Error(page, message);
                throw new PresentationException(message, ex);
            }
        }
        #endregion

        #region control event
        /// <summary>
        /// Initial control property.
        /// </summary>
        protected override void InitControlProperties()
        {
            base.InitControlProperties();

            // button
            btnRegisterLater.SetText(
                LocalizationUtility.GetResourceString("STR_REGISTER_LATER_BUTTON"));
            // The button starts inactive, with "enable" as its inactive CSS class.
            btnRegisterLater.SetInactiveCssClass("enable");
            btnRegisterLater.SetActive(false);
            // The Click handler is attached here, so btnRegisterLater_Click is wired only once
            // InitControlProperties has run in the request.
            btnRegisterLater.Click += new EventHandler(btnRegisterLater_Click);

            // checkbox
            cbxNeverRegister.Text = LocalizationUtility.GetResourceString("STR_REGISTER_NEVER");

            SelvivikId disciplineId = CommonUtility.DefaultDisciplineId;

            lblPageTitle.Text =
                LocalizationUtility.GetResourceString("STR_REGISTRATION_SCREEN_TITLE");

            string registerText = LocalizationUtility.GetResourceString("STR_REGISTRATION_TEXT");
            // STR_REGISTRATION_TEXT is a format string whose {0} receives the course name from the
            // product settings for the interface culture and the default discipline.
            lblRegistText.Text = string.Format(
                registerText, 
                BpProduct.Instance.
                    GetProductSettings(UserContext.InterfaceCulture, disciplineId).
                    CourseName);

            lblAdvantageTitle.Text =
                LocalizationUtility.GetResourceString("STR_REGISTRATION_ADVANTAGE_TITLE");
            lblAdvantageText1.Text =
                LocalizationUtility.GetResourceString("STR_REGISTRATION_ADVANTAGE_1");
            lblAdvantageText2.Text =
                LocalizationUtility.GetResourceString("STR_REGISTRATION_ADVANTAGE_2");
            lblAdvantageText3.Text =
                LocalizationUtility.GetResourceString("STR_REGISTRATION_ADVANTAGE_3");
            lblAdvantageText4.Text =
                LocalizationUtility.GetResourceString("STR_REGISTRATION_ADVANTAGE_4");
        }

        /// <summary>
        /// Click register never or register later.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arguments</param>
        protected void btnRegisterLater_Click(object sender, EventArgs e)
        {
            try
            {
                // The checkbox decides which status the one button records: Rejected when ticked,
                // Local otherwise.
                if (cbxNeverRegister.Checked)
                {
                    NeverRegister();
                }
                else
                {
                    RegisterLater();
                }
            }
            catch (PresentationException ex)
            {
                // Only PresentationException is caught; exceptions of any other type from either
                // path pass through.
                ExceptionHandler.HandleException(ex);
            }
        }

        /// <summary>
        /// Button click event handler.
        /// </summary>
        /// <param name="eventArgument">agrument</param>
        public void RaisePostBackEvent(string eventArgument)
        {
            // Only the "RegisterNow" argument is acted on, compared ordinally and
            // case-sensitively; any other argument is ignored.
            if (eventArgument.Equals("RegisterNow"))
            {
                RegisterNow();
            }
        }
        #endregion
    }
}
