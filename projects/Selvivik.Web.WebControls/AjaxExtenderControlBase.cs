/*
 * Gives extender controls a per-control state collection that lives in the page's state manager,
 * plus hooks for mapping client-side properties onto server properties. When view state tracking
 * starts, SynchronizeObjectState looks up the collection stored under the control's UniqueID and
 * reuses it only if its type tag matches this control's runtime type; otherwise the control's own
 * collection is stored and the control is flagged as first-time loaded. GetStateValue and
 * SetStateValue read and write whichever collection won, so values set before tracking begins are
 * discarded when a matching stored collection is found. On load, a page that acts as a client
 * property map container is told to refresh this control's mapped values before
 * InitializeClientPropertyMap runs.
 */
using System;

using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using AjaxControlToolkit;

using Selvivik.Web;
using Selvivik.TellMeMore.Controls;

namespace Selvivik.Web.WebControls
{
    [ClientScriptResource("Selvivik.Web.WebControls.BehaviorBase", "Selvivik.Web.WebControls.Common.Script.BehaviorBase.js")]
    public class AjaxExtenderControlBase : ExtenderControlBase, IClientPropertyMapControl, ICallbackProcessorHost
    {
        #region private members
        /// <summary>
        /// Cache for UniqueObjectId; an empty value means "not yet found", so an empty result is
        /// looked up again on every read.
        /// </summary>
        private string _uniqueObjectId = string.Empty;
        /// <summary>
        /// Swapped for the stored collection in SynchronizeObjectState when the type tags match, so
        /// a reference taken before TrackViewState may point to a discarded collection.
        /// </summary>
        private ObjectStateCollection _objectState = new ObjectStateCollection();
        /// <summary>
        /// Key holding the runtime type name, used to reject state left under the same UniqueID by
        /// a control of another type.
        /// </summary>
        private const string TYPE_CODE_KEY = "__Type_Code_Key";

        private bool _isFirstTimeLoaded;
        private IClientPropertyMapContainer _clientPropertyMapContainer;

        #endregion

        #region public properties

        /// <summary>
        /// Null when the page does not implement IOrderedJavaScriptLoader.
        /// </summary>
        public IOrderedJavaScriptLoader JavaScriptLoader
        {
            get { return Page as IOrderedJavaScriptLoader; }
        }

        public string UniqueObjectId
        {
            get
            {
                if (string.IsNullOrEmpty(_uniqueObjectId))
                {
                    _uniqueObjectId = GetUniqueObjectId(this);
                }

                return _uniqueObjectId;
            }
        }

        protected ObjectStateCollection ObjectState
        {
            get { return _objectState; }
        }


        public bool IsFirstTimeLoaded
        {
            get { return _isFirstTimeLoaded; }
            set { _isFirstTimeLoaded = value; }
        }
        #endregion

        #region public 

        #region protected methods

        /// <summary>
        /// Returns nullValue when the key is absent; otherwise it unboxes the stored object. For
        /// example, a stored int 5 read as int gives 5, but read as long it throws
        /// InvalidCastException.
        /// </summary>
        protected TValue GetStateValue<TValue>(string propertyName, TValue nullValue)
        {
            object retVal = new object();
            if (ObjectState.TryGetValue(propertyName, out retVal))
            {
                return (TValue)retVal;
            }
            else
            {
                return nullValue;
            }
        }

        protected void SetStateValue<TValue>(string propertyName, TValue value)
        {
            ObjectState[propertyName] = value;
        }

        /// <summary>
        /// Walks up the parent chain to the first control implementing IHierarchyObject, starting
        /// with the control itself, and has it build the id from this extender's ID rather than
        /// from the visited control's ID. Returns an empty string when no ancestor implements the
        /// interface.
        /// </summary>
        protected string GetUniqueObjectId(System.Web.UI.Control control)
        {
            IHierarchyObject currentControl = control as IHierarchyObject;
            if (currentControl != null)
            {
                return currentControl.GenerateUniqueObjectId(this.ID);
            }
            else
            {
                if (control.Parent != null)
                {
                    return GetUniqueObjectId(control.Parent);
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Joins with a dot: UniqueObjectId "a.b" and child "c" give "a.b.c"; an empty
        /// UniqueObjectId throws instead.
        /// </summary>
        protected string GetChildUniqueObjectId(string childObjectId)
        {
            if (string.IsNullOrEmpty(UniqueObjectId))
            {
                // throw an exception
                throw NullUniqueObjectIdException.GetException(this.GetType().ToString());
            }
            else
            {
                return UniqueObjectId + "." + childObjectId;
            }
        }

        #endregion

        #region control event method

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // UpdateClientPropertyMapValue runs before InitializeClientPropertyMap, so subclasses
            // see refreshed values when declaring their mappings.
            if (ClientPropertyMapContainer != null)
            {
                ClientPropertyMapContainer.UpdateClientPropertyMapValue(this);
                InitializeClientPropertyMap();
            }
        }

        protected override void TrackViewState()
        {
            base.TrackViewState();

            // Runs after base tracking starts, so state is bound once per request at the point
            // view state tracking begins.
            this.SynchronizeObjectState();
        }

        #endregion

        #region private
        protected void SynchronizeObjectState()
        {
            IStateMaintainable wrappedPage = Page as IStateMaintainable;
            bool isFirstTimeLoaded = true;

            if (wrappedPage != null)
            {
                string thisControlUniqueId = this.UniqueID;

                if (wrappedPage.CurrentStateManager.ContainsObjectState(thisControlUniqueId))
                {
                    ObjectStateCollection objectState = wrappedPage.CurrentStateManager.GetObjectState(thisControlUniqueId);
                    // The stored collection is reused only when it carries this exact runtime type
                    // name.
                    if (objectState.ContainsKey(TYPE_CODE_KEY) && objectState[TYPE_CODE_KEY].ToString() == this.GetType().ToString())
                    {
                        _objectState = objectState;
                        isFirstTimeLoaded = false;
                    }
                    else
                    {
                        // Mismatched state is removed so the fresh collection can be added under
                        // the same UniqueID below.
                        wrappedPage.CurrentStateManager.RemoveObjectState(thisControlUniqueId);
                    }
                }

                if (isFirstTimeLoaded)
                {
                    // force to set the objectState for the first time
                    _objectState[TYPE_CODE_KEY] = this.GetType().ToString();
                    wrappedPage.CurrentStateManager.AddObjectState(thisControlUniqueId, _objectState);
                }
            }

            // Also true when the page does not implement IStateMaintainable, since no stored state
            // can exist then.
            IsFirstTimeLoaded = isFirstTimeLoaded;
        }

        public void RegisterScriptFile(string fileName, string assemblyName)
        {
            // Requires a ScriptManager on the page. The second registration uses a fixed key per
            // control type, so only the first file registered for a given type gets the include.
            ScriptManager.GetCurrent(this.Page).Scripts.Add(new ScriptReference(fileName, assemblyName));
            // backward compatible
            this.Page.ClientScript.RegisterClientScriptInclude(this.GetType(), @"SelvivikTellMeMoreAjaxControl", this.Page.ClientScript.GetWebResourceUrl(GetType(), fileName));
        }

        /// <summary>
        /// Also removes the type tag, so on the next request SynchronizeObjectState finds no tag,
        /// drops the stored collection and treats the control as first-time loaded.
        /// </summary>
        public void ClearState()
        {
            this.ObjectState.Clear();
        }

        #endregion

        #region IClientPropertyMapControl Members

        /// <summary>
        /// Does nothing while the container field is still null; the field is filled only by the
        /// ClientPropertyMapContainer getter, which OnLoad reads first.
        /// </summary>
        public void MapClientProperty(string clientId, string clientProperty, string serverProperty, ClientPropertyOwnerType clientPropertyOwnerType, bool isReadOnly)
        {
            if (_clientPropertyMapContainer != null)
            {
                _clientPropertyMapContainer.MapClientProperty(clientId, clientProperty, this, serverProperty, clientPropertyOwnerType, isReadOnly);
            }
        }

        /// <summary>
        /// Same as the overload above with isReadOnly fixed to true.
        /// </summary>
        public void MapClientProperty(string clientId, string clientProperty, string serverProperty, ClientPropertyOwnerType clientPropertyOwnerType)
        {
            if (_clientPropertyMapContainer != null)
            {
                _clientPropertyMapContainer.MapClientProperty(clientId, clientProperty, this, serverProperty, clientPropertyOwnerType, true);
            }
        }

        /// <summary>
        /// Called from OnLoad only when the page is a client property map container; override it to
        /// call MapClientProperty.
        /// </summary>
        public virtual void InitializeClientPropertyMap()
        {
        }

        /// <summary>
        /// Resolved lazily from the Page; a null result is not cached, so later reads retry the
        /// cast.
        /// </summary>
        public IClientPropertyMapContainer ClientPropertyMapContainer
        {
            get
            {
                if (_clientPropertyMapContainer == null)
                {
                    _clientPropertyMapContainer = Page as IClientPropertyMapContainer;
                }

                return _clientPropertyMapContainer;
            }
        }

        #endregion

        #endregion

        #region ICallbackProcessorHost Members

        protected string _callbackProcessorAssemblyName;
        /// <summary>
        /// Sent to the client behavior as processorAssembly.
        /// </summary>
        [
        ExtenderControlProperty(),
        ClientPropertyName("processorAssembly")
        ]
        public string CallbackProcessorAssemblyName
        {
            get { return _callbackProcessorAssemblyName; }
            set { _callbackProcessorAssemblyName = value; }
        }

        protected string _callbackProcessorTypeName;
        /// <summary>
        /// Sent to the client behavior as processorType.
        /// </summary>
        [
        ExtenderControlProperty(),
        ClientPropertyName("processorType")
        ]
        public string CallbackProcessorTypeName
        {
            get { return _callbackProcessorTypeName; }
            set { _callbackProcessorTypeName = value; }
        }
        #endregion
    }
}
