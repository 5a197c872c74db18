/*
 * Builds and renders one row of tab navigation from a site map node. Setting SiteMapNode rebuilds
 * one NavigationCell per child node and styles each by its place in the row. Leaf children become
 * plain links, while children with their own children become postback buttons whose Click
 * activates that cell. A cell whose node is, or contains, the current site map node starts active,
 * and the node behind an active cell is handed to the Child bar, so Child must be assigned before
 * SiteMapNode for that to reach it. Render writes the cells as list items of one ul.
 */
using System.Collections.ObjectModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Selvivik.Web.WebControls
{
    public class NavigationBar : CompositeControl, INavigationBar
    {
        #region enum

        private enum NavigationCellPosition
        {
            First,
            Middle,
            Last,
        }

        #endregion

        #region Const
        /// <summary>
        /// The first and last cells use the same class whether active or not, so only middle cells
        /// change class when activated.
        /// </summary>
        private const string FIRST_ACTIVE_CLASS = "home";

        private const string MIDDLE_ACTIVE_CLASS = "middleSelected";

        private const string LAST_ACTIVE_CLASS = "learning";

        private const string FIRST_INACTIVE_CLASS = "home";

        private const string MIDDLE_INACTIVE_CLASS = "middleNotSelected";

        private const string LAST_INACTIVE_CLASS = "learning";

        #endregion

        private SiteMapNode _naviBarResourceNode;

        /// <summary>
        /// Cells built from the current node; cleared and refilled each time SiteMapNode is set,
        /// and read by CreateChildControls, Render and the click handler.
        /// </summary>
        private Collection<NavigationCell> naviCellCollection = new Collection<NavigationCell>();

        private INavigationBar _childNaviBar;

        private string _cssClass = string.Empty;

        private void InitializeTabButtons()
        {
            if (_naviBarResourceNode == null)
                return;
            // Clearing first lets a later SiteMapNode assignment replace the row instead of
            // appending to it; a null node returns above and leaves the old cells in place.
            this.naviCellCollection.Clear();

            NavigationCellPosition cellPosition;
            int childIndex = 0;
            int childCount = _naviBarResourceNode.ChildNodes.Count;
            foreach (SiteMapNode node in _naviBarResourceNode.ChildNodes)
            {
                // Index 0 is tested first, so three children get First, Middle, Last, two children
                // get First, Last, and a single child is First.
                if (childIndex == 0)
                {
                    cellPosition = NavigationCellPosition.First;
                }
                else if ((childIndex + 1) == childCount)
                {
                    cellPosition = NavigationCellPosition.Last;
                }
                else
                {
                    cellPosition = NavigationCellPosition.Middle;
                }
                CreateNavigationCell(node, cellPosition);
                childIndex++;
            }
        }

        private void CreateNavigationCell(SiteMapNode node, NavigationCellPosition cellPosition)
        {
            NavigationCell naviCell = new NavigationCell();
            naviCell.SiteMapNode = node;
            naviCell.SetText(node.Title);

            switch (cellPosition)
            {
                case NavigationCellPosition.First:
                    naviCell.SetActiveCssClass(FIRST_ACTIVE_CLASS);
                    naviCell.SetInactiveCssClass(FIRST_INACTIVE_CLASS);
                    break;
                case NavigationCellPosition.Last:
                    naviCell.SetActiveCssClass(LAST_ACTIVE_CLASS);
                    naviCell.SetInactiveCssClass(LAST_INACTIVE_CLASS);
                    break;
                default:
                    naviCell.SetActiveCssClass(MIDDLE_ACTIVE_CLASS);
                    naviCell.SetInactiveCssClass(MIDDLE_INACTIVE_CLASS);
                    break;
            }

            // A leaf only navigates to its Url; a node with children gets its Url as control ID,
            // which NavigationCell_Click later matches, and posts back to fill the child bar.
            if (node.ChildNodes.Count == 0)
            {
                naviCell.SetNavigateHref(node.Url);
            }
            else
            {
                naviCell.ControlId = node.Url;
                naviCell.Click += NavigationCell_Click;
            }
            // Every cell starts inactive so that only InitializeChildBar or a click can switch it
            // on.
            naviCell.SetActive(false);

            InitializeChildBar(naviCell, node);

            this.naviCellCollection.Add(naviCell);
        }

        private void SetChildSiteMapNode(SiteMapNode node)
        {
            if (Child != null)
            {
                Child.SiteMapNode = node;
            }
        }

        /// <summary>
        /// This is a treat to save the server resource.
        /// The server will only generate the needed child navigation bar.
        /// </summary>
        /// <param name="objButton"></param>
        /// <param name="sourceNode"></param>
        private void InitializeChildBar(INavigationCell objButton, SiteMapNode sourceNode)
        {
            // Generally this wont happen, but if the server did not has a site map node, 
            // the application will have the problem.
            if (SiteMap.CurrentNode == null)
                return;
            // if the sourceNode contains the current Site Map Node then
            // it will be automatically set as the current active button
            if (sourceNode.GetAllNodes().Contains(SiteMap.CurrentNode))
            {
                // SiteMapNode.GetAllNodes returns descendants only, so this branch activates a
                // cell whose subtree holds the current page.
                objButton.SetActive(true);
                SetChildSiteMapNode(sourceNode);
            }

            // The node itself is not among its descendants, so a direct Url match with the current
            // page is checked separately; if both hold, the same activation simply runs twice.
            if (SiteMap.CurrentNode.Url.Equals(sourceNode.Url))
            {
                objButton.SetActive(true);
                SetChildSiteMapNode(sourceNode);
            }
        }

        #region System Trigger Event

        /// <summary>
        /// Deactivates every cell, then reactivates the one whose ControlId (the node Url set in
        /// CreateNavigationCell) equals the sender's and hands that cell's node to the child bar.
        /// Example: clicking the cell for /a.aspx leaves only that cell with its active class.
        /// </summary>
        protected void NavigationCell_Click(object sender, System.EventArgs e)
        {
            string cellId = ((NavigationCell)sender).ControlId;
            SiteMapNode thisNode;
            foreach (NavigationCell navigationCell in naviCellCollection)
            {
                navigationCell.SetActive(false);
                if (cellId.Equals(navigationCell.ControlId))
                {
                    navigationCell.SetActive(true);
                    thisNode = navigationCell.SiteMapNode;
                    SetChildSiteMapNode(thisNode);
                }
            }
        }

        #endregion
        
        #region System Events

        /// <summary>
        /// Adds the cells to Controls so they take part in the page life cycle and can receive
        /// their postback; Render still draws them from the collection.
        /// </summary>
        protected override void CreateChildControls()
        {
            foreach(NavigationCell cell in naviCellCollection)
            {
                this.Controls.Add(cell);
            }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // The class stays empty until SetCssClass is called with a non-empty value.
            writer.AddAttribute(HtmlTextWriterAttribute.Class, _cssClass, false);
            writer.RenderBeginTag(HtmlTextWriterTag.Ul);
            foreach (NavigationCell cell in naviCellCollection)
            {
                writer.RenderBeginTag(HtmlTextWriterTag.Li);
                cell.RenderControl(writer);
                writer.RenderEndTag();
            }
            writer.RenderEndTag();
        }
        #endregion

        #region Properties

        public SiteMapNode SiteMapNode
        {
            get { return _naviBarResourceNode; }
            // Assigning rebuilds the cells at once, so activation depends on Child and
            // SiteMap.CurrentNode as they are at that moment.
            set
            {
                _naviBarResourceNode = value;
                InitializeTabButtons();
            }
        }

        public INavigationBar Child
        {
            get { return _childNaviBar; }
            set { _childNaviBar = value; }
        }

        #endregion

        #region Client Method Section

        public void SetCssClass(string cssClass)
        {
            // An empty string is ignored and keeps the previous class; a null argument would throw
            // on Length.
            if (cssClass.Length > 0)
            {
                _cssClass = cssClass;
            }
        }
        #endregion
    }
}
