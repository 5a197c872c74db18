/*
 * A user control that walks a user through entering an activation key in four boxes, an email
 * address and a choice of level-declaration mode, by test or by list. On every load, OnLoad fills
 * the localized labels, wires the button handlers, sets the key box limits and client-side key
 * handlers, and sets up the help dialogue. It also disables Next when the posted key fails the
 * catalogue check. Clicking Next re-validates the key and then either registers the level-test
 * launcher on Next or redirects to the list page; a key the catalogue reports as already activated
 * is activated again and sent to the key display page. A postback whose argument equals this
 * control's UniqueID reads the test result from a hidden form field and redirects to the test page
 * with the email and score.
 */
namespace Selvivik.TellMeMore.Web.SystemManagement
{
    using System;
    using System.Collections.ObjectModel;
    using System.Text;
    using System.Web;
    using System.Web.UI.WebControls;
    using Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters;
    using Selvivik.TellMeMore.BusinessData.Administration.Solutions;
    using Selvivik.TellMeMore.BusinessData.Product;
    using static Selvivik.TellMeMore.Paths;
    using Selvivik.TellMeMore.Security;
    using Selvivik.TellMeMore.Types;
    using Selvivik.TellMeMore.Web.Common;
    using Selvivik.TellMeMore.WebControls;
    using Selvivik.TellMeMore.WebControls.Learning;
    using Selvivik.Types;
    using Selvivik.Web;
    using Selvivik.Web.WebControls;
    using BEntity = Selvivik.TellMeMore.BusinessData.Administration.Solutions.Level;
    using BpPupils = Selvivik.TellMeMore.BusinessProcesses.Administration.Hosts.BpPupils;
    using BpUsers = Selvivik.TellMeMore.BusinessProcesses.Administration.UsersAndRoles.BpUsers;
    using LocalizationUtility = Selvivik.TellMeMore.Localization.LocalizationUtility;

    /// <summary>
    /// Used for retrieving activation key.
    /// </summary>
    public class RetrievalOfActivationKeyUserControl : UserControl, System.Web.UI.IPostBackEventHandler
    {
        #region Protected

        #region Control

        /// <summary>
        /// Separator of activation key.
        /// </summary>
        private const string KeySeparator = "-";

        /// <summary>
        /// Max length of input area.
        /// </summary>
        private const int MaxLength = 5;

        /// <summary>
        /// PopupWindow CSS
        /// </summary>
        private const string CssPopWindow = "windowValidation";

        /// <summary>
        /// ASP.NET fills these protected fields from the server controls in the markup whose IDs
        /// match the field names.
        /// </summary>
        protected System.Web.UI.WebControls.Label lblPageTitle;
        protected System.Web.UI.WebControls.Label lblIntroduction;
        protected System.Web.UI.WebControls.Label lblStep1Title;
        /// <summary>
        /// The four txtLicence boxes hold the key's four groups; ValidateLicense and ActionSetting
        /// both join them with KeySeparator in box order.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtLicence1;
        protected System.Web.UI.WebControls.TextBox txtLicence2;
        protected System.Web.UI.WebControls.TextBox txtLicence3;
        protected System.Web.UI.WebControls.TextBox txtLicence4;
        protected System.Web.UI.WebControls.HyperLink lnkHelp;
        protected System.Web.UI.WebControls.Label lblStep2Title;
        protected System.Web.UI.WebControls.TextBox txtEmailAddress;
        protected System.Web.UI.WebControls.Label lblStep3Title;
        protected System.Web.UI.WebControls.RadioButton rbtnByTest;
        protected System.Web.UI.WebControls.Label lblChoice1;
        protected System.Web.UI.WebControls.Label lblChoice1Detail;
        protected System.Web.UI.WebControls.RadioButton rbtnByList;
        protected System.Web.UI.WebControls.Label lblChoice2;
        protected System.Web.UI.WebControls.Label lblChoice2Detail;
        protected Selvivik.Web.WebControls.SelvivikButton btnPrevious;
        protected Selvivik.Web.WebControls.SelvivikButton btnNext;
        protected Selvivik.Web.WebControls.SelvivikButton btnCancel;
        protected Selvivik.TellMeMore.WebControls.DialogueWindowInformationControl infoDialogue;
        protected Selvivik.TellMeMore.WebControls.DialogueWindowInformationControl errorMessageDialogue;
        /// <summary>
        /// RegisterLaunchTestScript uses this launcher to attach the level test to btnNext, so the
        /// test starts from the next click on Next.
        /// </summary>
        protected Selvivik.TellMeMore.WebControls.Learning.TestLauncher testLauncher;

        #endregion

        #region Trello #7249 Updates 

        /// <summary>
        /// level test page
        /// </summary>
        public const string PageLevelDeclarationByList = "~/LevelDeclarationByList.aspx";
        /// <summary>
        /// level test page
        /// </summary>
        public const string PageLevelDeclarationByTest = "~/LevelDeclarationByTest.aspx";
        /// <summary>
        /// user test result score
        /// </summary>
        public float testResultScore;

        /// <summary>
        /// Gets next button client id.
        /// </summary>
        public string NextButtonClientID
        {
            get
            {
                return this.btnNext.ClientID;
            }
        }

        /// <summary>
        /// Gets the next button text.
        /// </summary>
        public string ClientNextButtonText
        {
            get
            {
                return LocalizationUtility.GetResourceString("STR_NEXT_BUTTON");
            }
        }
        /// <summary>
        /// launchurl
        /// </summary>
        public string LinkOfLaunchTest { get; set; }
        /// <summary>
        /// gettesturl
        /// </summary>
        public string LinkOfGetTestResult { get; set; }
        #endregion

        #region Method

        /// <summary>
        /// Shows error message.
        /// </summary>
        /// <param name="title">The title of the message</param>
        /// <param name="text">The text of the message, resource index</param>
        private void ShowErrorMessage(string title, string text)
        {
            errorMessageDialogue.CssClass = CssPopWindow;

            // The title is shown as given, while the text argument is a resource key that is
            // resolved on the next line.
            errorMessageDialogue.Title = title;
            errorMessageDialogue.Text = LocalizationUtility.GetResourceString(text);
            errorMessageDialogue.OkButtonText = LocalizationUtility.GetResourceString("STR_OK");
            errorMessageDialogue.Show();
        }


        /// <summary>
        /// page redirector
        /// </summary>
        /// <param name="testMode">whether is test mode</param>
        private void PageRedirect(bool testMode)
        {
            var url = string.Empty;
            // rbtnByList is honoured only outside test mode, so a call with testMode true always
            // goes to the test page whatever the radio buttons say.
            if (rbtnByList.Checked
                && !testMode)
            {
                url = PageLevelDeclarationByList;
            }
            else
            {
                url = PageLevelDeclarationByTest;
            }

            url += "?{0}={1}&{2}={3}";
            // testResultScore.ToString() uses the current culture, so in a culture with a decimal
            // comma 42.5 is sent as "42,5", encoded as "42%2c5". Response.Redirect ends the
            // response, so nothing runs after it.
            Response.Redirect(string.Format(url, "email", HttpUtility.UrlEncode(this.txtEmailAddress.Text), "score", HttpUtility.UrlEncode(this.testResultScore.ToString())));
        }

        /// <summary>
        /// Validates the entered license number.
        /// </summary>
        /// <returns>A true boolean value if it is valid, otherwise false.</returns>
        private bool ValidateLicense()
        {
            // The key is rebuilt from the trimmed boxes in the form G1-G2-G3-G4. For example,
            // "AB12 ", "CD34", "EF56" and "GH78" give "AB12-CD34-EF56-GH78", and four empty boxes
            // give "---".
            StringBuilder sb = new StringBuilder();
            sb.Append(this.txtLicence1.Text.Trim());
            sb.Append(KeySeparator);
            sb.Append(this.txtLicence2.Text.Trim());
            sb.Append(KeySeparator);
            sb.Append(this.txtLicence3.Text.Trim());
            sb.Append(KeySeparator);
            sb.Append(this.txtLicence4.Text.Trim());

            string license = sb.ToString();
            bool result = TMMEntryCatalogue.CheckLicenseNumber(license);
            if (result)
            {
                // This branch runs only for a key that passed the format check; the activation
                // state decides whether the wizard goes on or jumps straight to displaying the
                // key.
                bool actived = TMMEntryCatalogue.CheckIfLicenseKeyHasAlreadyBeenActivated(license);
                if (!actived)
                {
                    // Before true is returned, the key is stored in the user session as a
                    // SelvivikId under ActivationKeyCatchProcessStarted.
                    UserSession.SetSession(SessionType.ActivationKeyCatchProcessStarted, new SelvivikId(license));
                    return true;
                }
                else
                {
                    // The level collection passed here is empty, along with the current culture
                    // name and an empty string. The returned string is appended to the query
                    // without URL encoding, and the redirect ends the response before return true
                    // is reached.
                    string s = TMMEntryCatalogue.ActivateLevels(license, new Collection<SelvivikId>(), System.Globalization.CultureInfo.CurrentCulture.ToString(), string.Empty);
                    Response.Redirect("~/ActivationKeyDisplaying.aspx" + string.Format("?{0}={1}", "actkey", s));
                    return true;
                }
            }
            else
            {
                this.RegisterLaunchTestScript(false);
                // A false result makes btnNext_Click and HandleTestSituation return without taking
                // any further step.
                return false;
            }
        }

        /// <summary>
        /// Get Id list from level list
        /// </summary>
        /// <param name="levels">the level list</param>
        /// <returns>the id list</returns>
        private Collection<SelvivikId> GetIdListFromLevelList(Collection<BEntity> levels)
        {
            Collection<SelvivikId> result = new Collection<SelvivikId>();
            foreach (var level in levels)
            {
                result.Add(level.Id);
            }

            return result;
        }

        /// <summary>
        /// Sets the context.
        /// </summary>
        private void SetContext()
        {
            this.lblChoice1.Text = LocalizationUtility.GetResourceString("STR_ACTIVATE_LEVELS_TEST_MODE_Title");
            this.lblChoice1Detail.Text = LocalizationUtility.GetResourceString("STR_ACTIVATE_LEVELS_TEST_MODE_Details");

            this.lblChoice2.Text = LocalizationUtility.GetResourceString("STR_ACTIVATE_LEVELS_NOTIFICATION_MODE_Title");
            this.lblChoice2Detail.Text = LocalizationUtility.GetResourceString("STR_ACTIVATE_LEVELS_NOTIFICATION_MODE_Details");

            this.lblStep1Title.Text = LocalizationUtility.GetResourceString("STR_ACTIVATION_KEY_PROCESS_STEP1_INPUT_NUMBER");
            this.lblStep2Title.Text = LocalizationUtility.GetResourceString("STR_ACTIVATION_KEY_PROCESS_STEP2_INPUT_EMAIL");
            this.lblStep3Title.Text = LocalizationUtility.GetResourceString("STR_ACTIVATION_KEY_PROCESS_STEP3_CHOICE_MODE");

            // user manual
            string href = string.Format("<a href='{0}' target='_blank' rel='pdf'>{1}</a>", CommonUtility.GetDocumentationUrl(Selvivik.TellMeMore.BusinessData.Product.DocumentationType.UserManual),
                                    LocalizationUtility.GetResourceString("STR_CLICK_HERE_BIS"));

            // Set label text
            this.lblPageTitle.Text = LocalizationUtility.GetResourceString("STR_ACTIVATION_KEY_CATCH_PROCESS_SCREENS_TITLE");
            // The resource string is a format whose {0} receives the manual link markup;
            // Label.Text renders that markup as-is, so the link appears as a clickable anchor
            // opening in a new window.
            this.lblIntroduction.Text = string.Format(LocalizationUtility.GetResourceString("STR_ACTIVATION_KEY_CATCH_PROCESS_SCREEN1_NOTE"), href);
        }

        /// <summary>
        /// Sets the button.
        /// </summary>
        private void SetButton()
        {
            this.btnNext.SetText(LocalizationUtility.GetResourceString("STR_NEXT_BUTTON"));
            this.btnNext.SetInactiveCssClass("normal");
            this.btnNext.SetActive(false);
            // The handlers are attached during Load on every request; ASP.NET raises postback
            // click events after Load, so btnNext_Click and the others still fire for the click
            // that caused the postback.
            this.btnNext.Click += new EventHandler(this.btnNext_Click);

            this.btnPrevious.SetText(LocalizationUtility.GetResourceString("STR_PREVIOUS_BUTTON"));
            this.btnPrevious.SetInactiveCssClass("disable");
            this.btnPrevious.SetActive(false);
            this.btnPrevious.Disabled = true;
            this.btnPrevious.Click += new EventHandler(this.btnPrevious_Click);

            this.btnCancel.SetText(LocalizationUtility.GetResourceString("STR_CANCEL_BUTTON"));
            this.btnCancel.SetInactiveCssClass("disable");
            this.btnCancel.SetActive(false);
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);

            lnkHelp.Text = LocalizationUtility.GetResourceString("STR_ENTER_LICENCE_NUMBER_EXPLANATION_LINK");
            // $find is the ASP.NET AJAX client lookup by ClientID; the help link shows
            // infoDialogue in the browser without a postback.
            lnkHelp.Attributes.Add("onclick", string.Format("$find('{0}').show()", this.infoDialogue.ClientID));
            Collection<Discipline> disciplines = TMMEntryCatalogue.GetDisciplineList();
            SelvivikId id = disciplines[0].Id;
            string interfaceCulture = UserContext.InterfaceCulture;
            // Both links take the request's absolute URL up to the first occurrence of the
            // searched path segment and append the app-rooted path resolved by Page.ResolveUrl. If
            // that segment is absent, IndexOf returns -1 and Substring throws
            // ArgumentOutOfRangeException, which the PresentationException handler in OnLoad does
            // not catch.
            this.LinkOfLaunchTest = Request.Url.AbsoluteUri.Substring(0, Request.Url.AbsoluteUri.IndexOf("/TellMeMore")) + Page.ResolveUrl(CommonUtility.GetUrlBySpecificUrlType(SpecificUrlType.LevelTest));
            this.LinkOfGetTestResult = Request.Url.AbsoluteUri.Substring(0, Request.Url.AbsoluteUri.IndexOf("/TellMeMore")) + Page.ResolveUrl(CommonUtility.GetUrlBySpecificUrlType(SpecificUrlType.LevelTestResult));
        }

        /// <summary>
        /// Sets the input area.
        /// </summary>
        private void InputAreaSetting()
        {
            // MaxLength is enforced only by the browser; on the server the boxes are trimmed and
            // joined with whatever text was posted.
            this.txtLicence1.MaxLength = MaxLength;
            this.txtLicence2.MaxLength = MaxLength;
            this.txtLicence3.MaxLength = MaxLength;
            this.txtLicence4.MaxLength = MaxLength;

            // Each box passes the key event and the client id of the following box to the page
            // script gotoNext; the fourth box passes its own client id.
            this.txtLicence1.Attributes.Add("onkeyup", string.Format("gotoNext(event,'{0}')", this.txtLicence2.ClientID));
            this.txtLicence2.Attributes.Add("onkeyup", string.Format("gotoNext(event,'{0}')", this.txtLicence3.ClientID));
            this.txtLicence3.Attributes.Add("onkeyup", string.Format("gotoNext(event,'{0}')", this.txtLicence4.ClientID));
            this.txtLicence4.Attributes.Add("onkeyup", string.Format("gotoNext(event,'{0}')", this.txtLicence4.ClientID));
        }


        /// <summary>
        /// Sets the information dialgue.
        /// </summary>
        private void InfoDialgueSetting()
        {
            string cultureName = System.Globalization.CultureInfo.CurrentCulture.ToString();
            ProductSettings settings = TMMEntryCatalogue.GetProductSettings(cultureName);

            this.infoDialogue.CssClass = CssPopWindow;
            // The explanation text is a resource format whose {0} receives the course name from
            // the product settings for the current culture.
            this.infoDialogue.Text = string.Format(LocalizationUtility.GetResourceString("STR_ENTER_LICENCE_NUMBER_EXPLANATION_POPUP_TEXT"), settings.CourseName);
            this.infoDialogue.Title = LocalizationUtility.GetResourceString("STR_ENTER_LICENCE_NUMBER_EXPLANATION_POPUP_TITLE");
            this.infoDialogue.OkButtonText = LocalizationUtility.GetResourceString("STR_OK");
        }

        /// <summary>
        /// Handles the test situation.
        /// </summary>
        private void HandleTestSituation()
        {
            // The key is checked again because this path is reached from a postback rather than a
            // Next click; a key reported as already activated redirects from inside
            // ValidateLicense.
            if (!ValidateLicense())
            {
                return;
            }
            #region get user test result 

            // The test result arrives in the posted hidden field "hiddenUsertestResult", and only
            // its first value is used; a missing or empty field leaves the method doing nothing.
            string[] resultlist = HttpContext.Current.Request.Form.GetValues("hiddenUsertestResult");
            string _testResult = string.Empty;
            float _score = 0;
            if (resultlist != null && resultlist.Length > 0)
            {
                _testResult = resultlist[0];
            }
            if (_testResult != null && _testResult.Length > 0)
            {
                // The value is split on '/' and the first part becomes the score, parsed with the
                // invariant culture, so a dot is the decimal mark. For example, "35/50" gives 35
                // and "42.5" gives 42.5. Text that is not a number makes float.Parse throw
                // FormatException, which nothing on this path catches.
                var temparray = _testResult.Split('/');
                if (temparray.Length == 2)
                {
                    _score = float.Parse(temparray[0], System.Globalization.CultureInfo.InvariantCulture);
                    var score2 = float.Parse(temparray[1], System.Globalization.CultureInfo.InvariantCulture);
                }
                else
                {
                    _score = float.Parse(temparray[0], System.Globalization.CultureInfo.InvariantCulture);
                }
                // A zero score causes no redirect, so the page renders again with the wizard
                // unchanged.
                if (_score != 0)
                {
                    this.testResultScore = _score;
                    this.PageRedirect(true);
                }
                else
                {
                    return;
                }
            }
            #endregion
        }

        /// <summary>
        /// Handles the select level mode problem.
        /// </summary>
        private void HandleLevelSelectMode()
        {
            // When neither radio button is checked, the else branch runs, and PageRedirect(false)
            // then finds rbtnByList unchecked and sends the user to the test page.
            if (this.rbtnByTest.Checked)
            {
                RegisterLaunchTestScript(true);
            }
            else
            {
                this.PageRedirect(false);
            }
        }

        /// <summary>
        /// Registers the launch test script.
        /// </summary>
        /// <param name="toRegister">Indecates to register launch test script or not.</param>
        private void RegisterLaunchTestScript(bool toRegister)
        {
            // With false nothing happens. With true, the default discipline and the user's
            // interface culture are passed so the test launched from btnNext matches them.
            if (toRegister)
            {
                SelvivikId disciplineId = CommonUtility.DefaultDisciplineId;
                string interfaceCulture = UserContext.InterfaceCulture;
                testLauncher.RegisterLevelTestButton(this.btnNext, disciplineId, interfaceCulture);
            }
        }
        /// <summary>
        /// ActionSetting rebuilds the key exactly as ValidateLicense does and disables Next when
        /// the catalogue check fails. It runs on every load with the posted box values, so Next
        /// reflects the key submitted on the last postback.
        /// </summary>
        private void ActionSetting()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(this.txtLicence1.Text.Trim());
            sb.Append(KeySeparator);
            sb.Append(this.txtLicence2.Text.Trim());
            sb.Append(KeySeparator);
            sb.Append(this.txtLicence3.Text.Trim());
            sb.Append(KeySeparator);
            sb.Append(this.txtLicence4.Text.Trim());

            string license = sb.ToString();
            bool result = TMMEntryCatalogue.CheckLicenseNumber(license);
            if (!result)
            {
                this.btnNext.Disabled = true;             
            }
        }
        #endregion

        #endregion

        #region Event handler

        /// <summary>
        /// Handles the Load event of the Page control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            // base.OnLoad runs first so any Load handlers fire before the setup steps. Only
            // PresentationException is handled here, so any other exception from these steps
            // propagates.
            base.OnLoad(e);
            try
            {
                this.SetContext();
                this.SetButton();
                this.InputAreaSetting();
                this.InfoDialgueSetting();
                // ActionSetting comes after SetButton so its Disabled setting is applied to a
                // button that SetButton has already configured.
                this.ActionSetting();
            }
            catch (PresentationException presentationException)
            {
                ExceptionHandler.HandleException(presentationException);
            }
        }

        /// <summary>
        /// Handles the previous button click event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void btnPrevious_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Handles the next button click event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void btnNext_Click(object sender, EventArgs e)
        {
            try
            {
                if (!this.ValidateLicense())
                {
                    return;
                }

                // This is reached only with a valid key not yet activated, because ValidateLicense
                // either returns false or redirects in the other cases.
                this.HandleLevelSelectMode();
            }
            catch (PresentationException presentationException)
            {
                ExceptionHandler.HandleException(presentationException);
            }
        }

        /// <summary>
        /// Handles the cancel button click event.
        /// </summary> 
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancel leaves the wizard through the catalogue's redirect to the login page; nothing
            // entered in the wizard is kept.
            TMMEntryCatalogue.DirectToLoginPage();
        }

        /// <summary>
        /// post back event
        /// </summary>
        /// <param name="eventArgument">event argument</param>
        public void RaisePostBackEvent(string eventArgument)
        {
            // ASP.NET calls this method when a postback targets this control; the test path runs
            // only when the posted argument equals this control's UniqueID, and any other argument
            // is ignored.
            if (eventArgument.Equals(this.UniqueID))
            {
                this.HandleTestSituation();
            }
        }

        #endregion
    }
}
