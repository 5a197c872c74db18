using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Selvivik.TellMeMore.BusinessProcesses.Administration.Solution;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.Types;
using Selvivik.Web;

namespace Selvivik.TellMeMore.Web
{
    /// <summary>
    /// Control handle the language switch bar.
    /// </summary>
    public partial class LanguageSwitchUserControl : global::Selvivik.TellMeMore.Web.Common.UserControl
    {
        /// <summary>
        /// Constant definition of css selected
        /// </summary>
        private const string CssSelected = "selected";

        #region Properties
        /// <summary>
        /// Gets the css class.
        /// </summary>
        /// <value>The css class.</value>
        public string CssClass
        {
            get;
            set;
        }

        /// <summary>
        /// Gets ID of the switch bar label control client.
        /// </summary>
        /// <value>The language bar tip text id.</value>
        public string LanguageBarTipTextId
        {
            get
            {
                return lblShowDirection.ClientID;
            }
        }

        /// <summary>
        /// Gets the language bar area ID.
        /// </summary>
        /// <value>The language bar area id.</value>
        public string LanguageBarAreaId
        {
            get;
            set;
        }
        #endregion

        #region Method
        /// <summary>
        /// Initializes the switch bar.
        /// </summary>
        private void InitializeSwitchBar()
        {
            Collection<InterfaceLanguage> availableLanguages = null;

            try
            {
                availableLanguages =
                    BpSolution.Instance.GetAvailableInterfaceLanguages();
            }
            catch (Selvivik.TellMeMore.BusinessExceptions.FeatureAccessDeniedException fadE)
            {
                // The authenticated user hadn't the right to access to the 'GetAvailableInterfaceLanguage' business process.
                string strMessage = LocalizationUtility.GetResourceString("TMP_MSG_NO_ACCESS_GET_INTERFACE_LANGUAGE");
                MessageUtility.Error(this, strMessage);
                throw new PresentationException(strMessage, fadE);
            }
            catch (Selvivik.TellMeMore.BusinessExceptions.DataSourceAccessException dSourceE)
            {
                // Error to get the DataSource connection.
                string strMessage = LocalizationUtility.GetResourceString("TMP_MSG_ERROR_GET_INTERFACE_LANGUAGE");
                MessageUtility.Error(this, strMessage);
                throw new PresentationException(strMessage, dSourceE);
            }
            catch (Selvivik.TellMeMore.BusinessExceptions.BusinessException bE)
            {
                // Error to get interface language.
                string strMessage =
                    LocalizationUtility.GetResourceString("TMP_MSG_ERROR_GET_INTERFACE_LANGUAGE");
                MessageUtility.Error(this, strMessage);
                throw new PresentationException(strMessage, bE);
            }

            // A null or empty list is treated as an error, so the bar never renders empty.
            if (availableLanguages == null || availableLanguages.Count == 0)
            {
                // No available language exist.
                string strMessage = LocalizationUtility.GetResourceString("TMP_MSG_NO_AVAILABLE_INTERFACE_LANGUAGE");
                MessageUtility.Error(this, strMessage);
                throw new PresentationException(strMessage);
            }

            HtmlGenericControl barNode = new HtmlGenericControl("ul");
            // Added to the placeholder before building the items so its UniqueID and ClientID
            // reflect the final position.
            plhBarArea.Controls.Add(barNode);

            barNode.Attributes.Add("class", CssClass);

            foreach (InterfaceLanguage language in availableLanguages)
            {
                HtmlGenericControl languageNode = new HtmlGenericControl("a");
                languageNode.InnerText = language.Name;

                HtmlGenericControl itemNode = new HtmlGenericControl("li");
                itemNode.Controls.Add(languageNode);

                // The current culture is marked selected and posts nothing; each other language
                // posts back with "LANGUAGE_SWITCHER_" plus its ID, e.g.
                // "LANGUAGE_SWITCHER_fr-FR".
                if (CultureInfo.CurrentUICulture.ToString().Equals(language.Id.ToString()))
                {
                    languageNode.Attributes.Add("href", "javascript:");

                    itemNode.Attributes.Add("class", CssSelected);
                }
                else
                {
                    string eventArgument = "LANGUAGE_SWITCHER_" + language.Id.ToString();

                    languageNode.Attributes.Add("href", string.Format(
                        NumberFormatInfo.InvariantInfo,
                        "javascript:__doPostBack('{0}','{1}')",
                        barNode.UniqueID,
                        eventArgument));
                }

                barNode.Controls.Add(itemNode);
            }

            // Set only after the bar is built; it stays unset when loading the languages fails.
            LanguageBarAreaId = barNode.ClientID;
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Handles the Load event of the Page control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                InitializeSwitchBar();
            }
            catch (PresentationException presE)
            {
                ExceptionHandler.HandleException(presE);
            }

            // Runs even when the bar failed to build, so the label always gets its text.
            lblShowDirection.Text = LocalizationUtility.GetResourceString("STR_INTERFACE_LANGUAGE_SELECTION_LABEL");
        }
        #endregion
    }
}
