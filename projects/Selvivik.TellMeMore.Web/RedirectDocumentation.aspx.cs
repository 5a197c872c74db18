/*
 * Turns a documentation key from the query string into a culture-specific documentation address
 * and redirects the browser there. Page_Load reads the key on the first request only, RedirectUrl
 * matches it against the DocumentationType names, and GetAddress looks the matching type up in the
 * product documentation for the current interface culture. When no type matches or no address is
 * found, the page does not redirect and instead shows a localized message in labMessage.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Security;
using Selvivik.TellMeMore.BusinessProcesses.Product;
using Selvivik.TellMeMore.BusinessData.Product;
using Selvivik.TellMeMore.Web.Common;

namespace Selvivik.TellMeMore.Web
{
    /// <summary>
    /// This is a simple page which redirect users to the proper documentation url.
    /// </summary>
    public partial class RedirectDocumentation : BasePage
    {
        /// <summary>
        /// The parameter name of the redirection url type in url.
        /// </summary>
        private const string REDIRECT_URL_TYPE_KEY_PARAMETER_NAME = "key";

        /// <summary>
        /// The message key clould not redirect.
        /// </summary>
        private const string CAN_NOT_REDIRECT_MESSAGE_KEY = "STR_NO_DOCUMENTATION_AVAILABLE";         //Cannot find...

        /// <summary>
        /// Handles the Load event of the Page control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Postbacks do nothing, so the redirect is attempted only when the page is first
            // requested.
            if (!IsPostBack)
            {
                // get request parameters
                string redirectUrlKey = Request.QueryString[REDIRECT_URL_TYPE_KEY_PARAMETER_NAME];

                // With no key parameter the method returns without redirecting and without setting
                // the message.
                if (!string.IsNullOrEmpty(redirectUrlKey))
                {
                    RedirectUrl(redirectUrlKey);
                }
            }
        }

        /// <summary>
        /// Redirects the url.
        /// </summary>
        /// <param name="key">The key of the url to redirect.</param>
        private void RedirectUrl(string key)
        {
            // Stays empty unless one branch below matches and GetAddress finds an address. A key
            // that matches nothing and a lookup that fails both end at the same message.
            string url = string.Empty;

            // Both sides are upper-cased with the invariant culture, so the match ignores case:
            // key=doubleinitiatedfrench and key=DOUBLEINITIATEDFRENCH both select
            // DocumentationType.DoubleInitiatedFrench. Only the types listed in these branches are
            // reachable, so a new DocumentationType needs its own branch here.
            if (key.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == DocumentationType.DoubleInitiatedFrench.ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture))
            {
                url = GetAddress(DocumentationType.DoubleInitiatedFrench);
            }
            else if (key.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == DocumentationType.DoubleInitiatedEnglish.ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture))
            {
                url = GetAddress(DocumentationType.DoubleInitiatedEnglish);
            }
            else if (key.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == DocumentationType.DoubleInitiatedItalian.ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture))
            {
                url = GetAddress(DocumentationType.DoubleInitiatedItalian);
            }
            else if (key.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == DocumentationType.DoubleInitiatedGerman.ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture))
            {
                url = GetAddress(DocumentationType.DoubleInitiatedGerman);
            }
            else if (key.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == DocumentationType.DoubleInitiatedSpanish.ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture))
            {
                url = GetAddress(DocumentationType.DoubleInitiatedSpanish);
            }
            else if (key.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == DocumentationType.DoubleInitiatedPortuguese.ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture))
            {
                url = GetAddress(DocumentationType.DoubleInitiatedPortuguese);
            }
            else if (key.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == DocumentationType.DoubleInitiatedChinese.ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture))
            {
                url = GetAddress(DocumentationType.DoubleInitiatedChinese);
            }
            else if (key.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == DocumentationType.DoubleInitiatedRussian.ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture))
            {
                url = GetAddress(DocumentationType.DoubleInitiatedRussian);
            }
            else if (key.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == DocumentationType.DoubleInitiatedSwedish.ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture))
            {
                url = GetAddress(DocumentationType.DoubleInitiatedSwedish);
            }
            else if (key.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == DocumentationType.DoubleInitiatedHungarian.ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture))
            {
                url = GetAddress(DocumentationType.DoubleInitiatedHungarian);
            }
            else if (key.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == DocumentationType.DoubleInitiatedPolish.ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture))
            {
                url = GetAddress(DocumentationType.DoubleInitiatedPolish);
            }

            // Shows the localized no-documentation text and returns before the redirect.
            if (string.IsNullOrEmpty(url))
            {
                labMessage.Text = LocalizationUtility.GetResourceString(CAN_NOT_REDIRECT_MESSAGE_KEY);
                return;
            }

            // Response.Redirect with one argument ends the response, so nothing after this runs
            // once an address is found.
            Response.Redirect(url);
        }

        /// <summary>
        /// Gets the address.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>The url.</returns>
        private string GetAddress(DocumentationType type)
        {
            // Any failure while resolving the culture or reading the documentation is swallowed.
            // The method then falls through to the empty string, so RedirectUrl shows the message.
            try
            {
                // The user's interface culture wins. The thread's UI culture name is used only
                // when it is null or empty.
                string cultureName = UserContext.InterfaceCulture;

                if (string.IsNullOrEmpty(cultureName))
                {
                    cultureName = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
                }

                ProductDocumentation documentation = BpProduct.Instance.GetProductDocumentation(cultureName);

                // An address is returned only when documentation exists for the culture and its
                // Url map holds an entry for this type. Otherwise the result is empty.
                if (documentation != null && documentation.Url.ContainsKey(type))
                {
                    return documentation.Url[type];
                }
            }
            catch
            { 
                // intent
            }

            return string.Empty;
        }

    }
}
