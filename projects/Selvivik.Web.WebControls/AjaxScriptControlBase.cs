using System;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using AjaxControlToolkit;
using System.Globalization;
using System.Collections.ObjectModel;
using Selvivik.Utility;


namespace Selvivik.Web.WebControls
{
    /// <summary>
    /// Base control for all Ajax scriptable controls.
    /// </summary>
    [ClientScriptResourceAttribute(@"Selvivik.Web.WebControls.BehaviorBase", @"Selvivik.Web.WebControls.Common.Script.BehaviorBase.js")]
	[ClientScriptResourceAttribute(@"Selvivik.Web.WebControls.ControlBase", @"Selvivik.Web.WebControls.Common.Script.ControlBase.js")]
    public class AjaxScriptControlBase : ScriptControlBase, IPostBackEventHandler, IClientPropertyMapControl, ICallbackProcessorHost
    {
        /// <summary>
        /// Key under which the control's runtime type name is stored in its state. It tells apart
        /// same-ID controls of different types.
        /// </summary>
        private const string TYPE_CODE_KEY = "__Type_Code_Key";
        public const string CommonJavaScriptBlockKey = "SelvivikTellMeMoreAjaxControl";

        /// <summary>
        /// Produces ' name="headerscript"', with a leading space so that successive attributes can
        /// be concatenated.
        /// </summary>
        public const string ClientEventHtmlStringFormat = " {0}=\"{1}{2}\"";

		public const string JavaScriptHeaderInClientEvent = "javascript:";

		#region Supported client events in Ajax controls
		/// <summary>
		/// Supported client method names that are supposed to be listeded in AjaxControToolit.ExtenderControlProperty
		/// </summary>
		static string[] SupportedClientEventsNames = new string[]	  {"onclick", "onmousedown", "onmouseup", "onmouseover","onmouseout","onmousein",	  "ondblclick",	  	"onfocus" , 	"onkeydown"   ,   "onkeypress"  ,		 "onkeyup"}; 

		#endregion
        // first time init when the object is created
        private bool _isFirstTimeLoaded;

        // mapping client properties
        IClientPropertyMapContainer _clientPropertyMapContainer;


        /// <summary>
        /// The collection for all supported css classes for this control based on its state.
        /// </summary>
        private Collection<StateCssClass> _controlStateCssClassCollecton = new Collection<StateCssClass>();

        // state management

        /// <summary>
        /// A state specific Id for the object, which can be used to uniquely identify the object across server requests
        /// </summary>
        private string _uniqueObjectId = String.Empty;
        /// <summary>
        /// The unique state containe for the control
        /// </summary>
        private ObjectStateCollection _objectState = new ObjectStateCollection();


        // client callback support
        private string _callbackProcessorAssemblyName;
        private string _callbackProcessorTypeName;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the AjaxScriptControlBase class.
        /// </summary>
        /// <param name="tag"></param>
        public AjaxScriptControlBase(HtmlTextWriterTag tag) : base(tag)
        {
        }

        /// <summary>
        /// Initializes a new instance of the AjaxScriptControlBase class.
        /// </summary>
        /// <param name="uniqueObjectId"></param>
        public AjaxScriptControlBase(String uniqueObjectId)
        {
            _uniqueObjectId = uniqueObjectId;
        }

        /// <summary>
        /// Initializes a new instance of the AjaxScriptControlBase class.
        /// </summary>
        public AjaxScriptControlBase() : base(HtmlTextWriterTag.Span) { }
        #endregion

        #region Public properties

        /// <summary>
        /// Null when the page does not implement IOrderedJavaScriptLoader.
        /// </summary>
        public IOrderedJavaScriptLoader JavaScriptLoader
        {
            get
            {
                return Page as IOrderedJavaScriptLoader;
            }
        }

        /// <summary>
        /// Whether the control was loaded for the first time or not.
        /// </summary>
        public bool IsFirstTimeLoaded
        {
            get { return _isFirstTimeLoaded; }
            set { _isFirstTimeLoaded = value; }
        }

        /// <summary>
        /// Gets the css class collection based on all possible states
        /// </summary>
        protected Collection<StateCssClass> StateCssClassCollection
        {
            // Entries are matched in insertion order by the partial-key getters below, so the
            // first added entry wins.
            get { return _controlStateCssClassCollecton; }
        }

        /// <summary>
        /// Gets the unique object ID, which can be used to uniquely identify the object across server requests.
        /// </summary>
        public string UniqueObjectId
        {
            // Computed lazily from the nearest IHierarchyObject ancestor. If no ancestor exists,
            // the result stays empty and is recomputed on the next read.
            get
            {
                if (String.IsNullOrEmpty(_uniqueObjectId))
                {
                    _uniqueObjectId = GetUniqueObjectId(this);
                }
                return _uniqueObjectId;
            }
            set
            {
                _uniqueObjectId = value;
            }
        }
        /// <summary>
        /// Container for all maintainable states of the control.
        /// </summary>
        protected ObjectStateCollection ObjectState
        {
            get
            {
                return _objectState;
            }
        }

		/// <summary>
		/// Emits only the attributes whose lowercase name is in SupportedClientEventsNames. Any
		/// other attribute is left out, and with no attributes the result is empty.
		/// </summary>
		protected string ClientEventsHtmlString
		{
			get
			{
				if(Attributes == null || Attributes.Count == 0){
					return String.Empty;
				}
				StringBuilder eventStringBuilder = new StringBuilder();

				foreach(string key in Attributes.Keys){
					for(int i=0; i < SupportedClientEventsNames.Length;i++){
						if(String.Compare(key.ToLower(CultureInfo.CurrentUICulture), SupportedClientEventsNames[i], StringComparison.CurrentCulture) == 0){
							string script = Attributes[key];
							string header = String.Empty;
							if(script.IndexOf(header, StringComparison.CurrentCulture) < 0){
								header = JavaScriptHeaderInClientEvent;
							}
							eventStringBuilder.Append(String.Format(CultureInfo.CurrentUICulture, ClientEventHtmlStringFormat, key,header, Attributes[key]));
						}
					} 
				}

				return eventStringBuilder.ToString();

			}
		}
        #endregion
        #region Private methods
        /// <summary>
        /// Exact match on all three keys. SetCssClass relies on this to keep at most one entry per
        /// key triple.
        /// </summary>
        private StateCssClass ContainsStateCssClass(int controlState, int field, int fieldState)
        {
            if (_controlStateCssClassCollecton == null ||
                _controlStateCssClassCollecton.Count == 0)
            {
                return null;
            }

            foreach (StateCssClass item in _controlStateCssClassCollecton)
            {
                if (item.ControlState == controlState && item.Field == field && item.FieldState == fieldState)
                {
                    return item;
                }
            }
            return null;
        }


        #endregion

        #region Control base overrides
        /// <summary>
        /// Overriding the base control render method.
        /// </summary>
        /// <param name="writer"></param>
        protected override void Render(HtmlTextWriter writer)
        {
			// All markup comes from the template utility; RenderBase is available for the standard
			// Web Forms output.
			writer.Write(HtmlTemplateUtility.Render((object)this));
			
        }

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// The map container comes from the page. Its values are refreshed before the subclass
			// registers its mappings, and nothing happens without a container.
			if(ClientPropertyMapContainer != null){
				ClientPropertyMapContainer.UpdateClientPropertyMapValue(this);
				InitializeClientPropertyMap();
			}
		}

        /// <summary>
        /// Track the view state of the control.
        /// </summary>
        protected override void TrackViewState()
        {
            base.TrackViewState(); // Save actual viewstate. Even though ajax controls are supposed to work w/o using viewstate, we should not manually disable it, as the user might really want to use it.
            // Manage object states
            SynchronizeObjectState();
        }

        #endregion
        #region State management

        /// <summary>
        /// Keeps the object state sync wiht other instance of the same object type. In order to make sure that the object state is always
        /// restored from the browser, the method will cause the objects of the same type to have only one copy and it will be the latest copy.
        /// </summary>
        protected void SynchronizeObjectState()
        {
            IStateMaintainable stateMaintainableControl = Page as IStateMaintainable;
            bool isFirstTimeLoaded = true;
            if (stateMaintainableControl != null)
            {
                // get the unique id so that it will be the key to look up the state
                string uniqueId = UniqueID;

                // Stored state is reused only when the stored type name equals this type.
                // Otherwise the stale entry is removed and replaced with this control's state.
                if (stateMaintainableControl.CurrentStateManager.ContainsObjectState(uniqueId))
                {
                    // found the first control with the same Id
                    ObjectStateCollection objectState = stateMaintainableControl.CurrentStateManager.GetObjectState(uniqueId);
                    if (objectState.ContainsKey(TYPE_CODE_KEY) &&
                        objectState[TYPE_CODE_KEY].ToString() == this.GetType().ToString())
                    {
                        _objectState = objectState;
                        isFirstTimeLoaded = false;
                    }
                    else
                    {
                        // There's another control with the same ID but different control type, remove the state and save the current one.
                        stateMaintainableControl.CurrentStateManager.RemoveObjectState(uniqueId);
                    }
                }
                // When the page is not IStateMaintainable, the control always counts as first-time
                // loaded and keeps its own private state.
                if (isFirstTimeLoaded)
                {
                    // this isn't a redundant line. It's used to include the additional control key
                    _objectState[TYPE_CODE_KEY] = this.GetType().ToString();
                    stateMaintainableControl.CurrentStateManager.AddObjectState(uniqueId, _objectState);
                }
            }
            IsFirstTimeLoaded = isFirstTimeLoaded;
        }

        /// <summary>
        /// Renders the Ajax control with regular Asp.net control rendering process
        /// </summary>
        /// <param name="writer"></param>
        protected virtual void RenderBase(HtmlTextWriter writer)
        {
            base.Render(writer);
        }

        /// <summary>
        /// Gets the ID of an object that is guranteed to be unique accross the server.
        /// </summary>
        /// <param name="control"></param>
        /// <returns></returns>
        protected string GetUniqueObjectId(Control control)
        {
            IHierarchyObject hierarchyObject = control as IHierarchyObject;
            if (hierarchyObject != null)
            {
                return hierarchyObject.GenerateUniqueObjectId(this.ID);
            }
            if (control.Parent != null)
            {
                return GetUniqueObjectId(control.Parent);
            }
            return String.Empty;
        }

        /// <summary>
        /// Gets the child object's ID. The control must have an UniqueObjectId before calling the method.
        /// </summary>
        /// <param name="childObjectId"></param>
        /// <returns></returns>
        protected string GetChildUniqueObjectId(string childObjectId)
        {
            if (String.IsNullOrEmpty(UniqueObjectId))
            {
                // Throws rather than returning a child id built on an empty prefix.
                throw NullUniqueObjectIdException.GetException(GetType().ToString());
            }
            // For example, a parent id "quiz1" and child "q2" give "quiz1.q2".
            return UniqueObjectId + "." + childObjectId;
        }
        /// <summary>
        /// Gets the state value stored in the state management collection. Returns the null value if the collection does not contain the required item.
        /// </summary>
        /// <typeparam name="TValue"></typeparam>
        /// <param name="propertyName"></param>
        /// <param name="nullValue"></param>
        /// <returns></returns>
        protected TValue GetStateValue<TValue>(string propertyName, TValue nullValue)
        {
            // The initial value is overwritten by TryGetValue. A stored value of a different type
            // throws InvalidCastException on the cast.
            Object objectValue = new Object();
            if (ObjectState.TryGetValue(propertyName, out objectValue))
            {
                return (TValue)objectValue;
            }

            // Returned only when the key is absent. A stored null is returned as a stored value.
            return nullValue;
        }
        /// <summary>
        /// Sets the state value for the envronment that can be kept across server requests.
        /// </summary>
        /// <typeparam name="TValue"></typeparam>
        /// <param name="propertyName"></param>
        /// <param name="value"></param>
        protected void SetStateValue<TValue>(string propertyName, TValue value)
        {
            ObjectState[propertyName] = value;
        }

        protected string GetRequestParameter(string key)
        {
            // Pages that do not implement IAjaxRequestParameter yield an empty string, never null.
            IAjaxRequestParameter ajaxPage = Page as IAjaxRequestParameter;
            if (ajaxPage == null)
            {
                return String.Empty;
            }
            return ajaxPage.RequestParameter.GetRequestParameter(key);
        }

        #endregion
        #region Public methods

        /// <summary>
        /// Determines whether the control has a client script declared for an event.
        /// </summary>
        /// <param name="eventName"></param>
        /// <returns></returns>
        public bool ExistClientEvent(string eventName)
        {
            if (Attributes == null || Attributes.Count == 0)
            {
                return false;
            }

            foreach(string key in Attributes.Keys)
            {
                // Comparison ignores case and surrounding whitespace, so " OnClick" matches
                // "onclick".
                if (String.Compare(key.Trim().ToLower(CultureInfo.CurrentUICulture), eventName.Trim().ToLower(CultureInfo.CurrentUICulture), StringComparison.CurrentCulture) == 0)
                {
                    return true;
                }
			}

			return false;
		}

        /// <summary>
        /// Registers the script file to a page object
        /// </summary>
        /// <param name="fileName">The script file name</param>
        /// <param name="assemblyName">The assembly name that contains the embedded script file</param>
        public void RegisterScriptFile(string fileName, string assemblyName)
        {
            // Registers the file both with the ScriptManager and as a classic include.
            // ScriptManager.GetCurrent returns null when the page has no ScriptManager, and the
            // Add call then fails.
            ScriptManager.GetCurrent(Page).Scripts.Add(new ScriptReference(fileName, assemblyName));
            Page.ClientScript.RegisterClientScriptInclude(GetType(), CommonJavaScriptBlockKey, Page.ClientScript.GetWebResourceUrl(GetType(), fileName));
        }

        /// <summary>
        /// Sets the css class for various states
        /// </summary>
        /// <param name="field"></param>
        /// <param name="controlState"></param>
        /// <param name="fieldState"></param>
        /// <param name="cssClass"></param>
        public void SetCssClass(int field, int controlState, int fieldState, string cssClass)
        {
            // Updates an existing (state, field, fieldState) entry in place, so the collection
            // never holds duplicates for a key.
            StateCssClass item = ContainsStateCssClass(controlState, field, fieldState);

            if (item == null)
            {
                StateCssClass newStateCssClass = new StateCssClass();
                newStateCssClass.ControlState = controlState;
                newStateCssClass.Field = field;
                newStateCssClass.FieldState = fieldState;
                newStateCssClass.CssClass = cssClass;
                _controlStateCssClassCollecton.Add(newStateCssClass);
            }
            else
            {
                item.CssClass = cssClass;
            }
        }

        /// <summary>
        /// Sets the css class for a specific state of the control
        /// </summary>
        /// <param name="state"></param>
        /// <param name="cssClass"></param>
        public void SetCssClass(int state, string cssClass)
        {
            // Argument order differs from the overload above: here state goes into the field
            // position, and control state and field state are 0.
            SetCssClass(state, 0, 0, cssClass);

        }

        /// <summary>
        /// Gets the css class for a specific state, field and field state.
        /// </summary>
        /// <param name="controlState"></param>
        /// <param name="field"></param>
        /// <param name="fieldState"></param>
        /// <returns></returns>
        public string GetCssClass(int controlState, int field, int fieldState)
        {
            // Returns an empty string, not null, when no entry matches.
            StateCssClass item = ContainsStateCssClass(controlState, field, fieldState);
            if (item == null)
            {
                return String.Empty;
            }
            return item.CssClass;
        }
        /// <summary>
        /// Gets the css class for a specific control state and a specific field
        /// </summary>
        /// <param name="controlState"></param>
        /// <param name="field"></param>
        /// <returns></returns>
        public string GetCssClass(int controlState, int field)
        {
            if(_controlStateCssClassCollecton == null || _controlStateCssClassCollecton.Count == 0)
            {
                return String.Empty;
            }
            foreach(StateCssClass stateCssClass in _controlStateCssClassCollecton)
            {
                if(stateCssClass.ControlState == controlState && stateCssClass.Field == field)
                {
                    return stateCssClass.CssClass;
                }
            }
            return String.Empty;
        }

        /// <summary>
        /// Ignores control state and returns the first entry added with this field and field state.
        /// </summary>
        public string GetFieldCssClass(int field, int fieldState)
        {
            if (_controlStateCssClassCollecton == null || _controlStateCssClassCollecton.Count == 0)
            {
                return String.Empty;
            }
            foreach (StateCssClass stateCssClass in _controlStateCssClassCollecton)
            {
                if (stateCssClass.FieldState == fieldState && stateCssClass.Field == field )
                {
                    return stateCssClass.CssClass;
                }
            }
            return String.Empty;
        }
        /// <summary>
        /// Gets the css class for a specific field
        /// </summary>
        /// <param name="field"></param>
        /// <returns></returns>
        public string GetCssClass(int field)
        {
            if (_controlStateCssClassCollecton == null || _controlStateCssClassCollecton.Count == 0)
            {
                return String.Empty;
            }
            foreach (StateCssClass stateCssClass in _controlStateCssClassCollecton)
            {
                if (stateCssClass.Field == field)
                {
                    return stateCssClass.CssClass;
                }
            }
            return String.Empty;
        }

        /// <summary>
        /// Gets the css class for a specific state.
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        public string GetCssClassByState(int state)
        {
            if (_controlStateCssClassCollecton == null || _controlStateCssClassCollecton.Count == 0)
            {
                return String.Empty;
            }
            foreach (StateCssClass stateCssClass in _controlStateCssClassCollecton)
            {
                if (stateCssClass.ControlState == state)
                {
                    return stateCssClass.CssClass;
                }
            }
            return String.Empty;
        }
        /// <summary>
        /// IPostBackEventHandler.RaisePostBackEvent implemetation. Could be overriden for getting right rendering response.
        /// </summary>
        /// <param name="eventArgument"></param>
		public virtual void RaisePostBackEvent(string eventArgument)
		{
		}

        /// <summary>
        /// Clears the state for the control
        /// </summary>
        public virtual void ClearState()
        {
            // Empties the shared collection in place, so the page's state manager sees the cleared
            // state under the same key.
            ObjectState.Clear();
        }

        /// <summary>
        /// Silently does nothing until the container has been resolved through
        /// ClientPropertyMapContainer, which OnLoad does.
        /// </summary>
        public void MapClientProperty(string clientId, string clientProperty, string serverProperty, ClientPropertyOwnerType clientPropertyOwnerType, bool isReadOnly)
        {
            if (_clientPropertyMapContainer != null)
            {
                _clientPropertyMapContainer.MapClientProperty(clientId, clientProperty, this, serverProperty, clientPropertyOwnerType, isReadOnly);
            }
        }

        public void MapClientProperty(string clientId, string clientProperty, string serverProperty, ClientPropertyOwnerType clientPropertyOwnerType)
        {
            if (_clientPropertyMapContainer != null)
            {
                // This overload always maps the property as read-only.
                _clientPropertyMapContainer.MapClientProperty(clientId, clientProperty, this, serverProperty, clientPropertyOwnerType, true);
            }
        }

        public virtual void InitializeClientPropertyMap()
        {
        }
        #endregion

        /// <summary>
        /// Cached after the first non-null lookup. It stays null on pages that do not implement the
        /// interface and is retried on each read.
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

        #region ICallbackProcessorHost Members
        [ClientPropertyName("processorAssembly")]
        [ExtenderControlProperty]
        public string CallbackProcessorAssemblyName
        {
            get
            {
                return _callbackProcessorAssemblyName;
            }
            set
            {
                _callbackProcessorAssemblyName = value;
            }
        }
        [ClientPropertyName("processorType")]
        [ExtenderControlProperty]
        public string CallbackProcessorTypeName
        {
            get
            {
                return _callbackProcessorTypeName;
            }
            set
            {
                _callbackProcessorTypeName = value;
            }
        }

        #endregion
    }
}
