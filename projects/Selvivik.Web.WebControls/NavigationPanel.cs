/*
 * Builds at most two NavigationBar rows from the site map during OnLoad and renders them inside
 * one div. InitializeNavigationBars walks the tree from SiteMap.RootNode, creating the primary bar
 * for level 0 and one shared secondary bar for level 1, and links the second as the first one's
 * Child. Only after that linking is the root node assigned to the primary bar, so the cells it
 * builds can pass the active node down to the secondary bar.
 */
using System.Collections.ObjectModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Selvivik.Web.WebControls
{
    [ToolboxData("<{0}:NavigationPanel runat=\"server\"> </{0}:NavigationPanel>")]
    public class NavigationPanel : CompositeControl
    {
        #region Constant
        // Site Map Hierarchy Index
        private const int  HIERARCHY_INDEX_FIRST = 0;

        // Css Class Names
        private const string CSSCLASS_NAVIBAR_PRIMARY = "primaryNaviBar";

        private const string CSSCLASS_NAVIBAR_SECONDARY = "secondaryNaviBar";

        #endregion

        #region Instance Variable

        // using generic type to hold a collection of navigation child bar.
        private Collection<NavigationBar> _navigationBarsList = new Collection<NavigationBar>();

        private void CreateNavigationBarsFromSiteMap()
        {
            InitializeNavigationBars(HIERARCHY_INDEX_FIRST, 
                                        null,
                                        SiteMap.RootNode);
            if (_navigationBarsList.Count > 0)
            {
                INavigationBar firstLevelBar = _navigationBarsList[0];
                firstLevelBar.SiteMapNode = SiteMap.RootNode;
            }
        }

        /// <summary>
        /// Recursively initialises the navigation bars.
        /// </summary>
        /// <param name="hierarchyIndex"></param>
        /// <param name="parentNavigationBar"></param>
        /// <param name="navigationResourceNode"></param>
        private void InitializeNavigationBars(int hierarchyIndex, INavigationBar parentNavigationBar, SiteMapNode navigationResourceNode)
        {
            // Stops at leaves and below level 1. Example: root, A, A1: level 0 makes the primary
            // bar, A at level 1 makes the secondary bar, and A1 at level 2 returns here; if no
            // level-1 node has children, no secondary bar is made.
            if (navigationResourceNode.ChildNodes.Count == 0 || hierarchyIndex > 1)
                return;

            INavigationBar currentNaviBar;
            // Bars are added in level order, so a level equal to the current count means this
            // level has no bar yet; later siblings at the same level reuse the existing one.
            if (hierarchyIndex == _navigationBarsList.Count)
            {
                // first time initialisation
                currentNaviBar = AddNavigationBar(hierarchyIndex);
                if (parentNavigationBar != null)
                {
                    parentNavigationBar.Child = currentNaviBar;
                }
            }
            else
            {
                currentNaviBar = _navigationBarsList[hierarchyIndex];
            }
            foreach (SiteMapNode node in navigationResourceNode.ChildNodes)
            {
                // On a first request, if the current page is a direct child of this node, the walk
                // below this node ends here, so no deeper bar is created from it.
                if (node == SiteMap.CurrentNode && Page.IsPostBack == false)
                    return;
            }
            foreach (SiteMapNode childNavigationBarResource in navigationResourceNode.ChildNodes)
            {
                InitializeNavigationBars(hierarchyIndex + 1, currentNaviBar,  childNavigationBarResource);
            }
        }

        private INavigationBar AddNavigationBar(int hierarchyIndex)
        {
            INavigationBar newNavigationBar = AddNavigationBar();
            // Level 0 gets the primary class, any other level the secondary class.
            if (hierarchyIndex == HIERARCHY_INDEX_FIRST)
            {
                newNavigationBar.SetCssClass(CSSCLASS_NAVIBAR_PRIMARY);
            }
            else
            {
                newNavigationBar.SetCssClass(CSSCLASS_NAVIBAR_SECONDARY);
            }
            return newNavigationBar;
        }

        #endregion

        /// <summary>
        /// The public variant adds a bar to the list without a css class or Child linking.
        /// </summary>
        public NavigationBar AddNavigationBar()
        {
            NavigationBar childNavigationBar = new NavigationBar();
            _navigationBarsList.Add(childNavigationBar);
            return childNavigationBar;
        }
        
        #region System Events

        protected override void CreateChildControls()
        {
            // Clearing first keeps a repeated call from adding the bars twice.
            Controls.Clear();
            foreach (NavigationBar bar in _navigationBarsList)
            {
                Controls.Add(bar);
            }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            foreach (NavigationBar bar in _navigationBarsList)
            {
                bar.RenderControl(writer);
            }
            writer.RenderEndTag();
        }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);

            // Bars exist only after this call, so when Controls is still empty they are added as
            // child controls right after.
            CreateNavigationBarsFromSiteMap();
            
            if (this.Controls.Count == 0)
                CreateChildControls();
        }
        
        #endregion

    }
}
