/*
 * Shows the home screen for a signed-in user who has no level yet, offering two ways to pick one:
 * take a level test or choose from a list. On load it fills the labels from localized resources.
 * It hides the test block when product settings turn the level test off, and adjusts the
 * activation hint depending on whether activation has already happened. Both paths walk up the
 * control tree to the nearest IDynamicControlLoader and have it swap in the matching
 * level-declaration control. A test score posted back through a hidden form field is stored before
 * switching to the test-based control. The list button first checks licence activation and shows a
 * message box instead of navigating when the activation check URL cannot be reached.
 */
using System;
using System.Globalization;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Selvivik.TellMeMore.BusinessData.Product;
using Selvivik.TellMeMore.BusinessProcesses.Administration.Solution;
using Selvivik.TellMeMore.BusinessProcesses.Product;
using Selvivik.TellMeMore.Entry;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Security;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.Web.Learning;
using Selvivik.Types;
using UserControl = Selvivik.TellMeMore.Web.Common.UserControl;

namespace Selvivik.TellMeMore.Web.SystemManagement
{
    /// <summary>
    /// IdentifiedHome
    /// </summary>
    public partial class IdentifiedHomeWithoutLevelUserControl : UserControl, IPostBackEventHandler
    {
        /// <summary>
        /// Gets or sets source name
        /// </summary>
        public string GuidedTourSource { get; set; }

        #region Private Methods
        /// <summary>
        /// Set context
        /// </summary>
        private void SetContext()
        {
            // With no learning culture yet, the first language of the first discipline is used.
            // This needs at least one discipline with at least one language, or the indexing
            // throws.
            if (string.IsNullOrEmpty (UserContext.LearningCulture))
            {
                UserContext.LearningCulture = BpSolution.Instance.GetDisciplineList()[0].Languages[0];
            }

            // Settings are read for the current UI culture, so the course name put into the
            // introduction matches the language on screen.
            string culture = CultureInfo.CurrentCulture.ToString();
            ProductSettings productSettings = TMMEntryCatalogue.GetProductSettings (culture);

            // The welcome title is looked up in the entry culture held in session rather than the
            // current culture, and the session user name fills its placeholder.
            this.lblUserName.Text = string.Format (CultureInfo.CurrentCulture, LocalizationUtility.GetSpecificCultureResourceString("STR_IDENTIFIED_HOME_WELCOME_TITLE", UserSession.GetSession (SessionType.EntryCulture)), UserSession.GetSession (SessionType.UserName));
            this.lblActionTitle.Text = LocalizationUtility.GetResourceString ("STR_LEVELS_ACTIVATION_CHOICE_THE_MODE_BLOC_TITLE");
            this.lblIntroduction.Text = string.Format (LocalizationUtility.GetResourceString ("STR_IDENTIFIED_HOME_NO_WORK_WELCOME_TEXT"), productSettings.CourseName);
            // The disconnect link repeats the user name, so a user can tell whether the signed-in
            // account is theirs before signing out.
            this.lbnDisconnect.Text = string.Format (LocalizationUtility.GetResourceString("STR_IS_IT_YOUR_ACCOUNT"), UserSession.GetSession (SessionType.UserName));

            this.lblTestBlockTitle.Text = LocalizationUtility.GetResourceString ("STR_LEVELS_ACTIVATION_TEST_MODE_BLOC_TITLE");
            this.lblTestBlockText.Text = LocalizationUtility.GetResourceString ("STR_LEVELS_ACTIVATION_TEST_MODE_BLOC_TEXT");
            this.lblNotificationModeTitle.Text = LocalizationUtility.GetResourceString ("STR_LEVELS_ACTIVATION_NOTIFICATION_MODE_BLOC_TITLE");
            this.lblNotificationModeText.Text = LocalizationUtility.GetResourceString ("STR_LEVELS_ACTIVATION_NOTIFICATION_MODE_BLOC_TEXT");
        }

        /// <summary>
        /// Go to select level by list page
        /// </summary>
        private void GoToSelectLevelByListPage()
        {
            // The parameter is passed on empty; nothing is set on it before the target control is
            // loaded.
            var parameter = new StartPersonalHomePageParameter();

            Control c = this;

            // A control is tested only while it has a parent, so the topmost control is never
            // checked. If no loader is found among the ancestors, the method returns without
            // reloading anything.
            while (c.Parent != null)
            {
                var userControl = c as IDynamicControlLoader;

                if (userControl != null)
                {
                    var controlParameter =
                        DynamicControlLoaderParameter.GetLoadUserControlParameter(
                            "~/Objects/UserControls/SystemManagement/TMMEntry/LevelDeclarationNeedActivationByListUserControl.ascx",
                            parameter);

                    // The nearest loader replaces its content with the list-based level
                    // declaration control. The break keeps any outer loaders untouched.
                    userControl.ReloadDynamicControl(controlParameter);

                    break;
                }
                else
                {
                    c = c.Parent;
                }
            }
        }

        /// <summary>
        /// Go to select level by test page
        /// </summary>
        private void GoToSelectLevelByTestPage()
        {
            // This is the same upward walk as GoToSelectLevelByListPage; only the path of the
            // loaded control differs.
            var parameter = new StartPersonalHomePageParameter();

            Control c = this;

            while (c.Parent != null)
            {
                var userControl = c as IDynamicControlLoader;

                if (userControl != null)
                {
                    var controlParameter =
                        DynamicControlLoaderParameter.GetLoadUserControlParameter(
                            "~/Objects/UserControls/SystemManagement/TMMEntry/LevelDeclarationNeedActivationByTestUserControl.ascx",
                            parameter);

                    userControl.ReloadDynamicControl(controlParameter);

                    break;
                }
                else
                {
                    c = c.Parent;
                }
            }
        }

        /// <summary>
        /// Handle test situation
        /// </summary>
        private void HandleTestSituation()
        {
            // The score arrives in the posted hidden field as "answers/questions". For example,
            // "12/20" gives answers 12 and questions 20, while "7" gives answers 7 and questions
            // 0.
            string[] userTestResult = HttpContext.Current.Request.Form.GetValues ("hiddenUsertestResult");

            string inputString = string.Empty;
            float answers = 0;
            float questions = 0;

            if (userTestResult != null && userTestResult.Length > 0)
            {
                inputString = userTestResult[0];
            }

            if (inputString != null && inputString.Length > 0)
            {
                string[] inputs = inputString.Split ('/');

                // Any count of parts other than two takes the else branch and reads only the first
                // part, so "3/4/5" gives answers 3 and questions 0.
                if (inputs.Length == 2)
                {
                    // Parsing uses the invariant culture so a decimal point reads the same under
                    // every UI culture. Text that is not a number throws a FormatException, which
                    // this method does not catch.
                    answers = float.Parse (inputs[0], CultureInfo.InvariantCulture);
                    questions = float.Parse (inputs[1], CultureInfo.InvariantCulture);
                }
                else
                {
                    answers = float.Parse (inputs[0], CultureInfo.InvariantCulture);
                }

                // Zero answers means nothing is stored and no navigation happens.
                if (answers == 0)
                {
                    return;
                }

                SelvivikId userId = new SelvivikId (UserContext.UserId);
                SelvivikId disciplineId = CommonUtility.DefaultDisciplineId;
                
                // A PresentationException from saving is passed to the shared handler, and the
                // user is still sent to the test-based level page afterwards.
                try
                {
                    TMMEntryCatalogue.AddTestResult (userId, disciplineId, answers, questions, Selvivik.TellMeMore.Types.TestType.CLT);
                }
                catch (Selvivik.Web.PresentationException presentationException)
                {
                    Selvivik.Web.ExceptionHandler.HandleException(presentationException);
                }
                
                this.GoToSelectLevelByTestPage();
            }
        }

       /// <summary>
        /// Set guided tour
        /// </summary>
        private void SetGuidedTour()
        {
        }

        /// <summary>
        /// Hidden test block for demo ids and show notification mode if no connection or activated
        /// </summary>
        private void ConfigurationView()
        {
            ProductSettings productSettings = TMMEntryCatalogue.GetProductSettings();

            if (!productSettings.ShowLevelTest)
            {
                // The block is hidden with an inline display:none style rather than Visible=false,
                // so its markup is still sent to the browser.
                this.pnlTestBlock.Style.Add(HtmlTextWriterStyle.Display, "none");
            }

            // When activation is done, the no-connection hint is hidden. Otherwise the extra title
            // text is appended to the title SetContext set earlier in OnLoad, so calling this
            // before SetContext would lose the base title.
            if (TMMEntryCatalogue.AlreadyActivated())
            {
                this.lblNoNetSolution.Visible = false;
            }
            else
            {
                this.lblActionTitle.Text = this.lblActionTitle.Text + LocalizationUtility.GetResourceString ("STR_LEVELS_ACTIVATION_CHOICE_THE_MODE_BLOC_TITLE_Extra");
            }

            // When the product does not require activation, the no-connection hint is hidden
            // whatever the activation state.
            if (productSettings.MustActivate == false)
            {
                this.lblNoNetSolution.Visible = false;
            }
        }

        /// <summary>
        /// Set context for the path navigation control
        /// </summary>
        private void SetSiteMapView()
        {
            ((SelvivikSiteMapProvider)SiteMap.Provider).SetCurrentNode (SiteMapNodeKey.IdentifiedHomeWithoutLevel.ToString());
        }

        /// <summary>
        /// PopUp Window where show no connection solution
        /// </summary>
        private void CannotFindUrl()
        {
            // The message box is filled here but only opened on the client by the startup script
            // below.
            tmmMessageBox.Text = LocalizationUtility.GetResourceString ("STR_ERROR_URL_NOT_FOUND");
            tmmMessageBox.OkButtonText = LocalizationUtility.GetResourceString ("STR_OK");

            var script = new StringBuilder();

            // The script reads like Sys.Application.add_load(function(){$find('id').show();}),
            // opening the box once the ASP.NET AJAX client application has loaded. Keying it by
            // this control's ClientID registers it once per request.
            script.Append ("Sys.Application.add_load(function(){$find('");
            script.Append (tmmMessageBox.ClientID);
            script.Append ("').show();});");

            ScriptManager.RegisterStartupScript (
                this,
                GetType(),
                ClientID,
                script.ToString(),
                true); // This script should be executed once the page is fully loaded
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Sets the Properties Of Controls Of This Control
        /// </summary>
        protected override void InitControlProperties()
        {
            // The list button starts inactive with the "declare" CSS class until the client side
            // changes it.
            base.InitControlProperties();
            this.btnGoLevelList.SetText (LocalizationUtility.GetResourceString ("STR_LEVELS_ACTIVATION_NOTIFICATION_MODE_BLOC_BUTTON"));
            this.btnGoLevelList.SetInactiveCssClass("declare");
            this.btnGoLevelList.SetActive(false);

            // Event handlers added in code are not kept between requests, so this wiring must run
            // on every request for the click on a postback to reach btnGoLevelList_Click.
            this.btnGoLevelList.Click += new EventHandler (this.btnGoLevelList_Click);

            //Level Test button
            SelvivikId disciplineId = CommonUtility.DefaultDisciplineId;
            string instanceLanguageCode = UserContext.InterfaceCulture;

            this.btnLaunchTest.Text = LocalizationUtility.GetResourceString("STR_LEVELS_ACTIVATION_TEST_MODE_BLOC_BUTTON");
            // The test launcher ties btnLaunchTest to the level test for the default discipline in
            // the user's interface culture.
            this.testLauncher.RegisterLevelTestButton(this.btnLaunchTest, disciplineId, instanceLanguageCode );

            string url = CommonUtility.GetDocumentationUrl(DocumentationType.AdministratorManualOnline);
            // The link opens the online administrator manual in a new window and fills the
            // placeholder of the no-connection message.
            string link = string.Format("<a href='{0}' target='_blank' rel='pdf'>{1}</a>", url, LocalizationUtility.GetResourceString("STR_CLICK_HERE"));
            
            this.lblNoNetSolution.Text = string.Format(LocalizationUtility.GetResourceString("STR_LEVELS_ACTIVATION_NO_CONNECTION"), link);
        }

        /// <summary>
        /// Uses to receive events. Can be overridden by derived classes.
        /// </summary>
        /// <param name="e">Event handler Arguments</param>
        protected override void OnLoad(EventArgs e)
        {
            // The order matters: ConfigurationView appends to the title set by SetContext. A
            // PresentationException in any step skips the steps after it.
            base.OnLoad(e);

            try
            {
                SetContext();
                SetGuidedTour();
                ConfigurationView();
                SetSiteMapView();
            }
            catch (Selvivik.Web.PresentationException presentationException)
            {
                Selvivik.Web.ExceptionHandler.HandleException (presentationException);
            }
        }

        /// <summary>
        /// LinkButtonDisconnect_Click
        /// </summary>
        /// <param name="sender">Event Sender</param>
        /// <param name="e">Event Arguments</param>
        protected void LinkButtonDisconnect_Click(object sender, EventArgs e)
        {
            try
            {
                // The forms ticket is removed first, then the session values are reset, and only
                // then is the browser sent to the login page.
                System.Web.Security.FormsAuthentication.SignOut();
                
                // Remove the cookies
                UserSession.ResetSessions();
                
                // Redirect
                System.Web.Security.FormsAuthentication.RedirectToLoginPage();
            }
            catch (Selvivik.Web.PresentationException presentationException)
            {
                Selvivik.Web.ExceptionHandler.HandleException(presentationException);
            }
        }

        /// <summary>
        /// Go to module selection by Activation Key page
        /// </summary>
        /// <param name="sender">Event Sender</param>
        /// <param name="e">Event Arguments</param>
        protected void btnGoLevelList_Click(object sender, EventArgs e)
        {
            // The first licence number is checked, which needs at least one licence number to
            // exist.
            string activationKey = BpProductActivation.Instance.GetLicenseNumbers() [0];

            // The flag starts true and becomes false only for an UnableToCheckCSLURLException
            // error code found two inner exceptions deep. Any other PresentationException is
            // swallowed and navigation to the list still happens.
            bool hasBeenActivated = true;
            try
            {
                var levels = TMMEntryCatalogue.GetActivatedLevels();

                if (levels == null || levels.Count == 0)
                {
                    // The licence key is checked only when no level has been activated yet.
                    TMMEntryCatalogue.CheckIfLicenseKeyHasAlreadyBeenActivated (activationKey);
                }
            }
            catch(Selvivik.Web.PresentationException pe)
            {
                if (pe.InnerException != null) 
                    if (pe.InnerException.InnerException is TellMeMoreEntryException
                        && ((TellMeMoreEntryException) pe.InnerException.InnerException).ErrorCode
                           == TellMeMoreEntryErrorType.UnableToCheckCSLURLException)
                        hasBeenActivated = false;
            }

            if (!hasBeenActivated)
            {
                CannotFindUrl();
            }
            else
            {
                GoToSelectLevelByListPage();
            }
        }

        /// <summary>
        /// Go to module selection by Test page
        /// </summary>
        /// <param name="sender">Event Sender</param>
        /// <param name="e">Event Arguments</param>
        protected void btnGoLevelTest_Click(object sender, EventArgs e)
        {
            // Unlike the hidden-field postback, this path navigates without recording any test
            // score.
            this.GoToSelectLevelByTestPage();
        }

        /// <summary>
        /// RaisePostBackEvent
        /// </summary>
        /// <param name="eventArgument">parameter</param>
        public void RaisePostBackEvent(string eventArgument)
        {
            // Any postback aimed at this control runs the test-score handling; the event argument
            // is ignored.
            this.HandleTestSituation();
        }
        #endregion
    }
}
