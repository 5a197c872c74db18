/*
 * Picks one piece of product documentation for the current interface culture and exposes it to the
 * page markup through three properties. When rb is "pd" on a first request, Page_Load passes the
 * query key to SetContentAddress. SetContentAddress matches the key to a DocumentationType and
 * fetches its address with GetAddress. Depending on the type, the result is either used as an
 * iframe address in ContentAddress or read from disk by GetInnerHTML into InnerHTML, with
 * ShowIframe set to "none" in that case.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;

using Selvivik.TellMeMore.BusinessData.Product;
using Selvivik.TellMeMore.BusinessProcesses;
using Selvivik.TellMeMore.BusinessProcesses.Product;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Security;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.Web;

namespace Selvivik.TellMeMore.Web
{
    /// <summary>
    /// ProductAndServiceSitePage class.
    /// </summary>
    public class ProductAndServiceSitePage : BasePage
    {
        #region Properties
        /// <summary>
        /// Gets the content page ID.
        /// </summary>
        public string ContentPageId
        {
            get
            {
                // Returns the control's ClientID, so the value follows ASP.NET's client id naming
                // rather than any stored id.
                return this.ClientID;
            }
        }

        /// <summary>
        /// Gets the content address.
        /// </summary>
        public string ContentAddress { get; private set; }

        /// <summary>
        /// Gets the iframe show.
        /// </summary>
        public string ShowIframe { get; private set; }

        /// <summary>
        /// Gets the inner html.
        /// </summary>
        public string InnerHTML { get; private set; }
        #endregion

        #region Methods
        /// <summary>
        /// Page load.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Both outputs are reset on every request, postbacks included, so the iframe shows and
            // no inline HTML is rendered unless a matching key below changes them.
            this.ShowIframe = "block";
            this.InnerHTML = string.Empty;

            // Content is chosen only on the first request; on a postback ContentAddress stays
            // unassigned.
            if (!IsPostBack)
            {
                string key = Request.QueryString["key"];
                string resourceByte = Request.QueryString["rb"];
                if (!string.IsNullOrEmpty(key) && !string.IsNullOrEmpty(resourceByte))
                {
                    // Only the "pd" value of rb leads to content; any other value, like a missing
                    // key or rb, leaves the defaults set above.
                    switch (resourceByte)
                    {
                        case "pd":
                            SetContentAddress(key);
                            break;
                        default:
                            break;
                    }
                }
            }

            // The language switch bar is hidden on every request when the master implements
            // IMasterPage; with any other master the cast yields null and nothing changes.
            IMasterPage master = this.Master as IMasterPage;
            if (master != null)
            {
                master.LanguageSwitchBarVisible = false;
            }
        }

        /// <summary>
        /// Sets the content address.
        /// </summary>
        /// <param name="key">
        /// The key.
        /// </param>
        private void SetContentAddress(string key)
        {
            // Each branch matches the key against the enum name case-insensitively by upper-casing
            // both with the invariant culture, e.g. "pictorialguide" becomes "PICTORIALGUIDE" and
            // selects PictorialGuide. Branches that set ContentAddress keep the iframe visible;
            // the others read a local file into InnerHTML and hide the iframe.
            if (key.ToUpper(CultureInfo.InvariantCulture)
                == DocumentationType.PackageIntro.ToString().ToUpper(CultureInfo.InvariantCulture))
            {
                this.ContentAddress = GetAddress(DocumentationType.PackageIntro);
            }
            else if (key.ToUpper(CultureInfo.InvariantCulture)
                == DocumentationType.PackageIntroInGame.ToString().ToUpper(CultureInfo.InvariantCulture))
            {
                this.ContentAddress = GetAddress(DocumentationType.PackageIntroInGame);
            }
            else if (key.ToUpper(CultureInfo.InvariantCulture)
                == DocumentationType.PackagePlugin.ToString().ToUpper(CultureInfo.InvariantCulture))
            {
                this.ContentAddress = GetAddress(DocumentationType.PackagePlugin);
            }
            else if (key.ToUpper(CultureInfo.InvariantCulture)
                == DocumentationType.FunctionalitiesManual.ToString().ToUpper(CultureInfo.InvariantCulture))
            {
                // ShowIframe is set to none here even when GetInnerHTML finds no file, so a
                // missing file gives an empty inline area instead of the iframe.
                this.InnerHTML = GetInnerHTML(GetAddress(DocumentationType.FunctionalitiesManual));
                this.ShowIframe = "none";
            }
            else if (key.ToUpper(CultureInfo.InvariantCulture)
                == DocumentationType.PictorialGuide.ToString().ToUpper(CultureInfo.InvariantCulture))
            {
                this.ContentAddress = GetAddress(DocumentationType.PictorialGuide);
            }
            else if (key.ToUpper(CultureInfo.InvariantCulture)
                == DocumentationType.CommonQuestions.ToString().ToUpper(CultureInfo.InvariantCulture))
            {
                this.InnerHTML = GetInnerHTML(GetAddress(DocumentationType.CommonQuestions));
                this.ShowIframe = "none";
            }
            else if (key.ToUpper(CultureInfo.InvariantCulture)
                == DocumentationType.TechnicalInformation.ToString().ToUpper(CultureInfo.InvariantCulture))
            {
                this.InnerHTML = GetInnerHTML(GetAddress(DocumentationType.TechnicalInformation));
                this.ShowIframe = "none";
            }
            else if (key.ToUpper(CultureInfo.InvariantCulture)
                == DocumentationType.UpdateVersion.ToString().ToUpper(CultureInfo.InvariantCulture))
            {
                this.ContentAddress = GetAddress(DocumentationType.UpdateVersion);
            }
            else if (key.ToUpper(CultureInfo.InvariantCulture)
                == DocumentationType.AboutCompany.ToString().ToUpper(CultureInfo.InvariantCulture))
            {
                this.ContentAddress = GetAddress(DocumentationType.AboutCompany);
            }
            else if (key.ToUpper(CultureInfo.InvariantCulture)
                == DocumentationType.CompanyNews.ToString().ToUpper(CultureInfo.InvariantCulture))
            {
                this.InnerHTML = GetInnerHTML(GetAddress(DocumentationType.CompanyNews));
                this.ShowIframe = "none";
            }
            else if (key.ToUpper(CultureInfo.InvariantCulture)
                == DocumentationType.TechnicalService.ToString().ToUpper(CultureInfo.InvariantCulture))
            {
                this.ContentAddress = GetAddress(DocumentationType.TechnicalService);
            }
            else
            {
                // The legal documents of the site map (CommonUtility.GetProductDocumentSitePageUrl), which
                // DaProduct gives as local files: read and shown inline.
                foreach (DocumentationType legal in new[] { DocumentationType.Credits, DocumentationType.Guarantee, DocumentationType.LegalInformation, DocumentationType.EndUserLicenseAgreement })
                {
                    // For these types ShowIframe changes only through GetInnerHTML, that is only
                    // when the file exists. A key matching none of the named types leaves
                    // ContentAddress unassigned and InnerHTML empty.
                    if (key.ToUpper(CultureInfo.InvariantCulture) == legal.ToString().ToUpper(CultureInfo.InvariantCulture))
                    {
                        this.InnerHTML = GetInnerHTML(GetAddress(legal));
                    }
                }
            }
        }

        /// <summary>
        /// Gets the inner HTML.
        /// </summary>
        /// <param name="path">
        /// The path.
        /// </param>
        /// <returns>
        /// Reads all the content.
        /// </returns>
        private string GetInnerHTML(string path)
        {
            // An empty path from a failed GetAddress also ends here, since File.Exists returns
            // false for it, so the caller gets an empty string and ShowIframe is left as it was.
            if (!File.Exists(path))
            {
                return string.Empty;
            }

            // Hiding the iframe here lets callers that never set ShowIframe themselves, such as
            // the legal documents, still switch to inline display.
            this.ShowIframe = "none";

            // The file is decoded as UTF-8 and returned whole, to be rendered as raw HTML.
            using (StreamReader reader = new StreamReader(path, Encoding.UTF8))
            {
                string innerHTML = reader.ReadToEnd();
                reader.Close();
                return innerHTML;
            }
        }

        /// <summary>
        /// Gets the address.
        /// </summary>
        /// <param name="type">
        /// The type.
        /// </param>
        /// <returns>
        /// Product documentation url.
        /// </returns>
        private string GetAddress(DocumentationType type)
        {
            // Any exception from the culture lookup or the business layer is swallowed, so callers
            // always get a string, which is empty on failure.
            try
            {
                // The interface culture takes precedence; the thread's UI culture name, such as
                // "fr-FR", is used only when it is null or empty.
                string culture = UserContext.InterfaceCulture;

                if (string.IsNullOrEmpty(culture))
                {
                    culture = Thread.CurrentThread.CurrentUICulture.Name;
                }

                ProductDocumentation productDoc =
                    BpProduct.Instance.GetProductDocumentation(culture);

                // Url maps each documentation type to its address; a null result, or a type absent
                // from the map, falls through to an empty string.
                if (productDoc != null && productDoc.Url.ContainsKey(type))
                {
                    return productDoc.Url[type];
                }
            }
            catch
            {
            }

            return string.Empty;
        }
        #endregion
    }
}
