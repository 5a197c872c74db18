namespace Selvivik.TellMeMore.Web
{
    using System;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Threading;
    using System.Web;
    using Selvivik.TellMeMore.BusinessData.Product;
    using Selvivik.TellMeMore.BusinessProcesses.Product;
    using Selvivik.TellMeMore.Entry;
    using Selvivik.TellMeMore.Localization;
    using static Selvivik.TellMeMore.Paths;
    using Selvivik.TellMeMore.Security;
    using Selvivik.TellMeMore.Web.Common;
    using Selvivik.Web.WebControls;

    /// <summary>
    /// The control that contains the legal menu
    /// </summary>
    public class LegalInformationBar : UserControl
    {
        /// <summary>
        /// The id of the element the legal menu is placed against
        /// </summary>
        private const string LEGAL_MENU_RELATIVE_BERTH_ELEMENT_ID = "legalInformationMenuBerthElement";

        /// <summary>
        /// The node selected css
        /// </summary>
        private const string SELECTED_CSS_ATTRIBUTE_NAME = "selectedCss";

        /// <summary>
        /// The product documentation
        /// </summary>
        private ProductDocumentation _productDocuments;

        #region UI elements

        /// <summary>
        /// Legal item popup menu
        /// </summary>
        protected PopupMenu mnuLegalInformation;

        #endregion

        #region Public properties

        /// <summary>
        /// Gets the menu id.
        /// </summary>
        /// <value>The menu id.</value>
        public string MenuId
        {
            // Falls back to an empty string so the markup can render before the menu control
            // exists.
            get { return this.mnuLegalInformation == null ? string.Empty : this.mnuLegalInformation.ClientID; }
        }

        /// <summary>
        /// Gets the product documents.
        /// </summary>
        /// <value>The product documents.</value>
        public ProductDocumentation ProductDocuments
        {
            get
            {
                // Documentation is fetched once per control instance and cached for the rest of
                // the request.
                if (null == this._productDocuments)
                {
                    var culture = UserContext.InterfaceCulture;
                    // When no interface culture has been set, the thread's UI culture is used to
                    // pick the documents' language.
                    if (string.IsNullOrEmpty(culture))
                    {
                        culture = Thread.CurrentThread.CurrentUICulture.Name;
                    }

                    this._productDocuments = BpProduct.Instance.GetProductDocumentation(culture);
                }

                return this._productDocuments;
            }
        }

        /// <summary>
        /// Gets or sets the selected CSS.
        /// </summary>
        /// <value>The selected CSS.</value>
        public string SelectedCss { get; set; }
        
        #endregion

        /// <summary>
        /// Gets the menu target element id.
        /// </summary>
        /// <value>The menu target element id.</value>
        public string MenuTargetElementId
        {
            // The page markup must contain an element with this fixed id for the menu to attach
            // to.
            get { return LEGAL_MENU_RELATIVE_BERTH_ELEMENT_ID; }
        }

        /// <summary>
        /// Gets the button text.
        /// </summary>
        /// <value>The button text.</value>
        public string ButtonText
        {
            // Read on each access, so the text follows the current culture.
            get { return LocalizationUtility.GetResourceString("STR_FOOTER_INFO_MENU"); }
        }

        /// <summary>
        /// Gets the display.
        /// </summary>
        /// <value>The display.</value>
        public string Display {get; private set;}

        /// <summary>
        /// Raises the <see cref="E:System.Web.UI.Control.Load"></see> event.
        /// </summary>
        /// <param name="e">The <see cref="EventArgs"></see> object that contains the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.InitializeLegalMenu();
        }

        /// <summary>
        /// Initializes the legal menu.
        /// </summary>
        private void InitializeLegalMenu()
        {
            // Without the legal group node the menu stays empty and Display stays null.
            var groupNode = SelvivikSiteMapProvider.GetSiteMapNodeGroupRoot(SiteMapNodeKey.LegalInformation);
            if (groupNode == null)
            {
                return;
            }

            // Items are cleared on every load, unlike the help menu, so the list always matches
            // the current culture and documents.
            this.mnuLegalInformation.Items.Clear();

            this.GetLegalItems(this.mnuLegalInformation.Items, groupNode);

            // The menu opens above its anchor and is right-aligned with it, because it sits in the
            // footer.
            this.mnuLegalInformation.BerthPosition = BerthPosition.AboveRightAlign;

            this.mnuLegalInformation.RelativeBerthAimClientId = this.MenuTargetElementId;

            // The selected CSS is read from the group node, not from a child.
            this.SelectedCss = groupNode.GetAttribute(SELECTED_CSS_ATTRIBUTE_NAME);
        }

        /// <summary>
        /// Gets the legal items.
        /// </summary>
        /// <param name="items">The items.</param>
        /// <param name="node">The node.</param>
        private void GetLegalItems(Collection<PopupMenuItem> items, SelvivikSiteMapNode node)
        {
            // Tracks whether any item was added. If none was, the whole menu block is hidden.
            bool rowInsered = false;

            var urlResolver = SiteMap.Provider as SelvivikSiteMapProvider;
            if (urlResolver == null)
            {
                return;
            }

            // Collect items one by one.
            for (var i = 0; i < node.ChildNodes.Count; i++)
            {
                var item = new PopupMenuItem();
                var languageNode = node.ChildNodes[i] as SelvivikSiteMapNode;

                // only add not empty row
                if (((null != languageNode) && (this.GetItemVisibility(languageNode.Key))) && (!languageNode.LinkToInexistentFile))
                {
                    rowInsered = true;
                    item.UsePostBack = false;
                    item.Text = languageNode.TitleWithPrefix;

                    if (!string.IsNullOrEmpty(languageNode.Url))
                    {
                        item.IsLink = true;
                        // The link is taken from the runtime site map URL. The document URL only
                        // decides visibility.
                        item.LinkHref = this.ResolveUrl(urlResolver.GetRuntimeSiteMapNodeUrl(languageNode));
                    }

                    if (languageNode.IsPdfFile)
                    {
                        item.LinkRelationship = "pdf";
                    }

                    items.Add(item);
                }
            }

            if (rowInsered)
            {
                // These values are used directly as a CSS display value. The value "None" works
                // because CSS keywords are case-insensitive.
                this.Display = "block";
            }
            else
            {
                this.Display = "None";
            }
        }

        /// <summary>
        /// Gets the item visibility.
        /// </summary>
        /// <param name="siteMapNodeKey">The site map node key.</param>
        /// <returns>Wheter the node should be visible or not.</returns>
        private bool GetItemVisibility(string siteMapNodeKey)
        {
            // Only the four guide keys can become visible. Any other key keeps the empty URL and
            // is hidden.
            string url = string.Empty;

            // Lesson guide
            if (siteMapNodeKey == SiteMapNodeKey.LegalInformationLessonGuide.ToString() &&
                this.ProductDocuments.Url.ContainsKey(DocumentationType.LessonGuide))
            {
                url = this.ProductDocuments.Url[DocumentationType.LessonGuide];
            }
            else if (siteMapNodeKey == SiteMapNodeKey.LegalInformationMethodGuide.ToString() &&
                this.ProductDocuments.Url.ContainsKey(DocumentationType.MethodGuide))
            {
                url = this.ProductDocuments.Url[DocumentationType.MethodGuide];
            }
            else if (siteMapNodeKey == SiteMapNodeKey.LegalInformationTechnicalGuide.ToString() &&
                this.ProductDocuments.Url.ContainsKey(DocumentationType.HowToGetMyActivationKey))
            {
                url = this.ProductDocuments.Url[DocumentationType.HowToGetMyActivationKey];
            }
            else if (siteMapNodeKey == SiteMapNodeKey.LegalInformationUsersGuide.ToString() &&
                this.ProductDocuments.Url.ContainsKey(DocumentationType.UserGuide))
            {
                url = this.ProductDocuments.Url[DocumentationType.UserGuide];
            }

            // A document entry that is present but empty also counts as missing.
            if (string.IsNullOrEmpty(url))
            {
                return false;
            }

            return true;
        }
    }
}
