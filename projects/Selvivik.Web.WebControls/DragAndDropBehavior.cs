/*
 * Gathers a set of drag-and-drop panels and passes their ids to client script. During pre-render
 * it checks that container and item client ids are unique, and it stamps each panel and item with
 * this extender's ClientID. The collected ids reach the client as pipe-joined strings through
 * ExtenderControlProperty getters. PrepareData must run before base.OnPreRender so those getters
 * return the gathered ids. Enabled and RangeControlClientId are kept in the state bag, while
 * HoldPlace, ShouldValidArea and InvalidDropContainerId are plain auto-properties. Two exception
 * types report a repeated container id or item id.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.Design;
using System.IO;

using AjaxControlToolkit;
using System.ComponentModel.Design;
using Selvivik.Utility;


namespace Selvivik.Web.WebControls
{
    #region Visual Studio Designer
    /// <summary>
    /// Links the extender to a plain ControlDesigner for design-time hosting and adds no behavior
    /// of its own.
    /// </summary>
    [TargetControlType(typeof(ExtenderControl))]
    public class DragAndDropBehaviorDesigner : ControlDesigner
    {}
    #endregion

    /// <summary>
    /// Control: DragAndDropExtender
    /// Responsibilities: Contains a group of DragAndDropPanel, manages all Panels.
    /// </summary>    
    [ClientScriptResource("Selvivik.Web.WebControls.DragAndDropBehavior", "Selvivik.Web.WebControls.DragAndDrop.DragAndDropExtender.DragAndDropBehavior.js")]
    [Designer(typeof(DragAndDropBehaviorDesigner))]
    [RequiredScript(typeof(CommonToolkitScripts))]
    [TargetControlType(typeof(Control))]
    [ToolboxData("<{0}:DragAndDropExtender runat=server></{0}:DragAndDropExtender>")]
    public class DragAndDropExtender : AjaxExtenderControlBase
    {
        #region Fields, Attributes, Properties

        /// <summary>
        /// Page code adds panels to this collection. PrepareData walks them in order, so the first
        /// panel with a given container id is accepted and a later one with the same id throws.
        /// </summary>
        Collection<IDragAndDropPanel> _panels = new Collection<IDragAndDropPanel>();
        /// <summary>
        /// PrepareData fills this with each panel's container client id, in panel order;
        /// AllContainerId reads it.
        /// </summary>
        Collection<string> _allContainerId = new Collection<string>();
        /// <summary>
        /// Pipe-joined item client ids, or the text "null" when no panel holds items; set by
        /// PrepareData.
        /// </summary>
        string _allItemId = string.Empty;
        string _allDragAndDropItems = string.Empty;
        #region Even if it's enabled
        /// <summary>
        /// The extender behaviour's enabled state
        /// </summary>
        [
        ExtenderControlProperty,
        ClientPropertyName("enabled"),
        DefaultValue(true)
        ]
        public bool Enabled
        {
            // Kept in the state bag and read as true when never set.
            get { return GetStateValue("Enabled", true); }
            set { SetStateValue("Enabled", value); }
        }
        #endregion

        #region PanelsTargets

        /// <summary>
        /// Gets the drag and drop panels within this control.
        /// </summary>
        /// <value>The drag and drop panels.</value>
        public Collection<IDragAndDropPanel> DragAndDropPanels
        {
            get 
            {
                // Returns the live collection rather than a copy, so callers add panels to it
                // directly.
                return this._panels;
            }
        }
        #endregion

        #region FOR DragAndDropBehavior.js
        [ExtenderControlProperty, ClientPropertyName("allContainerId")]
        public string AllContainerId
        {
            // Gives "null" until PrepareData has added containers; for example, containers "a" and
            // "b" give "a|b".
            get { return GetJavaScriptArrayFromStringCollection(_allContainerId); }
        }

        [ExtenderControlProperty, ClientPropertyName("allItemId")]
        public string AllDragAndDropItemId
        {
            get { return _allItemId; }            
        }

        [ExtenderControlProperty, ClientPropertyName("allItemData")]
        public string AllDragAndDropItems
        {
            get { return _allDragAndDropItems; }
        }

        #region for range control
        [ExtenderControlProperty, ClientPropertyName("rangeId")]
        public string RangeControlClientId
        {
            // Empty string when never set.
            get { return GetStateValue("RangeControlClientId", string.Empty); }
            set { SetStateValue("RangeControlClientId", value); }
        }
        #endregion

        /// <summary>
        /// Gets or sets a value indicating whether to hold dragged item in place (by rebound to its start container even 
        /// if it's dragged out of bounds)   
        /// </summary>
        [ExtenderControlProperty, ClientPropertyName("holdPlace")]
        public bool HoldPlace
        {
            // As an auto-property it is not kept in view state, so it holds only what is set
            // during the current request and is false by default.
            get; set;
        }


        /// <summary>
        /// Gets or sets a value indicating whether [should valid area].
        /// </summary>
        /// <value><c>true</c> if [should valid area]; otherwise, <c>false</c>.</value>
        [ExtenderControlProperty, ClientPropertyName("shouldValidArea")]
        public bool ShouldValidArea
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the invalid drop container id.
        /// </summary>
        /// <value>The invalid drop container id.</value>
        [ExtenderControlProperty, ClientPropertyName("invalidDropContainerId"), IDReferenceProperty]
        public string InvalidDropContainerId
        {
            get;
            set;
        }

        #endregion

        #endregion

        #region Private Methods for DragAndDropBehavior.js

        /// <summary>
        /// Convert a string collection to a separated string for the client side. 
        /// Such as: 1|2|3.
        /// </summary>
        /// <param name="collection">The collection.</param>
        /// <returns></returns>
        private static string GetJavaScriptArrayFromStringCollection(Collection<string> collection)
        {
            // Both null and an empty collection give the text "null" rather than an empty string,
            // so the client receives a null token.
            if (collection == null || collection.Count == 0)
            {
                return "null";
            }

            //construct js array
            StringBuilder js = new StringBuilder();

            // Each value is followed by a separator; for example, "1", "2", "3" build "1|2|3|".
            foreach (string str in collection)
            {
                js.Append(str);
                js.Append("|");
            }

            // Removes the trailing separator, turning "1|2|3|" into "1|2|3". The loop ran at least
            // once, so the builder is never empty here.
            js.Remove(js.Length - 1, 1);
            return js.ToString();
        }

        #endregion

        #region Overrides Method for DragAndDropBehavior.js
                
        protected override void OnPreRender(EventArgs e)
        {
            // Runs before the base pre-render so the extender properties sent to the client
            // already carry the gathered ids.
            PrepareData();
            base.OnPreRender(e);
        }
        #endregion

        #region New Method for DragAndDropBehavior.js
        protected void PrepareData()
        {
            // Local list used only to detect duplicate item ids across all panels and to build the
            // joined id string.
            Collection<string> allItemId = new Collection<string>();
            
            // panel
            foreach (IDragAndDropPanel panel in _panels)
            {
                // A container id that is already collected means the same panel was added twice or
                // two panels share a client id, and rendering stops with an exception.
                if (_allContainerId.Contains(panel.ContainerClientId))
                {
                    
                    throw RepeatedDragAndDropContainerException.Create(panel.ContainerClientId);
                }

                _allContainerId.Add(panel.ContainerClientId);

                // Every panel learns which extender owns it, even a panel with no items.
                panel.ExtenderId = this.ClientID;
                
                // A panel without items still contributes its container id but skips the item
                // loop.
                if (panel.DragAndDropItems == null || panel.DragAndDropItems.Count == 0)
                {
                    continue;
                }

                // item
                foreach (IDragAndDropItem item in panel.DragAndDropItems)
                {
                    // Item ids must be unique across every panel, not just within one panel.
                    if (allItemId.Contains(item.ItemClientId))
                    {
                        throw RepeatedDragAndDropItemException.GetException(item.ItemClientId);
                    }

                    // Only a blank initial container is filled in, so an item that already names a
                    // container keeps it. For example, an item with "" in panel "p1" gets "p1".
                    if (string.IsNullOrEmpty(item.InitialContainerClientId))
                    {
                        item.InitialContainerClientId = panel.ContainerClientId;
                    }
                    item.ExtenderId = this.ClientID;

                    allItemId.Add(item.ItemClientId);
                }
            }

            // Replaces the earlier value on every call, giving "null" when no item was found.
            _allItemId = GetJavaScriptArrayFromStringCollection(allItemId);
        }
        #endregion
    }

    #region Exception
    /// <summary>
    /// This occurs when somebody adds the same sortables twice to the DragAndDropExtender
    /// </summary>
    [Serializable]
    public class RepeatedDragAndDropContainerException : PresentationException
    {
        private const string _messageFormat = "Repeated drag and drop containerId : {0}";        

        public RepeatedDragAndDropContainerException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Gets an instance of <see cref="RepeatedDragAndDropContainerException"/>.
        /// </summary>
        /// <param name="containerId">clientside id of the sortable element.</param>
        /// <returns></returns>
        public static RepeatedDragAndDropContainerException Create(string containerId)
        {
            // Formats with the current UI culture and inserts the container id unchanged.
            string message = string.Format(System.Globalization.CultureInfo.CurrentUICulture, _messageFormat, containerId);
            return new RepeatedDragAndDropContainerException(message);
        }
    }
    /// <summary>
    /// This occurs when somebody adds the same item twice to the DragAndDropExtender
    /// </summary>
    [Serializable]
    public class RepeatedDragAndDropItemException : PresentationException
    {
        private const string _messageFormat = "Repeated drag and drop itemId : {0}";

        public RepeatedDragAndDropItemException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Gets an instance of <see cref="RepeatedDragAndDropItemException"/>.
        /// </summary>
        /// <param name="itemId">The item id.</param>
        /// <returns></returns>
        public static RepeatedDragAndDropItemException GetException(string itemId)
        {
            // Formats with the current UI culture and inserts the item id unchanged.
            string message = string.Format(System.Globalization.CultureInfo.CurrentUICulture, _messageFormat, itemId);
            return new RepeatedDragAndDropItemException(message);
        }
    }
    #endregion
}
