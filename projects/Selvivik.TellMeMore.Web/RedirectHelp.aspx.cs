/*
 * Resolves a help, service, test or activation address from query parameters and redirects the
 * browser to it. Page_Load needs both a key and an rb parameter: rb chooses among GetServiceUrl,
 * GetSpecificUrl and GetActivationUrl. Each of these compares the key case-insensitively with enum
 * names and asks BpProduct for the matching Uri. The disc and ifl parameters feed the discipline
 * and language of most lookups through DisciplineId and InterfaceLanguage, which reread the query
 * string on every access. An empty result or any exception ends in CannotFindUrl, which shows a
 * localized message box on the client instead of redirecting.
 */
using System;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.Security;
using Selvivik.TellMeMore.BusinessProcesses.Product;
using Selvivik.TellMeMore.BusinessData.Product;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.Types;

namespace Selvivik.TellMeMore.Web
{
    /// <summary>
    /// This is a simple page which redirect users to the proper help url.
    /// </summary>
    public partial class RedirectHelp : BasePage
    {
        /// <summary>
        /// Gets the discipline id.
        /// </summary>
        /// <value>The discipline id.</value>
        public SelvivikId DisciplineId
        {
            // Without a disc parameter the common default discipline is used; otherwise the raw
            // value is wrapped in a SelvivikId.
            get
            {
                string disciplineId = Request.QueryString["disc"];

                if (string.IsNullOrEmpty(disciplineId))
                {
                    return CommonUtility.DefaultDisciplineId;
                }
                else
                {
                    return new SelvivikId(disciplineId);
                }
            }
        }

        /// <summary>
        /// Gets the interface language.
        /// </summary>
        /// <value>The interface language.</value>
        public string InterfaceLanguage
        {
            // Without an ifl parameter this falls back to the name of the current thread's UI
            // culture.
            get
            {
                string interfaceLanguage = Request.QueryString["ifl"];

                if (string.IsNullOrEmpty(interfaceLanguage))
                {
                    return System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
                }
                else
                {
                    return interfaceLanguage;
                }
            }
        }

        /// <summary>
        /// Handles the Load event of the Page control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Postbacks do nothing; resolution happens only on the first request.
            if (!IsPostBack)
            {
                try
                {
                    // get request parameters
                    string serviceTypeKey = Request.QueryString["key"];
                    // rb selects the resolver by exact, case-sensitive match, unlike the key
                    // matching inside the resolvers.
                    string redirectType = Request.QueryString["rb"];

                    // filter request parameters
                    string url = string.Empty;

                    // If either parameter is missing or empty, url stays empty and the not-found
                    // message is shown.
                    if (!string.IsNullOrEmpty(serviceTypeKey) && !string.IsNullOrEmpty(redirectType))
                    {
                        switch (redirectType)
                        {
                            case "service":
                                url = this.GetServiceUrl(serviceTypeKey);
                                break;
                            case "specifical":
                                url = this.GetSpecificUrl(serviceTypeKey);
                                break;
                            case "activation":
                                url = this.GetActivationUrl(serviceTypeKey);
                                break;
                            // Any rb value other than the three names above, for example
                            // rb=Service with a capital S, is treated as a service key.
                            default:
                                url = this.GetServiceUrl(serviceTypeKey);
                                break;
                        }
                    }

                    if (string.IsNullOrEmpty(url))
                    {
                        CannotFindUrl();
                    }
                    else
                    {
                        Response.Redirect(url);
                    }
                }
                catch (System.Exception)
                {
                    // Exceptions from the lookups end here and show the same not-found message.
                    // This includes dereferencing a null Uri in GetSpecificUrl or GetAddress.
                    CannotFindUrl();
                }
            }
        }

        /// <summary>
        /// Cannots the find URL.
        /// </summary>
        private void CannotFindUrl()
        {
            // The box's text and button caption are set from localized resources before it
            // renders.
            tmmMessageBox.Text = LocalizationUtility.GetResourceString("STR_ERROR_URL_NOT_FOUND");
            tmmMessageBox.OkButtonText = LocalizationUtility.GetResourceString("STR_OK");
            StringBuilder sb = new StringBuilder();
            // The script waits for the client application's load event, so the message box
            // component has been created before it is found by its rendered ClientID and shown.
            sb.Append("Sys.Application.add_load(function(){$find('");
            sb.Append(tmmMessageBox.ClientID);
            sb.Append("').show();});");

            // The script is registered through ScriptManager with the page ClientID as its key.
            // The final true wraps the text in script tags.
            ScriptManager.RegisterStartupScript(this, GetType(), this.ClientID, sb.ToString(), true);
        }

        /// <summary>
        /// Gets the activation URL.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>The url</returns>
        private string GetActivationUrl(string key)
        {
            // Discipline and language come from the disc and ifl query parameters through the
            // properties above.
            SelvivikId disciplineId = this.DisciplineId;
            string language = this.InterfaceLanguage;

            // A second fallback to the thread UI culture name, used if the property returned an
            // empty name.
            if (string.IsNullOrEmpty(language))
            {
                language = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
            }

            Uri url = null;
            // Renewal is checked first and needs no product settings. Every other key loads the
            // settings before matching.
            if (key.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == SpecificActivationUrlType.Renewal.ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture))
            {
                url = BpProduct.Instance.GetUrl(ServiceType.ActivationRenewal, disciplineId, language);
            }
            else
            {
                // These settings are read for the user context's interface culture and the
                // discipline stored in the session as ProductClient. They do not use the disc and
                // ifl query values that the GetUrl calls here use.
                ProductSettings productSettings = BpProduct.Instance.GetProductSettings(UserContext.InterfaceCulture, new SelvivikId(UserSession.GetSession(SessionType.ProductClient)));
                if (key.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == SpecificActivationUrlType.EditorSite.ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture))
                {
                    url = productSettings.InternetSiteUrl;
                }
                else if (key.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == SpecificActivationUrlType.OnlineFaq.ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture))
                {
                    // The FAQ link of the help menu and of the no-script warning: t_products.online_faqs_url.
                    url = productSettings.OnlineFaqsUrl;
                }
                else if (key.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == SpecificActivationUrlType.OnlineStore.ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture))
                {
                    // The header's online store: the address the service gives (BoProduct.GetUrl).
                    url = BpProduct.Instance.GetUrl(ServiceType.OnlineStore, disciplineId, language);
                }
                else if (key.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == SpecificActivationUrlType.Recovery.ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture))
                {
                    url = BpProduct.Instance.GetUrl(ServiceType.ActivationRecovery, disciplineId, language);
                }
                else if (key.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == SpecificActivationUrlType.NonPermanent.ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture))
                {
                    url = BpProduct.Instance.GetUrl(ServiceType.ActivationByNonPermanentKey, disciplineId, language);
                }
            }

            // An unrecognized key leaves url null. That becomes an empty string, which leads to
            // the not-found message.
            if (url != null)
            {
                return url.AbsoluteUri;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the specific url.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>The url</returns>
        private string GetSpecificUrl(string key)
        {
            // The raw ifl value is used for the updates lookup without the thread-culture
            // fallback. The test branches below use the InterfaceLanguage property instead.
            string interfaceLanguage = Request.QueryString["ifl"];
            string url = string.Empty;
            if (key.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == SpecificUrlType.Updates.ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture))
            {
                url = BpProduct.Instance.GetProductSettings(interfaceLanguage, this.DisciplineId).UpdateUrl.AbsoluteUri;
            }
            else if (key.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == SpecificUrlType.LevelTest.ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture))
            {
                // Each test type yields a pair of addresses from GetUrlOfTest: the plain key takes
                // TestUrl and the Result key takes ResultUrl. For example, LevelTest and
                // LevelTestResult both query ServiceType.LevelTest.
                url = BpProduct.Instance.GetUrlOfTest(ServiceType.LevelTest, this.DisciplineId, this.InterfaceLanguage).TestUrl.AbsoluteUri;
            }
            else if (key.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == SpecificUrlType.LevelTestResult.ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture))
            {
                url = BpProduct.Instance.GetUrlOfTest(ServiceType.LevelTest, this.DisciplineId, this.InterfaceLanguage).ResultUrl.AbsoluteUri;
            }
            else if (key.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == SpecificUrlType.ProficiencyTest.ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture))
            {
                url = BpProduct.Instance.GetUrlOfTest(ServiceType.ProficiencyTest, this.DisciplineId, this.InterfaceLanguage).TestUrl.AbsoluteUri;
            }
            else if (key.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == SpecificUrlType.ProficiencyTestResult.ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture))
            {
                url = BpProduct.Instance.GetUrlOfTest(ServiceType.ProficiencyTest, this.DisciplineId, this.InterfaceLanguage).ResultUrl.AbsoluteUri;
            }
            else if (key.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == SpecificUrlType.ProgressionTest.ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture))
            {
                url = BpProduct.Instance.GetUrlOfTest(ServiceType.ProgressionTest, this.DisciplineId, this.InterfaceLanguage).TestUrl.AbsoluteUri;
            }
            else if (key.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == SpecificUrlType.ProgressionTestResult.ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture))
            {
                url = BpProduct.Instance.GetUrlOfTest(ServiceType.ProgressionTest, this.DisciplineId, this.InterfaceLanguage).ResultUrl.AbsoluteUri;
            }

            // Empty when the key matches none of the SpecificUrlType names listed.
            return url;
        }

        /// <summary>
        /// Gets the service URL.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>The url</returns>
        private string GetServiceUrl(string key)
        {
            // Only the ServiceType names listed below are accepted. Any other key, even a valid
            // ServiceType name, returns empty.
            string url = string.Empty;

            // Case-insensitive, as in the other resolvers: key=placementtest selects
            // ServiceType.PlacementTest.
            if (key.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == ServiceType.PlacementTest.ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture))
            {
                url = GetAddress(ServiceType.PlacementTest);
            }
            else if (key.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == ServiceType.LiveSupport.ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture))
            {
                // The help menu's live support (SiteMapNodeKey.AllTime), which BoProduct.GetUrl serves.
                url = GetAddress(ServiceType.LiveSupport);
            }
            else if (key.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == ServiceType.EuroNews.ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture))
            {
                // The help menu's EuroNews and the home page's weekly lesson.
                url = GetAddress(ServiceType.EuroNews);
            }
            else if (key.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == ServiceType.OnlineRegistration.ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture))
            {
                // The registration links of the user options and of the online registration control.
                url = GetAddress(ServiceType.OnlineRegistration);
            }
            else if (key.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == ServiceType.LevelCompletion.ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture))
            {
                url = GetAddress(ServiceType.LevelCompletion);
            }
            else if (key.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == ServiceType.Assessment.ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture))
            {
                url = GetAddress(ServiceType.Assessment);
            }
            else if (key.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == ServiceType.CallCenter.ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture))
            {
                url = GetAddress(ServiceType.CallCenter);
            }
            else if (key.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == ServiceType.LearningMethod.ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture))
            {
                url = GetAddress(ServiceType.LearningMethod);
            }
            else if (key.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == ServiceType.ActivationRenewal.ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture))
            {
                url = GetAddress(ServiceType.ActivationRenewal);
            }
            else if (key.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == ServiceType.ActivationRecovery.ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture))
            {
                url = GetAddress(ServiceType.ActivationRecovery);
            }
            else if (key.ToUpper(System.Globalization.CultureInfo.InvariantCulture) == ServiceType.ActivationByNonPermanentKey.ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture))
            {
                url = GetAddress(ServiceType.ActivationByNonPermanentKey);
            }

            return url;
        }

        /// <summary>
        /// Gets the address.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>The url.</returns>
        private string GetAddress(ServiceType type)
        {
            // Every service lookup uses the query-derived discipline and language. AbsoluteUri
            // gives the full address string passed to Response.Redirect.
            return BpProduct.Instance.GetUrl(type, this.DisciplineId, this.InterfaceLanguage).AbsoluteUri;
        }
    }
}
