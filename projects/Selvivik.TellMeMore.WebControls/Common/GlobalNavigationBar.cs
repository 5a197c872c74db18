/*
 * Builds a two-level navigation bar from the site map's left-menu group and passes button and item
 * data to client script as JSON array strings. OnInit creates the hidden start and end message
 * boxes, and for an authenticated user with a discipline in session it decides tunnel (discovery)
 * mode and loads the per-user cookie of already-tooltipped keys. OnPreRender then builds the
 * buttons, reveals the end box, and sets Selected or Highlight states from the current site map
 * path and the tunnel items. It then writes the grown key list back to the cookie and registers
 * the script descriptors. _tooltipedItems is the state these steps share, so the call order in
 * OnPreRender matters.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Collections.ObjectModel;
using System.Web.UI.WebControls;
using AjaxControlToolkit;
using Selvivik.TellMeMore.BusinessData.Product;
using Selvivik.TellMeMore.BusinessProcesses.Administration.Hosts;
using Selvivik.TellMeMore.BusinessProcesses.NavigationModes;
using Selvivik.TellMeMore.BusinessProcesses.Product;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Security;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.WebControls.Common;
using Selvivik.Types;
using Selvivik.Utility;
using Selvivik.Web.WebControls;
using MyCollection=System.Collections.Generic.List<string>;
using Selvivik.Web;

namespace Selvivik.TellMeMore.WebControls.Common
{
    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Common.GlobalNavigation.Html.GlobalNavigationBar.htm","Selvivik.TellMeMore.WebControls")]
    [ClientScriptResource("Selvivik.TellMeMore.WebControls.GlobalNavigationBar", "Selvivik.TellMeMore.WebControls.Common.GlobalNavigation.Script.GlobalNavigationBar.js")]
    [ToolboxData("<{0}:GlobalNavigationBar runat=server></{0}:GlobalNavigationBar>")]
    [Themeable(true)]
    public class GlobalNavigationBar : AjaxScriptControlBase
    {
        /// <summary>
        /// Site map keys whose tooltip or highlight menu has already been shown, plus the
        /// start-shown marker; loaded from the cookie in InitializeTunnelModeBehavior, extended in
        /// SetButtonState and DisplayTooltip, written back in SaveTunnelModeBehavior.
        /// </summary>
        private readonly Collection<string> _tooltipedItems = new Collection<string>();
        /// <summary>
        /// Rebuilt on every PreRender by InitializeNavigationButtons and serialized by
        /// FirstLevelButtons.
        /// </summary>
        private readonly Collection<GlobalNavigationButton> _buttons = new Collection<GlobalNavigationButton>();
        /// <summary>
        /// Holds only menus that received at least one item; serialized by SecondLevelItems.
        /// </summary>
        private readonly Collection<GlobalNavigationSecondLevelMenu> _secondLevelMenus = new Collection<GlobalNavigationSecondLevelMenu>();

        private const string URL_KEY_OF_SELECTED_SITE_MAP_NODE_KEY = "ssk";
        private const string TUNNEL_MODE_START_PAGE_COOKIE_NAME = "TunnelModeStartPageShowed";
        private const int TUNNEL_MODE_START_PAGE_COOKIE_MINUTES = 30;
        /// <summary>
        /// Ends every entry in the cookie value, e.g. "Forum,Browse,", so the value carries a
        /// trailing separator; empty pieces are dropped when it is read back.
        /// </summary>
        private const char COOKIE_VALUE_SEPARATOR = ',';
        private const int COOKIE_EXPIRE_DAY = 7;
        /// <summary>
        /// Stored as an ordinary entry among the site map keys to record that the start box was
        /// shown.
        /// </summary>
        private const string START_MESSAGE_IS_SHOWN_COOKIE_KEY = "startShown";
        /// <summary>
        /// For example, user id "42" gives the cookie name "42_tm".
        /// </summary>
        private const string TUNNEL_MODE_COOKIE_NAME_FORMAT = "{0}_tm"; //使用_tm是为了防止与OWS中的userid相同.
        /// <summary>
        /// The Home button, assigned in CreateNavigationButton; it is selected when no second-level
        /// item matches the current page.
        /// </summary>
        private GlobalNavigationButton _defaultSelectedButton;
        /// <summary>
        /// Maps a site map key to a flag: a key's presence lets the node appear at all, and a true
        /// value marks it for highlighting. It stays null unless tunnel mode is on and the full
        /// menu was built.
        /// </summary>
        private Dictionary<string, bool> _tunnelModeItems;
        /// <summary>
        /// Read from the cookie marker and set when a first discovery visit reveals the start box,
        /// so the box appears only once per cookie lifetime.
        /// </summary>
        private bool _startMessageIsShown;
        private TunnelModeStartMessageBox _startMessageBox;
        private TunnelModeEndMessageBox _endMessageBox;

        public Collection<GlobalNavigationButton> Buttons
        {
            get
            {
                return _buttons;
            }
        }

        public Collection<GlobalNavigationSecondLevelMenu> SecondLevelMenus
        {
            get
            {
                return _secondLevelMenus;
            }
        }
        #region ExtenderControl属性

        [ClientPropertyName("firstLevelButtons"), ExtenderControlProperty]
        public string FirstLevelButtons
        {
            get
            {
                // Computed on each read from _buttons, so it reflects what OnPreRender built.
                return GetFirstLevelButtonsClientData();
            }
        }

        [ClientPropertyName("secondLevelItems"), ExtenderControlProperty]
        public string SecondLevelItems
        {
            get
            {
                return GetSecondLevelItemsClientData();
            }

        }

        /// <summary>
        /// ClientID of the button whose item matches the current page, or of Home as fallback;
        /// stays null if neither applies.
        /// </summary>
        [ClientPropertyName("selectedButton"), ExtenderControlProperty]
        public string SelectedButton
        {
            get;
            private set;

        }

        /// <summary>
        /// ClientID of the highlighted button; when several qualify, the last one processed in
        /// SetButtonState wins.
        /// </summary>
        [ClientPropertyName("highLightButton"), ExtenderControlProperty]
        public string HighLightButton
        {
            get;
            private set;
        }

        //提示浮动框中的文字.
        public string HightLightButtonTooltip
        {
            get;
            private set;
        }

        //提示浮动框中的标题.
        public string TooltipTitle
        {
            get;
            private set;
        }
        
        [ClientPropertyName("tooltipId"), ExtenderControlProperty]
        public string TooltipId
        {
            get
            {
                // For example, ClientID "nav1" gives "nav1_tip".
                return this.ClientID + "_tip";
            }
        }

        /// <summary>
        /// Set true only by DisplayTooltip, i.e. when a flagged first-level key has not been
        /// tooltipped before.
        /// </summary>
        [ClientPropertyName("showTooltip"), ExtenderControlProperty]
        public bool ShowTooltip
        {
            get;
            private set;
        }

        /// <summary>
        /// True when a flagged second-level item is highlighted for the first time, so the client
        /// opens its menu.
        /// </summary>
        [ClientPropertyName("openHighlightMenu"), ExtenderControlProperty]
        public bool OpenHighlightMenu
        {
            get;
            private set;
        }

        //最后一个一级按钮的边框CSS.
        public string LastButtonBorderCss
        { 
            get; 
            set; 
        }

        //带动画效果的tooltip框体的css.
        public string TooltipCss
        { 
            get; 
            set; 
        }

        //带动画效果的tooltip框体中的标题的Css.
        public string TooltipTitleCss
        { 
            get; 
            set; 
        }

        public TunnelModeStartMessageBox StartMessageBox
        {
            get
            {
                return _startMessageBox;
            }
            // Assigning also adds the box to Controls so it renders as a child of the bar; OnInit
            // does this once per request.
            private set
            {
                _startMessageBox = value;
                Controls.Add(_startMessageBox);
            }
        }

        [ClientPropertyName("startMessageBoxId"), ExtenderControlProperty]
        public string StartMessageBoxId
        {
            get
            {
                // Returns empty when the box is hidden, so client script gets no id; it relies on
                // OnInit having created the box.
                if (_startMessageBox.Visible)
                {
                    return _startMessageBox.ClientID;
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        public TunnelModeEndMessageBox EndMessageBox
        {
            get
            {
                return _endMessageBox;
            }
            private set
            {
                _endMessageBox = value;
                Controls.Add(_endMessageBox);
            }
        }
        
        /// <summary>
        /// Settable, but OnInit overwrites it whenever the user is authenticated and a discipline
        /// is in session.
        /// </summary>
        public bool IsTunnelMode
        {
            get;
            set;
        }

        //防止浏览器窗口中多OWS并行, Cookie冲突
        public string TunnelModeCookieName
        {
            get
            {
                return String.Format(CultureInfo.InvariantCulture, TUNNEL_MODE_COOKIE_NAME_FORMAT, UserContext.UserId);
            }
        }

        [ClientPropertyName("endMessageBoxId"), ExtenderControlProperty]
        public string EndMessageBoxId
        {
            get
            {
                if (_endMessageBox.Visible)
                {
                    return _endMessageBox.ClientID;
                }
                else
                {
                    return string.Empty;
                }
            }
        }
        #endregion
       
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // Starts as the text "null" until SetButtonState stores a button ClientID.
            HighLightButton = "null";
            HightLightButtonTooltip = string.Empty;
            /*
             * 通过OnPreRender事件可以一次找到具体那个元素需要加亮.
             */
            ShowTooltip = false;
            OpenHighlightMenu = false;
            // Both boxes start hidden on every request; OnlyShowHome and InitializeEndMessageBox
            // reveal them during PreRender.
            StartMessageBox = new TunnelModeStartMessageBox();
            StartMessageBox.Visible = false;
            EndMessageBox = new TunnelModeEndMessageBox();
            EndMessageBox.Visible = false;
            string sessionId = UserSession.GetSession(SessionType.DisciplineId);
            // Without an authenticated user and a discipline id, tunnel mode is not evaluated and
            // no cookie is read, so _tooltipedItems stays empty.
            if (UserContext.UserAuthenticated && !String.IsNullOrEmpty(sessionId))
            {
                ProductSettings productSettings = BpProduct.Instance.GetProductSettings(UserContext.InterfaceCulture, new SelvivikId(sessionId));
                //通过productSettings确认是否该产品支持探索模式.			
                IsTunnelMode = BpPupils.Instance.GetPupilTellMeMoreOptions(new SelvivikId(UserContext.UserId)).DiscoveryMode && productSettings.EnableDiscoveryMode;
                // The cookie is loaded here so that OnlyShowHome and SetButtonState in PreRender
                // see the start marker and earlier tooltipped keys.
                InitializeTunnelModeBehavior();
            }
        }

        protected override void OnPreRender(EventArgs e)
        {
            // Buttons are built first because every later step reads them. The end box is then
            // checked against keys from earlier requests, before SetButtonState adds this
            // request's keys, which the cookie save then includes; descriptors are registered last
            // so client properties read the finished state.
            InitializeNavigationButtons();
            InitializeEndMessageBox();
            SetButtonState();
            SaveTunnelModeBehavior();
            base.OnPreRender(e);
            ScriptManager.RegisterScriptDescriptors(this);
        }

        private void SetButtonState()
        {
            // Without this return, the last-button border assignment at the end would index an
            // empty collection.
            if (_buttons.Count < 1)
            {
                return;
            }
            /*
             *  单级菜单
             *  通过面包屑导航确认是否需要高亮显示.
             */
            if (_buttons.Count == 1 &&  _defaultSelectedButton != null)
            {
                _defaultSelectedButton.State = GlobalNavigationElementState.Selected;
            }

            Collection<string> siteMapKeys = new Collection<string>();
            // Collects the current node and all its ancestors; page C under B under root A gives
            // {C, B, A}. With no current node the set is empty.
            for (SiteMapNode node = SiteMap.CurrentNode; node != null; node = node.ParentNode)
            {
                siteMapKeys.Add(node.Key);
            }

            bool isDeterminState = false;

            foreach (GlobalNavigationButton button in _buttons)
            {
                // Only buttons with a second-level menu are examined; others keep their default
                // state unless they are the Home fallback.
                if (button.SecondLevelMenu != null)
                {
                    button.SecondLevelMenu.CssClass = button.SecondLevelMenuCss;
                    // ContainsKey comes first because the Dictionary indexer throws on a missing
                    // key.
                    if (IsTunnelMode && _tunnelModeItems.ContainsKey(button.SiteMapNodeKey) && _tunnelModeItems[button.SiteMapNodeKey])
                    {
                        button.State = GlobalNavigationElementState.Highlight;
                        HighLightButton = button.ClientID;
                        if (!IsTooltipedItem(button.SiteMapNodeKey))//如果已显示过tooltip,就不再显示了
                        {
                            // DisplayTooltip also records the key, so once the cookie is saved the
                            // tooltip is not shown again.
                            DisplayTooltip(button.SiteMapNodeKey);
                        }
                    }

                    foreach (GlobalNavigationItem item in button.SecondLevelMenu.Items)
                    {
                        // An item on the current path marks both the item and its button Selected
                        // and suppresses the Home fallback.
                        if (siteMapKeys.Contains(item.SiteMapNodeKey))
                        {
                            item.State = GlobalNavigationElementState.Selected;
                            button.State = GlobalNavigationElementState.Selected;
                            isDeterminState = true;
                            SelectedButton = button.ClientID;

                            // A flagged item on the current path that was not yet tooltipped
                            // overrides Selected with Highlight and opens its menu, once.
                            if (IsTunnelMode &&
                                _tunnelModeItems.ContainsKey(item.SiteMapNodeKey) && _tunnelModeItems[item.SiteMapNodeKey] &&
                                !IsTooltipedItem(item.SiteMapNodeKey))
                            {
                                item.State = GlobalNavigationElementState.Highlight;
                                button.State = GlobalNavigationElementState.Highlight;
                                HighLightButton = button.ClientID;
                                OpenHighlightMenu = true;
                                AddTooltipedItems(item.SiteMapNodeKey);
                            }

                        }
                        else if (IsTunnelMode && _tunnelModeItems.ContainsKey(item.SiteMapNodeKey) && _tunnelModeItems[item.SiteMapNodeKey])
                        {
                            item.State = GlobalNavigationElementState.Highlight;
                            button.State = GlobalNavigationElementState.Highlight;
                            HighLightButton = button.ClientID;
                            if (!IsTooltipedItem(item.SiteMapNodeKey))
                            {
                                OpenHighlightMenu = true;
                                AddTooltipedItems(item.SiteMapNodeKey);
                            }
                        }
                    }
                }
            }

            if (!isDeterminState && _defaultSelectedButton != null)
            {
                _defaultSelectedButton.State = GlobalNavigationElementState.Selected;
                SelectedButton = _defaultSelectedButton.ClientID;
            }

            // The last button receives the closing border CSS; with five buttons that is index 4.
            _buttons[_buttons.Count - 1].BorderCss = LastButtonBorderCss;
        }

        /// <summary>
        /// The title is always set, but body text is set only for five known keys; for any other
        /// key HightLightButtonTooltip keeps its earlier value, empty from OnInit.
        /// </summary>
        private void DisplayTooltip(string siteMapNodeKey)
        {
            ShowTooltip = true;
            AddTooltipedItems(siteMapNodeKey);
            TooltipTitle = LocalizationUtility.GetResourceString("STR_USER_PROFIL_NEW_ACCESS_NOTIFICATION");

            if (siteMapNodeKey == SiteMapNodeKey.Forum.ToString())
            {
                HightLightButtonTooltip = LocalizationUtility.GetResourceString("STR_USER_PROFIL_NEW_RESSOURCES");
            }
            else if (siteMapNodeKey == SiteMapNodeKey.Browse.ToString())
            {
                HightLightButtonTooltip = LocalizationUtility.GetResourceString("STR_USER_PROFIL_NEW_FREE_MODE");
            }
            else if (siteMapNodeKey == SiteMapNodeKey.Speak.ToString())
            {
                HightLightButtonTooltip = LocalizationUtility.GetResourceString("STR_USER_PROFIL_NEW_SYNTHESIS");
            }
            else if (siteMapNodeKey == SiteMapNodeKey.Exercise.ToString())
            {
                HightLightButtonTooltip = LocalizationUtility.GetResourceString("STR_USER_PROFIL_NEW_TESTS");
            }
            else if (siteMapNodeKey == SiteMapNodeKey.News.ToString())
            {
                HightLightButtonTooltip = LocalizationUtility.GetResourceString("STR_USER_PROFIL_NEW_EURONEWS"); 
            }
        }

        private void InitializeEndMessageBox()
        {
            // The end box appears once the last tunnel item's key is already among the tooltipped
            // keys.
            if (IsTunnelMode && IsTooltipedItem(CommonUtility.TunnelModeLastItemSiteMapKey))
            {
                EndMessageBox.Visible = true;
            }
        }

        //以下几种情况将只显示首页:1. 没有选定课程. 2. 首次进入AMI但教师或监护人并没有设定课程的初始级别.3. 首次进入探险模式.
        private bool OnlyShowHome(SelvivikId userId, SelvivikId disciplineId)
        {
            // Returns true for an empty user or discipline id, for no current level, or on a first
            // discovery visit.
            if (disciplineId.Equals(SelvivikId.Empty) || userId.Equals(SelvivikId.Empty))
            {
                return true;
            }

            SelvivikId levelId = BpPupils.Instance.GetPupilCurrentLevel(userId, disciplineId);
            if (levelId.Equals(SelvivikId.Empty))
            {
                return true;
            }

            // Side effect: on a first visit it reveals the start box and sets
            // _startMessageIsShown, which the cookie save records, so the next request builds the
            // full menu.
            if (IsTunnelMode && !_startMessageIsShown)
            {
                TimeSpan workingTime = BpTracking.Instance.GetWorkingTime(userId, disciplineId, NavigationMode.Discovery);
                // Any tracked discovery time under one second, e.g. 0.4 s, counts as first use.
                if (workingTime.TotalSeconds < 1) //第一次使用探险模式
                {
                    _startMessageIsShown = true;
                    StartMessageBox.Visible = true;
                    return true;
                }
            }

            return false;
        }
        
        private void InitializeNavigationButtons()
        {
            _buttons.Clear();
            // An empty site map or a missing LeftMenuRoot group leaves the bar with no buttons.
            if (SiteMap.RootNode == null || SiteMap.RootNode.ChildNodes.Count == 0)
            {
                return;
            }

            SelvivikSiteMapNode groupRoot = SelvivikSiteMapProvider.GetSiteMapNodeGroupRoot(SiteMapNodeKey.LeftMenuRoot);
            if(groupRoot == null)
            {
                return;
            }

            SelvivikId userId = new SelvivikId(UserContext.UserId);
            SelvivikId disciplineId = new SelvivikId(UserSession.GetSession(SessionType.DisciplineId));
			
            // The Home-only path passes null settings and null tunnel items, so
            // CreateNavigationButton applies neither filter.
            if (OnlyShowHome(userId, disciplineId))
            {
                SelvivikSiteMapNode node = SelvivikSiteMapProvider.GetSiteMapNodeByKey(groupRoot, SiteMapNodeKey.Home.ToString());
                CreateNavigationButton(node, null, null);
                return;
            }

            ProductSettings settings = BpProduct.Instance.GetProductSettings(UserContext.InterfaceCulture, disciplineId);
            // Tunnel items are fetched only in tunnel mode; otherwise the field stays null and
            // nodes are not filtered by it.
            if (IsTunnelMode)
            {
                _tunnelModeItems = CommonUtility.GetTunnelModeItems(userId, disciplineId);
            }
			
            // Buttons follow the child order of the group root.
            for (int i = 0; i < groupRoot.ChildNodes.Count; i++)
            {	
                CreateNavigationButton(groupRoot.ChildNodes[i] as SelvivikSiteMapNode, settings, _tunnelModeItems);
            }
        }
		
        private void CreateNavigationButton(SelvivikSiteMapNode node, ProductSettings settings, Dictionary<string, bool> tunnelModeItems)
        {
            if (node == null)
            {
                return;
            }

            // A node is dropped if product settings hide it, except Home, or if tunnel items exist
            // and do not contain its key.
            if (node.Key != SiteMapNodeKey.Home.ToString() &&  settings != null && !SelvivikSiteMapNode.GetSiteMapNodeVisible(node, settings))
            {
                return;
            }

            if(tunnelModeItems !=null && !tunnelModeItems.ContainsKey(node.Key))
            {
                return;
            }

            SelvivikSiteMapProvider provider = SiteMap.Provider as SelvivikSiteMapProvider;
            if (provider == null)
            {
                return;
            }

            // The skin id goes through the constructor so the theme can style the button.
            GlobalNavigationButton button = new GlobalNavigationButton(node.SkinId);
            // A fresh 32-hex-digit id ("N" format has no hyphens) that pairs the button with its
            // menu through menu.Index; it changes on every request.
            button.Index = Guid.NewGuid().ToString("N");
            button.Title = node.Title;
            button.Description = node.Description;
            button.SiteMapNodeKey = node.Key;
            button.Href = ResolveUrl(provider.GetRuntimeSiteMapNodeUrl(node));
            
            if (node.Key == SiteMapNodeKey.Home.ToString())
            {
                _defaultSelectedButton = button;
            }

            if (node.ChildNodes.Count > 0)
            {
                GlobalNavigationSecondLevelMenu menu = new GlobalNavigationSecondLevelMenu();
                                
                for (int i = 0; i < node.ChildNodes.Count; i++)
                {
                    SelvivikSiteMapNode child = node.ChildNodes[i] as SelvivikSiteMapNode;
                    if (child != null && SelvivikSiteMapNode.GetSiteMapNodeVisible(child, settings))
                    {
                         if(tunnelModeItems != null && !tunnelModeItems.ContainsKey(child.Key))
                         {
                             continue;
                         }
                         GlobalNavigationItem item = CreateNavigationItem(child, provider);
                         if (item != null)
                         {
                             // Items feeds state setting and JSON, while Controls makes the item
                             // render inside the menu.
                             menu.Items.Add(item);
                             menu.Controls.Add(item);
                         }
                    }
                }
                // A menu with no visible items is discarded, but the button is still added.
                if (menu.Items.Count > 0)
                {
                    button.SecondLevelMenu = menu;
                    menu.Index = button.Index;
                    _secondLevelMenus.Add(menu);
                    Controls.Add(menu);
                }
            }
            _buttons.Add(button);
            Controls.Add(button);
        }

        
        private GlobalNavigationItem CreateNavigationItem(SelvivikSiteMapNode node, SelvivikSiteMapProvider provider)
        {
            if (node == null)
            {
                return null;
            }

            GlobalNavigationItem item = new GlobalNavigationItem();         
            item.SkinID = node.SkinId;
            // Only the News item uses the title with its prefix.
            if (node.Key == SiteMapNodeKey.News.ToString())
            {
                item.Title = node.TitleWithPrefix;
            }
            else
            {
                item.Title = node.Title;
            }

            item.Target = node.LinkTarget;
            item.Description = node.Description;
            //Href means url
            item.Href = ResolveUrl(provider.GetRuntimeSiteMapNodeUrl(node));
            item.SiteMapNodeKey = node.Key;
            return item;
        }

        /// <summary>
        /// 返回当前控件的json字符串
        /// </summary>		
        private string GetFirstLevelButtonsClientData()
        {
            // With no buttons the result is an empty string, not "[]".
            if (_buttons == null || _buttons.Count == 0)
            {
                return string.Empty;
            }
            StringBuilder json = new StringBuilder();
			
            json.Append("[");
            foreach (GlobalNavigationButton button in _buttons)
            {               	
                json.Append(button.ToJsonString());
                json.Append(",");				
            }
            // Strips the trailing comma: "[a,b," becomes "[a,b]".
            if (json.Length > 1)
            {
                json.Remove(json.Length - 1, 1);
            }
            json.Append("]");
            return json.ToString();   
        }

        /// <summary>
        /// 返回所有的GlobalNavigationItem对应的json
        /// </summary>		
        private string GetSecondLevelItemsClientData()
        {
            // Flattens the items of all menus into one array, in menu order and then item order.
            if (_secondLevelMenus == null || _secondLevelMenus.Count == 0)
            {
                return string.Empty;
            }

            StringBuilder json = new StringBuilder();
            json.Append("[");
            foreach (GlobalNavigationSecondLevelMenu menu in _secondLevelMenus)
            {
                foreach (GlobalNavigationItem item in menu.Items)
                {
                    json.Append(item.ToJsonString());
                    json.Append(",");
                }
            }
            if (json.Length > 1)
            {
                json.Remove(json.Length - 1, 1);
            }
            json.Append("]");
            return json.ToString();   
        }

        private void AddTooltipedItems(string siteMapKey)
        {
            // Null, empty and duplicate keys are ignored, so each key appears at most once.
            if (!string.IsNullOrEmpty(siteMapKey) && !_tooltipedItems.Contains(siteMapKey))
            {
                _tooltipedItems.Add(siteMapKey);
            }
        }

        /// <summary>
        /// 要保存的信息分为两部分：1:当前学生探险模式的进度信息（即当前课已经到哪一节了）; 2:当前探险模式的提示信息是否展示过。
        /// </summary>
        private void SaveTunnelModeBehavior()
        {
            if (!IsTunnelMode)
            {
                return;
            }
            string cookieValue = string.Empty;
            StringBuilder cookieValueBuilder = new StringBuilder();
            // If the start box was first shown this request and nothing is tooltipped, the value
            // becomes "startShown,".
            if (_startMessageIsShown)
            {
                cookieValueBuilder.Append(START_MESSAGE_IS_SHOWN_COOKIE_KEY);
                cookieValueBuilder.Append(COOKIE_VALUE_SEPARATOR);
            }
            foreach (string siteMapNodeKey in _tooltipedItems)
            {
                cookieValueBuilder.Append(siteMapNodeKey); 
                cookieValueBuilder.Append(COOKIE_VALUE_SEPARATOR);
            }
            cookieValue = cookieValueBuilder.ToString();

            HttpCookie tunnelModeCookie = Page.Response.Cookies[TunnelModeCookieName];
            if (tunnelModeCookie == null)
            {
                tunnelModeCookie = new HttpCookie(UserContext.UserId);
                Page.Response.Cookies.Add(tunnelModeCookie); 
            }
            tunnelModeCookie.Value = cookieValue;
            // The expiry is renewed to seven days from now on every tunnel-mode request.
            tunnelModeCookie.Expires = DateTime.Now.AddDays(COOKIE_EXPIRE_DAY);
        }

        private void InitializeTunnelModeBehavior()
        {
            HttpCookie starterCookie = Page.Request.Cookies[TunnelModeCookieName];
            // The list is cleared before loading, so a missing cookie leaves it empty.
            _tooltipedItems.Clear();
            if (starterCookie != null)
            {
                if (!string.IsNullOrEmpty(starterCookie.Value))
                {
                    string[] cookieValues = starterCookie.Value.Split(COOKIE_VALUE_SEPARATOR);
                    foreach(string cookieValue in cookieValues)
                    {
                        if (!string.IsNullOrEmpty(cookieValue))
                        {
                            _tooltipedItems.Add(cookieValue);
                        }
                    }
                }
                // The marker stays in the list as an entry; "startShown,Forum," yields
                // {startShown, Forum} and sets the flag true.
                _startMessageIsShown = _tooltipedItems.Contains(START_MESSAGE_IS_SHOWN_COOKIE_KEY);
            }
        }

        //对于探险模式而言，判断是否已显示过按钮提示框
        private bool IsTooltipedItem(string siteMapKey)
        {
            // Empty keys never count as already shown.
            if (string.IsNullOrEmpty(siteMapKey))
            {
                return false;
            }
            
            return _tooltipedItems.Contains(siteMapKey);
        }       
    }
}
