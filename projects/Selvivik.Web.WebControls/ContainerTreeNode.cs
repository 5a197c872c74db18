using System;
using System.Collections.ObjectModel;

namespace Selvivik.Web.WebControls
{
    /// <summary>
    /// The container tree node of ContainerTree.
    /// </summary>
    [HtmlTemplateResource("Selvivik.Web.WebControls.ContainerTree.html.ContainerTreeNode.htm", "Selvivik.Web.WebControls")]
    public class ContainerTreeNode
    {
        #region Public Properties
        /// <summary>
        /// Node collection.
        /// </summary>
        public Collection<ContainerTreeNode> Nodes
        {
            get
            {
                return _nodes;
            }
        }

        /// <summary>
        /// Title items collection
        /// </summary>
        public Collection<ContainerTreeNodeTitleItem> TitleItems
        {
            get
            {
                return _titleItems;
            }
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Node id.
        /// </summary>
        public string NodeId
        {
            get;
            set;
        }

        /// <summary>
        /// Index number in the same level.
        /// </summary>
        public int Index
        {
            get;
            set;
        }

        /// <summary>
        /// Expanded or collapse.
        /// </summary>
        public bool Expanded
        {
            get;
            set;
        }

        /// <summary>
        /// Display the child nodes.
        /// </summary>
        public string DisplayChildNodes
        {
            get;
            set;
        }
        #endregion

        #region Non-Public Variables
        /// <summary>
        /// Title items.
        /// </summary>
        Collection<ContainerTreeNodeTitleItem> _titleItems = new Collection<ContainerTreeNodeTitleItem>();

        /// <summary>
        /// Child nodes
        /// </summary>
        Collection<ContainerTreeNode> _nodes = new Collection<ContainerTreeNode>();
        #endregion
    }
}
