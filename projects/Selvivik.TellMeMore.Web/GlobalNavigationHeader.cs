namespace Selvivik.TellMeMore.Web
{
    using System;
    using System.Collections.ObjectModel;
    using System.Configuration;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Security.Permissions;
    using System.Security.Principal;
    using System.Text;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using Selvivik.TellMeMore.BusinessData.Product;
    using Selvivik.TellMeMore.BusinessProcesses.Product;
    using static Selvivik.TellMeMore.Paths;
    using Selvivik.TellMeMore.Security;
    using Selvivik.TellMeMore.Web.Common;
    using Selvivik.Types;
    using Selvivik.Web;
    using Selvivik.Web.WebControls;

    /// <summary>
    /// The header that contains the menu order by head menu
    /// </summary>
    public class GlobalNavigationHeader : System.Web.UI.UserControl, IPostBackEventHandler
    {
        /// <summary>
        /// The menu item format
        /// </summary>
        private const string FIRST_LEVEL_ITEM_FORMAT =
            "<li class=\"{1}\"><a id=\"{0}\" class=\"{2}\" {3} {5} {6}><span>{4}</span></a></li>";

        /// <summary>
        /// The menu item css attribute
        /// </summary>
        private const string FIRST_LEVEL_ITEM_CSS_ATTRIBUTE = "itemCss";

        /// <summary>
        /// The menu link css attribute
        /// </summary>
        private const string FIRST_LEVEL_LINK_CSS_ATTRIBUTE = "linkCss";

        /// <summary>
        /// The node selected css
        /// </summary>
        private const string SELECTED_CSS_ATTRIBUTE_NAME = "selectedCss";

        /// <summary>
        /// The menu popup css attribute
        /// </summary>
        private const string FIRST_LEVEL_CHILD_MENU_CSS_ATTRIBUTE = "menuCss";

        /// <summary>
        /// The show popup script
        /// </summary>
        private const string SHOW_MENU_JS_FORMAT =
            " onclick=\"$popupMenuManagerInstance().showMenu('{0}',0,0);$get('{1}').className='{2}';\"";

        /// <summary>
        /// The script format to fire change account action
        /// </summary>
        private const string CHANGE_ACCOUNT_JS_FORMAT = " onclick=\"__doPostBack('{0}','{1}');\"";

        /// <summary>
        /// The change account event arguments
        /// </summary>
        private const string CHANGE_ACCOUNT_EVENT_ARGUMENTS = "change";

        /// <summary>
        /// Name of the quit string key.
        /// </summary>
        private const string QUIT_STRING_KEY = "STR_QUIT";

        /// <summary>
        /// Resource key for the quit confirmation text. The text is used as a format string whose
        /// {0} receives the course name.
        /// </summary>
        private const string QUIT_CONFIRM_MESSAGE_KEY = "STR_CONFIRM_QUIT";

        /// <summary>
        /// The script format for showing the confirmation dialog
        /// </summary>
        private const string QUIT_JS_FORMAT = " onclick=\"$find('{0}').show();\"";

        /// <summary>
        /// The script to call to close the window.
        /// </summary>
        private const string CLOSE_WINDOW_JS = "window.open('', '_parent', '');window.close();";

        /// <summary>
        /// Script to close TMMbrowser once you click OK in confirmation window
        /// </summary> 
        private const string CLOSE_TMM_BROWSER_JS = "document.getElementById('CloseTmmBrowserLink').click();";

        /// <summary>
        /// Name of the "show activation sub menu" setting key.
        /// </summary>
        private const string SHOW_ACTIVATION_SUB_MENU_SETTING_KEY = "ShowActivationSubMenu";

        /// <summary>
        /// Identifier of the TMM browser close button.
        /// </summary>
        public const string TmmBrowserQuitId = "CloseTmmBrowserLink";

        #region UI elements

        /// <summary>
        /// Global help menu 
        /// </summary>
        protected PopupMenu mnuGlobalHelp;

        /// <summary>
        /// Quit confirm dialog.
        /// </summary>
        protected Selvivik.TellMeMore.WebControls.DialogueWindowConfirm dwcQuitConfirm;

        #endregion

        /// <summary>
        /// Gets the activty id element.
        /// </summary>
        /// <value>The activty id element.</value>
        public string ActivityIdElement
        {
            // Returns an empty placeholder span only when the activity id display is switched on.
            // Otherwise it returns an empty string, so the page markup needs no condition of its
            // own.
            get
            {
                if (CommonUtility.ShowActivityId)
                {
                    return string.Format(
                        CultureInfo.InvariantCulture,
                        "<span id=\"{0}\" style=\"margin-left:200px\"></span>",
                        CommonUtility.ActivityIdElementClientId);
                }

                return string.Empty;
            }
        }

        #region Public Auto property

        /// <summary>
        /// Gets the HTML of first level items
        /// </summary>
        /// <value>The first level item.</value>
        public string FirstLevelItem { get; private set; }

        /// <summary>
        /// Gets or sets the selected css of help.
        /// </summary>
        /// <value>The selected help CSS.</value>
        public string SelectedHelpCss { get; set; }

        /// <summary>
        /// Gets the global help button ID.
        /// </summary>
        /// <value>The global help button ID.</value>
        public string GlobalHelpButtonId { get; private set; }

        /// <summary>
        ///  Gets the global help menu ID.
        /// </summary>
        /// <value>The global help menu ID.</value>
        public string GlobalHelpMenuId { get; private set; }

        /// <summary>
        /// Gets the global help button CSS.
        /// </summary>
        /// <value>The global help button CSS.</value>
        public string GlobalHelpButtonCss { get; private set; }
        #endregion

        /// <summary>
        /// Raises the <see cref="E:System.Web.UI.Control.Load"></see> event.
        /// </summary>
        /// <param name="e">The <see cref="EventArgs"></see> object that contains the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The header HTML and the help menu are rebuilt on every load, postbacks included, so
            // FirstLevelItem is always set before rendering.
            this.InitializeFirstLevelItems();
        }

        /// <summary>
        /// Initializes the first level items.
        /// </summary>
        private void InitializeFirstLevelItems()
        {
            // The quit dialog starts hidden on each load. It is shown again only when the
            // member-area node is rendered for a user who is not signed in.
            this.dwcQuitConfirm.Visible = false;

            // Gets the group node.
            var groupNode = SelvivikSiteMapProvider.GetSiteMapNodeGroupRoot(SiteMapNodeKey.NavigationHeader);
            // With no navigation group or no children, FirstLevelItem stays null and the help
            // properties stay unset. The markup must cope with both.
            if (groupNode == null || groupNode.ChildNodes.Count == 0)
            {
                return;
            }

            // Ge the url resolver.
            var urlResolver = SiteMap.Provider as SelvivikSiteMapProvider;
            // The runtime URL of each node can only be resolved through the custom provider, so
            // nothing is built when another provider is configured.
            if (urlResolver == null)
            {
                return;
            }

            // Product settings are looked up for the current learning session. They decide which
            // nodes are visible and whether the options entry appears.
            var productSettings =
                BpProduct.Instance.GetProductSettings(
                    UserContext.InterfaceCulture, new SelvivikId(UserSession.GetSession(SessionType.Learning)));

            var itemBuilder = new StringBuilder();

            // Get the child nodes css from parameter.
            for (var i = 0; i < groupNode.ChildNodes.Count; i++)
            {
                var node = groupNode.ChildNodes[i] as SelvivikSiteMapNode;

                // The options entry is skipped when the user is not signed in or the product hides
                // options. The && binds tighter than ||, so this reads: null node, or (not allowed
                // to see options and this is the options node).
                if (node == null || 
                    (!UserContext.UserAuthenticated || !productSettings.ShowOptions) && node.Key == SiteMapNodeKey.NavigationOptions.ToString())
                {
                    continue;
                }

                // Each node's own visibility rules for this product are checked after the options
                // rule.
                if (!SelvivikSiteMapNode.GetSiteMapNodeVisible(node, productSettings))
                {
                    continue;
                }

                // Gets the new button id, as the element id.
                var uniqueId = Guid.NewGuid().ToString("N");

                // Gets the node title.
                var text = node.Title;

                // Gets the node css
                var itemCss = node.GetAttribute(FIRST_LEVEL_ITEM_CSS_ATTRIBUTE);
                var linkCss = node.GetAttribute(FIRST_LEVEL_LINK_CSS_ATTRIBUTE);

                // Gets the link target.
                var target = node.LinkTarget;
                // The attribute text is built with a leading space so that an empty target leaves
                // no stray attribute in the format.
                if (!string.IsNullOrEmpty(target))
                {
                    target = " target=\"" + target + "\"";
                }
                
                // Gets the link address.
                var href =
                    string.IsNullOrEmpty(node.Url)
                    ? string.Empty : " href=\"" + this.ResolveUrl(urlResolver.GetRuntimeSiteMapNodeUrl(node)) + "\" ";

                var onclick = string.Empty;

                // The help node gets the popup menu. Its id, selected CSS and link CSS are exposed
                // so page script can restore the button state when the menu closes.
                if (node.Key == SiteMapNodeKey.NavigationHelp.ToString())
                {
                    // Initialize the popup menu.
                    this.InitializeGlobalHelp(uniqueId, node, productSettings);

                    this.SelectedHelpCss = node.GetAttribute(SELECTED_CSS_ATTRIBUTE_NAME);

                    this.GlobalHelpButtonId = uniqueId;

                    this.GlobalHelpButtonCss = linkCss;

                    // ClientID is read after the menu has been configured. The onclick script
                    // refers to the menu by this id.
                    this.GlobalHelpMenuId = this.mnuGlobalHelp.ClientID;

                    // Clicking shows the popup at offset 0,0 from its berth element and switches
                    // the button to the selected CSS class.
                    onclick = string.Format(
                        CultureInfo.InvariantCulture,
                        SHOW_MENU_JS_FORMAT,
                        this.mnuGlobalHelp.ClientID,
                        uniqueId,
                        this.SelectedHelpCss);
                }
                else if (node.Key == SiteMapNodeKey.NavigationMemberArea.ToString())
                {
                    // A signed-in user gets a postback to this control with the "change" argument,
                    // which RaisePostBackEvent handles by clearing the login.
                    if (UserContext.UserAuthenticated)
                    {
                        onclick = string.Format(
                            CultureInfo.InvariantCulture,
                            CHANGE_ACCOUNT_JS_FORMAT,
                            this.UniqueID,
                            CHANGE_ACCOUNT_EVENT_ARGUMENTS);
                    }
                    else
                    {
                        // A user who is not signed in sees this item as Quit instead. The click
                        // opens the confirmation dialog rather than posting back.
                        this.dwcQuitConfirm.Visible = true;
                        string confirmMessage = Selvivik.TellMeMore.Localization.LocalizationUtility.GetResourceString(QUIT_CONFIRM_MESSAGE_KEY);
                        // The course name comes from settings for the current UI culture with an
                        // empty id, not from the learning session used above.
                        ProductSettings settings = BpProduct.Instance.GetProductSettings(CultureInfo.CurrentUICulture.Name, SelvivikId.Empty);
                        // The message is formatted with the current UI culture because it is shown
                        // to the user.
                        this.dwcQuitConfirm.Text = string.Format(CultureInfo.CurrentUICulture, confirmMessage, settings.CourseName);
                        
                        text = Selvivik.TellMeMore.Localization.LocalizationUtility.GetResourceString(QUIT_STRING_KEY);
                        // On OK, the dialog clicks the TMM browser's close link, whose id is
                        // TmmBrowserQuitId.
                        this.dwcQuitConfirm.OkButtonClientFunction = CLOSE_TMM_BROWSER_JS;

                        // QUIT_JS_FORMAT has only {0}, so the extra argument has no effect on the
                        // output.
                        onclick = string.Format(
                            CultureInfo.InvariantCulture,
                            QUIT_JS_FORMAT,
                            this.dwcQuitConfirm.ClientID,
                            CHANGE_ACCOUNT_EVENT_ARGUMENTS);
                    }
                }

                // Format slots: {0} id, {1} item CSS, {2} link CSS, {3} href, {4} text, {5}
                // onclick, {6} target. The title text is inserted without HTML encoding.
                itemBuilder.Append(
                    string.Format(
                        CultureInfo.InvariantCulture,
                        FIRST_LEVEL_ITEM_FORMAT,
                        uniqueId,
                        itemCss,
                        linkCss,
                        href,
                        text,
                        onclick,
                        target));
            }

            // Save the data.
            this.FirstLevelItem = itemBuilder.ToString();
        }

        /// <summary>
        /// Initializes the global help.
        /// </summary>
        /// <param name="berthId">The id of the element to give relative redirection.</param>
        /// <param name="node">The site map node.</param>
        /// <param name="settings">The product settings.</param>
        private void InitializeGlobalHelp(
            string berthId, 
            SelvivikSiteMapNode node, 
            ProductSettings settings)
        {
            // The menu is positioned below the help button, using the button's per-request id.
            this.mnuGlobalHelp.RelativeBerthAimClientId = berthId;

            this.mnuGlobalHelp.BerthPosition = BerthPosition.Below;

            this.mnuGlobalHelp.CssClass = node.GetAttribute(FIRST_LEVEL_CHILD_MENU_CSS_ATTRIBUTE);

            var selectedDiscipline = true;

            // Determine whether there is selected discipline or not.
            if (string.IsNullOrEmpty(UserSession.GetSession(SessionType.Learning)))
            {
                // With no learning session there is no selected discipline, which hides the
                // document entry below.
                selectedDiscipline = false;
            }

            // Determine whether to show the activation menu item or not.
            var showActivation = true;

            // Activation entries appear only for products that must be activated. For those, the
            // ShowActivationSubMenu app setting can turn them off.
            if (settings.MustActivate)
            {
                // Gets the setting from whether to show activation sub menu from web.config.
                var activationVisibilityString
                    = ConfigurationManager.AppSettings[SHOW_ACTIVATION_SUB_MENU_SETTING_KEY];
                if (!string.IsNullOrEmpty(activationVisibilityString))
                {
                    // Convert.ToBoolean accepts only "True" or "False", in any case. Any other
                    // non-empty value throws a FormatException here.
                    showActivation
                        = Convert.ToBoolean(activationVisibilityString, CultureInfo.InvariantCulture);
                }
            }
            else
            {
                showActivation = false;
            }

            // Initialize menu *******************************************************************
            // Will clear old item first, when [First time loaded] or [Culture switched]
            if (this.mnuGlobalHelp.IsFirstTimeLoaded || ((this.Page as BasePage).IsCultrueSwitched))
            {
                // Menu items are rebuilt only on first load or after a culture switch. At other
                // times the existing items are kept, so changes in sign-in state or discipline
                // between postbacks do not refresh them. The page must be a BasePage.
                this.mnuGlobalHelp.Items.Clear();
                this.GetGlobalHelpItems(
                    this.mnuGlobalHelp.Items, 
                    node, 
                    settings, 
                    showActivation, 
                    selectedDiscipline);
            }
            // Initialize menu *******************************************************************
        }

        /// <summary>
        /// Gets the global help items.
        /// </summary>
        /// <param name="items">The items.</param>
        /// <param name="node">The node.</param>
        /// <param name="settings">The settings.</param>
        /// <param name="showActivation">if set to <c>true</c> will show the activation items.</param>
        /// <param name="selectedDiscipline">
        /// If set to <c>true</c> will show the document menu, otherwise only documentation item will shown.
        /// </param>
        private void GetGlobalHelpItems(
            Collection<PopupMenuItem> items, 
            SelvivikSiteMapNode node, 
            ProductSettings settings, 
            bool showActivation, 
            bool selectedDiscipline)
        {
            // Hide activatioin when this is not a self activate product.
            if (!settings.MustActivate
                && node.Key == SiteMapNodeKey.NavigationHelpActivation.ToString())
            {
                // When this node is the activation node and the product needs no activation, its
                // whole subtree is dropped.
                return;
            }

            // Get the url resolver.
            var provider = SiteMap.Provider as SelvivikSiteMapProvider;
            // Without the custom provider no item URLs can be resolved, so this level adds
            // nothing.
            if (provider == null)
            {
                return;
            }

            for (var i = 0; i < node.ChildNodes.Count; i++)
            {
                var helpNode = node.ChildNodes[i] as SelvivikSiteMapNode;

                // An activation child is skipped when activation is not shown, so none of its
                // children are built either.
                if (helpNode.Key == SiteMapNodeKey.NavigationHelpActivation.ToString() && !showActivation)
                {
                    continue;
                }

                // An item is created for every child, but it is added only if it passes the checks
                // below.
                var menuItem = new PopupMenuItem();

                // Create sub items recursively.
                if (helpNode != null)
                {
                    if (!SelvivikSiteMapNode.GetSiteMapNodeVisible(helpNode, settings))
                    {
                        continue;
                    }

                    // Menu items navigate directly. They never post back.
                    menuItem.UsePostBack = false;

                    // Adds splitter before tutorial
                    if (helpNode.Key == SiteMapNodeKey.NavigationHelpTutorial.ToString())
                    {
                        // The tutorial item carries a separator flag, which puts a splitter before
                        // it.
                        menuItem.IsSeparator = true;
                    }

                    // Show document menu only when the user is authenticated and a discipline is selected.
                    if (helpNode.Key == SiteMapNodeKey.NavigationHelpDocument.ToString() 
                        && (!UserContext.UserAuthenticated || selectedDiscipline == false))
                    {
                        continue;
                    }

                    menuItem.Text = helpNode.TitleWithPrefix;

                    var itemCss = helpNode.GetAttribute(FIRST_LEVEL_ITEM_CSS_ATTRIBUTE);

                    if (!string.IsNullOrEmpty(itemCss))
                    {
                        menuItem.CssClass = itemCss;
                    }

                    // Only nodes with a URL become links. The rest are plain text entries that may
                    // still hold sub items.
                    if (!string.IsNullOrEmpty(helpNode.Url))
                    {
                        menuItem.IsLink = true;

                        menuItem.LinkHref = this.ResolveUrl(provider.GetRuntimeSiteMapNodeUrl(helpNode));

                        menuItem.LinkTarget = helpNode.LinkTarget;
                    }

                    // PDF targets are tagged with rel "pdf" so client code can handle them
                    // differently.
                    if (helpNode.IsPdfFile)
                    {
                        menuItem.LinkRelationship = "pdf";
                    }

                    // The item is added before recursing, so children are attached to the item's
                    // own Items collection and the order follows the site map.
                    items.Add(menuItem);

                    if (helpNode.ChildNodes.Count > 0)
                    {
                        this.GetGlobalHelpItems(
                            menuItem.Items, 
                            helpNode,
                            settings,
                            showActivation,
                            selectedDiscipline);
                    }
                }
            }
        }

        /// <summary>
        /// When implemented by a class, enables a server control to process an event raised when a form is posted to the server.
        /// </summary>
        /// <param name="eventArgument">A <see cref="T:System.String"></see> that represents an optional event argument to be passed to the event handler.</param>
        public void RaisePostBackEvent(string eventArgument)
        {
            // Any other argument is ignored. Only "change" is produced by this control's scripts.
            if (eventArgument == CHANGE_ACCOUNT_EVENT_ARGUMENTS)
            {
                try
                {
                    // A presentation error while clearing the login is passed to the shared
                    // handler instead of failing the request.
                    CommonUtility.ClearLoginInformation();
                }
                catch (PresentationException ex)
                {
                    // Change account
                    ExceptionHandler.HandleException(ex);
                }
            }
        }
    }
}
