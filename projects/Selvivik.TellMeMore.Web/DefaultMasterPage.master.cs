using System;
using System.Globalization;
using System.Threading;
using System.Web;
using System.Web.UI;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Security;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.Types;
using Selvivik.Web;
using Selvivik.Web.WebControls;

namespace Selvivik.TellMeMore.Web
{
    /// <summary>
    /// One master page in all TMM page.
    /// </summary>
    public partial class DefaultMasterPage : MasterPage, IMasterPage
    {
        #region Constants
        /// <summary>
        /// Reco mode value for DLL
        /// </summary>
        private const string DLL = "DLL";

        /// <summary>
        /// Css file name for RTL
        /// </summary>
        private const string CSS_FILE_LAYOUT_RTL = "LayoutRtl.css";

        /// <summary>
        /// Css file name for LTR
        /// </summary>
        private const string CSS_FILE_LAYOUT_LTR = "LayoutLtr.css";

        /// <summary>
        /// Constant definition: type name of the current page html link object.
        /// </summary>
        private const string TYPE_HTMLLINK = "System.Web.UI.HtmlControls.HtmlLink";

        /// <summary>
        /// The name of the resource script containing the client-side CommonScript.js functions.
        /// </summary>
        private const string CommonScriptResourceName = "Selvivik.Web.WebControls.Common.Script.CommonScript.js";

        /// <summary>
        /// The name of the assembly who contains WebControls script.
        /// </summary>
        private const string WebControlsAssemblyName = "Selvivik.Web.WebControls";
        #endregion

        #region Fields
        /// <summary>
        /// Message bar set from outside the master page.
        /// </summary>
        private SelvivikMessageBar _messageBar;

        /// <summary>
        /// Initial URL before client script add dll
        /// </summary>
        protected string _serverAddress = string.Empty;

        /// <summary>
        /// Client ID of the reco mode hidden field
        /// </summary>
        protected string recoId = string.Empty;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the version information bar.
        /// </summary>
        /// <value>The version information bar.</value>
        public SelvivikMessageBar VersionInformationBar
        {
            get
            {
                // Reading this property has a side effect: it makes the version area visible, so
                // only read it when the bar is meant to show.
                versionInfoArea.Visible = true;

                return versionInfoBar;
            }
        }

        /// <summary>
        /// Gets the No Script message in the page.
        /// </summary>
        /// <value>The no script message.</value>
        public string NoScriptMessage
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the No Script link text in the page.
        /// </summary>
        /// <value>The no script link text.</value>
        public string NoScriptLinkText
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the No Script link to a technical page.
        /// </summary>
        /// <value>The no script link.</value>
        public string NoScriptLink
        {
            get;
            private set;
        }

        /// <summary>
        /// Property to set master page message bar instance.
        /// </summary>
        public SelvivikMessageBar MessageBar
        {
            get
            {
                // A bar assigned from outside takes precedence; setting null falls back to the
                // master's own bar.
                return _messageBar == null ? tmmMessageBar : _messageBar;
            }

            set
            {
                _messageBar = value;
            }
        }

        /// <summary>
        /// Determines whether language switch bar is visible.
        /// </summary>
        /// <value>
        /// <c>true</c> if language switch bar visible; otherwise, <c>false</c>.
        /// </value>
        public bool LanguageSwitchBarVisible
        {
            get
            {
                return languageSwitch.Visible;
            }

            set
            {
                // Footer visibility always follows the switcher, so a page cannot hide one and
                // keep the other through this property.
                languageSwitch.Visible = value;
                pageFooterArea.Visible = value;
            }
        }

        /// <summary>
        /// Gets or sets the current BreadCrumb site map node key.
        /// </summary>
        /// <value>The current BreadCrumb site map node key.</value>
        public string CurrentBreadCrumbSiteMapNodeKey
        {
            get
            {
                return tmmBreadcrumb.CurrentSiteMapNodeKey;
            }

            set
            {
                tmmBreadcrumb.CurrentSiteMapNodeKey = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether TMM acts as the role of Reco agent.
        /// </summary>
        public bool IsTmmBrowser
        {
            get
            {
                // Compares the session string exactly with "True"; a missing value, another casing
                // or a boolean stored in session all read as false.
                return (HttpContext.Current.Session["RecoDll"] as string) == "True";
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the global waiting visual mask enabled.
        /// </summary>
        /// <value>
        /// <c>true</c> if the global waiting visual mask enabled; otherwise, <c>false</c>.
        /// </value>
        public bool EnableWaitingVisual
        {
            get;
            set;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Initializations this instance.
        /// </summary>
        private void Initialization()
        {
            // Initialize HID to donate browser type
            recoId = RecoMode.ClientID;

            // Special design for DLL
            if ((RecoMode.Value == "DLL") &&
                (string.IsNullOrEmpty(Selvivik.TellMeMore.Security.UserSession.GetSession(SessionType.ReservedActorType))))
            {
                // Only the first DLL request sets the reserved actor flag; an existing non-empty
                // value is kept.
                Selvivik.TellMeMore.Security.UserSession.SetSession(SessionType.ReservedActorType, true);
            }

            InitialThemeSwitchBar();
        }

        /// <summary>
        /// Initialization Theme and LanguageSwitch
        /// </summary>
        private void InitialThemeSwitchBar()
        {
        }

        /// <summary>
        /// Sets the breadcrumb.
        /// </summary>
        private void SetBreadcrumb()
        {
            // Runs on every load, so the title follows the current interface language.
            tmmBreadcrumb.Title = LocalizationUtility.GetResourceString("STR_BREADCRUMB_TRAIL");
        }

        /// <summary>
        /// Initialize: Reco initialization
        /// </summary>
        private void RecoInitialization()
        {
            // Initial URL before client script add dll
            _serverAddress = Paths.WebSite(false);

            // Initialize HID to donate browser type
            recoId = RecoMode.ClientID;

            // Add reco initialization function
            Head.Controls.Add(new LiteralControl("<script type=\"text/javascript\" " +
                "src=\"" + _serverAddress + "Components/Javascript/ComponentsDeployment.js" + "\"></script>"));

            // Special design for DLL
            if ((RecoMode.Value.Equals("DLL")) &&
                (string.IsNullOrEmpty(Selvivik.TellMeMore.Security.UserSession.GetSession(SessionType.ReservedActorType))))
            {
                // Same check as in Initialization; Page_Load calls both, so this branch finds the
                // flag already set on a DLL request.
                UserSession.SetSession(SessionType.ReservedActorType, true);
            }
        }
        #endregion

        #region Public Method
        /// <summary>
        /// Sets the current breadcrumb item.
        /// </summary>
        /// <param name="siteMapKey">Site map key.</param>
        /// <param name="title">The item title.</param>
        /// <param name="parameter">The dynamic control loader parameter.</param>
        /// <param name="containerId">The container ID.</param>
        public void SetCurrentBreadcrumbItem(SiteMapNodeKey siteMapKey, string title, DynamicControlLoaderParameter parameter, string containerId)
        {
            tmmBreadcrumb.SetCurrentBreadcrumbItem(siteMapKey, title, parameter, containerId);
        }

        /// <summary>
        /// Sets the navigation visible.
        /// </summary>
        /// <param name="isVisible">set the navigation visibility</param>
        public void SetNavigationVisible(bool isVisible)
        {
            // Hides the global bar and the breadcrumb together; the log-on, role and activation
            // pages rely on both going.
            GlobalNavigationBar.Visible = isVisible;
            tmmBreadcrumb.Visible = isVisible;
        }

        /// <summary>
        /// Sets and refreshes the current discipline ID, lightening updated disciplines in the discipline bar.
        /// </summary>
        /// <param name="disciplineId">The current discipline ID.</param>
        public void DefineCurrentDiscipline(int disciplineId)
        {
            // {1} is inserted without quotes, so the hidden field receives a numeric literal; {2}
            // is the site root passed to the client detection function.
            string scriptRefreshCurrentDiscipline = "$get('{0}').value = {1}; DetectSelvivikComponentVX('{2}');";

            string staticScriptRefreshCurrentDiscipline =
                string.Format(
                    CultureInfo.CurrentCulture,
                    scriptRefreshCurrentDiscipline,
                    hdDisciplineId.ClientID,
                    disciplineId.ToString(),
                    Paths.WebSite(false));

            // The fixed key "setDis" means a second call in the same request is ignored by the
            // ScriptManager, so only the first discipline ID reaches the client.
            ScriptManager.RegisterStartupScript(
                Page,
                Page.GetType(),
                "setDis",
                staticScriptRefreshCurrentDiscipline,
                true);
        }

        /// <summary>
        /// Hide language switch bar.
        /// </summary>
        public void HideLanguageSwitchBar()
        {
            // Same effect as setting LanguageSwitchBarVisible to false.
            languageSwitch.Visible = false;
            pageFooterArea.Visible = false;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets heartbeat callback ID.
        /// </summary>
        public string HeartbeatCallbackID
        {
            get
            {
                return tmmHeartbeat.ClientID;
            }
        }

        /// <summary>
        /// Gets the name of heartbeat client-side event name.
        /// </summary>
        public string HeartbearEventName
        {
            get
            {
                return "heartbeat";
            }
        }

        /// <summary>
        /// Gets how often to do heartbeat refresh. (ms)
        /// </summary>
        public int HeartbeatInterval
        {
            get
            {
                // Value is in milliseconds.
                return CommonUtility.HeartbeatInterval;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Save sessions and visual theme.
        /// </summary>
        protected void ManageSessionAndAuthentication()
        {
            // Authenticated users get the current theme stored once; anonymous users get the
            // current UI culture stored once, so an existing value is never overwritten.
            if (UserContext.UserAuthenticated)
            {
                if (string.IsNullOrEmpty(
                        UserSession.GetSession(SessionType.ActorVisualTheme)))
                {
                    UserSession.SetSession(SessionType.ActorVisualTheme, Page.Theme);
                }
            }
            else
            {
                if (string.IsNullOrEmpty(
                        UserSession.GetSession(SessionType.ActorInterfaceLanguage)))
                {
                    UserSession.SetSession(SessionType.ActorInterfaceLanguage, Thread.CurrentThread.CurrentUICulture.Name);
                }
            }
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Raises the <see cref="E:System.Web.UI.Control.PreRender"></see> event.
        /// </summary>
        /// <param name="e">The <see cref="T:System.EventArgs"></see> object that contains the event data.</param>
        protected override void OnPreRender(EventArgs e)
        {
            // Call the base PreRender handler.
            base.OnPreRender(e);

            // Load the "CommonScript.js" resource script needed by the Client-Side functions.
            ScriptManager.GetCurrent(Page).Scripts.Add(
                new ScriptReference(CommonScriptResourceName, WebControlsAssemblyName));
        }

        /// <summary>
        /// Handles the Load event of the Page control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Initialization must run before RecoInitialization only for order of session writes;
            // both recompute recoId from the same hidden field.
            try
            {
                // TMM application initialization
                // Initialize the page.
                Initialization();

                // Set the page bars.
                SetBreadcrumb();

                // Call the reco initialization
                RecoInitialization();

                // The heartbeat callback is resolved by these assembly and type names at run time,
                // so renaming or moving HeartbeatCallbackProcessor breaks it without a compile
                // error.
                tmmHeartbeat.CallbackProcessorAssemblyName = "Selvivik.TellMeMore.Web.Common";
                tmmHeartbeat.CallbackProcessorTypeName = "Selvivik.TellMeMore.Web.Common.HeartbeatCallbackProcessor";
                // Uses UniqueID, not ClientID, as the target; the breadcrumb must exist when this
                // runs.
                tmmHeartbeat.TargetControlID = tmmBreadcrumb.UniqueID;

                NoScriptMessage = LocalizationUtility.GetResourceString("STR_UNIDENTIFIED_HOME_SCRIPTS_WARNING");
                NoScriptLinkText = LocalizationUtility.GetResourceString("STR_UNIDENTIFIED_HOME_SCRIPTS_FAQ");
                // The no-script link is resolved to a client URL here, so CommonUtility may return
                // an app-relative path.
                NoScriptLink = ResolveUrl(CommonUtility.GetSpecificActivationUrl(SpecificActivationUrlType.OnlineFaq));
            }
            catch (PresentationException presE)
            {
                ExceptionHandler.HandleException(presE);
            }
        }

        /// <summary>
        /// Raises the <see cref="E:System.Web.UI.Control.Init"/> event.
        /// </summary>
        /// <param name="e">The <see cref="T:System.EventArgs"/> object that contains the event data.</param>
        protected override void OnInit(EventArgs e)
        {
            try
            {
                // Set before base.OnInit so the flag is already true when content pages and
                // controls initialise and may turn it off.
                EnableWaitingVisual = true;

                // Runs before base.OnInit, so session defaults exist before child controls' Init
                // handlers read them.
                ManageSessionAndAuthentication();

                base.OnInit(e);
            }
            catch (PresentationException presE)
            {
                ExceptionHandler.HandleException(presE);
            }
        }
        #endregion
    }
}
