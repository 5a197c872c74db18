/*
 * A script control that holds draggable items and, on postback, rebuilds them from a request
 * parameter. LoadItems runs in OnLoad. It reads the value named by ItemsRequestParaId, splits it
 * on '|', decodes each non-blank piece from Base64 and partially deserializes it into an
 * IDragAndDropItem. It sets CurrentIndex from the piece's position and adds concrete
 * DragAndDropItem instances as child controls. The extender reads ContainerClientId and
 * DragAndDropItems during its pre-render and writes back ExtenderId. Render registers the script
 * descriptors before writing the markup.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using Selvivik.Utility;

using AjaxControlToolkit;

namespace Selvivik.Web.WebControls
{
    /// <summary>
    /// Control: DragAndDropPanel,
    /// Responsibilities: Consist of a number of DraggableItem
    /// </summary>
    [HtmlTemplateResource("Selvivik.Web.WebControls.DragAndDrop.DragAndDropPanel.DragAndDropPanel.htm", "Selvivik.Web.WebControls")]
    [ClientScriptResource("Selvivik.Web.WebControls.DragAndDropPanelBehavior", "Selvivik.Web.WebControls.DragAndDrop.DragAndDropPanel.DragAndDropPanelBehavior.js")]
    [ToolboxData("<{0}:DragAndDropPanel runat=server></{0}:DragAndDropPanel>")]
    public class DragAndDropPanel : AjaxScriptControlBase, IDragAndDropPanel
    {
        #region Fields, Attributes, Properties

        /// <summary>
        /// Starts empty. On postback, LoadItems replaces its contents with the posted items.
        /// </summary>
        private Collection<IDragAndDropItem> _dragAndDropItems = new Collection<IDragAndDropItem>();
        /// <summary>
        /// Builds the request parameter name; for example, ClientID "p1" gives "p1_items".
        /// </summary>
        private const string ItemsRequestParameterIdFormat = "{0}_items";
        /// <summary>
        /// Sent to the client as separator and used by LoadItems to split the posted data.
        /// </summary>
        private const char ItemsDataStringSeparator = '|';

        [ExtenderControlProperty, ClientPropertyName("containerId")]
        public string ContainerClientId
        {
            get { return this.ClientID; }
        }

        [ExtenderControlProperty, ClientPropertyName("separator")]
        public char Separator
        {
            get { return ItemsDataStringSeparator; }
        }

        /// <summary>
        /// Gets or sets the name of the group.
        /// Uses "null": this will be sent to client side.
        /// </summary>
        /// <value>The name of the group.</value>
        [ExtenderControlProperty, ClientPropertyName("groupName")]
        public string GroupName
        {
            // Defaults to the string "null", not a null reference, so the client receives that
            // token when no group is set.
            get { return GetStateValue("GroupName", "null"); }
            set { SetStateValue("GroupName", value); }
        }

        /// <summary>
        /// Gets the items request parameter id.
        /// </summary>
        /// <value>The items request para id.</value>
        [ExtenderControlProperty, ClientPropertyName("itemsRequestParaId")]
        public string ItemsRequestParaId
        {
            get 
            {
                return string.Format(CultureInfo.CurrentUICulture, 
                    ItemsRequestParameterIdFormat, this.ClientID); 
            }
        }

        /// <summary>
        /// Gets or sets the extender id.
        /// </summary>
        /// <value>The extender id.</value>
        [ExtenderControlProperty, ClientPropertyName("extenderId")]
        public string ExtenderId
        {
            // The extender's PrepareData sets this to its own ClientID.
            get { return GetStateValue("ExtenderId", string.Empty); }
            set { SetStateValue("ExtenderId", value); }
        }

        /// <summary>
        /// Gets the drag and drop items.
        /// </summary>
        /// <value>The drag and drop items.</value>
        public Collection<IDragAndDropItem> DragAndDropItems
        {
            get { return this._dragAndDropItems; }
        }

        [ExtenderControlProperty, ClientPropertyName("allowDrag")]
        public bool AllowDrag
        {
            get { return GetStateValue("AllowDrag", true); }
            set { SetStateValue("AllowDrag", value); }
        }

        [ExtenderControlProperty, ClientPropertyName("allowDrop")]
        public bool AllowDrop
        {
            get { return GetStateValue("AllowDrop", true); }
            set { SetStateValue("AllowDrop", value); }
        }

        [ExtenderControlProperty, ClientPropertyName("enabled")]
        public bool BehaviorEnabled
        {
            get { return GetStateValue("BehaviorEnabled", true); }
            set { SetStateValue("BehaviorEnabled", value); }
        }
        #endregion

        #region Public Methods

        protected override void Render(HtmlTextWriter writer)
        {
            // Descriptors are registered at render time, after the extender's pre-render has set
            // ExtenderId, so the client receives the current value.
            ScriptManager.RegisterScriptDescriptors(this);
            base.Render(writer);
        }
        #endregion

        #region Overrides Methods

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Items are rebuilt after the base load, before the extender's pre-render reads them.
            LoadItems();            
        }
        #endregion

        #region Methods

        /// <summary>
        /// The way of adding only new item is not inserting a nwe serialized item string for request 
        /// into same request paramater id. We need delete and set it here.
        /// </summary>
        protected void LoadItems()
        {
            // When IsFirstTimeLoaded is true nothing is read from the request, and the collection
            // keeps whatever page code added.
            if (IsFirstTimeLoaded)
            {
                // No Items whatsoever...
                return;
            }

            if (_dragAndDropItems == null)
            {
                _dragAndDropItems = new Collection<IDragAndDropItem>();
            }

            // Reads the posted value named by ItemsRequestParaId.
            string itemsString = GetRequestParameter(ItemsRequestParaId);

            // A missing or empty parameter leaves the existing items untouched, unlike the "null"
            // token below, which clears them.
            if (string.IsNullOrEmpty(itemsString))
            {
                return;
            }

            // Cleared before parsing so the posted data replaces the items instead of adding to
            // them.
            _dragAndDropItems.Clear();

            if (itemsString == "null")
            {
                // If it's drag from the other container it could be empty string.
                return;
            }

            // 1. split by separator            
            string[] itemsArray = itemsString.Split(ItemsDataStringSeparator);

            // 2. filter out empty strings
            Collection<string> filteredItemStringCollection = new Collection<string>();
            for (int i = 0; i < itemsArray.Length; i++)
            {
                // Pieces that are empty or only whitespace are dropped; for example, "A||B| "
                // keeps "A" and "B", so repeated separators give no extra items.
                if (!string.IsNullOrEmpty(itemsArray[i]) && !(string.IsNullOrEmpty(itemsArray[i].Trim())))
                {
                    filteredItemStringCollection.Add(itemsArray[i]);
                }
            }            

            // Indexes count only the kept pieces.
            for (int i = 0; i < filteredItemStringCollection.Count; i++)
            {
                // Text that is not valid Base64 makes Convert.FromBase64String throw a
                // FormatException, which ends the load.
                byte[] item = Convert.FromBase64String(filteredItemStringCollection[i]);
                MemoryStream m = new MemoryStream(item);

                object deserializedObject = Serializer.PartialDeserialize(m, SerializationFormatType.Binary); 
                
                // Objects that are not an IDragAndDropItem are skipped but still use up their
                // index i, leaving a gap for later items.
                IDragAndDropItem dragAndDropItem = deserializedObject as IDragAndDropItem;

                if (dragAndDropItem != null)
                {
                    dragAndDropItem.CurrentIndex = i;

                    // Consider right to left mode
                    if (CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft)
                    {
                        // Right-to-left cultures reverse the order; for example, with 3 pieces,
                        // positions 0, 1, 2 get indexes 2, 1, 0.
                        dragAndDropItem.CurrentIndex = filteredItemStringCollection.Count - i - 1;
                    }

                    this._dragAndDropItems.Add(dragAndDropItem);

                    // DragAndDropItem will be added into DragAndDropPanel as a child control 
                    // in order to render properly on client side
                    DragAndDropItem item2 = dragAndDropItem as DragAndDropItem;

                    if (item2 != null)
                    {
                        // Only concrete DragAndDropItem instances become child controls. Other
                        // implementations stay in the collection but are not rendered by this
                        // panel.
                        this.Controls.Add(item2);                        
                    }
                }
            }
        }


        public void ClearItems()
        {
            // Clears both the item list and every child control, including children that are not
            // items.
            DragAndDropItems.Clear();
            Controls.Clear();
        }
        #endregion
    }
}
