/*
 * Lets the user type a product activation key into five four-character boxes, checks it, and when
 * it is valid stores it against a licence number that is not yet activated, then redirects. On
 * every load it sets the labels, buttons, client-side focus moves between the boxes and the help
 * dialog. It then rechecks the typed key to disable the validate button and register a validity
 * flag. Clicking validate rebuilds and checks the key, saves it, and sets a signed-in user's
 * current level to the first activated level. It then redirects to training, login or account
 * creation. Errors appear in a pop-up dialog, with a dedicated message when the key belongs to
 * another product.
 */
using System;
using System.Collections.ObjectModel;
using System.Text;
using System.Web;
using System.Web.UI.WebControls;
using Selvivik.TellMeMore.BusinessData.Administration.Solutions;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Security;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.BusinessData.Product;
using Selvivik.Types;

namespace Selvivik.TellMeMore.Web.SystemManagement
{
    /// <summary>
    /// InputOfTheActivationKeyUserControl
    /// </summary>
    public partial class InputOfTheActivationKeyUserControl : UserControl
    { 
        /// <summary>
        /// The separator joins the five parts, MaxLength caps each box, and CssPopWindow styles
        /// both dialogs.
        /// </summary>
        private const string KeySeparator = "-";
        private const int MaxLength = 4;
        private const string CssPopWindow = "windowValidation";

        /// <summary>
        /// Page redirect
        /// </summary>
        private void PageRedirect()
        {
            // The target is chosen in order. A signed-in user goes to training; with no one signed
            // in, existing users mean the login page, and no users mean account creation. Each
            // return stops the later branches from running.
            if (UserContext.UserId.Length > 0)
            {
                this.Response.Redirect ("~/TellMeMore/Learning/TrainingPage.aspx");
                return;
            }

            int userCount = TMMEntryCatalogue.GetCountOfUser();

            if (userCount > 0)
            {
                TMMEntryCatalogue.DirectToLoginPage();
                return;
            }
            
            this.Response.Redirect ("~/AccountCreation.aspx");
        }

        /// <summary>
        /// Set context
        /// </summary>
        private void SetContext()
        {
            this.lblPageTitle.Text = LocalizationUtility.GetResourceString ("STR_FILL_ACTIVATION_KEY_SCREEN_TITLE");
            this.lblIntroduction.Text = LocalizationUtility.GetResourceString ("STR_FILL_ACTIVATION_KEY_SCREEN_TEXT");
            this.lblEnterKey.Text = LocalizationUtility.GetResourceString ("STR_ENTER_ACTIVATION_KEY_LABEL");
        }

        /// <summary>
        /// Validate the activation key
        /// </summary>
        /// <returns>validate result</returns>
        private bool ValidateActivationKey()
        {
            // Each box is trimmed and the parts are joined with "-", so boxes holding 1111, 2222,
            // 3333, 4444 and 5555 give "1111-2222-3333-4444-5555".
            StringBuilder key = new StringBuilder();
            key.Append(this.txtActivation1.Text.Trim());
            key.Append(KeySeparator);
            key.Append(this.txtActivation2.Text.Trim());
            key.Append(KeySeparator);
            key.Append(this.txtActivation3.Text.Trim());
            key.Append(KeySeparator);
            key.Append(this.txtActivation4.Text.Trim());
            key.Append(KeySeparator);
            key.Append(this.txtActivation5.Text.Trim());

            bool validateResult = TMMEntryCatalogue.CheckActivationKey(key.ToString());

            if (validateResult)
            {
                string notActivatedLicenseNumber = string.Empty;
                // The key is saved before the activated levels are read, so the levels it
                // activates are included in the list.
                notActivatedLicenseNumber = TMMEntryCatalogue.RetrieveNotActivatedLicenseNumber();

                TMMEntryCatalogue.SetActivationKey(notActivatedLicenseNumber, key.ToString());

                Collection<Level> activatedLevels = TMMEntryCatalogue.GetActivatedLevels();

                SelvivikId disciplineId = CommonUtility.DefaultDisciplineId;
                
                // The current level is set only for a signed-in user, and activatedLevels[0] needs
                // at least one activated level.
                if (UserContext.UserId.Length > 0)
                {
                    TMMEntryCatalogue.SetPupilCurrentLevel(new SelvivikId(UserContext.UserId), disciplineId, activatedLevels[0].Id);
                }
            }
            else
            {
                // An invalid key shows the error dialog with an empty title. Returning false keeps
                // the caller from redirecting.
                ShowErrorMessage(string.Empty, LocalizationUtility.GetResourceString("STR_INVALID_ACTIVATION_KEY"));
            }

            return validateResult;
        }

        /// <summary>
        /// SetButton
        /// </summary>
        private void SetButton()
        {
            // Handlers added in code are not kept between requests, so both click handlers are
            // reattached on every load for postback clicks to be raised.
            this.btnCancel.IsActiveByDisabled = true;
            this.btnCancel.SetText (LocalizationUtility.GetResourceString ("STR_CANCEL_BUTTON"));
            this.btnCancel.SetCssClass ("normal", "disable");
            this.btnCancel.Click += new EventHandler (this.btnCancel_Click);

            this.btnValidate.IsActiveByDisabled = true;
            this.btnValidate.SetText (LocalizationUtility.GetResourceString ("STR_DLG_VALIDER"));
            this.btnValidate.SetCssClass ("normal", "disable");
            this.btnValidate.Click += new EventHandler (this.btnValidate_Click);

            this.lnkHelp.Text = LocalizationUtility.GetResourceString ("STR_ENTER_ACTIVATION_KEY_EXPLANATION_LINK");
            // The help link opens infoDialogue on the client through $find, with no postback.
            this.lnkHelp.Attributes.Add ("onclick", string.Format ("$find('{0}').show()", this.infoDialogue.ClientID));
        }

        /// <summary>
        /// Install the scripts of input elements
        /// </summary>
        private void InputAreaSetting()
        {
            // Each box takes at most four characters, and its onkeyup calls gotoNext with the next
            // box's client id. The fifth box passes its own id because there is no box after it.
            this.txtActivation1.MaxLength = MaxLength;
            this.txtActivation2.MaxLength = MaxLength;
            this.txtActivation3.MaxLength = MaxLength;
            this.txtActivation4.MaxLength = MaxLength;
            this.txtActivation5.MaxLength = MaxLength;

            this.txtActivation1.Attributes.Add("onkeyup", string.Format("gotoNext(event,'{0}')", this.txtActivation2.ClientID));
            this.txtActivation2.Attributes.Add("onkeyup", string.Format("gotoNext(event,'{0}')", this.txtActivation3.ClientID));
            this.txtActivation3.Attributes.Add("onkeyup", string.Format("gotoNext(event,'{0}')", this.txtActivation4.ClientID));
            this.txtActivation4.Attributes.Add("onkeyup", string.Format("gotoNext(event,'{0}')", this.txtActivation5.ClientID));
            this.txtActivation5.Attributes.Add("onkeyup", string.Format("gotoNext(event,'{0}')", this.txtActivation5.ClientID));
        }

        /// <summary>
        /// Set the detail information of InfoDialog
        /// </summary>
        private void InfoDialgueSetting()
        {
            // The manual link fills the placeholder of the explanation text and opens in a new
            // window.
            this.infoDialogue.CssClass = CssPopWindow;
            
            string url = CommonUtility.GetDocumentationUrl(DocumentationType.AdministratorManualOnline);
            string helpLink = string.Format("<a href='{0}' target='_blank' rel='pdf'>{1}</a>", url, LocalizationUtility.GetResourceString("STR_HELP_MENU_ACTIVATION_PDF_ACCESS"));
            
            this.infoDialogue.Text = string.Format(LocalizationUtility.GetResourceString("STR_ENTER_ACTIVATION_KEY_EXPLANATION_POPUP_TEXT"), helpLink);
            this.infoDialogue.Title = LocalizationUtility.GetResourceString("STR_ENTER_ACTIVATION_KEY_EXPLANATION_POPUP_TITLE");
            this.infoDialogue.OkButtonText = LocalizationUtility.GetResourceString("STR_OK");
        }

        /// <summary>
        /// Action for activation key
        /// </summary>
        private void ActionSetting()
        {
            // The key is assembled the same way as in ValidateActivationKey, here from whatever
            // the boxes hold when the control loads.
            StringBuilder key = new StringBuilder();
            key.Append(this.txtActivation1.Text.Trim());
            key.Append(KeySeparator);
            key.Append(this.txtActivation2.Text.Trim());
            key.Append(KeySeparator);
            key.Append(this.txtActivation3.Text.Trim());
            key.Append(KeySeparator);
            key.Append(this.txtActivation4.Text.Trim());
            key.Append(KeySeparator);
            key.Append(this.txtActivation5.Text.Trim());

            bool validateResult = TMMEntryCatalogue.CheckActivationKey(key.ToString());

            // An invalid key disables the validate button; a valid one leaves the button's state
            // as it is.
            if (!validateResult)
            {
                this.btnValidate.Disabled = true;
            }

            // The check result is handed to RegisterValidateFlag together with this control and
            // its type.
            TMMEntryCatalogue.RegisterValidateFlag (this, GetType(), validateResult);
        }

        /// <summary>
        /// Show Error Message by popup messagebox
        /// </summary>
        /// <param name="title">title</param>
        /// <param name="text">text</param>
        private void ShowErrorMessage(string title, string text)
        {
            this.errorMessageDialogue.CssClass = CssPopWindow;
            this.errorMessageDialogue.Title = title;
            this.errorMessageDialogue.Text = text;
            this.errorMessageDialogue.OkButtonText = LocalizationUtility.GetResourceString ("STR_OK");
            this.errorMessageDialogue.Show();
        }

        /// <summary>
        /// Handle sepcific exception
        /// </summary>
        /// <param name="ex">specific exception instance</param>
        /// <returns>handle result</returns>
        private bool HandleSpecificException(Exception ex)
        {
            // Only the direct inner exception is examined. Returning true tells the caller the
            // message is already shown and the generic handler must be skipped.
            if (ex.InnerException is ActivationKeyDoesNotContainDisciplineException)
            {
                ShowErrorMessage(string.Empty, LocalizationUtility.GetResourceString("STR_ERROR_ANOTHER_PRODUCT_ACTIVATION_KEY"));
                return true;
            }

            return false;
        }

        /// <summary>
        /// Used to receive events. Can be overridden by derived classes.
        /// </summary>
        /// <param name="e">Event handler Arguments</param>
        protected override void OnLoad (EventArgs e)
        {
            // ActionSetting runs last, after the boxes are configured. Because Load comes before
            // postback click events, it checks the posted key before btnValidate_Click validates
            // it again.
            base.OnLoad (e);
            this.SetContext();
            this.SetButton();
            this.InputAreaSetting();
            this.InfoDialgueSetting();
            this.ActionSetting();
        }

        /// <summary>
        /// Gets back to Login page
        /// </summary>
        /// <param name="sender">Event Sender</param>
        /// <param name="e">Event Arguments</param>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            TMMEntryCatalogue.DirectToLoginPage();
        }

        /// <summary>
        /// Validate activation key
        /// </summary>
        /// <param name="sender">Event Sender</param>
        /// <param name="e">Event Arguments</param>
        protected void btnValidate_Click(object sender, EventArgs e)
        {
            try
            {
                // ValidateActivationKey already shows the error dialog for a bad key, so only a
                // valid key leads to a redirect here.
                bool validateResult = this.ValidateActivationKey();

                if (validateResult)
                {
                    this.PageRedirect();
                }
            }
            catch (Selvivik.Web.PresentationException pe)
            {
                // Exceptions other than a key for another product go to the shared exception
                // handler.
                if (!HandleSpecificException(pe))
                {
                    Selvivik.Web.ExceptionHandler.HandleException(pe);
                }
            }
        }
    }
}
