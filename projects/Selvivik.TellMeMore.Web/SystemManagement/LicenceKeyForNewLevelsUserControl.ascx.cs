/*
 * Drives a two-step screen for activating new course levels: the user types a licence key into
 * four boxes, then picks either a placement test or a level list. OnInit restores the radio choice
 * from the raw form. OnLoad localizes the page, wires the buttons and re-checks the key on every
 * request to enable or disable Next. Next validates the key, stores it in session as the temporary
 * licence number, and then either redirects to the learning page or arms the test launcher. When
 * the test posts back to this control, RaisePostBackEvent re-validates the key, saves the level
 * read from a hidden form field and redirects, which also clears the session licence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Selvivik.Types;
using Selvivik.Web;
using Selvivik.Web.WebControls;
using Selvivik.TellMeMore.BusinessData.Product;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Security;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.WebControls;
using Selvivik.TellMeMore.WebControls.Learning;

namespace Selvivik.TellMeMore.Web.SystemManagement
{
    public class LicenceKeyForNewLevelsUserControl : Selvivik.TellMeMore.Web.Common.UserControl, IPostBackEventHandler
    {
        #region Private Const

        /// <summary>
        /// Joins the four trimmed boxes into one key, so boxes "a", "b", "c" and "d" give
        /// "a-b-c-d".
        /// </summary>
        private const string KeySeparator = "-";
        /// <summary>
        /// Character limit for each licence box, so a full key is at most four groups of five
        /// characters plus three separators.
        /// </summary>
        private const int MaxLength = 5;
        /// <summary>
        /// CSS class shared by the error dialogue and the help dialogue.
        /// </summary>
        private const string CssPopWindow = "windowValidation";

        #endregion

        #region Controls

        protected Label lblPageTitle;
        protected Label lblIntroduction;
        protected Label lblStep1Title;
        protected TextBox txtLicence1;
        protected TextBox txtLicence2;
        protected TextBox txtLicence3;
        protected TextBox txtLicence4;
        protected HyperLink lnkHelp;
        protected Label lblStep2Title;
        protected RadioButton rbtnByTest;
        protected Label lblChoice1;
        protected Label lblChoice1Detail;
        protected RadioButton rbtnByList;
        protected Label lblChoice2;
        protected Label lblChoice2Detail;
        protected SelvivikButton btnPrevious;
        protected SelvivikButton btnNext;
        protected SelvivikButton btnCancel;
        protected DialogueWindowInformationControl infoDialogue;
        protected DialogueWindowInformationControl errorMessageDialogue;
        protected TestLauncher testLauncher;

        #endregion

        #region Public Properties


        /// <summary>
        /// Client ID of the Next button, for script or markup that needs to find it in the browser.
        /// </summary>
        public string NextButtonClientID
        {
            get { return btnNext.ClientID; }
        }

        /// <summary>
        /// Localized Next caption, the same resource SetButton puts on the button.
        /// </summary>
        public string ClientNextButtonText
        {
            get { return LocalizationUtility.GetResourceString("STR_NEXT_BUTTON"); }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Show a dialogue window with a specified title and a specified content
        /// </summary>
        /// <param name="title">title of dialogue window</param>
        /// <param name="text">content of dialogue window</param>
        private void ShowErrorMessage(string title, string text)
        {
            errorMessageDialogue.CssClass = CssPopWindow;
            errorMessageDialogue.Title = title;
            errorMessageDialogue.Text = text;
            errorMessageDialogue.OkButtonText = LocalizationUtility.GetResourceString("STR_OK");
            // The dialogue is shown only after its class, title, text and OK caption are set.
            errorMessageDialogue.Show();
        }

        /// <summary>
        /// Redirect to the next page
        /// </summary>
        /// <param name="testMode">True if test mode</param>
        private void PageRedirect(bool testMode)
        {
            // Target learning page, where the placeholders become type=<code>&lic=<licence>.
            const string url = "~/TellMeMore/Learning/Default.aspx?{0}={1}&{2}={3}";
            string type = string.Empty;

            // Code "04" is sent only when the list option is checked and the call does not come
            // from a finished test, so a test result always goes with "05", even if the list radio
            // is checked.
            if (rbtnByList.Checked && !testMode)
            {
                //-- Level List
                type = "04";
            }
            else
            {
                //-- Continue to go to level activity session
                type = "05";
            }

            // Reads the licence that ValidateLicense stored, so this must run after a successful
            // validation in the same request.
            string licenseId = UserSession.GetSession(SessionType.TempLicenceNumber);

            //-- Clean Temporary License number
            UserSession.SetSession(SessionType.TempLicenceNumber, SelvivikId.Empty); ;

            // Response.Redirect ends the response here, so nothing after a PageRedirect call runs;
            // with list mode the query is type=04&lic= followed by the stored session value.
            Response.Redirect(
                string.Format(
                url,
                "type",
                type,
                "lic",
                licenseId));
        }

        /// <summary>
        /// Check licence number
        /// </summary>
        /// <returns>True if correct licence number, false otherwise</returns>
        private bool ValidateLicense()
        {
            // Builds the key from the trimmed boxes, so surrounding spaces never reach the check,
            // and empty boxes still add separators: four empty boxes give "---".
            StringBuilder licence = new StringBuilder();

            licence.Append(txtLicence1.Text.Trim());
            licence.Append(KeySeparator);
            licence.Append(txtLicence2.Text.Trim());
            licence.Append(KeySeparator);
            licence.Append(txtLicence3.Text.Trim());
            licence.Append(KeySeparator);
            licence.Append(txtLicence4.Text.Trim());

            bool rt = TMMEntryCatalogue.CheckLicenseNumber(licence.ToString());

            // Only a key that passes the check is put in session, and the caller stops on false.
            if (rt)
            {
                //-- Save license id in session
                UserSession.SetSession(SessionType.TempLicenceNumber, new SelvivikId(licence.ToString()));
                return true;
            }
            else
            {
                // With false the launcher gets no parameters, so a bad key never starts the test.
                RegisterLaunchTestScript(false);
            }

            return false;
        }

        /// <summary>
        /// Set text
        /// </summary>
        private void SetContext()
        {
            //-- Title
            lblChoice1.Text = LocalizationUtility.GetResourceString("STR_ACTIVATE_LEVELS_TEST_MODE_Title");
            lblChoice1Detail.Text = LocalizationUtility.GetResourceString("STR_ACTIVATE_LEVELS_TEST_MODE_Details");

            //-- Body
            lblChoice2.Text = LocalizationUtility.GetResourceString("STR_ACTIVATE_LEVELS_NOTIFICATION_MODE_Title");
            lblChoice2Detail.Text = LocalizationUtility.GetResourceString("STR_ACTIVATE_LEVELS_NOTIFICATION_MODE_Details");

            lblStep1Title.Text = LocalizationUtility.GetResourceString("STR_ACTIVATE_NEW_LEVELS_STEP1_INPUT_NUMBER");

            lblStep2Title.Text = LocalizationUtility.GetResourceString("STR_ACTIVATE_NEW_LEVELS_STEP2_CHOICE_MODE");
            lnkHelp.Text = LocalizationUtility.GetResourceString("STR_ENTER_LICENCE_NUMBER_EXPLANATION_LINK");
            // The help link opens the info dialogue in the browser through the ASP.NET AJAX $find
            // lookup of its client component, without a postback.
            lnkHelp.Attributes.Add("onclick", string.Format("$find('{0}').show()", infoDialogue.ClientID));

            // Link to the quick start guide, opened in a new window and inserted as {0} into the
            // localized introduction text.
            string documentLink = string.Format(
                "<a href='{0}' target='_blank' rel='pdf'>{1}</a>",
                CommonUtility.GetDocumentationUrl(Selvivik.TellMeMore.BusinessData.Product.DocumentationType.QuickStartGuide),
                LocalizationUtility.GetResourceString("STR_CLICK_HERE_BIS"));

            //-- Title
            lblPageTitle.Text = LocalizationUtility.GetResourceString("STR_ACTIVATE_NEW_LEVELS_SCREENS_TITLE");
            lblIntroduction.Text = string.Format(LocalizationUtility.GetResourceString(
                                    "STR_ACTIVATE_NEW_LEVELS_SCREEN1_DESCRIPTION"), documentLink);
        }

        /// <summary>
        /// Set button text and event
        /// </summary>
        private void SetButton()
        {
            //-- Button next
            btnNext.IsActiveByDisabled = true;
            btnNext.SetText(LocalizationUtility.GetResourceString("STR_NEXT_BUTTON"));
            btnNext.SetCssClass("normal", "disable");
            // Next starts enabled here; ActionSetting, called afterwards in OnLoad, disables it
            // when the key fails, so that order must be kept.
            btnNext.Disabled = false;
            // Handlers are attached on every Load, and Load runs before postback events are
            // raised, so the click still reaches btnNext_Click.
            btnNext.Click += new EventHandler(btnNext_Click);

            //-- Button Previous
            btnPrevious.IsActiveByDisabled = true;
            btnPrevious.SetText(LocalizationUtility.GetResourceString("STR_PREVIOUS_BUTTON"));
            btnPrevious.SetCssClass("normal", "disable");
            // Previous is always disabled.
            btnPrevious.Disabled = true;
            btnPrevious.Click += new EventHandler(btnPrevious_Click);

            //-- Button Cancel
            btnCancel.IsActiveByDisabled = true;
            btnCancel.SetText(LocalizationUtility.GetResourceString("STR_CANCEL_BUTTON"));
            btnCancel.SetCssClass("normal", "disable");
            btnCancel.Click += new EventHandler(btnCancel_Click);
        }

        /// <summary>
        /// First input area settings
        /// </summary>
        private void InputAreaSetting()
        {
            txtLicence1.MaxLength = MaxLength;
            txtLicence2.MaxLength = MaxLength;
            txtLicence3.MaxLength = MaxLength;
            txtLicence4.MaxLength = MaxLength;

            // The first three boxes pass the client ID of the box after them to the client
            // gotoNext function on keyup.
            txtLicence1.Attributes.Add("onkeyup",
                string.Format("gotoNext(event,'{0}')", txtLicence2.ClientID));
            txtLicence2.Attributes.Add("onkeyup",
                string.Format("gotoNext(event,'{0}')", txtLicence3.ClientID));
            txtLicence3.Attributes.Add("onkeyup",
                string.Format("gotoNext(event,'{0}')", txtLicence4.ClientID));
            txtLicence4.Attributes.Add("onkeyup",
                string.Format("gotoNext(event,'{0}')", txtLicence4.ClientID));
        }

        /// <summary>
        /// Information dialog settings
        /// </summary>
        private void InfoDialgueSetting()
        {
            // Product settings for the current culture supply the course name placed into the help
            // text.
            string culture = System.Globalization.CultureInfo.CurrentCulture.ToString();
            ProductSettings product = TMMEntryCatalogue.GetProductSettings(culture);

            infoDialogue.CssClass = CssPopWindow;
            infoDialogue.Text = string.Format(LocalizationUtility.GetResourceString(
                "STR_ENTER_LICENCE_NUMBER_EXPLANATION_POPUP_TEXT"), product.CourseName);
            infoDialogue.Title = LocalizationUtility.GetResourceString("STR_ENTER_LICENCE_NUMBER_EXPLANATION_POPUP_TITLE");
            infoDialogue.OkButtonText = LocalizationUtility.GetResourceString("STR_OK");
        }

        /// <summary>
        /// Manage to handle a test model required by server side
        /// </summary>
        private void HandleTestSituation()
        {
            // The key is checked again on the test postback, which also stores it in session again
            // for PageRedirect.
            if (!ValidateLicense())
            {
                return;
            }

            // The test result arrives in the hidden form field hiddenUsertestResult, read from
            // Request.Form rather than from a server control.
            string[] resutHiddenValue = HttpContext.Current.Request.Form.GetValues("hiddenUsertestResult");
            string testResult = string.Empty;
            float testLevel = 0.0f;
            float confidenceIndex = 0.0f;

            if (resutHiddenValue != null && resutHiddenValue.Length > 0)
            {
                testResult = resutHiddenValue[0];
            }

            // A missing or empty field leaves the method without saving or redirecting.
            if (testResult != null && testResult.Length > 0)
            {
                // The format is "level/confidence", parsed with the invariant culture: "3.5/0.8"
                // gives level 3.5 and confidence 0.8, while "3.5" gives level 3.5 and confidence
                // 0.
                string[] levelSplit = testResult.Split('/');

                if (levelSplit.Length == 2)
                {
                    //-- Read testLevel and confidenceIndex from hidden value
                    testLevel = float.Parse(levelSplit[0],
                        System.Globalization.CultureInfo.InvariantCulture);

                    confidenceIndex = float.Parse(levelSplit[1],
                        System.Globalization.CultureInfo.InvariantCulture);
                }
                else
                {
                    //-- Read only testLevel from hidden value
                    testLevel = float.Parse(levelSplit[0],
                        System.Globalization.CultureInfo.InvariantCulture);
                }

                // A level of zero, including "0/0.9", means nothing is saved and the user stays on
                // the page.
                if (testLevel == 0.0)
                {
                    //-- No level defined return
                    return;
                }

                SelvivikId user = new SelvivikId(UserContext.UserId);
                SelvivikId disciplineId = CommonUtility.DefaultDisciplineId;
                // A PresentationException while saving is handled, and the redirect still happens.
                try
                {
                    //-- Save level in DB with Test type
                    TMMEntryCatalogue.AddTestResult(
                    user,
                    disciplineId,
                    testLevel,
                    confidenceIndex,
                    TestType.CourseLevelTest);
                }
                catch (PresentationException ex)
                {
                    ExceptionHandler.HandleException(ex);
                }

                // Passing true forces type "05" in PageRedirect.
                PageRedirect(true);
            }
        }

        /// <summary>
        /// Try to select levels
        /// </summary>
        private void HandleLevelSelectMode()
        {
            // Test mode only arms the launcher, and the result comes back later through
            // RaisePostBackEvent; any other choice checks the list radio and redirects at once.
            if (rbtnByTest.Checked)
            {
                RegisterLaunchTestScript(true);
            }
            else
            {
                //-- Set default RadioButton
                rbtnByList.Checked = true;

                //-- Open the test level activity
                PageRedirect(false);
            }
        }

        /// <summary>
        /// Register a script to launch the test
        /// </summary>
        /// <param name="toRegister">Script will be only registered if toRegister is enabled</param>
        private void RegisterLaunchTestScript(bool toRegister)
        {
            if (toRegister)
            {
                SelvivikId disciplineId = CommonUtility.DefaultDisciplineId;
                string interfaceLanguage = UserContext.InterfaceCulture;
                // The launcher gets the default discipline, the user's interface culture and the
                // level test.
                testLauncher.SetParameters(disciplineId, interfaceLanguage, TestToLaunch.LevelTest);
            }
        }

        private void RedirectToPreviousPage()
        {
        }

        /// <summary>
        /// Default actions settings
        /// </summary>
        private void ActionSetting()
        {
            // Runs on every Load, posting back or not, so on a first visit the empty boxes are
            // checked as "---".
            StringBuilder licence = new StringBuilder();

            licence.Append(txtLicence1.Text.Trim());
            licence.Append(KeySeparator);
            licence.Append(txtLicence2.Text.Trim());
            licence.Append(KeySeparator);
            licence.Append(txtLicence3.Text.Trim());
            licence.Append(KeySeparator);
            licence.Append(txtLicence4.Text.Trim());

            bool rt = TMMEntryCatalogue.CheckLicenseNumber(licence.ToString());

            if (!rt)
            {
                btnNext.Disabled = true;
            }
            else
            {
                btnNext.Disabled = false;
            }

            // Passes the check result for this control to RegisterValidateFlag.
            TMMEntryCatalogue.RegisterValidateFlag(
                this,
                this.GetType(),
                rt);
        }

        /// <summary>
        /// Set SiteMap node active
        /// </summary>
        private void SetSiteMapView()
        {
            // The cast requires SelvivikSiteMapProvider to be the configured provider, and throws
            // InvalidCastException otherwise.
            SelvivikSiteMapProvider prov = (SelvivikSiteMapProvider)SiteMap.Provider;
            prov.SetCurrentNode(SiteMapNodeKey.LicenceKeyForNewLevelsUserControl.ToString());
        }

        /// <summary>
        /// Restore the last radio button state
        /// </summary>
        private void RestoreControlState()
        {
            // Runs in OnInit, before posted data is loaded into controls, so the choice is read
            // directly from Request.Form; a button counts as checked when the form has a non-empty
            // value under its UniqueID.
            rbtnByTest.Checked = !string.IsNullOrEmpty(Request.Form[rbtnByTest.UniqueID]);
            rbtnByList.Checked = !string.IsNullOrEmpty(Request.Form[rbtnByList.UniqueID]);

            // When neither is found, as on a first visit, test mode is preselected.
            if (!rbtnByList.Checked && !rbtnByTest.Checked)
            {
                //-- Default select by test
                rbtnByTest.Checked = true;
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// The load event of the page.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            try
            {
                // SetButton must run before ActionSetting, and a PresentationException from any
                // step skips the steps after it.
                this.SetContext();
                this.SetButton();
                this.InputAreaSetting();
                this.InfoDialgueSetting();
                this.ActionSetting();
                this.SetSiteMapView();
            }
            catch (PresentationException ex)
            {
                ExceptionHandler.HandleException(ex);
            }
        }

        /// <summary>
        /// The Initialization event of the page.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // Restoring the choice here lets the later Load and click handling see the posted
            // selection.
            this.RestoreControlState();
        }

        /// <summary>
        /// Previous button click event
        /// </summary>
        /// <param name="sender"/>
        /// <param name="e"/>
        protected void btnPrevious_Click(object sender, EventArgs e)
        {
        }
        
        /// <summary>
        /// Next button click event
        /// </summary>
        /// <param name="sender"/>
        /// <param name="e"/>
        protected void btnNext_Click(object sender, EventArgs e)
        {
            try
            {
                // Only a valid key moves on, and an invalid one leaves the user on the page.
                if (this.ValidateLicense())
                {
                    this.HandleLevelSelectMode();
                }
            }
            catch (PresentationException ex)
            {
                ExceptionHandler.HandleException(ex);
            }
        }

        /// <summary>
        /// Cancel button click event
        /// </summary>
        /// <param name="sender"/>
        /// <param name="e"/>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancel goes to the login page through TMMEntryCatalogue.
            TMMEntryCatalogue.DirectToLoginPage();
        }
        #endregion

        #region IPostBackEventHandler Members

        /// <summary>
        /// Load a page when a post back is trigger
        /// </summary>
        /// <param name="eventArgument">The event argument</param>
        public void RaisePostBackEvent(string eventArgument)
        {
            // Any postback addressed to this control, whatever its argument, is treated as the
            // test finishing.
            this.HandleTestSituation();
        }

        #endregion

    }
}
