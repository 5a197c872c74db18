/*
 * Server-side tree control whose settings are passed to a client script component.
 * CreateChildControls walks every node depth first, parents before children. For each node it
 * assigns a NodeId made from its parent's id plus a two-digit index, sets its initial expanded
 * state and display style from AllowExpanded and ExpandedAll, and adds the id to the
 * comma-separated ItemIdArray. OnPreRender then registers the script descriptors, so the client
 * receives the flags and ItemIdArray through the ClientPropertyName mappings.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Web.UI;
using AjaxControlToolkit;

namespace Selvivik.Web.WebControls
{
    /// <summary>
    /// Container tree control.
    /// </summary>
    [ToolboxData("<{0}:ContainerTree runat=server></{0}:ContainerTree>")]
    [HtmlTemplateResource("Selvivik.Web.WebControls.ContainerTree.html.ContainerTree.htm", "Selvivik.Web.WebControls")]
    [ClientScriptResource("Selvivik.Web.WebControls.ContainerTree", "Selvivik.Web.WebControls.ContainerTree.js.ContainerTree.js")]
    public class ContainerTree : AjaxScriptControlBase
    {
        #region Public Methods
        /// <summary>
        /// The tree nodes.
        /// </summary>
        public Collection<ContainerTreeNode> Nodes
        {
            get
            {
                // Returns the live collection; top-level nodes are added to it directly, and
                // NodeId values are assigned later in CreateChildControls.
                return _nodes;
            }
        }
        #endregion

        #region Map to Client
        /// <summary>
        /// Expanded all node.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("expandedAll")]
        public bool ExpandedAll
        {
            // Only read on the server when AllowExpanded is true. It then chooses between all
            // nodes expanded ("block") and all collapsed ("none").
            get;
            set;
        }

        /// <summary>
        /// Can expanded sub nodes.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("allowExpanded")]
        public bool AllowExpanded
        {
            // When false, every node is forced to expanded with its children displayed, whatever
            // ExpandedAll says.
            get;
            set;
        }

        /// <summary>
        /// Selected node expanded when index changed.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("selectedNodeExpanded")]
        public bool SelectedNodeExpanded
        {
            // Not read by the server code here; only passed to the client component.
            get;
            set;
        }

        /// <summary>
        /// Expanded selected node and folded others.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("selectedNodeExpandedAndOthersFolded")]
        public bool SelectedNodeExpandedAndOthersFolded
        {
            get;
            set;
        }

        /// <summary>
        /// The all item id array.
        /// </summary>
        [ClientPropertyName("itemIdArray")]
        [ExtenderControlProperty]
        public string ItemIdArray
        {
            // CreateChildControls appends to whatever value is already here rather than resetting
            // it, so any preset ids stay at the front of the list.
            get;
            set;
        }

        #endregion

        #region Page Pipe Events
        /// <summary>
        /// Override OnPreRender to register our script descriptor with the ScriptManager.
        /// </summary>
        /// <param name="e">Not used.</param>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            ScriptManager.RegisterScriptDescriptors(this);
        }

        /// <summary>
        /// Create child controls.
        /// </summary>
        protected override void CreateChildControls()
        {
            if (Nodes != null)
            {
                foreach (ContainerTreeNode node in Nodes)
                {
                    if (node.Index < 10)
                    {
                        // Indexes below 10 are zero-padded so every level adds two digits. For
                        // example, index 3 gives ClientID_03 and index 12 gives ClientID_12; an
                        // index of 100 or more adds three digits.
                        node.NodeId = this.ClientID + "_0" + node.Index.ToString(CultureInfo.CurrentUICulture);
                    }
                    else
                    {
                        node.NodeId = this.ClientID + "_" + node.Index.ToString(CultureInfo.CurrentUICulture);
                    }

                    //Initial expanded node status
                    if (this.AllowExpanded)
                    {
                        if (this.ExpandedAll)
                        {
                            node.Expanded = true;
                            node.DisplayChildNodes = "block";
                        }
                        else
                        {
                            node.Expanded = false;
                            node.DisplayChildNodes = "none";
                        }
                    }
                    else
                    {
                        //Return to default
                        node.Expanded = true;
                        node.DisplayChildNodes = "block";
                    }

                    // Each id is followed by a comma; the final one is trimmed after the walk.
                    ItemIdArray = ItemIdArray + node.NodeId + ",";

                    // Descends into this node's children before moving to the next sibling, so a
                    // parent's id always precedes its descendants' ids in ItemIdArray.
                    GetTreeNode(node);
                }

                if (!string.IsNullOrEmpty(ItemIdArray))
                {
                    // Removes the trailing comma, for example "t_00,t_0001," becomes
                    // "t_00,t_0001". The guard skips the trim when no ids were added.
                    ItemIdArray = ItemIdArray.Substring(0, ItemIdArray.Length - 1);
                }
            }
        }

        /// <summary>
        /// Format tree node then to client
        /// </summary>
        /// <param name="node">The tree node.</param>
        private void GetTreeNode(ContainerTreeNode node)
        {
            foreach (ContainerTreeNode childNode in node.Nodes)
            {
                if (childNode.Index < 10)
                {
                    // Child ids append the padded index straight onto the parent id with no
                    // separator. For example, parent tree_01 with child index 2 gives tree_0102.
                    childNode.NodeId = node.NodeId + "0" + childNode.Index.ToString(CultureInfo.CurrentUICulture);
                }
                else
                {
                    childNode.NodeId = node.NodeId + childNode.Index.ToString(CultureInfo.CurrentUICulture);
                }

                //Initial expanded node status
                if (this.AllowExpanded)
                {
                    // Same expansion rule as for top-level nodes, so every level starts in the
                    // same state.
                    if (this.ExpandedAll)
                    {
                        childNode.Expanded = true;
                        childNode.DisplayChildNodes = "block";
                    }
                    else
                    {
                        childNode.Expanded = false;
                        childNode.DisplayChildNodes = "none";
                    }
                }
                else
                {
                    childNode.Expanded = true;
                    childNode.DisplayChildNodes = "block";
                }

                ItemIdArray = ItemIdArray + childNode.NodeId + ",";

                GetTreeNode(childNode);
            }
        }
        #endregion

        #region Non-Public Variables
        /// <summary>
        /// All nodes in the tree.
        /// </summary>
        Collection<ContainerTreeNode> _nodes = new Collection<ContainerTreeNode>();
        #endregion
    }
}
