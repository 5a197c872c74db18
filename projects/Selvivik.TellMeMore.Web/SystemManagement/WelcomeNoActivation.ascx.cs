namespace Selvivik.TellMeMore.Web.SystemManagement
{
    using System;
    using System.Web;
    using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
    using Selvivik.TellMeMore.BusinessData.Product;
    using Selvivik.TellMeMore.BusinessProcesses;
    using Selvivik.TellMeMore.Localization;
    using Selvivik.TellMeMore.Security;
    using Selvivik.TellMeMore.Web.Common;
    using Selvivik.TellMeMore.WebControls;
    using Selvivik.Types;
    using Selvivik.Web;

    /// <summary>
    /// welcome noactivation
    /// </summary>
    public class WelcomeNoActivation : UserControl
    {
        protected System.Web.UI.WebControls.Label lblPageTitle;
        protected System.Web.UI.WebControls.Label lblIntroductionText;
        protected System.Web.UI.WebControls.Label lblCourseName;
        protected Selvivik.Web.WebControls.SelvivikButton btnCreate;

        /// <summary>
        /// load course info
        /// </summary>
        private void LoadCourseInfo()
        {
            string cultureName = System.Globalization.CultureInfo.CurrentCulture.ToString();

            // This lookup passes an empty id, and its null result is checked, unlike the settings
            // lookup in ContextSetting.
            ProductSettings productSetting = Selvivik.TellMeMore.BusinessProcesses.Product.BpProduct.Instance.GetProductSettings(cultureName, SelvivikId.Empty);

            if (productSetting != null)
            {
                this.lblCourseName.Text = productSetting.CourseName;
            }
        }

        /// <summary>
        /// create account
        /// </summary>
        private void CreateAccount()
        {
            Response.Redirect("~/AccountCreation.aspx");
        }

        /// <summary>
        /// context setting
        /// </summary>
        private void ContextSetting()
        {
            this.lblPageTitle.Text = LocalizationUtility.GetResourceString("STR_UNIDENTIFIED_HOME_WELCOME_TITLE");

            string cultureName = System.Globalization.CultureInfo.CurrentCulture.ToString();
            ProductSettings settings = TMMEntryCatalogue.GetProductSettings(cultureName);

            this.lblIntroductionText.Text = string.Format(LocalizationUtility.GetResourceString("STR_UNIDENTIFIED_HOME_WELCOME_TEXT"), settings.CourseName);
        }

        /// <summary>
        /// Initializes controls' properties.
        /// </summary>
        protected override void InitControlProperties()
        {
            base.InitControlProperties();

            // ContextSetting runs here and again in OnLoad, so the title and introduction texts
            // are set twice on each request.
            this.ContextSetting();

            this.btnCreate.SetText(LocalizationUtility.GetResourceString("STR_CREATE_ACCOUNT_BUTTON"));
            this.btnCreate.SetInactiveCssClass("validerButton");
            this.btnCreate.SetActive(false);
            this.btnCreate.Click += new EventHandler(this.btnCreate_Click);
        }

        /// <summary>
        /// Handles the Load event of the Page control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            try
            {
                // LoadCourseInfo runs after ContextSetting and sets only the course name label,
                // leaving the introduction text as it is.
                this.ContextSetting();
                this.LoadCourseInfo();
            }
            catch (PresentationException presentationException)
            {
                ExceptionHandler.HandleException(presentationException);
            }
        }

        /// <summary>
        /// Handles the Click event of the create button.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void btnCreate_Click(object sender, EventArgs e)
        {
            this.CreateAccount();
        }
    }
}
