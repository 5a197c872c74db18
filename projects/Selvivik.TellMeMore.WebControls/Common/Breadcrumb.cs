/*
 * Renders a breadcrumb trail for the current site map node and turns clicks on it into postbacks.
 * During load the control picks the current node key, unless SetCurrentBreadcrumbItem already set
 * one, works out a title from the query string or LearningContext, and switches every UpdatePanel
 * on the page to always update. At prerender it walks from the current node up to the breadcrumb
 * root, building items deepest-first with the root last, and stores them with the dynamic items in
 * state. TrackViewState reads both back on the next request. Render writes the items in reverse so
 * the root comes first, and a click posts back the item's index. That index then either reloads a
 * dynamic control or redirects to the node's URL.
 */
namespace Selvivik.TellMeMore.WebControls.Common
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Text;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    using Selvivik.TellMeMore.Web.Common;
    using Selvivik.Web.WebControls;

    /// <summary> 
    /// Breadcrumb navigation bar
    /// </summary>
    [ToolboxData("<{0}:Breadcrumb runat=server></{0}:Breadcrumb>")]
    [Themeable(true)]
    public class Breadcrumb : AjaxScriptControlBase, IPostBackEventHandler
    {
        #region Private Constants
        private const string NAVIGATION_ARROW_LEFT_TO_RIGHT = ">";

        private const string NAVIGATION_ARROW_RIGHT_TO_LEFT = "<";

        /// <summary>
        /// {0} is the CSS class, {1} the control's UniqueID as postback target, {2} the item index
        /// that RaisePostBackEvent receives as its argument, and {3} the HTML-encoded item text.
        /// </summary>
        private const string LINKED_ITEM_HTML_FORMAT = "<a href=\"#\"><span class=\"{0}\" onclick=\"__doPostBack('{1}','{2}')\">{3}</span></a>";

        /// <summary>
        /// {0} is the CSS class and {1} the text placed inside the span.
        /// </summary>
        private const string UNLINKED_ITEM_HTML_FORMAT = "<span class=\"{0}\">{1}</span>";

        private const string TITLE_SEPARATOR = "<span> : </span>";

        private const string ITEM_SEPARATOR = "<span> &gt; </span>";

        /// <summary>
        /// {0} receives ClientID, {1} CssClass and {2} the assembled trail markup.
        /// </summary>
        private const string CONTROL_HTML_FORMAT = "<div id=\"{0}\" class=\"{1}\">{2}</div>";

        /// <summary>
        /// State key used to persist navigation items
        /// </summary>
        private const string BREADCRUMB_ITEMS_STATE_KEY = "breadcrumbItems";

        /// <summary>
        /// State key for the dictionary of dynamic items, stored next to the items so a later
        /// postback can find the container and parameter to reload.
        /// </summary>
        private const string DYNAMICAL_BREADCRUMB_ITEMS_STATE_KEY = "dynamcialItems";

        /// <summary>
        /// Query string key whose value becomes the current node's title in OnLoad and prefixes
        /// titles on the TOPIC node in SetCurrentBreadcrumbItem.
        /// </summary>
        public const string BreadcrumbDynamicalTitleUrlKey = "bcdtuk";

        /// <summary>
        /// Query string key read in InitializeItems as the title of the WorkshopTopic node.
        /// </summary>
        public const string TopicWorkshopTitleUrlKey = "topicwstuk"; 
        #endregion

        #region Private serializable sub-class

        /// <summary>
        /// Recorded by SetCurrentBreadcrumbItem so that clicking this node's crumb reloads the
        /// control in ContainerId with Parameter instead of redirecting; it must be serializable
        /// because it is kept in state.
        /// </summary>
        [Serializable]
        internal class DynamicalItem
        {
            public string SiteMapNodeKey { get; set; }

            public string Title { get; set; }

            public DynamicControlLoaderParameter Parameter { get; set; }

            public string ContainerId { get; set; }
        } 
        #endregion

        /// <summary>
        /// Navigation items collection
        /// </summary>
        private Collection<BreadcrumbItem> _items = new Collection<BreadcrumbItem>();

        /// <summary>
        /// Dynamical Breadcrumb items
        /// </summary>
        private Dictionary<string, DynamicalItem> _dynamicalItems = new Dictionary<string, DynamicalItem>();

        /// <summary>
        /// Titles taken from the query string, keyed by node key; unlike _dynamicalItems this
        /// dictionary is not written to state, so it only holds values set during the current
        /// request.
        /// </summary>
        private Dictionary<string, string> _dynamicalTitle = new Dictionary<string, string>();

        /// <summary>
        /// Key of the current site map node
        /// </summary>
        private string _currentSiteMapNodeKey = string.Empty;

        private string _currentSiteMapNodeTitle = string.Empty;

        /// <summary>
        /// Returns or sets the key of the current site map node
        /// </summary>
        public string CurrentSiteMapNodeKey
        {
            get
            {
                return _currentSiteMapNodeKey;
            }
            set
            {
                _currentSiteMapNodeKey = value;
            }
        }

        /// <summary>
        /// Gets/Sets the title
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Gets/Sets css for the title
        /// </summary>
        public string TitleCss { get; set; }

        /// <summary>
        /// Gets/Sets css for linked items
        /// </summary>
        public string LinkItemCss { get; set; }

        /// <summary>
        /// Gets/Sets css for the last item
        /// </summary>
        public string LastItemCss { get; set; }

        /// <summary>
        /// Load the breadcrumb items
        /// </summary>
        private void InitializeItems()
        {
            // The list is rebuilt from scratch, so items restored from state in TrackViewState are
            // dropped rather than duplicated.
            _items.Clear();

            // HOME_STUDY is the breadcrumb root; it is always added last and therefore rendered
            // first.
            string siteMapRootNodeKey = SiteMapNodeKey.HOME_STUDY.ToString();

            SelvivikSiteMapNode siteMapRootNode = SelvivikSiteMapProvider.GetSiteMapNodeByKey(
                SiteMap.RootNode,
                siteMapRootNodeKey);

            // Without a current key only the root item is produced.
            if (string.IsNullOrEmpty(_currentSiteMapNodeKey))
            {
                _currentSiteMapNodeKey = siteMapRootNodeKey;
            }
            else
            {
                // The walk follows ParentNode upward and stops at a node that is not a
                // SelvivikSiteMapNode, at the root key, or at a node whose BreadcrumbRootNode is
                // the root key; the stopping node itself is not added.
                SelvivikSiteMapNode currentNode = SelvivikSiteMapProvider.GetSiteMapNodeByKey(
                 SiteMap.RootNode,
                 _currentSiteMapNodeKey.ToString());

                // we go up the site tree and populate the breadcrumb items
                for (SiteMapNode parentNode = currentNode; parentNode != null; parentNode = parentNode.ParentNode)
                {
                    SelvivikSiteMapNode node = parentNode as SelvivikSiteMapNode;

                    if (node == null || node.Key == siteMapRootNodeKey || node.BreadcrumbRootNode == siteMapRootNodeKey)
                    {
                        break;
                    }
                    // Later checks override earlier ones: TitleWithPrefix, then the dynamic item
                    // title, then the query string title, then the WorkshopTopic query value; for
                    // example a node with dynamic item title "A" and query title "B" shows "B",
                    // and an empty result falls back to LatestDynamicBreadcrumbTitle.
                    string nodeTitle = node.TitleWithPrefix;

                    if (_dynamicalItems.ContainsKey(node.Key))
                    {
                        // check for dynamic text first
                        nodeTitle = _dynamicalItems[node.Key].Title;
                    }
                    
                    if ( _dynamicalTitle.ContainsKey(node.Key) )
                    {
                        nodeTitle = _dynamicalTitle[node.Key];
                    }

                    if (node.Key == SiteMapNodeKey.WorkshopTopic.ToString())
                    {
                        nodeTitle = Page.Request.QueryString[TopicWorkshopTitleUrlKey];
                    }

                    if (String.IsNullOrEmpty(nodeTitle))
                    {
                        nodeTitle = LearningContext.Instance.LatestDynamicBreadcrumbTitle;
                    }

                    _items.Add(new BreadcrumbItem(node.Key, nodeTitle));
                }
            }

            // For a current node two levels below the root, _items ends as [current, parent,
            // root].
            _items.Add(new BreadcrumbItem(siteMapRootNodeKey, siteMapRootNode.Title));

            // set the viewstate so that the control knows how to display itself during the postback
            SetStateValue(BREADCRUMB_ITEMS_STATE_KEY, _items);
            SetStateValue(DYNAMICAL_BREADCRUMB_ITEMS_STATE_KEY, _dynamicalItems);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // only update _currentItemKey if it has not been changed by calling SetCurrentBreadcrumbItem()
            if (!string.IsNullOrEmpty(_currentSiteMapNodeKey))
                return;

            string title;

            // update the item at the current key index
            if (SiteMap.CurrentNode != null)
            {
                // Reaching Home clears the remembered title and topic in LearningContext, so later
                // pages cannot fall back to a title from an earlier visit.
                _currentSiteMapNodeKey = SiteMap.CurrentNode.Key;
                if (_currentSiteMapNodeKey == SiteMapNodeKey.Home.ToString())
                {
                    LearningContext.Instance.LatestDynamicBreadcrumbTitle = string.Empty;
                    LearningContext.Instance.LatestTopicId = string.Empty;
                    LearningContext.Instance.LatestTopicName = string.Empty;
                }
                // A title in the query string wins and is remembered together with this node's
                // key; without one, the remembered title is reused.
                title = Page.Request.QueryString[BreadcrumbDynamicalTitleUrlKey];
                if (string.IsNullOrEmpty(title))
                {
                    title = LearningContext.Instance.LatestDynamicBreadcrumbTitle;
                }
                else
                {
                    LearningContext.Instance.LatestDynamicBreadcrumbTitle = title;
                    LearningContext.Instance.LatestDynamicBreadcrumbKey = _currentSiteMapNodeKey;
                }

                // A remembered title is applied only when it was stored for this same node key; a
                // title remembered for another node is ignored here.
                if (string.IsNullOrEmpty(title))
                {
                    _currentSiteMapNodeTitle = ((SelvivikSiteMapNode)(SiteMap.CurrentNode)).TitleWithPrefix;
                }
                else if (_currentSiteMapNodeKey == LearningContext.Instance.LatestDynamicBreadcrumbKey)
                {
                    _currentSiteMapNodeTitle = title;
                    if (_dynamicalTitle.ContainsKey(SiteMap.CurrentNode.Key))
                    {
                        _dynamicalTitle[SiteMap.CurrentNode.Key] = title;
                    }
                    else
                    {
                        _dynamicalTitle.Add(SiteMap.CurrentNode.Key, title);
                    }
                }
            }
            else if (string.IsNullOrEmpty(_currentSiteMapNodeKey))
            {
                // Without a site map current node the root key is used.
                _currentSiteMapNodeKey = SiteMapNodeKey.HOME_STUDY.ToString();
            }

            // we need to inform the AjaxUpdatePanels on the page to process the control (postback) events found
            // within their Content Template
            Control page = Page;

            // With a master page, Page.Controls holds only the master, so the search for
            // UpdatePanels must start there to reach the content controls.
            if (Page.Master != null)
            {
                page = Page.Master;
            }

            UpdatePage(page);
        }

        protected override void OnPreRender(EventArgs e)
        {
            // Items are rebuilt after load and postback events have run, so a key changed by
            // RaisePostBackEvent or SetCurrentBreadcrumbItem shows up in this render.
            base.OnPreRender(e);

            // we need to set the view state here because by the end of page load
            // the control will already have been rendered
            this.InitializeItems();
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // at this point the view state will have been picked up (given OnPreRender was called)
            StringBuilder sbBreadcrumbContent = new StringBuilder();

            // The trail opens with the unlinked Title in TitleCss, followed by the colon
            // separator.
            sbBreadcrumbContent.Append(
                string.Format(
                    CultureInfo.InvariantCulture,
                    UNLINKED_ITEM_HTML_FORMAT,
                    this.TitleCss,
                    this.Title));

            sbBreadcrumbContent.Append(TITLE_SEPARATOR);

            // Items from the root (last index) down to index 1 are linked, each posting its own
            // index; for [Lesson, Course, Home] this writes Home > Course > followed by Lesson
            // handled below.
            if (_items.Count > 1)
            {
                for (int i = _items.Count - 1; i > 0; i--)
                {
                    sbBreadcrumbContent.Append(
                        string.Format(
                            CultureInfo.InvariantCulture,
                            LINKED_ITEM_HTML_FORMAT,
                            this.LinkItemCss,
                            this.UniqueID,
                            i,
                            HttpUtility.HtmlEncode(_items[i].Text)));
                    sbBreadcrumbContent.Append(ITEM_SEPARATOR);
                }
            }
            // InitializeItems always adds the root, so _items[0] exists after OnPreRender; it is
            // linked only when it is the root itself, otherwise it is plain text in LastItemCss.
            if (_items[0].SiteMapNodeKey == SiteMapNodeKey.HOME_STUDY.ToString())
            {
                sbBreadcrumbContent.Append(
                    string.Format(
                        CultureInfo.InvariantCulture,
                        LINKED_ITEM_HTML_FORMAT,
                        this.LinkItemCss,
                        this.UniqueID,
                        0,
                        HttpUtility.HtmlEncode(_items[0].Text)));
            }
            else
            {
                sbBreadcrumbContent.Append(
                    string.Format(
                        CultureInfo.InvariantCulture,
                        UNLINKED_ITEM_HTML_FORMAT,
                        this.LastItemCss,
                        HttpUtility.HtmlEncode(_items[0].Text)));
            }

            writer.Write(
                string.Format(
                    CultureInfo.InvariantCulture,
                    CONTROL_HTML_FORMAT,
                    this.ClientID,
                    this.CssClass,
                    sbBreadcrumbContent.ToString()));
        }

        /// <summary>
        /// Items and dynamic items come back from state with empty defaults, so RaisePostBackEvent
        /// maps the posted index onto the same list rendered on the previous request.
        /// </summary>
        protected override void TrackViewState()
        {
            base.TrackViewState();

            _items = GetStateValue(BREADCRUMB_ITEMS_STATE_KEY, new Collection<BreadcrumbItem>());
            _dynamicalItems = GetStateValue(DYNAMICAL_BREADCRUMB_ITEMS_STATE_KEY, new Dictionary<string, DynamicalItem>());
        }

        #region IPostBackEventHandler Members

        void IPostBackEventHandler.RaisePostBackEvent(string eventArgument)
        {
            // The argument is the index written by LINKED_ITEM_HTML_FORMAT; int.Parse throws on a
            // non-numeric value, and an index outside the list falls back to the root key.
            int itemClicked = int.Parse(eventArgument, CultureInfo.InvariantCulture);
            if (itemClicked > -1 && itemClicked < _items.Count)
            {
                _currentSiteMapNodeKey = _items[itemClicked].SiteMapNodeKey;
            }
            else
            {
                _currentSiteMapNodeKey = SiteMapNodeKey.HOME_STUDY.ToString();
            }

            // A key with a recorded dynamic item reloads that item's container, looked up with
            // FindControl in this control's naming container; a missing container does nothing,
            // and any other key redirects to the node's URL when it has one.
            if (_dynamicalItems.ContainsKey(_currentSiteMapNodeKey))
            {
                DynamicalItem item = _dynamicalItems[_currentSiteMapNodeKey];// can not write _dynamicalItems[] directly because the index changed after control reloaded
                IDynamicControlLoader targetDynamicalControl = this.FindControl(item.ContainerId) as IDynamicControlLoader;
                if (targetDynamicalControl != null)
                {
                    targetDynamicalControl.ReloadDynamicControl(item.Parameter);
                }
            }
            else
            {
                SelvivikSiteMapNode currentNode = SelvivikSiteMapProvider.GetSiteMapNodeByKey(
                 SiteMap.RootNode,
                 _currentSiteMapNodeKey.ToString());

                // if the URL is present, we redirect the user to the new page
                if (!string.IsNullOrEmpty(currentNode.Url))
                {
                    this.Page.Response.Redirect(currentNode.Url);
                }
            }
        }

        #endregion
        /// <summary>
        /// Depth-first search that sets every UpdatePanel it finds to Always; it does not descend
        /// into a panel once found, so panels nested inside it are left as they are.
        /// </summary>
        protected void UpdatePage(Control control)
        {
            UpdatePanel panel = control as UpdatePanel;
            if (panel != null)
            {
                panel.UpdateMode = UpdatePanelUpdateMode.Always;
            }
            else if (control.Controls.Count > 0)
            {
                foreach (Control subcontrol in control.Controls)
                {
                    this.UpdatePage(subcontrol);
                }
            }
        }

        /// <summary>
        /// Used to set the current breadcrumb item
        /// </summary>
        /// <param name="siteMapKey">Key of the site map node to set as current</param>
        /// <param name="title">Title shown for the item</param>
        /// <param name="parameter">Parameter used to reload the dynamic control</param>
        /// <param name="containerId">Id of the control that reloads the dynamic control</param>
        public void SetCurrentBreadcrumbItem(SiteMapNodeKey siteMapKey, string title, DynamicControlLoaderParameter parameter, string containerId)
        {
            // Calls for VIDEO_PLAYER_CONTROL or with an empty title change nothing.
            if( siteMapKey != SiteMapNodeKey.VIDEO_PLAYER_CONTROL && !string.IsNullOrEmpty(title) )
            {
                string siteMapNodeKeyString = siteMapKey.ToString();
                // for HOME_CONTINUE URL, its SiteMap key is transparent
                if (siteMapKey == SiteMapNodeKey.HOME_CONTINUE)
                {
                    // HOME_CONTINUE is replaced by the key of the site map's current node.
                    siteMapNodeKeyString = SiteMap.CurrentNode.Key;
                }

                // On the TOPIC node the query string title is put in front, so "Grammar" and
                // "Lesson 2" give "Grammar - Lesson 2".
                if (SiteMap.CurrentNode.Key == Selvivik.TellMeMore.Web.Common.SiteMapNodeKey.TOPIC.ToString())
                {
                    title = string.Format(CultureInfo.InvariantCulture, 
                        "{0} - {1}" , Page.Request.QueryString[BreadcrumbDynamicalTitleUrlKey], title);
                }
                // Setting the key here makes OnLoad skip its own lookup when this method runs
                // before OnLoad.
                _currentSiteMapNodeKey = siteMapNodeKeyString;
                _currentSiteMapNodeTitle = title;
                DynamicalItem item = new DynamicalItem();
                item.Parameter = parameter;
                item.SiteMapNodeKey = siteMapNodeKeyString;
                item.Title = title;
                item.ContainerId = containerId;
                // Set the dynamic text
                if (_dynamicalItems.ContainsKey(_currentSiteMapNodeKey))
                {
                    _dynamicalItems[_currentSiteMapNodeKey] = item;
                }
                else
                {
                    _dynamicalItems.Add(_currentSiteMapNodeKey, item);
                }

                // The site map provider must be a SelvivikSiteMapProvider here; it is told to
                // treat this key as its current node.
                SelvivikSiteMapProvider currentProvider = SiteMap.Provider as SelvivikSiteMapProvider;
                currentProvider.SetCurrentNode(siteMapNodeKeyString);
            }
        }
    }

    /// <summary>
    /// Represents an item used on the breadcrumb
    /// </summary>
    [Serializable]
    public class BreadcrumbItem
    {
        /// <summary>
        /// Gets/sets the text
        /// </summary>
        public string Text { get; set; }

		/// <summary>
		/// Gets/sets the site map node key
		/// </summary>
		public string SiteMapNodeKey { get; set; }

        #region Constructors

        /// <summary>
        /// Leaves Text and SiteMapNodeKey null.
        /// </summary>
        public BreadcrumbItem()
        {
        }

        /// <summary>
        /// The key comes first and the display text second, matching how InitializeItems builds
        /// items.
        /// </summary>
        public BreadcrumbItem(string key, string text)
        {
            this.SiteMapNodeKey = key;
            this.Text = text;
        }
        #endregion
    }
}
