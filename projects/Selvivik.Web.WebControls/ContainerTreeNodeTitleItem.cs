using System.Collections.ObjectModel;

namespace Selvivik.Web.WebControls
{
    /// <summary>
    /// Container tree Node title item.
    /// </summary>
    [HtmlTemplateResource("Selvivik.Web.WebControls.ContainerTree.html.ContainerTreeNodeTitleItem.htm", "Selvivik.Web.WebControls")]
    public class ContainerTreeNodeTitleItem
    {
        /// <summary>
        /// Title items collection
        /// </summary>
        public Collection<IContainerTreeNodeTitleItem> Items
        {
            get
            {
                return _items;
            }
        }

        /// <summary>
        /// Title items.
        /// </summary>
        private Collection<IContainerTreeNodeTitleItem> _items = new Collection<IContainerTreeNodeTitleItem>();
    }
}
