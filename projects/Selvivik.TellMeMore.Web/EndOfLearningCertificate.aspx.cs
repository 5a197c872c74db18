/*
 * Builds the end-of-training certificate page from two sources. Resource strings and the product
 * settings supply the headings, and the tracking certificate supplies the security code, date,
 * hours, disciplines and licence numbers. OnLoad hides the language switch bar, then fills the
 * headings before the tracked data. Both steps run on every load, including postbacks, so the
 * placeholders get fresh controls each time. The headings take the course name from the product
 * version stored in the user session.
 */
using System;
using System.Globalization;
using Selvivik.TellMeMore.BusinessData.Navigation.Tracking;
using Selvivik.TellMeMore.BusinessData.Product;
using Selvivik.TellMeMore.BusinessProcesses.Product;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Security;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessProcesses.NavigationModes;
using System.Collections.ObjectModel;
using System.Web.UI.HtmlControls;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Selvivik.TellMeMore.Web
{
    /// <summary>
    /// Display certificate of a pathway.
    /// </summary>
    public class EndOfLearningCertificate : BasePage
    {
        #region Private Constants

        /// <summary>
        /// CSS class for the span that wraps each discipline and licence item.
        /// </summary>
        private const string CssClassContent = "content";
        /// <summary>
        /// CSS class for the span that highlights the worked hours inside the certificate sentence.
        /// </summary>
        private const string CssCertificateText = "warn";

        #endregion
        #region Controls

        protected Label lblSecurityCode;
        protected Label lblDate;
        protected Label lblCertificateTitle;
        protected PlaceHolder phCertificateText;
        protected Label lblTrainingLanguageTitle;
        protected PlaceHolder phTrainingLanguage;
        protected Label lblLicenceNumberTitle;
        protected PlaceHolder phLicenceNumber;

        #endregion
        #region Overrides

        /// <summary>
        /// Raises the <see cref="E:System.Web.UI.Control.Load"/> event.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e); 
            // The master is tested with as rather than cast, so a master that does not implement
            // IMasterPage leaves the switch bar alone instead of throwing.
            IMasterPage masterPage = this.Master as IMasterPage;
            if (masterPage != null)
            {
                masterPage.LanguageSwitchBarVisible = false;
            }
            SetTextFromResource();
            SetTextFromApi();
        }
        #endregion
        #region Private Methods

        private void SetTextFromResource()
        {
            //Get the CourseName
               
               string courseName = string.Empty;
               // The product version id kept in the session picks the product whose settings give
               // the course name used in the title.
               SelvivikId productId = new SelvivikId(UserSession.GetSession(SessionType.ProductVersionId));
               ProductSettings productSettings = BpProduct.Instance.GetProductSettings(UserContext.InterfaceCulture, productId);
               courseName = productSettings.CourseName;
                          
               //Get the label from resources, replacing CourseName where we want
               string semiColon = LocalizationUtility .GetResourceString("STR_B_SEMI_COLON");
               // STR_WORK_CERTIFICATE is formatted with the course name as its {0} argument.
               lblCertificateTitle.Text = string.Format(CultureInfo.CurrentUICulture, LocalizationUtility.GetResourceString("STR_WORK_CERTIFICATE"), courseName);
               // Each heading gets the localized STR_B_SEMI_COLON suffix rather than a hard-coded
               // separator.
               lblTrainingLanguageTitle.Text = LocalizationUtility.GetResourceString("STR_TRAINING_LANGUAGE") + semiColon;
               lblLicenceNumberTitle.Text = LocalizationUtility.GetResourceString("STR_YOUR_LICENCE_NUMERS_LABEL") + semiColon;
         
        }

        private void SetTextFromApi()
        {
            string interfaceCulture = UserContext.InterfaceCulture;
            // One call returns everything the certificate shows, in the user's interface language.
            TrainingCertificate certificate = BpTracking.Instance.GetTrainingCertificat(interfaceCulture);

            lblSecurityCode.Text = certificate.SecurityCode;
            // The stored date is parsed with the current culture and reformatted. In a custom
            // format the slash stands for the culture's date separator, so the output uses that
            // separator rather than a literal slash.
            lblDate.Text = DateTime.Parse(certificate.Date).ToString("dd/MM/yyyy", CultureInfo.CurrentUICulture);

            // The worked hours fill STR_HOURS_TIME, and that phrase is wrapped in a span with
            // class warn. The whole fragment then becomes the {0} of STR_CERTIFICATION_TEXT, so 12
            // worked hours appear highlighted inside the sentence, in whatever wording the
            // resource gives.
            string certificateText = string.Format(CultureInfo.CurrentUICulture, "<SPAN class=\"{1}\">{0}</SPAN>", string.Format(CultureInfo.CurrentUICulture, LocalizationUtility.GetResourceString("STR_HOURS_TIME"), certificate.WorkedHours.ToString(CultureInfo.CurrentUICulture)), CssCertificateText);
            string text = string.Format(CultureInfo.CurrentUICulture, LocalizationUtility.GetResourceString("STR_CERTIFICATION_TEXT"), certificateText);

            // A parameterless HtmlGenericControl renders as a span, and InnerHtml is used so the
            // nested span markup is emitted as HTML rather than as text.
            HtmlGenericControl div = new HtmlGenericControl();
            div.InnerHtml = text;

            phCertificateText.Controls.Add(div);

            Collection<Discipline> disciplines = certificate.Disciplines;
            foreach (Discipline discipline in disciplines)
            {
                // Disciplines with an empty name are skipped; otherwise the name is used as a
                // resource key, and its localized text is what appears.
                if (!string.IsNullOrEmpty(discipline.Name))
                {
                    HtmlGenericControl li = new HtmlGenericControl();
                    li.TagName = "li";
                    li.Attributes.Add("class", "item");
                    li.InnerHtml = string.Format(CultureInfo.CurrentUICulture, "<span class={1}>{0}</span>", LocalizationUtility.GetResourceString(discipline.Name), CssClassContent);

                    phTrainingLanguage.Controls.Add(li);
                }
            }

            // Licence numbers are shown exactly as given, one list item each, and empty entries
            // are skipped.
            Collection<string> licenses = certificate.LicenseNumbers;
            foreach (string license in licenses)
            {
                if (!string.IsNullOrEmpty(license))
                {
                    HtmlGenericControl li = new HtmlGenericControl();
                    li.TagName = "li";
                    li.Attributes.Add("class", "item");
                    li.InnerHtml = string.Format(CultureInfo.CurrentUICulture, "<span class={1}>{0}</span>", license, CssClassContent);

                    phLicenceNumber.Controls.Add(li);
                }
            }
          
        }
        #endregion
    }
}
