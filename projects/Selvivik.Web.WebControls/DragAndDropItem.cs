/*
 * A script control for one draggable element. Properties marked ExtenderControlProperty are sent
 * to the client behavior, and the panel rebuilds items from posted data through
 * Serializer.PartialDeserialize. During its pre-render the extender fills InitialContainerClientId
 * when blank and sets ExtenderId. OnPreRender then registers the control and its descriptors with
 * the ScriptManager.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using Selvivik.Utility;

using AjaxControlToolkit;

namespace Selvivik.Web.WebControls
{
    /// <summary>
    /// Control: DragAndDropItem,
    /// Responsibilities: Represent draggable element. 
    /// </summary>
    [ClientScriptResource("Selvivik.Web.WebControls.DragAndDropItemBehavior", "Selvivik.Web.WebControls.DragAndDrop.DragAndDropItem.DragAndDropItemBehavior.js")]      
    [PartialSerializable("Selvivik.Web.WebControls")]
    public class DragAndDropItem : AjaxScriptControlBase, IDragAndDropItem
    {
        #region Fields, Attributes, Properties

        private string _text = string.Empty;       
        private int _initialIndex = -1;             // -1: not preset
        private int _currentIndex = -1;             // -1: not preset
        /// <summary>
        /// Starts at 0 and reaches the client as itemState.
        /// </summary>
        private int _state = 0;
        /// <summary>
        /// Empty until set; the extender fills it with the owning panel's container id while it is
        /// still empty.
        /// </summary>
        private string _initialContainerId = string.Empty;
        /// <summary>
        /// Set by the extender to its own ClientID during PrepareData.
        /// </summary>
        private string _extenderId = string.Empty;        

        [ExtenderControlProperty, ClientPropertyName("itemId")]
        public string ItemClientId
        {
            // Uses ClientID, so the id sent to the client matches the rendered element and is the
            // value the extender checks for duplicates.
            get { return ClientID; }
        }

        [PartialSerializable]
        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        /// <summary>
        /// Client side index
        /// </summary>
        [PartialSerializable, ExtenderControlProperty, ClientPropertyName("initialIndex")]
        public int InitialIndex
        {
            get { return _initialIndex; }
            set { _initialIndex = value; }
        }

        /// <summary>
        /// Not sent to the client. The panel sets it from the item's position in the posted list,
        /// reversed in right-to-left cultures.
        /// </summary>
        public int CurrentIndex
        {
            get { return _currentIndex; }
            set { _currentIndex = value; }
        }

        [PartialSerializable, ExtenderControlProperty, ClientPropertyName("itemState")]
        public int State
        {
            get { return _state; }
            set { _state = value; }

        }

        [PartialSerializable, ExtenderControlProperty, ClientPropertyName("initialContainerId")]
        public string InitialContainerClientId
        {
            get { return _initialContainerId; }
            set { _initialContainerId = value; }
        }

        [PartialSerializable, ExtenderControlProperty, ClientPropertyName("extenderId")]
        public string ExtenderId
        {
            get { return _extenderId; }
            set { _extenderId = value; }
        }
        #endregion

        #region Overrides Method

        protected override void OnPreRender(EventArgs e)
        {
            // The base pre-render runs first. The item then registers itself, which also covers
            // items the panel added as child controls while loading.
            base.OnPreRender(e);

            ScriptManager.RegisterScriptControl(this);
            ScriptManager.RegisterScriptDescriptors(this);
        }

        #endregion
    }
}
