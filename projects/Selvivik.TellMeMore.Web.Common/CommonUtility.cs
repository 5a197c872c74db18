/*
 * Static helpers shared by the web pages: typed readers over appSettings, builders of help,
 * documentation and service URLs, a per-request and per-session store for the latest exception,
 * and the rule for which sitemap items discovery mode unlocks based on tracked working time. The
 * URL builders fill RedirectUrlFormat with the same four query parameters, and each one reads
 * UserContext.InterfaceCulture and DefaultDisciplineId, so they depend on the current session.
 * GetTunnelModeItems compares working time from BpTracking against the threshold properties, which
 * re-read configuration on every access.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Threading;
using System.Web;
using System.Web.Security;
using System.Web.UI.WebControls;
using Selvivik.Log;
using Selvivik.TellMeMore.BusinessData.Product;
using Selvivik.TellMeMore.BusinessProcesses.NavigationModes;
using Selvivik.TellMeMore.BusinessProcesses.Administration.Solution;
using Selvivik.TellMeMore.BusinessProcesses.Product;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters;
using Selvivik.TellMeMore.BusinessProcesses.Administration.Hosts;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.Security;
using Selvivik.Types;

namespace Selvivik.TellMeMore.Web.Common
{
    public static class CommonUtility
    {
        /// <summary>
        /// Gives the same result as string.IsNullOrEmpty: true for null or "", and false for any
        /// string with at least one character, including whitespace-only ones such as " ".
        /// </summary>
        public static bool IsNullOrEmpty(string value)
        {
            if (value != null
                && value.Length > 0)
            {
                return false;
            }
            return true;
        }

        public static string ExceptionPageUrl
        {
            get
            {
                return ConfigurationManager.AppSettings["ExceptionPageUrl"];
            }
        }
        /// <summary>
        /// 取心跳的时间间隔
        /// </summary>
        public static int HeartbeatInterval
        {
            get
            {
                // Convert.ToInt32 turns a missing key (null) into 0 and throws FormatException on
                // non-numeric text; the invariant culture keeps parsing independent of the
                // request's culture.
                return Convert.ToInt32(ConfigurationManager.AppSettings["HeartBeatInterval"], CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// 获得默认的学科ID，如果没有，则取返回第一个
        /// </summary>
        public static SelvivikId DefaultDisciplineId
        {
            get
            {
                // 这里注意要与DiagModeMiddleware中取默认学科的保持完全一致，否则会出现不一致动作
                string initializeDisciplineId = UserSession.GetSession(SessionType.InitialDisciplineId);
                // The initial discipline stored in the session wins. Only when none is stored does
                // this fall back to the first discipline of the solution, which requires that list
                // to hold at least one entry.
                if (string.IsNullOrEmpty(initializeDisciplineId))
                {
                    System.Collections.ObjectModel.Collection<Discipline> disciplines = BpSolution.Instance.GetDisciplineList();
                    return disciplines[0].Id;
                }
                else
                {
                    // The stored string is wrapped as it is, with no check that such a discipline
                    // exists.
                    return new SelvivikId(initializeDisciplineId);
                }
            }
        }

        /// <summary>
        /// 发现模式取配置项
        /// </summary>
        #region DiscoveryModeConfig
        /// <summary>
        /// 课外在线模块打开发现模式条件，单位为分钟
        /// </summary>
        public static TimeSpan TunnelModeActivateLibraryTimespan
        {
            get
            {
                // The setting is a whole number of minutes, so "30" gives 00:30:00. A missing key
                // gives 0 and therefore a zero TimeSpan, which any positive working time exceeds
                // in GetTunnelModeItems.
                int min = Convert.ToInt32(ConfigurationManager.AppSettings["TunnelModeActivateLibraryTimespan"], CultureInfo.InvariantCulture);
                return new TimeSpan(0, min, 0);
            }
        }

        /// <summary>
        /// Same minutes-to-TimeSpan pattern, but this threshold is compared against total working
        /// time, whereas the library threshold is compared against library time only.
        /// </summary>
        public static TimeSpan TunnelModeActivateSynthesisTimespan
        {
            get
            {
                int min = Convert.ToInt32(ConfigurationManager.AppSettings["TunnelModeActivateSynthesisTimespan"], CultureInfo.InvariantCulture);
                return new TimeSpan(0, min, 0);
            }
        }

        /// <summary>
        /// Compared against total time; passing it is also the precondition for checking the
        /// free-mode synthesis threshold in GetTunnelModeItems.
        /// </summary>
        public static TimeSpan TunnelModeActivateFreeModeTimespan
        {
            get
            {
                int min = Convert.ToInt32(ConfigurationManager.AppSettings["TunnelModeActivateFreeModeTimespan"], CultureInfo.InvariantCulture);
                return new TimeSpan(0, min, 0);
            }
        }

        /// <summary>
        /// Compared against time spent in FreeModeSynthesis only, and consulted only after the
        /// free-mode threshold has been passed.
        /// </summary>
        public static TimeSpan TunnelModeActivateFreeSynthesisTimespan
        {
            get
            {
                int min = Convert.ToInt32(ConfigurationManager.AppSettings["TunnelModeActivateFreeSynthesisTimespan"], CultureInfo.InvariantCulture);
                return new TimeSpan(0, min, 0);
            }
        }

        public static TimeSpan TunnelModeActivateEuroNewsTimeSpan
        {
            get
            {
                int min = Convert.ToInt32(ConfigurationManager.AppSettings["TunnelModeActivateEuronewsTimespan"], CultureInfo.InvariantCulture);
                return new TimeSpan(0, min, 0);
            }
        }

        public static TimeSpan TunnelModeActivateTestsTimeSpan
        {
            get
            {
                int min = Convert.ToInt32(ConfigurationManager.AppSettings["TunnelModeActivateTestsTimespan"], CultureInfo.InvariantCulture);
                return new TimeSpan(0, min, 0);
            }
        }

        public static string TunnelModeLastItemSiteMapKey
        {
            get
            {
                string siteMapKey = ConfigurationManager.AppSettings["TunnelModeLastItemSiteMapKey"];
                // Falls back to the Test sitemap key when the setting is missing or empty.
                if (string.IsNullOrEmpty(siteMapKey))
                {
                    siteMapKey = SiteMapNodeKey.Test.ToString();
                }
                return siteMapKey;
            }
        }
        #endregion

        public static bool ShowActivityId
        {
            get
            {
                // Convert.ToBoolean yields false for a missing key, accepts "True" or "False" in
                // any letter case, and throws FormatException on other text.
                return Convert.ToBoolean(ConfigurationManager.AppSettings["ShowActivityId"], CultureInfo.InvariantCulture);
            }
        }

        public static string ActivityIdElementClientId
        {
            get
            {
                return ConfigurationManager.AppSettings["ActivityIdElementClientId"];
            }
        }

        /// <summary>
        /// 通过Value获得下拉列表的Index
        /// </summary>
        /// <param name="listBox"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static int SelectIndexOfList(ListControl listBox, string value)
        {
            // FindByValue returns null when no item has that value, and IndexOf(null) then gives
            // -1, so callers receive -1 for "not found".
            return listBox.Items.IndexOf(listBox.Items.FindByValue(value));
        }

        public static object GetPropertyValue(object component, string propertyName)
        {
            if (component == null)
            {
                return null;
            }
            // Finds the property through TypeDescriptor with case-insensitive matching, so "name"
            // finds Name. Null is returned both for a missing property and for a property whose
            // value is null.
            System.ComponentModel.PropertyDescriptor property = System.ComponentModel.TypeDescriptor.GetProperties(component).Find(propertyName, true);
            if (property != null)
            {
                return property.GetValue(component);
            }
            return null;
        }

        public static void SetPropertyValue(object component,string propertyName, string value)
        {
            if (component == null)
            {
                return;
            }

            // Uses the same case-insensitive lookup as GetPropertyValue; the value is passed as a
            // string, so the target property has to accept a string.
            System.ComponentModel.PropertyDescriptor property = System.ComponentModel.TypeDescriptor.GetProperties(component).Find(propertyName, true);
            property.SetValue(component, value);
        }

        /// <summary>
        /// 设置界面版本和界面类型
        /// </summary>
        /// <param name="newInterfacelanguage"></param>
        public static void SetInterfaceLanguage(string newInterfacelanguage)
        {
            // CreateSpecificCulture maps a neutral name to a specific culture, so "fr" becomes
            // "fr-FR", and UserContext keeps that resulting name rather than the raw argument.
            // Only the UI culture changes, not CurrentCulture, which is used for formatting.
            Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture(newInterfacelanguage);
            UserContext.InterfaceCulture = Thread.CurrentThread.CurrentUICulture.Name;
        }

        public static string BuildHistoryNavigateScript(int navigateType, int step)
        {
            // For navigateType 1 and step 2 this yields
            // javascript:__doPostBack('__HISTORYNAVIGATION' ,'1,2'), so the page receives the
            // event argument "1,2" with type and step separated by a comma.
            return string.Format(NumberFormatInfo.InvariantInfo, "javascript:__doPostBack('{0}' ,'{1}{2}{3}')",
                "__HISTORYNAVIGATION", navigateType, ',', step);
        }

        /// <summary>
        /// 返回网站url
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public static string GetWebsiteUrl(HttpContext context)
        {
            return Paths.WebSite(false);
        }

        /// <summary>
        /// 清除用户登录信息
        /// </summary>
        public static void ClearLoginInformation()
        {
            // 清除.ASPXAUTH的Cookies
            FormsAuthentication.SignOut();
            // Sign-out and the session reset both happen before the redirect, so the login page is
            // reached with neither the auth cookie nor the old session values.
            UserSession.ResetSessions();
            // 跳转到登录页
            FormsAuthentication.RedirectToLoginPage();
        }

        public static string GetUrlByServiceType(ServiceType type)
        {
            // The three wrappers pass the enum member name as the key, each with its own behavior
            // name ("service", "specifical" or "activation"), so the three kinds differ only in
            // the rb query value.
            return GetRedirectUrl(type.ToString(), RedirectServiceTypeUrlBehaviorName);
        }

        public static string GetUrlBySpecificUrlType(SpecificUrlType type)
        {
            return GetRedirectUrl(type.ToString(), RedirectSpecificalUrlBehaviorName);
        }

        public static string GetSpecificActivationUrl(SpecificActivationUrlType type)
        {
            return GetRedirectUrl(type.ToString(), RedirectActivationUrlBehaviorName);
        }

        /// <summary>
        /// Key under which CacheLatestException stores the exception in both HttpContext.Items and
        /// Session.
        /// </summary>
        public const string LatestExceptionKey = "Latest_Exception";

        public static void CacheLatestException(Exception ex)
        {
            // Requires a current HttpContext. The Items copy lives for this request only; the
            // Session copy, written when session state is available, stays readable by later
            // requests of the same session until it is overwritten.
            if (HttpContext.Current.Items.Contains(LatestExceptionKey))
            {
                HttpContext.Current.Items[LatestExceptionKey] = ex;
            }
            else
            {
                HttpContext.Current.Items.Add(LatestExceptionKey, ex);
            }

            if (HttpContext.Current.Session != null)
            {
                HttpContext.Current.Session[LatestExceptionKey] = ex;
            }
        }

        public static Exception GetLatestException()
        {
            // Lookup order is the server's last unhandled error first, then the copy cached for
            // this request, then the session copy, which may come from an earlier request. Null is
            // returned when none is found.
            Exception ex = HttpContext.Current.Server.GetLastError();
            if (ex != null)
            {
                return ex;
            }

            ex = (Exception)HttpContext.Current.Items[LatestExceptionKey];
            if (ex != null)
            {
                return ex;
            }

            if (HttpContext.Current.Session != null)
            {
                return (Exception)HttpContext.Current.Session[LatestExceptionKey];
            }

            return null;
        }

        public static string GetRedirectUrl(string key, string behaviorName)
        {
            // An empty string comes back when RedirectHelpPage is not configured. Example: with
            // base "Help.aspx", key "Support", culture "fr-FR", behavior "service" and discipline
            // id "5", the result is Help.aspx?key=Support&ifl=fr-FR&rb=service&disc=5. Every value
            // is URL-encoded except the base URL.
            string redirectHelpPageUrl = ConfigurationManager.AppSettings["RedirectHelpPage"];
            if (string.IsNullOrEmpty(redirectHelpPageUrl))
            {
                return string.Empty;
            }
            return string.Format(CultureInfo.InvariantCulture, RedirectUrlFormat, 
                redirectHelpPageUrl, 
                RedirectUrlTypeParameterUrlKey, HttpUtility.UrlEncode(key),
                InterfaceLanguageParameterUrlKey, HttpUtility.UrlEncode(UserContext.InterfaceCulture),
                RedirectUrlBehaviorTypeParameterUrlKey, HttpUtility.UrlEncode(behaviorName),
                DisciplineUrlKey, HttpUtility.UrlEncode(DefaultDisciplineId.Value));
        }

        public const string RedirectUrlTypeParameterUrlKey = "key";
        public const string InterfaceLanguageParameterUrlKey = "ifl";
        public const string RedirectUrlBehaviorTypeParameterUrlKey = "rb";
        public const string RedirectServiceTypeUrlBehaviorName = "service";
        public const string RedirectSpecificalUrlBehaviorName = "specifical";
        public const string RedirectActivationUrlBehaviorName = "activation";
        public const string DisciplineUrlKey = "disc";
        /// <summary>
        /// Slot 0 takes the base URL, followed by four name/value pairs; the parameter-name
        /// constants fill the odd slots and the encoded values fill the even ones.
        /// </summary>
        public const string RedirectUrlFormat = "{0}?{1}={2}&{3}={4}&{5}={6}&{7}={8}";

        public static string GetDocumentationUrl(DocumentationType type)
        {
            // Falls back to the thread's UI culture when UserContext holds no interface culture.
            string culture = UserContext.InterfaceCulture;
            if (string.IsNullOrEmpty(culture))
            {
                culture = Thread.CurrentThread.CurrentUICulture.Name;
            }
            ProductDocumentation pd = BpProduct.Instance.GetProductDocumentation(culture);
            // Returns an empty string when there is no documentation for that culture or it holds
            // no URL for this type.
            return pd != null && pd.Url.ContainsKey(type) ? pd.Url[type] : string.Empty;
        }

        public static string GetProductDocumentSitePageUrl(DocumentationType type)
        {
            string productAndServiceSitePageUrl = ConfigurationManager.AppSettings["ProductAndServiceSitePageUrl"];
            if (string.IsNullOrEmpty(productAndServiceSitePageUrl))
            {
                return string.Empty;
            }
            string url = string.Format(CultureInfo.InvariantCulture, RedirectUrlFormat,
                productAndServiceSitePageUrl,
                RedirectUrlTypeParameterUrlKey, HttpUtility.UrlEncode(type.ToString()),
                InterfaceLanguageParameterUrlKey, HttpUtility.UrlEncode(UserContext.InterfaceCulture),
                RedirectUrlBehaviorTypeParameterUrlKey, HttpUtility.UrlEncode(ProductDocumentationUrlTypName),
                DisciplineUrlKey, HttpUtility.UrlEncode(DefaultDisciplineId.Value));
            // Only the four listed documentation types get an extra dsmnuk parameter naming their
            // sitemap node. For example, Credits appends &dsmnuk=Credits and Guarantee appends
            // &dsmnuk=Guaranty. Any other type returns the base URL unchanged.
            string tag = string.Empty;
            switch (type)
            {
                case DocumentationType.Credits:
                    tag = SiteMapNodeKey.Credits.ToString();
                    break;
                case DocumentationType.Guarantee:
                    tag = SiteMapNodeKey.Guaranty.ToString();
                    break;
                case DocumentationType.LegalInformation:
                    tag = SiteMapNodeKey.LegalMentions.ToString();
                    break;
                case DocumentationType.EndUserLicenseAgreement:
                    tag = SiteMapNodeKey.LicenseAgreement.ToString();
                    break;
 
            }

            if (string.IsNullOrEmpty(tag))
            {
                return url;
            }
            return string.Format( CultureInfo.InvariantCulture, "{0}&{1}={2}", url, "dsmnuk" , 
                HttpUtility.UrlEncode(tag));
        }

        public static string GetServiceSitePageUrl(ServiceType type)
        {
            // Same URL shape as GetProductDocumentSitePageUrl, with the service type as the key
            // and "ser" as the behavior, and no sitemap tag appended.
            string productAndServiceSitePageUrl = ConfigurationManager.AppSettings["ProductAndServiceSitePageUrl"];
            if (string.IsNullOrEmpty(productAndServiceSitePageUrl))
            {
                return string.Empty;
            }
            return string.Format(CultureInfo.InvariantCulture, RedirectUrlFormat,
                productAndServiceSitePageUrl,
                RedirectUrlTypeParameterUrlKey, HttpUtility.UrlEncode(type.ToString()),
                InterfaceLanguageParameterUrlKey, HttpUtility.UrlEncode(UserContext.InterfaceCulture),
                RedirectUrlBehaviorTypeParameterUrlKey, HttpUtility.UrlEncode(ServiceUrlTypName),
                DisciplineUrlKey, HttpUtility.UrlEncode(DefaultDisciplineId.Value));
        }

        public const string ProductDocumentationUrlTypName = "pd";
        public const string ServiceUrlTypName = "ser";

        public static Dictionary<string, bool> GetTunnelModeItems(SelvivikId userId, SelvivikId disciplineId)
        {
            // Maps every sitemap key unlocked for the user in this discipline to false, except one
            // entry marked true as the last top-level item. Home, Learning, LevelChoice and
            // GuidedMode are present whatever the times are.
            Dictionary<string, bool> items = new Dictionary<string, bool>();
            SiteMapNodeKey tellmemoreMiddleMostTopLevelItem = SiteMapNodeKey.GuidedMode;
            items.Add(SiteMapNodeKey.Home.ToString(), false);
            items.Add(SiteMapNodeKey.Learning.ToString(), false);
            items.Add(SiteMapNodeKey.LevelChoice.ToString(), false);
            items.Add(SiteMapNodeKey.GuidedMode.ToString(), false);


            // Total time across all modes drives most thresholds, library time drives only the
            // library group, and free-mode synthesis time drives only the free synthesis item.
            TimeSpan totalTime = BpTracking.Instance.GetWorkingTime(userId, disciplineId, NavigationMode.ALL);//Total使用时间
            TimeSpan libraryTime = BpTracking.Instance.GetWorkingTime(userId, disciplineId,NavigationMode.Library);
            TimeSpan freeModeSynthesisTime = BpTracking.Instance.GetWorkingTime(userId, disciplineId, NavigationMode.FreeModeSynthesis);

            // Comparisons are strict, so time exactly equal to a threshold does not unlock it.
            // Each key is added at most once, so Add never meets a duplicate.
            if (libraryTime > TunnelModeActivateLibraryTimespan)
            {
                items.Add(SiteMapNodeKey.Library.ToString(), false);
                items.Add(SiteMapNodeKey.Atlas.ToString(), false);
                items.Add(SiteMapNodeKey.Civilization.ToString(), false);
                items.Add(SiteMapNodeKey.Conjugation.ToString(), false);
                items.Add(SiteMapNodeKey.Glossary.ToString(), false);
                items.Add(SiteMapNodeKey.GrammarExplanations.ToString(), false);
                tellmemoreMiddleMostTopLevelItem = SiteMapNodeKey.Library;
            }
            // The checks run in a fixed order and each passing one overwrites the marked item, so
            // the last passing check wins. Example: with thresholds of library 30, synthesis 60,
            // free mode 120, EuroNews 180 and tests 240 minutes, library time 45 and total time 90
            // unlock the Library and Synthesis groups and mark Synthesis.
            if (totalTime > TunnelModeActivateSynthesisTimespan)
            {
                items.Add(SiteMapNodeKey.Synthesis.ToString(), false);
                items.Add(SiteMapNodeKey.GlobalSynthesis.ToString(), false);
                items.Add(SiteMapNodeKey.GuidedModeSynthesis.ToString(), false);
                items.Add(SiteMapNodeKey.ExplanationsAndThemes.ToString(), false);
                tellmemoreMiddleMostTopLevelItem = SiteMapNodeKey.Synthesis;
            }
            if (totalTime > TunnelModeActivateFreeModeTimespan)
            {
                items.Add(SiteMapNodeKey.FreeMode.ToString(), false);
                tellmemoreMiddleMostTopLevelItem = SiteMapNodeKey.FreeMode;
                if (freeModeSynthesisTime > TunnelModeActivateFreeSynthesisTimespan)
                {
                    items.Add(SiteMapNodeKey.FreeModeSynthesis.ToString(), false);
                }
            }
            if (totalTime > TunnelModeActivateEuroNewsTimeSpan)
            {
                items.Add(SiteMapNodeKey.EuroNews.ToString(), false);
                tellmemoreMiddleMostTopLevelItem = SiteMapNodeKey.EuroNews;
            }
            if (totalTime > TunnelModeActivateTestsTimeSpan)
            {
                items.Add(SiteMapNodeKey.Test.ToString(), false);
                items.Add(SiteMapNodeKey.ProgressTest.ToString(), false);
                items.Add(SiteMapNodeKey.CertificationTest.ToString(), false);
                tellmemoreMiddleMostTopLevelItem = SiteMapNodeKey.Test;
            }

            // The marked key is always present, because GuidedMode is added at the start and each
            // reassignment comes with an Add of the same key.
            string tunnelModeLastItemSiteMapKey = tellmemoreMiddleMostTopLevelItem.ToString();
            if (items.ContainsKey(tunnelModeLastItemSiteMapKey))
            {
                items[tunnelModeLastItemSiteMapKey] = true;
            }

            return items;
        }

        public static void UpdateTunnelModeState(SelvivikId userId, bool openTunnelMode)
        {
            // Read-modify-write: only DiscoveryMode changes and the other options are written back
            // as read. When the pupil has no options record, nothing is saved.
            PupilTellMeMoreOptions parameter = BpPupils.Instance.GetPupilTellMeMoreOptions(userId);

            if (parameter != null)
            {
                parameter.DiscoveryMode = openTunnelMode;
                BpPupils.Instance.UpdatePupilTellMeMoreOptions(userId, parameter);
            }
        }
    }
}
