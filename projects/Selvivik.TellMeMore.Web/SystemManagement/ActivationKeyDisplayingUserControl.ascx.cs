/*
 * Shows an activation key taken from the "actkey" query string on a final step of the activation
 * key screens, with localized titles, a print link and a link to the how-to documentation.
 * Page_Load runs LoadData, SetButton and SetContext on every request, postbacks included, and the
 * finish button's click sends the user to the login page.
 */
using Selvivik.TellMeMore.BusinessData.Product;
using Selvivik.TellMeMore.Security;
using Selvivik.TellMeMore.Web.Common;
using System;
using Selvivik.TellMeMore.Localization;

namespace Selvivik.TellMeMore.Web.SystemManagement
{
    public partial class ActivationKeyDisplayingUserControl : Common.UserControl
    {
        #region Methods

        private void PageRedirect()
        {
            Response.Redirect("~/Login.aspx");
        }

        private void LoadData()
        {
            string strActivationKey = Request.QueryString["actkey"];
            // HTML-encoding the query string value makes any markup in it show as literal text
            // instead of being rendered.
            lblLicenceKey.Text = Server.HtmlEncode(strActivationKey);
        }

        private void SetButton()
        {
            // Previous and Cancel are both made inactive and disabled, so Finish is the only way
            // forward from this step.
            btnPrious.SetText(LocalizationUtility.GetResourceString(LocalizationKeysConstants.STR_PREVIOUS_BUTTON));
            btnPrious.SetInactiveCssClass("enable");
            btnPrious.SetActive(false);
            btnPrious.Disabled = true;
            btnNext.SetText(LocalizationUtility.GetResourceString(LocalizationKeysConstants.STR_FINISH_BUTTON));
            btnNext.SetInactiveCssClass("activate");
            btnNext.SetActive(false);
            // Handlers attached in code are not kept between requests, so this line must run on
            // every Page_Load, postbacks included, for the Finish click to reach
            // btnTerminate_Click.
            btnNext.Click += btnTerminate_Click;
            btnCancel.SetText(LocalizationUtility.GetResourceString(LocalizationKeysConstants.STR_CANCEL_BUTTON));
            btnCancel.SetInactiveCssClass("enable");
            btnCancel.SetActive(false);
            btnCancel.Disabled = true;
            hlnkPrint.Text = LocalizationUtility.GetResourceString(LocalizationKeysConstants.STR_PRINT_THIS_PAGE_Hyperlink);
        }

        private void SetContext()
        {
            lblTitle.Text = LocalizationUtility.GetResourceString(LocalizationKeysConstants.STR_ACTIVATION_KEY_CATCH_PROCESS_SCREENS_TITLE);
            lblContentTitle.Text = LocalizationUtility.GetResourceString(LocalizationKeysConstants.STR_ACTIVATION_KEY_PROCESS_STEP5_CATCH_KEY);
            lblTip.Text = LocalizationUtility.GetResourceString(LocalizationKeysConstants.STR_ACTIVATION_KEY_LABEL);
            lblSendByEmail.Text = LocalizationUtility.GetResourceString(LocalizationKeysConstants.STR_ACTIVATION_KEY_SEND_BY_MAIL_Yes);

            // The documentation URL and link text go into the anchor unencoded, and the anchor
            // then fills the {0} placeholder of the localized access sentence.
            string pdfLink = string.Format("<a href='{0}' target='_blank' rel='pdf'>{1}</a>",
            CommonUtility.GetDocumentationUrl(DocumentationType.HowToGetMyActivationKey),
            LocalizationUtility.GetResourceString(LocalizationKeysConstants.STR_ACTIVATION_PDF_HYPERLINK));
            lblPDFAccess.Text = string.Format(LocalizationUtility.GetResourceString(LocalizationKeysConstants.STR_ACTIVATION_PDF_ACCESS), pdfLink);
        }
        #endregion

        #region Events
        protected void Page_Load(object sender, EventArgs e)
        {
            LoadData();
            SetButton();
            SetContext();
        }

        protected void btnTerminate_Click(object sender, EventArgs e)
        {
            PageRedirect();
        }
        #endregion
    }
}
