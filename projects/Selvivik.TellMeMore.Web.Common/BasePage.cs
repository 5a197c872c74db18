/*
 * Serves as the common base page for the web application, setting the interface culture, theme, a
 * per-instance page id and a history-backed state store for each request, and enforcing role
 * access from the authorization rules in web configuration. ASP.NET calls InitializeCulture first.
 * OnPreInit then builds the page id and history manager that PublicData and CurrentStateManager
 * depend on, and OnInit registers scripts and checks roles. OnLoad raises CultureSwitched,
 * OnPreRender refreshes the per-user language cookie, OnPreRenderComplete writes the page id to a
 * hidden field for the next postback, and Render persists history state. Session values carry the
 * last switched language, theme, filtered element id and the RecoDll flag across requests.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Web;
using System.Web.Configuration;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;

using Selvivik;
using Selvivik.Log;
using Selvivik.TellMeMore.BusinessProcesses.Administration.UsersAndRoles;
using Selvivik.TellMeMore.Security;
using Selvivik.Types;
using Selvivik.Web;
using Selvivik.Web.WebControls;

using AjaxControlToolkit;

namespace Selvivik.TellMeMore.Web.Common {
    /// <summary>
    /// Summary description for BasePage
    /// </summary>
    public class BasePage : System.Web.UI.Page, IHierarchyObject, IAjaxRequestParameter, IOrderedJavaScriptLoader,  IStateMaintainable {
        /// <summary>
        /// Embedded script resource names inside ASSEMBLY_NAME; OnInit registers the release name
        /// as the first script reference.
        /// </summary>
        private const string JQUERY_RESOURCE_RELEASE = "Selvivik.TellMeMore.Web.Common.Page.jquery-1.3.2.min.js";
        private const string JQUERY_RESOURCE_DEBUG = "Selvivik.TellMeMore.Web.Common.Page.jquery-1.3.2.js";
        private const string ASSEMBLY_NAME = "Selvivik.TellMeMore.Web.Common";
        /// <summary>
        /// Joins UniqueObjectId to a subordinate id in GenerateUniqueObjectId, e.g. "p" + "." +
        /// "grid" gives "p.grid".
        /// </summary>
        public  const string ObjectIdDelimiter = ".";

        /// <summary>
        /// Section names used by GetAllowedRolesFromConfiguration to reach the authorization rules;
        /// "*" in a rule's users list grants access to everyone.
        /// </summary>
        private const string SECTION_SYSTEM_WEB = "system.web";
        private const string SECTION_AUTHORIZATION = "authorization";
        private const string AUTHORIZATION_ROLE_ALL_USERS = "*";        // For all users
        private const char AUTHORIZATION_ROLE_SEPARATOR = ',';
        /// <summary>
        /// Stripped from the app-relative request path, so "~/Learning/Unit/Page.aspx" becomes
        /// "Learning/Unit/Page.aspx" before it is split into segments.
        /// </summary>
        private const string ROOT_RELATIVE_PATH = "~/";

        /// <summary>
        /// Returned as UniqueObjectId, so every id generated from this page starts with this root
        /// segment.
        /// </summary>
        private const string DEFAULT_PAGE_ID = "p";

    #region Interface Language cookie

        /// <summary>
        /// Filled with UserContext.UserId, e.g. user id 42 gives the cookie name "tmmIL_42".
        /// </summary>
        private const string INTERFACE_LANGUAGE_COOKIE_NAME_FORMAT = "tmmIL_{0}";
        /// <summary>
        /// OnPreRender adds this many days to the current time on every authenticated render, so
        /// the cookie's expiry is pushed forward each time the user is served a page.
        /// </summary>
        private const int INTERFACE_LANGUAGE_COOKIE_EXPIRE_DAY = 100;

    #endregion

    #region History point navigation related

        /// <summary>
        /// A history postback argument, split on '|', must have exactly three parts, with this name
        /// at index 0 and integer type and step after it; e.g. "__HistoryNavigation|1|2" gives type
        /// 1 and step 2.
        /// </summary>
        public const string HistoryNavigationEventName = "__HistoryNavigation";
        public const int HistoryNavigationEventArgumentsLength = 3;

        public const int HistoryNavigationEventNameIndex = 0;
        public const int HistoryNavigationTypeIndex = 1;
        public const int HistoryNavigationStepIndex = 2;

    #endregion

    #region Cross page key constants
        public const string ExceptionMessageUrlKey = "em";
    #endregion
        #region Instance members

        /// <summary>
        /// Set only in InitializeCulture when the posted event argument carries a language switch;
        /// OnLoad reads it to decide whether CultureSwitched fires.
        /// </summary>
        private bool _isCultrueSwitched = false;

        /// <summary>
        /// When false, OnInit skips the role check and the FilteredElementId setter ignores writes.
        /// </summary>
        private bool _enableSecurity = true;

        /// <summary>
        /// Filled by GetRequestAttachment at the start of InitializeCulture, before any culture
        /// work, and exposed through RequestParameter.
        /// </summary>
        private AjaxRequestParameter _ajaxRequestParameter = new AjaxRequestParameter();
        /// <summary>
        /// Indexed by the integer value of ActivityType, one slot for each value up to the highest.
        /// </summary>
        private static string[] _activityCssType = new string[(int)Selvivik.TellMeMore.Types.ActivityType.Pronunciation + 1];
        #endregion

        public bool IsCultrueSwitched {
            get { return _isCultrueSwitched; }
        }

        /// <summary>
        /// Maps the four dialogue and paragraph activity types to the shared "Dialogue" theme
        /// folder; every other slot stays null, so ProcessCssFiles falls back to the enum name for
        /// those types.
        /// </summary>
        static BasePage() {
            _activityCssType[(int)Selvivik.TellMeMore.Types.ActivityType.Dialogue] = "Dialogue";
            _activityCssType[(int)Selvivik.TellMeMore.Types.ActivityType.Paragraph] = "Dialogue";
            _activityCssType[(int)Selvivik.TellMeMore.Types.ActivityType.DialogueSelfLearning] = "Dialogue";
            _activityCssType[(int)Selvivik.TellMeMore.Types.ActivityType.ParagraphSelfLearning] = "Dialogue";
        }

        /// <summary>
        /// Current TmmOLT user id.
        /// </summary>
        public string UserId {
            // Empty string when there is no user or identity, otherwise the identity name as
            // ASP.NET authentication set it.
            get {
                return HttpContext.Current.User != null && HttpContext.Current.User.Identity != null
                        ? HttpContext.Current.User.Identity.Name.ToString() : string.Empty;
            }
        } 


        #region Interface Language cookie

        /// <summary>
        /// Interface language cookie name.
        /// The cookie format is tmmIL_{UserId}, UserId is the TmmOLT user id in the data source.
        /// </summary>
        /// <value>The name of the interface language cookie.</value>
        public string InterfaceLanguageCookieName {
            // InitializeCulture and OnPreRender both check UserContext.UserAuthenticated before
            // they use this name, so the empty value is not used as a cookie key in this class.
            get {
                // if user is not authenticated, return empty string.
                return UserContext.UserAuthenticated
                           ? string.Format(CultureInfo.InvariantCulture, INTERFACE_LANGUAGE_COOKIE_NAME_FORMAT, UserContext.UserId)
                           : string.Empty;
            }
        }
        #endregion
        #region Implementation of IHierarchyObject

        /// <summary>
        /// Get or set the object id of this object.
        /// </summary>
        public string Id {
            // Maps the hierarchy id directly onto the control's ID.
            get { return this.ID; }
            set { this.ID = value; }
        } 

        /// <summary>
        /// Assigned in InitStateManager during OnPreInit and null before then;
        /// HistoryPointKeyChanged keeps its history point key in step afterwards.
        /// </summary>
        public PublicPageData PublicData { get; protected set; }

        public string FilteredElementId {
            get {
                // Kept in the user session, so the value outlives this page; reads always go
                // through, while writes are dropped when EnableSecurity is false.
                return UserSession.GetSession(SessionType.FilteredElementId);
            }
            set {
                if (EnableSecurity) {
                    UserSession.SetSession(SessionType.FilteredElementId, value);
                }
            }
        }


        public bool EnableSecurity {
            get { return _enableSecurity; }
            set { _enableSecurity = value; }
        }

        /// <summary>
        /// The page is the root of the hierarchy: its id is fixed to DEFAULT_PAGE_ID, it has no
        /// superior, and both setters discard the value.
        /// </summary>
        public string UniqueObjectId {
            get { return DEFAULT_PAGE_ID; }
            set { /* Do nothing */ }
        }

        public IHierarchyObject Superior {
            get { return null; }
            set { /* Do nothing */ }
        }

        public HierarchyObjectCollection Subordinates {
            // Created on first access with this page as its owner, then reused for the rest of the
            // request.
            get {
                if (_subordinates == null) {
                    _subordinates = new HierarchyObjectCollection(this);
                }
                return _subordinates;
            }
        }

        private HierarchyObjectCollection _subordinates;

        #endregion

        #region Implementation of IPersistenceObject

        /// <summary>
        /// stateCode has the form "TypeName.Property". It is compared with the base type's name
        /// because the runtime type of an .aspx page derives from its code-behind class. For
        /// example, "Home.Score" on a page whose base type is Home sets Home's Score property by
        /// reflection and returns true. Any other prefix returns false and changes nothing.
        /// </summary>
        public virtual bool SetState(string stateCode, object stateValue, bool isToSuperior) {
            Type pageType = this.GetType().BaseType;

            // Only the first two dot-separated segments are used; any further segments are
            // ignored.
            string prefixObjectId = stateCode.Split('.')[0];
            string propertyName = stateCode.Split('.')[1];

            if (pageType.Name.Equals(prefixObjectId)) {
                System.Reflection.PropertyInfo pInfo = pageType.GetProperty(propertyName);
                pInfo.SetValue(this, stateValue, null);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Null until InitStateManager runs in OnPreInit; Render calls Persist on it.
        /// </summary>
        public IHistoryManager HistoryManager {
            get { return _historyManager; }
        }

        public AjaxRequestParameter RequestParameter {
            get { return _ajaxRequestParameter; }
        }

        #endregion

        /// <summary>
        /// Set by InitPageId. It round-trips through the "__hdnPageId" hidden field, so postbacks
        /// of one page instance reuse the same id.
        /// </summary>
        public string PageId { get; private set; }

        /// <summary>
        /// Raised from OnLoad, after the page's own Load handlers, and only in the request that
        /// posted a language switch.
        /// </summary>
        public event EventHandler CultureSwitched;

        /// <summary>
        /// Wraps the current history point's state data, so values stored through it follow history
        /// navigation.
        /// </summary>
        public Selvivik.Web.IStateManager CurrentStateManager {
            get { return _currentStateManager; }
        }

        /// <summary>
        /// An array of css class for each activity multiple type
        /// </summary>
        public static string[] ActivityCssType {
            // Returns the shared static array itself, so an element written through it changes the
            // mapping for every page in the application.
            get { return _activityCssType; }
        }

        public string LatestSwitchedInterfaceLanguage {
            get {
                // Session-scoped: set when a language switch is posted, then reused as the culture
                // on later requests, and it suppresses the cookie lookup.
                object o = Session["LatestSwitchedInterfaceLanguage"];
                return o != null ? o.ToString() : string.Empty;
            }
            set { Session["LatestSwitchedInterfaceLanguage"] = value; }
        }

        #region Private methods

        /// <summary>
        /// Turns the current path into segments, opens the application's root web configuration,
        /// and picks the best-matching location element. Roles come from that location's
        /// authorization rules, or from the root configuration when no location matches.
        /// </summary>
        private string[] GetAllowedRoles() {
            string[] allowedRoles = null;

            // Load web configuration
            ConfigurationLocation location = null;
            // E.g. "~/Learning/Unit/Page.aspx" gives the segments ["Learning", "Unit",
            // "Page.aspx"].
            String requestPaths = Request.AppRelativeCurrentExecutionFilePath.Remove(0, ROOT_RELATIVE_PATH.Length);
            String[] arrRequestPaths = requestPaths.Split('/');
            Configuration config = WebConfigurationManager.OpenWebConfiguration(Request.ApplicationPath);

            location = GetAppropriateLocation(arrRequestPaths, config);

            if (location != null) {
                allowedRoles = GetAllowedRolesFromConfiguration(location.OpenConfiguration());
            } else {
                allowedRoles = GetAllowedRolesFromConfiguration(config);
            }
            return allowedRoles;
        }

        /// <summary>
        /// Compares segments in order with an ordinal, case-sensitive match. A location that
        /// matches every request segment is returned at once. A location whose whole path is a
        /// prefix of the request becomes a candidate, and the candidate with the most segments
        /// wins. Null means no location applies. For request ["Learning", "Page.aspx"], "Admin"
        /// fails at segment 0, "Learning" becomes a candidate, and "Learning/Page.aspx" is returned
        /// immediately.
        /// </summary>
        private static ConfigurationLocation GetAppropriateLocation(String[] requestPaths, Configuration config) {

            ConfigurationLocation appropriateLocation = null;

            ConfigurationLocationCollection locations = config.Locations;

            foreach (ConfigurationLocation location in locations) {
                string[] locationPaths = location.Path.Split('/');

                //compare request paths with location
                int locationPathIndex = 0;
                for (; locationPathIndex < requestPaths.Length && locationPathIndex < locationPaths.Length; locationPathIndex++) {
                    if (!requestPaths[locationPathIndex].Equals(locationPaths[locationPathIndex])) {
                        break;
                    }
                }

                // Pre-defined matched conditions
                if (locationPathIndex == requestPaths.Length) {
                    appropriateLocation = location;
                    break;
                }
                if (locationPathIndex == locationPaths.Length) {
                    // First Time
                    if (appropriateLocation == null) {
                        appropriateLocation = location;
                    }

                    // A deeper prefix replaces the current candidate; on equal depth, the earlier
                    // location is kept.
                    if (appropriateLocation.Path.Split('/').Length < locationPaths.Length) {
                        appropriateLocation = location;
                    }
                }
            }

            return appropriateLocation;
        }

        /// <summary>
        /// Walks the rules in order, skipping deny rules. The first allow rule that lists "*" among
        /// its users, or names any roles, decides the result. Null comes back when no allow rule
        /// qualifies, and OnInit treats null as no access.
        /// </summary>
        private static string[] GetAllowedRolesFromConfiguration(Configuration config) {
            string[] allowedRoles = null;

            SystemWebSectionGroup systemWebSectionGroup = (SystemWebSectionGroup)config.GetSectionGroup(SECTION_SYSTEM_WEB);
            AuthorizationSection authorizationSection = (AuthorizationSection)systemWebSectionGroup.Sections[SECTION_AUTHORIZATION];
            AuthorizationRuleCollection authorizationRules = authorizationSection.Rules;

            foreach (AuthorizationRule rule in authorizationRules) {
                if (rule.Action.Equals(AuthorizationRuleAction.Allow)) {
                    // Specify all user role
                    if (rule.Users.Contains(AUTHORIZATION_ROLE_ALL_USERS)) {
                        // An array with role '*' that means all users.
                        allowedRoles = new String[] { AUTHORIZATION_ROLE_ALL_USERS };
                        break;
                    } else if (rule.Roles != null && rule.Roles.Count != 0) {
                        // Specify some roles
                        allowedRoles = rule.Roles.ToString().Split(AUTHORIZATION_ROLE_SEPARATOR);
                        break;
                    }
                }
            }
            return allowedRoles;
        }

        /// <summary>
        /// A query string of recomode=DLL sets the session flag and, if the cookie is missing, adds
        /// the cookie. On later requests, the cookie alone restores the session flag, e.g. after
        /// the session has expired. Nothing here ever clears the flag.
        /// </summary>
        private void InitRecoMode() {

            // Set reco mode to "DLL"
            string recoMode = "RecoDll";
            string recoDLL = "True";
            // Read before any cookie is added, so it reflects only what the browser sent with this
            // request.
            bool isExistCookie = Request.Cookies[recoMode] != null;
            if (Request.QueryString["recomode"] != null && Request.QueryString["recomode"] == "DLL") {
                Session[recoMode] = recoDLL;
                if (!isExistCookie) {
                    Response.Cookies.Add(new HttpCookie(recoMode, recoDLL));
                }
            }

            if (isExistCookie && Session[recoMode] as string != recoDLL) {
                Session[recoMode] = recoDLL;
            }
        }

        /// <summary>
        /// Handles the language codes that change resource behaviour. For L100 and L00 the culture
        /// is cleared, so later steps fall back to the cookie, session or thread culture. The special
        /// language is kept in this user's session only.
        /// </summary>
        private void SpecialLanguageSwitchSetting(ref string culture) {
            // Null or empty input returns at once and leaves SpecialUILanguageKey as it was. "L15"
            // keeps both the culture and the session key unchanged, and any other value clears the
            // key.
            if (string.IsNullOrEmpty(culture)) {
                return;
            }

            switch (culture) {
                case "L15":
                    break;
                case "L100":
                    Session["SpecialUILanguageKey"] = culture;
                    // Roll back to English
                    culture = string.Empty;
                    return;
                case "L00":
                    Session["SpecialUILanguageKey"] = culture;
                    // Roll back to English
                    culture = string.Empty;
                    return;
                default:
                    Session["SpecialUILanguageKey"] = string.Empty;
                    break;
            }
        }

        /// <summary>
        /// Works out the current activity's theme folder from PublicData. It then removes every
        /// header link under the current theme's Learning folder except the Common folder and that
        /// activity's folder. With theme "Blue" and a Dialogue activity, links under
        /// "/App_Themes/Blue/Learning/Dialogue/" and ".../Learning/Common" stay, and
        /// ".../Learning/Quiz/" is removed. Without a navigation context, all Learning links except
        /// Common are removed.
        /// </summary>
        private void ProcessCssFiles() 
        {
            // Activity css
            PublicActivityPageData publicActivityPageData = PublicActivityPageData.Parse(PublicData);
            string currentActivityThemePath = null;
            if (publicActivityPageData != null && publicActivityPageData.NavigationContext != null) {
                Selvivik.TellMeMore.Types.ActivityType currentActivityType = publicActivityPageData.NavigationContext.ActivityType;
                // Turn OnStartMultiline, OnFinishMultiline ...etc back to parent type.
                currentActivityThemePath = _activityCssType[(int)currentActivityType];
                // Return name of ActivityTypeEnum if null, backward compatible for Quiz and OnlyWordsWithSentence.
                if ( currentActivityThemePath == null )
                {
                    currentActivityThemePath = currentActivityType.ToString();
                }
            }

            for (int i = 0; i < Page.Header.Controls.Count; ++i) {
                HtmlLink link = Page.Header.Controls[i] as HtmlLink;
                if (link != null && link.Href.IndexOf("/App_Themes/" + Page.Theme + "/Learning/", StringComparison.OrdinalIgnoreCase) >= 0 &&
                    link.Href.IndexOf("/App_Themes/" + Page.Theme + "/Learning/Common", StringComparison.OrdinalIgnoreCase) < 0) {
                    if (currentActivityThemePath != null && link.Href.IndexOf("/App_Themes/" + Page.Theme + "/Learning/" + currentActivityThemePath + "/", StringComparison.OrdinalIgnoreCase) >= 0) {
                        continue;
                    }
                    // remove dupilcate css and only leave current acivity's css
                    Page.Header.Controls.RemoveAt(i--);
                }
            }
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Define Page.Theme as default when Page.Theme == string.Empty and new theme when change theme.
        /// </summary>
        protected void DefineTheme() {
            // A postback whose event target is "theme" carries the new theme name in the event
            // argument; that theme is applied and stored in the session. Otherwise the session
            // theme is reapplied, and if there is none, Page.Theme is left unchanged. ASP.NET only
            // allows Page.Theme to be set during PreInit, which is why OnPreInit calls this
            // method.
            string newTheme = string.Empty;
            // Change Theme
            string eventSourceID = Request[postEventSourceID];
            if (!string.IsNullOrEmpty(eventSourceID) && eventSourceID.Equals("theme")) {
                newTheme = Request.Form[postEventArgumentID];
            }

            if (!string.IsNullOrEmpty(newTheme)) {
                Page.Theme = newTheme;
                UserSession.SetSession(SessionType.Theme, newTheme);

                return;
            }

            // Get current Theme
            newTheme = UserSession.GetSession(SessionType.Theme);
            if (!string.IsNullOrEmpty(newTheme)) {
                Page.Theme = newTheme;
            }
        }

        #endregion

        #region Page processing

        /// <summary>
        /// Order of precedence: the "pid" query value first, then the hidden field on a postback,
        /// else a new GUID as 32 hex digits without dashes. InitStateManager keys history by this
        /// id, so this must run first.
        /// </summary>
        protected void InitPageId() {
            // Get pageId from URL QueryString or Form values
            if (!string.IsNullOrEmpty(Request.QueryString["pid"])) {
                PageId = Request.QueryString["pid"];
            } else if (!string.IsNullOrEmpty(Request.Form["__hdnPageId"]) && this.IsPostBack) {
                PageId = Request.Form["__hdnPageId"];
            } else {
                PageId = Guid.NewGuid().ToString("N", CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Needs PageId already set. An event argument of three '|'-separated parts starting with
        /// HistoryNavigationEventName builds a manager positioned by navigation type and step.
        /// Non-numeric type or step parts make Convert.ToInt32 throw FormatException. Every other
        /// request gets a manager for the page id alone.
        /// </summary>
        protected void InitStateManager() {
            _historyManager = null;

            string eventArgument = HttpContext.Current.Request.Form[postEventArgumentID];

            // If the page post back with a history navigate, check the page id !!!!.
            if (!string.IsNullOrEmpty(eventArgument)) {
                string[] arguments = eventArgument.Split('|');
                if (arguments.Length == HistoryNavigationEventArgumentsLength && arguments[HistoryNavigationEventNameIndex] == HistoryNavigationEventName) {
                    _historyManager = new HistoryManager(this.Session.SessionID, this.PageId,
                        Convert.ToInt32(arguments[HistoryNavigationTypeIndex], CultureInfo.InvariantCulture),
                        Convert.ToInt32(arguments[HistoryNavigationStepIndex], CultureInfo.InvariantCulture));
                }
            }

            // If post back not with history navigate command.
            if (_historyManager == null) {
                _historyManager = new HistoryManager(this.Session.SessionID, this.PageId);
            }

            // Set state manager to current HistoryStateData.
            _currentStateManager = new StateManager(this._historyManager.CurrentHistoryStateData);
            // PublicData is keyed by session id and the current history point key, so it is built
            // only after the history manager has settled on a point.
            PublicData = new PublicPageData(this.Session.SessionID, _historyManager.CurrentHistoryPointKey.ToString());

            // Later key changes are pushed into PublicData through HistoryPointKeyChanged.
            _historyManager.HistoryPointKeyChanged += HistoryPointKeyChanged;
        }

        void HistoryPointKeyChanged(object sender, HistoryPointKeyChangedEventArgs e) {
            PublicData.PageHistoryPointKeyChanged(e.NewKey);
        }

        #region InitializeCulture

        /// <summary>
        /// Culture precedence is: a posted language switch, then the session's last switched
        /// language, then the per-user cookie (only when no switch is stored), then the session
        /// culture, then, for authenticated users, the thread's current UI culture. The chosen
        /// value is applied to the interface language and the translation culture before the base
        /// call. PresentationException is handed to ExceptionHandler; other exceptions go on to
        /// OnError.
        /// </summary>
        protected override void InitializeCulture() {
            InitRecoMode();

            try {
                _ajaxRequestParameter.GetRequestAttachment();

                string culture = string.Empty;

                #region fetch culture

                // Get XMLHTTP Request
                string eventArgument = Request.Form[postEventArgumentID];
                if (!string.IsNullOrEmpty(eventArgument) && eventArgument.IndexOf("LANGUAGE_SWITCHER_", StringComparison.Ordinal) > -1) {
                    // Everything after the prefix length becomes the culture, e.g.
                    // "LANGUAGE_SWITCHER_de-DE" gives "de-DE", which is also stored as the latest
                    // switched language.
                    culture = eventArgument.Substring("LANGUAGE_SWITCHER_".Length, eventArgument.Length - "LANGUAGE_SWITCHER_".Length);
                    LatestSwitchedInterfaceLanguage = culture;
                    _isCultrueSwitched = true;
                } else if (!string.IsNullOrEmpty(LatestSwitchedInterfaceLanguage)) {
                    culture = LatestSwitchedInterfaceLanguage;
                }

                // A special code stays stored as LatestSwitchedInterfaceLanguage, so the cookie
                // step below is skipped and the culture falls through to the session or thread
                // culture.
                SpecialLanguageSwitchSetting(ref culture);

                if (string.IsNullOrEmpty(LatestSwitchedInterfaceLanguage) && UserContext.UserAuthenticated) {
                    HttpCookie cookie = Request.Cookies[InterfaceLanguageCookieName];
                    if (cookie != null) {
                        string cookieCulture = cookie.Value;
                        if (!string.IsNullOrEmpty(cookieCulture)) {
                            culture = cookieCulture;
                        }
                    }
                }

                // Get Session Culture
                if (string.IsNullOrEmpty(culture)) {
                    if (string.IsNullOrEmpty(UserSession.GetSession(SessionType.Culture))) {
                        // If the user is not first login, get culture name from user context
                        if (UserContext.UserAuthenticated) {
                            culture = Thread.CurrentThread.CurrentUICulture.Name;
                        }
                    } else {
                        // Get culture name form Session
                        culture = UserSession.GetSession(SessionType.Culture);
                    }
                }

                #endregion

                #region Apply culture and theme
                if (!string.IsNullOrEmpty(culture)) {
                    CommonUtility.SetInterfaceLanguage(culture);
                    UserContext.TranslationCulture = culture;
                }
                #endregion

                // Runs after the custom culture has been applied, so the base step sees the
                // culture already set.
                base.InitializeCulture();
            } catch (PresentationException exception) {
                ExceptionHandler.HandleException(exception);
            }
        }

        #endregion

        #region History Navigation
        /// <summary>
        /// Build the javascript of post back to history point.
        /// </summary>
        public static string BuildHistoryNavigateScript(int navigateType, int step) {
            // E.g. navigateType 1 and step 2 give "javascript:__doPostBack('__HISTORYNAVIGATION'
            // ,'1,2')"; the invariant format keeps the digits culture-neutral.
            return string.Format(NumberFormatInfo.InvariantInfo, "javascript:__doPostBack('{0}' ,'{1}{2}{3}')", "__HISTORYNAVIGATION", navigateType, ',', step);
        }
        #endregion

        public string GenerateUniqueObjectId(string subordinateObjectId) {
            return UniqueObjectId + ObjectIdDelimiter + subordinateObjectId;
        }

        protected override void OnInit(EventArgs e) {
            try {
                // Server cacheability stops clients and proxies from caching the response.
                Response.Cache.SetCacheability(System.Web.HttpCacheability.Server);

                base.OnInit(e);

                // The bundled script reference goes in first, so the resources registered by
                // configuration order come after it.
                string resourceName = JQUERY_RESOURCE_RELEASE;

                ScriptManager scriptManager = ScriptManager.GetCurrent(this);
                if (scriptManager != null) {
                    scriptManager.Scripts.Add(new ScriptReference(resourceName, ASSEMBLY_NAME));
                }

                JavaScriptResourceConfiguration.RegisterScriptResourceByOrder(ScriptManager.GetCurrent(this));

                //Resource Rights
                if (UserContext.UserAuthenticated && EnableSecurity) {

                    // Null or empty roles send the user to the login page. A first role of "*"
                    // lets everyone through. Otherwise the role provider decides whether the user
                    // holds one of the roles. Response.End stops further processing of this page.
                    string[] allowedRoles = GetAllowedRoles();
                    if (allowedRoles == null || allowedRoles.Length == 0) {
                        FormsAuthentication.RedirectToLoginPage();
                        Response.End();
                    } else if (!AUTHORIZATION_ROLE_ALL_USERS.Equals(allowedRoles[0]) && !((SelvivikRoleProvider)Roles.Provider).IsUserCanAccess(allowedRoles)) {
                        FormsAuthentication.RedirectToLoginPage();
                        Response.End();
                    }
                }
            } catch (PresentationException exception) {
                ExceptionHandler.HandleException(exception);
            }
        }

        /// <summary>
        /// The page id must exist before the state manager, which keys history by it. The theme is
        /// set here because ASP.NET rejects theme changes after PreInit.
        /// </summary>
        protected override void OnPreInit(EventArgs e) {
            try {
                InitPageId();
                InitStateManager();

                LearningContext.InitializeLearningContext();

                // Define Theme.
                DefineTheme();

                base.OnPreInit(e);
            } catch (PresentationException exception) {
                ExceptionHandler.HandleException(exception);
            }
        }

        /// <summary>
        /// Calling base first lets the page's own Load handlers run before CultureSwitched
        /// subscribers are notified.
        /// </summary>
        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);

            OnCultureSwitched();

            ScriptManager scriptManager = ScriptManager.GetCurrent(this);
            if (scriptManager != null) {
                // Forces release script mode for every page regardless of configuration.
                scriptManager.ScriptMode = ScriptMode.Release;
            }
            #region Heartheat

            if (!string.IsNullOrEmpty(UserContext.ConnectionSessionId)) {
                // Sends a heartbeat for the user's connection session on each page load where one
                // is known.
                BpUsers.Instance.Heartbeat(new SelvivikId(UserContext.ConnectionSessionId));
            }
            #endregion
        }

        private void OnCultureSwitched() {
            if (_isCultrueSwitched) {
                var e = new EventArgs();

                // The null check skips raising the event when no handler is subscribed.
                if (CultureSwitched != null) {
                    CultureSwitched(this, e);
                }
            }
        }

        /// <summary>
        /// Notifies ASP.NET custom error handling that an unhandled exception has occurred while the page is being processed.
        /// </summary>
        protected override void OnError(EventArgs e) {
            // Stores the last server error so the common error page can read it, then transfers
            // the request to that page, so the failed page's output is not sent.
            base.OnError(e);

            #region Cache our unhandled exception

            CommonUtility.CacheLatestException(Server.GetLastError());
            #endregion

            string commonErrorPageUrl = CommonUtility.ExceptionPageUrl;
            // transfer the user to the common error page
            Server.Transfer(commonErrorPageUrl);
        }

        /// <summary>
        /// Fires before a Page object is rendered. This can be used to make final changes to the control contents prior to rendering.
        /// </summary>
        protected override void OnPreRender(EventArgs e) {
            // Writes the UI culture that was actually applied under the per-user cookie name.
            // InitializeCulture reads it back on a later visit when the session holds no switched
            // language.
            base.OnPreRender(e);
            #region Update interface language cookie

            if (UserContext.UserAuthenticated) {
                HttpCookie cookie = Response.Cookies[InterfaceLanguageCookieName];
                if (cookie == null) {
                    cookie = new HttpCookie(InterfaceLanguageCookieName, Thread.CurrentThread.CurrentUICulture.Name);
                    Response.Cookies.Add(cookie);
                } else {
                    cookie.Value = Thread.CurrentThread.CurrentUICulture.Name;
                }
                cookie.Expires = DateTime.Now.AddDays(INTERFACE_LANGUAGE_COOKIE_EXPIRE_DAY);
            }
            #endregion
        }

        /// <summary>
        /// Registers, under this page's ClientID as the key, a startup script that clears document
        /// handlers on application unload; the script only acts when the Sys client library is
        /// loaded.
        /// </summary>
        protected void RegisterEssentialJavaScript() {

            // Register any client side scripts here...
            string essentialScripts;

            #region Un-loading scripts
            essentialScripts = string.Concat("if(typeof(Sys) !== 'undefined')Sys.Application.add_unload(function(){$clearHandlers(document);});");

            ScriptManager.RegisterStartupScript(this, this.GetType(), this.ClientID, essentialScripts, true);
            #endregion
        }

        /// <summary>
        /// Occurs when server control is about to render to its containing Control object.
        /// </summary>
        /// <param name="e">An EventArgs object that contains the event data.</param>
        protected override void OnPreRenderComplete(EventArgs e) {
            base.OnPreRenderComplete(e);

            // The page id goes out as a hidden field so InitPageId can read it back on the next
            // postback.
            ScriptManager.RegisterHiddenField(this, "__hdnPageId", PageId);

            // Saved last, after every PreRender handler has had a chance to change the learning
            // context.
            LearningContext.SaveLearningContext();
        }

        /// <summary>
        /// Send server control content to a provided HtmlTextWriter object, which writes the content to be rendered on the client.
        /// </summary>
        /// <param name="writer">The HtmlTextWriter object that receives the server control content.</param>
        protected override void Render(HtmlTextWriter writer) {
            // Persists the current history point before markup is written; HistoryManager is
            // created in OnPreInit, so this depends on that step having run.
            HistoryManager.Persist();

            base.Render(writer);
        }

        /// <summary>
        /// Get ordered JS files what had registered. 
        /// </summary>
        public System.Collections.ObjectModel.Collection<string> GetOrderedJSResourceName() {
            // Lists references in registration order, using the path for file references and the
            // name for embedded ones. An empty collection means no ScriptManager is on the page.
            ScriptManager scriptManager = ScriptManager.GetCurrent(this);

            if (scriptManager == null) {
                return new System.Collections.ObjectModel.Collection<string>();
            }

            System.Collections.ObjectModel.Collection<string> orderedResourceName = new System.Collections.ObjectModel.Collection<string>();

            ScriptReferenceCollection _scriptReferences = ScriptManager.GetCurrent(this).Scripts;
            for (int i = 0; i < _scriptReferences.Count; i++) {
                if (string.IsNullOrEmpty(_scriptReferences[i].Path)) {
                    orderedResourceName.Add(_scriptReferences[i].Name);
                } else {
                    orderedResourceName.Add(_scriptReferences[i].Path);
                }
            }
            return orderedResourceName;
        }

        /// <summary>
        /// Refresh JS resource base on the default sequence : Configuration object -> game -> activity -> UI controls.
        /// </summary>
        public void RefreshJSResource() {
            // Clear removes every reference, including the one OnInit added, before the configured
            // order is registered again.
            ScriptManager scriptManager = ScriptManager.GetCurrent(this);

            if (scriptManager == null) {
                return;
            }

            scriptManager.Scripts.Clear();

            JavaScriptResourceConfiguration.RegisterScriptResourceByOrder(scriptManager);
        }

        /// <summary>
        /// Append JS resource.
        /// </summary>
        /// <param name="resourceName">The value indicates the name of resource. </param>
        /// <param name="assembly">The value indicates which assembly the JS file belongs to.</param>
        public void AppendJSResource(string resourceName, string assembly) {
            // Adds the embedded resource at the end of the list; without a ScriptManager, nothing
            // happens.
            ScriptManager scriptManager = ScriptManager.GetCurrent(this);

            if (scriptManager == null) {
                return;
            }

            scriptManager.Scripts.Add(new ScriptReference(resourceName, assembly));
        }

        /// <summary>
        /// Append JS resource.
        /// </summary>
        public void AppendJSResource(string path) {
            // Adds the file reference at the end of the list; without a ScriptManager, nothing
            // happens.
            ScriptManager scriptManager = ScriptManager.GetCurrent(this);

            if (scriptManager == null) {
                return;
            }

            scriptManager.Scripts.Add(new ScriptReference(path));
        }

        /// <summary>
        /// Places the reference at index so it loads before the later scripts; an index outside
        /// 0..Count throws ArgumentOutOfRangeException.
        /// </summary>
        public void InsertJSResource(string resourceName, string assembly, int index) {
            ScriptManager scriptManager = ScriptManager.GetCurrent(this);

            if (scriptManager == null) {
                return;
            }

            scriptManager.Scripts.Insert(index, new ScriptReference(resourceName, assembly));
        }

        /// <summary>
        /// Same as the embedded-resource overload, but for a script file path.
        /// </summary>
        public void InsertJSResource(string path, int index) {
            ScriptManager scriptManager = ScriptManager.GetCurrent(this);

            if (scriptManager == null) {
                return;
            }

            scriptManager.Scripts.Insert(index, new ScriptReference(path));
        }
        #endregion

        #region Properties

        /// <summary>
        /// Both are created in InitStateManager during OnPreInit and replaced on every request.
        /// </summary>
        private IHistoryManager _historyManager;
        private Selvivik.Web.IStateManager _currentStateManager;

        #endregion
    }
}
