namespace Selvivik.TellMeMore.Web.SystemManagement
{
    using System;
    using System.Globalization;
    using System.Web.UI.WebControls;
    using Selvivik.TellMeMore.BusinessExceptions;
    using Selvivik.TellMeMore.Localization;
    using Selvivik.TellMeMore.Types;
    using Selvivik.TellMeMore.Web.Common;
    using Selvivik.Types;
    using Selvivik.Web;
    using Selvivik.Web.WebControls;

    /// <summary>
    /// AccountCreation streen class
    /// </summary>
    public class AccountCreation : UserControl
    {
        #region Control variables

        /// <summary>
        /// Maximum length of the connecting name
        /// </summary>
        private const int MaxLength = 40;

        /// <summary>
        /// CSS class for the "Login" and "no license" messages
        /// </summary>
        private const string CssPopWindow = "windowValidation";
        #endregion

        #region Properties

        /// <summary>
        /// Gets the unique id of the validation button
        /// </summary>
        public string ValidateButtonUniqueId
        {
            get
            {
                return this.btnOk.UniqueID;
            }
        }

        #endregion

        #region Controls

        /// <summary>
        /// Page title label
        /// </summary>
        protected Label lblPageTitle;

        /// <summary>
        /// The label indicating what can be done in the page
        /// </summary>
        protected Label lblIntroductionText;

        /// <summary>
        /// The label indicating where you should input your login
        /// </summary>
        protected Label lblInputAreaTip;

        /// <summary>
        /// Login Input control
        /// </summary>
        protected TextBox txtUserName;

        /// <summary>
        /// Validation button
        /// </summary>
        protected SelvivikButton btnOk;

        /// <summary>
        /// Cancel button
        /// </summary>
        protected SelvivikButton btnCancel;

        /// <summary>
        /// PlaceHolder containning errors and notifications messages
        /// </summary>
        protected PlaceHolder plhMessage;

        /// <summary>
        /// errors and notifications messages
        /// </summary>
        protected Label lblMessage;

        /// <summary>
        /// Dialog box which displays alert information through a Control
        /// </summary>
        protected Selvivik.TellMeMore.WebControls.DialogueWindowInformationControl errorMessageDialogue;
        #endregion

        #region Creation of the new account

        /// <summary>
        /// Redirects toward profiles page
        /// </summary>
        /// <param name="userId">ID of the user</param>
        private void PageRedirect(SelvivikId userId)
        {
            TMMEntryCatalogue.RedirectAfterLogin(this.Page, userId);
        }

        /// <summary>
        /// Display the Error box with a message
        /// </summary>
        /// <param name="text">Text of the error message</param>
        private void ShowError(string title, string text)
        {
            this.errorMessageDialogue.CssClass = CssPopWindow;
            this.errorMessageDialogue.Title = title;
            this.errorMessageDialogue.Text = text;
            this.errorMessageDialogue.OkButtonText = LocalizationUtility.GetResourceString("STR_OK");
            this.errorMessageDialogue.Show();
        }

        /// <summary>
        /// Create a new pupil and store him into the database
        /// </summary>
        private void CreateAccount()
        {
            // A blank or whitespace-only name returns silently, with no message shown.
            if (this.txtUserName.Text.Trim().Length == 0)
            {
                return;
            }

            // The empty ID marks failure. If creation throws a duplicate-name error, it stays
            // empty and the check below stops before validation and redirect.
            SelvivikId userId = new SelvivikId(string.Empty);

            try
            {
                // Creation of the user and starting profiles page
                userId = TMMEntryCatalogue.CreateLocalPupil(
                    this.txtUserName.Text.Trim(),
                    CultureInfo.CurrentCulture.ToString());
            }
            catch (UserNameAlreadyExistsException unsExcept)
            {
                // if Username already exits, we inform the customer
                this.ShowError(string.Empty, LocalizationUtility.GetResourceString("STR_USERNAME_ERROR"));
            }

            if (userId == SelvivikId.Empty)
            {
                return;
            }

            // the user is validated
            TMMEntryCatalogue.ValidateUser(userId.ToString(), this.txtUserName.Text.Trim());
            this.PageRedirect(userId);
        }

        #endregion

        #region Graphic & Data

        /// <summary>
        /// Initialize page components
        /// </summary>
        private void ContextSetting()
        {
            this.lblPageTitle.Text = LocalizationUtility.GetResourceString("STR_NEW_ACCOUNT_SCREEN_TITLE");
            this.lblInputAreaTip.Text = LocalizationUtility.GetResourceString("STR_CHOOSE_YOUR_ID") + LocalizationUtility.GetResourceString("STR_B_SEMI_COLON");
            // MaxLength limits typing in the browser to 40 characters. The server-side code here
            // does not check the length again.
            this.txtUserName.MaxLength = MaxLength;
        }

        /// <summary>
        /// Performs the initialization of the Graphic & Data
        /// </summary>
        protected override void InitControlProperties()
        {
            base.InitControlProperties();
            this.ContextSetting();

            this.btnOk.SetText(LocalizationUtility.GetResourceString("STR_OK"));
            this.btnOk.SetInactiveCssClass("activate");
            // Both buttons start inactive. The keypress handler calls the client-side Validate
            // script on every key typed in the name box.
            this.btnOk.SetActive(false);
            this.btnOk.Click += new EventHandler(this.btnOk_Click);

            this.btnCancel.SetText(LocalizationUtility.GetResourceString("STR_CANCEL_BUTTON"));
            this.btnCancel.SetInactiveCssClass("activate");
            this.btnCancel.SetActive(false);
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);

            this.txtUserName.Attributes.Add("onkeypress",  "Validate(event);");
        }

        #endregion

        #region Event handling

        #region Page

        /// <summary>
        /// Raise OnLoad event
        /// </summary>
        /// <param name="requestEventArgs">Parameters of th events</param>
        protected override void OnLoad(EventArgs requestEventArgs)
        {
            base.OnLoad(requestEventArgs);

            // invisible message
            this.plhMessage.Visible = false;
        }

        /// <summary>
        /// The OK button is clicked
        /// Validate the username and create a local user account
        /// </summary>
        /// <param name="sender">"btnOk" object : button "Ok"</param>
        /// <param name="e">Event</param>
        protected void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                this.CreateAccount();
            }
            catch (Selvivik.Web.PresentationException pExcept)
            {
                // Only PresentationException is handled here. Any other exception from account
                // creation propagates out of the handler.
                ExceptionHandler.HandleException(pExcept);
            }
        }

        /// <summary>
        /// The Cancel button is clicked
        /// </summary>
        /// <param name="sender">"btnCancel" object</param>
        /// <param name="e">Event</param>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            TMMEntryCatalogue.DirectToLoginPage();
        }

        #endregion

        #endregion
    }
}
