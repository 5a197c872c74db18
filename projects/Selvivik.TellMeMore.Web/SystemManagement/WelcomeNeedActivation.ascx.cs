/*
 * Asks for a licence number split over four text boxes and activates the product with it. On every
 * load, OnLoad configures the button, boxes, texts and help dialogue and shows the course name. It
 * then checks the number typed so far, enables or disables the Validate button to match, and
 * registers a validate flag. A click runs the check again; on success it stores the number, puts
 * it in session and redirects to the home page when users exist, or to WelcomeNoActivation.aspx
 * otherwise. Presentation errors from either path go to ExceptionHandler.
 */
using System;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Globalization;

using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.BusinessData.Product;
using Selvivik.TellMeMore.Security;
using Selvivik.TellMeMore.WebControls;
using Selvivik.Types;
using Selvivik.Web;
using Selvivik.Web.WebControls;

namespace Selvivik.TellMeMore.Web.SystemManagement
{
    /// <summary>
    /// TMMEntry\WelcomeNeedActivation control.
    /// </summary>
    public class WelcomeNeedActivation : System.Web.UI.UserControl
    {
        /// <summary>
        /// Licence number key separator.
        /// </summary>
        private const string KeySeparator = "-";

        /// <summary>
        /// Licence number part length.
        /// </summary>
        private const int MaxLength = 5;

        /// <summary>
        /// Product name.
        /// </summary>
        private string productName = string.Empty;

        #region Controls
        /// <summary>
        /// Page title label.
        /// </summary>
        protected Label lblPageTitle;

        /// <summary>
        /// Introduction text label.
        /// </summary>
        protected Label lblIntroductionText;

        /// <summary>
        /// Course name label.
        /// </summary>
        protected Label lblCourseName;

        /// <summary>
        /// Input area tip label.
        /// </summary>
        protected Label lblInputAreaTip;

        /// <summary>
        /// First licence number part.
        /// </summary>
        protected TextBox txtLicence1;

        /// <summary>
        /// Second licence number part.
        /// </summary>
        protected TextBox txtLicence2;

        /// <summary>
        /// Third licence number part.
        /// </summary>
        protected TextBox txtLicence3;

        /// <summary>
        /// Fourth licence number part.
        /// </summary>
        protected TextBox txtLicence4;

        /// <summary>
        /// Help link.
        /// </summary>
        protected HyperLink lnkHelp;

        /// <summary>
        /// Validate button.
        /// </summary>
        protected SelvivikButton btnValidate;

        /// <summary>
        /// Information dialogue.
        /// </summary>
        protected DialogueWindowInformationControl infoDialogue;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the "Validate" button unique ID.
        /// </summary>
        public string ValidateButtonUniqueId
        {
            // Exposes the button's UniqueID, the name ASP.NET uses to route a postback to that
            // button.
            get { return btnValidate.UniqueID; }
        }
        #endregion

        #region private method
        /// <summary>
        /// Load course information and show.
        /// </summary>
        private void LoadCourseInfo()
        {
            // The current culture name, such as "en-US", selects the product settings whose course
            // name is shown.
            string culture = System.Globalization.CultureInfo.CurrentCulture.ToString();

            ProductSettings productSettings = TMMEntryCatalogue.GetProductSettings(culture);
            lblCourseName.Text = productSettings.CourseName;
        }

        /// <summary>
        /// Check license number.
        /// </summary>
        private void ValidateLicense()
        {
            // The four trimmed parts are joined with KeySeparator, e.g. "AB12C", "D34EF", "GH56I"
            // and "J78KL" become "AB12C-D34EF-GH56I-J78KL"; empty boxes still yield the three
            // separators, "---".
            StringBuilder licenseNumber = new StringBuilder();
            licenseNumber.Append(txtLicence1.Text.Trim());
            licenseNumber.Append(KeySeparator);
            licenseNumber.Append(txtLicence2.Text.Trim());
            licenseNumber.Append(KeySeparator);
            licenseNumber.Append(txtLicence3.Text.Trim());
            licenseNumber.Append(KeySeparator);
            licenseNumber.Append(txtLicence4.Text.Trim());

            // The number is checked again on the click instead of relying on the button state set
            // by ActionSetting during load.
            bool success = TMMEntryCatalogue.CheckLicenseNumber(licenseNumber.ToString());

            if (success)
            {
                // Only a number that passes the check is stored and placed in session under
                // INTERNATIONAL_LICENSE_NUMBER.
                TMMEntryCatalogue.StoreLicenseNumber(licenseNumber.ToString());

                UserSession.SetSession(
                    SessionType.INTERNATIONAL_LICENSE_NUMBER, new SelvivikId(licenseNumber.ToString()));

                btnValidate.Disabled = false;
                btnValidate.SetActive(true);

                // A positive user count leads to ~/Default.aspx, and zero users to
                // ~/WelcomeNoActivation.aspx. Response.Redirect ends the response, so the button
                // state set above is never rendered.
                if (0 < TMMEntryCatalogue.GetCountOfUser())
                {
                    Response.Redirect("~/Default.aspx");
                }
                else
                {
                    Response.Redirect("~/WelcomeNoActivation.aspx");
                }
            }
        }

        /// <summary>
        /// Button setting.
        /// </summary>
        private void ButtonSetting()
        {
            btnValidate.SetText(LocalizationUtility.GetResourceString("STR_OK"));
            btnValidate.SetInactiveCssClass("validerDisable");
            btnValidate.SetActiveCssClass("validerButton");
            // button enable should be verified when page loads
            btnValidate.SetActive(false);

            // The handler is attached during OnLoad on every request; ASP.NET raises postback
            // control events after Load, so clicks still reach btnValidate_Click.
            btnValidate.Click += new EventHandler(this.btnValidate_Click);

            lnkHelp.Text = LocalizationUtility.GetResourceString(
                "STR_ENTER_LICENCE_NUMBER_EXPLANATION_LINK");
            // The help link opens the information dialogue through its client component after 10
            // ms, and returning false stops the browser from following the link.
            lnkHelp.Attributes.Add("onclick", string.Format(
                "setTimeout(\"$find('{0}').show()\", 10); return false;",
                infoDialogue.ClientID));
        }

        /// <summary>
        /// Input area setting.
        /// </summary>
        private void InputAreaSetting()
        {
            // Each box accepts at most MaxLength, five characters, so a full number has four
            // five-character parts.
            txtLicence1.MaxLength = txtLicence2.MaxLength = MaxLength;
            txtLicence3.MaxLength = txtLicence4.MaxLength = MaxLength;

            // On key up each box calls gotoNext with the next box's client id; the last box passes
            // its own id, since no box follows it.
            txtLicence1.Attributes.Add(
                "onkeyup", string.Format(
                    "gotoNext(event,'{0}')", txtLicence2.ClientID));

            txtLicence2.Attributes.Add(
               "onkeyup", string.Format(
                   "gotoNext(event,'{0}')", txtLicence3.ClientID));

            txtLicence3.Attributes.Add(
              "onkeyup", string.Format(
                  "gotoNext(event,'{0}')", txtLicence4.ClientID));

            txtLicence4.Attributes.Add(
              "onkeyup", string.Format(
                  "gotoNext(event,'{0}')", txtLicence4.ClientID));
        }

        /// <summary>
        /// Infomation dialogue setting.
        /// </summary>
        private void InfoDialgueSetting()
        {
            infoDialogue.CssClass = "windowValidation";
            // productName must already be filled by ContextSetting, which ControlSeting calls just
            // before this method; if this ran first, the popup text would get the initial empty
            // name.
            infoDialogue.Text = string.Format(
                LocalizationUtility.GetResourceString(
                    "STR_ENTER_LICENCE_NUMBER_EXPLANATION_POPUP_TEXT"), productName);
            infoDialogue.Title = LocalizationUtility.GetResourceString(
                    "STR_ENTER_LICENCE_NUMBER_EXPLANATION_POPUP_TITLE");
            infoDialogue.OkButtonText = LocalizationUtility.GetResourceString("STR_OK");
        }

        /// <summary>
        /// Page context setting.
        /// </summary>
        private void ContextSetting()
        {
            // text
            lblPageTitle.Text = LocalizationUtility.GetResourceString(
                "STR_UNIDENTIFIED_HOME_WELCOME_TITLE");
            lblInputAreaTip.Text = LocalizationUtility.GetResourceString(
                "STR_ENTER_LICENCE_NUMBER");

            string culture = System.Globalization.CultureInfo.CurrentCulture.ToString();
            ProductSettings productSettings = TMMEntryCatalogue.GetProductSettings(culture);
            // The course name is kept in productName for the information dialogue as well as for
            // the introduction text.
            productName = productSettings.CourseName;
            lblIntroductionText.Text = string.Format(
                LocalizationUtility.GetResourceString(
                    "STR_UNIDENTIFIED_HOME_WELCOME_TEXT"), productName);
        }

        /// <summary>
        /// Control setting.
        /// </summary>
        private void ControlSeting()
        {
            // *Button
            ButtonSetting();

            // *InputArea
            InputAreaSetting();

            // *Context
            ContextSetting();

            // *InfoDialgue
            InfoDialgueSetting();
        }

        /// <summary>
        /// Action setting.
        /// </summary>
        private void ActionSetting()
        {
            StringBuilder licenseNumber = new StringBuilder();
            licenseNumber.Append(txtLicence1.Text.Trim());
            licenseNumber.Append(KeySeparator);
            licenseNumber.Append(txtLicence2.Text.Trim());
            licenseNumber.Append(KeySeparator);
            licenseNumber.Append(txtLicence3.Text.Trim());
            licenseNumber.Append(KeySeparator);
            licenseNumber.Append(txtLicence4.Text.Trim());

            // Runs on every load, postbacks included, so the button state always matches what is
            // currently typed in the boxes.
            bool success = TMMEntryCatalogue.CheckLicenseNumber(licenseNumber.ToString());

            // *validate whether the validate button enable
            if (success)
            {
                // A valid number activates the button, overriding the inactive state set in
                // ButtonSetting; the result also goes to RegisterValidateFlag below.
                btnValidate.Disabled = false;
                btnValidate.SetActive(true);
            }
            else
            {
                btnValidate.Disabled = true;
                btnValidate.SetActive(false);
            }

            // *foucs and validate
            TMMEntryCatalogue.RegisterValidateFlag(this, this.GetType(), success);
        }
        #endregion

        #region page event
        /// <summary>
        /// Page load.
        /// </summary>
        /// <param name="e">event arguments</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            try
            {
                // The order matters: ControlSeting hooks the Click handler and sets productName
                // before the dialogue text uses it, and ActionSetting then replaces the inactive
                // button state from ButtonSetting with the check result.
                ControlSeting();

                LoadCourseInfo();

                ActionSetting();
            }
            catch (PresentationException ex)
            {
                // Only PresentationException is handled here; exceptions of other types from these
                // steps leave OnLoad.
                ExceptionHandler.HandleException(ex);
            }
        }
        #endregion

        #region controls event
        /// <summary>
        /// Button click event handler.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arguments</param>
        protected void btnValidate_Click(object sender, EventArgs e)
        {
            try
            {
                // Any redirect inside ValidateLicense ends the response, so code after this call
                // runs only when the number fails the check.
                ValidateLicense();
            }
            catch (PresentationException ex)
            {
                ExceptionHandler.HandleException(ex);
            }
        }
        #endregion
    }
}
