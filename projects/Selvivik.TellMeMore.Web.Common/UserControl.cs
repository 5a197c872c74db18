/*
 * Base user control that keeps its own state in an ObjectStateCollection registered with the
 * page's state manager under its UniqueID, and tags that collection with its concrete type name so
 * another control type reusing the id starts fresh. Controls form a tree through Superior and
 * Subordinates, and state codes of the form "ClassName.Property" travel up or down the tree until
 * a control whose base type has that name sets the property by reflection. OnInit runs the
 * hierarchy hook and then the property hook, TrackViewState loads or registers object state and
 * sets IsFirstTimeLoaded, and OnLoad updates the client property map before showing version
 * information.
 */
#region Imports

using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Selvivik.Web;
using Selvivik.Web.WebControls;
using Selvivik.TellMeMore.Security;
using System.Runtime.CompilerServices;

#endregion Imports

namespace Selvivik.TellMeMore.Web.Common
{
    #region UserControl

    /// <summary>
    /// The personalized base class extended from System.Web.UI.UserControl with TellMeMore style.
    /// Each derived class represents a specific functionality in a certain TellMeMore screen.
    /// </summary>
    public class UserControl : System.Web.UI.UserControl, IHierarchyObject, IClientPropertyMapControl, IObjectParameterOwner
    {
        /// <summary>
        /// Joins and splits state codes into a class name and a property name; GetStateCode builds
        /// codes with it and SetState takes them apart.
        /// </summary>
        public const char StateCodeDelimiter = '.';

        /// <summary>
        /// Entry in every registered state collection that holds the full type name of the control
        /// that created it, compared in SynchronizeObjectState.
        /// </summary>
        private const string TYPE_CODE_KEY = "__Type_Code_Key";

        #region IDirectedUserControl Members

        /// <summary>
        /// Cast with as, so this is null when the page does not implement IOrderedJavaScriptLoader.
        /// </summary>
        public IOrderedJavaScriptLoader JavaScriptLoader
        {
            get {
                return (this.Page as IOrderedJavaScriptLoader);
            }
        }
        #endregion IDirectedUserControl Members

        #region IHierarchyObject Members

        public string Id
        {
            get
            {
                return ID;
            }
            set
            {
                ID = value;
            }
        }

        /// <summary>
        /// Kept in ObjectState rather than a field, so it lives in the collection registered with
        /// the page's state manager; it reads null until set.
        /// </summary>
        public object ObjectParameter
        {
            get
            {
                return GetStateValue<object>("ObjectParameter", null);
            }
            set
            {
                SetStateValue<object>("ObjectParameter", value);
            }
        }

        #endregion IHierarchyObject Members

        #region Properties

        /// <summary>
        /// Dotted path, typically built by a superior through GenerateUniqueObjectId;
        /// SetVersionInformation reports only when it has exactly three segments.
        /// </summary>
        string _uniqueObjectId;

        public string UniqueObjectId
        {
            get { return _uniqueObjectId; }
            set { _uniqueObjectId = value; }
        }

        /// <summary>
        /// A collection of the state values of this page object.
        /// </summary>
        protected ObjectStateCollection ObjectState
        {
            get { return _objectState; }
            set { _objectState = value; }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
        public struct PropertyName
        {
            public const string IsFirstTimeLoaded = "IsFirstTimeLoaded";
        }
        /// <summary>
        /// Indicates whether the page object is first time loaded. 
        /// </summary>
        /// <value>
        /// <c>true</c> If the page object is first time loaded; otherwise, 
        /// <c>false</c>. 
        /// </value>
        public bool IsFirstTimeLoaded
        {
            // Assigned only by SynchronizeObjectState, so it reads false until TrackViewState has
            // run.
            get;
            set;
        }

        /// <summary>
        /// Set to true by AddHierarchyControl for children added at run time.
        /// </summary>
        private bool _isDynamicallyAdded;

        public bool IsDynamicallyAdded
        {
            get { return _isDynamicallyAdded; }
            set { _isDynamicallyAdded = value; }
        }

        protected const int SubordinateBaseIndex = 0;

        /// <summary>
        /// A reference of the superior container.
        /// The Superior property is in use to identify the component where the current one hosted in.
        /// </summary>
        /// <value>
        /// An instance of HierarchyObject object that indicates the container which the current controls
        /// /pages hosted in.
        /// </value>
        private IHierarchyObject _superior;

        public IHierarchyObject Superior
        {
            get { return _superior; }
            set { _superior = value; }
        }

        private HierarchyObjectCollection _subordinates;

        public HierarchyObjectCollection Subordinates
        {
            get
            {
                // Created on first access and bound to this control as owner.
                if (_subordinates == null)
                {
                    _subordinates = new HierarchyObjectCollection(this);
                }
                return _subordinates;
            }
            protected set { _subordinates = value; }
        }

        /// <summary>
        /// Gets/sets the id of the options from the filtered list the user selected.
        /// </summary>
        public static string FilteredElementId
        {
            // Static and backed by the user session, so every control in the same session reads
            // and writes the same value.
            get { return UserSession.GetSession(SessionType.FilteredElementId); }
            set { UserSession.SetSession(SessionType.FilteredElementId, value); }
        }

        public Selvivik.Web.IHistoryManager HistoryManager
        {
            // Needs the hosting page to derive from BasePage for the HistoryManager lookup.
            get { return (this.Page as Selvivik.TellMeMore.Web.Common.BasePage).HistoryManager; }
        }

        #endregion Properties

        #region Methods

        #region Public
        /// <summary>
        /// Called from OnInit before InitControlProperties; derived controls override it to wire
        /// Superior and Subordinates.
        /// </summary>
        protected virtual void InitHierarchyRelationship()
        {
        }
        #endregion

        protected virtual void InitControlProperties()
        {
        }


        /// <summary>
        /// For example, GetStateCode("QuizControl", "Score") returns "QuizControl.Score", the form
        /// SetState expects.
        /// </summary>
        public static string GetStateCode(string nestingClassName, string stateName)
        {
            return nestingClassName + StateCodeDelimiter + stateName;
        }

        /// <summary>
        /// Load and register a user control as an HierarchyObject.
        /// </summary>
        /// <param name="virtualPath"></param>
        /// <param name="parentControl"></param>
        /// <param name="controlId"></param>
        /// <returns></returns>
        protected IHierarchyObject LoadHierarchyControl(string virtualPath, Control parentControl, string controlId)
        {
            // The loaded control must implement IHierarchyObject, and its Id is set first because
            // Subordinates is looked up by Id.
            IHierarchyObject control = (IHierarchyObject)this.LoadControl(virtualPath);
            control.Id = controlId;
            return AddHierarchyControl(control, parentControl);
        }

        /// <summary>
        /// Add a user control which implements IHierarchyObject
        /// </summary>
        /// <param name="hierarchyObjectControl"></param>
        /// <param name="parentControl"></param>
        /// <returns></returns>
        protected IHierarchyObject AddHierarchyControl(IHierarchyObject hierarchyObjectControl, Control parentControl)
        {

            //When trying to add a dynamically loaded control, that already exists in the page, 
            //first remove the respective control and then add it.
            //This doesn't require modification of the caller. This can happen if a media is played twice.
            if (this.Subordinates.ContainsKey(hierarchyObjectControl.Id))
            {
                // Removes the earlier instance from parentControl, so it must have been added
                // under the same parent.
                parentControl.Controls.Remove((Control)this.Subordinates[hierarchyObjectControl.Id]);
            }
            // Registers the new control in Subordinates, keyed by its Id, so later SetState calls
            // can reach it.
            this.Subordinates.Update(hierarchyObjectControl);
            ((UserControl)hierarchyObjectControl).IsDynamicallyAdded = true;
            parentControl.Controls.Add((Control)hierarchyObjectControl);
            return hierarchyObjectControl;
        }

        protected bool SetSuperiorState(string stateCode, object stateValue)
        {
            IHierarchyObject superior = this._superior;
            if (superior == null)
            {
                return false;
            }
            else
            {
                // Passing true keeps the request moving upward only, so it never turns back down
                // into siblings.
                return superior.SetState(stateCode, stateValue, true);
            }
        }

        protected bool SetSubordinateState(string stateCode, object stateValue)
        {
            bool isValueSet = false;
            foreach (string key in this.Subordinates.Keys)
            {
                // Stops at the first subordinate that accepts the value; false keeps each call
                // moving downward only.
                isValueSet = Subordinates[key].SetState(stateCode, stateValue, false);
                if (isValueSet)
                {
                    return true;
                }
            }
            return false;
        }

        #region Public

        #region IHierarchyObject Members

        /// <summary>
        /// Builds the unique object id of a subordinate from this object's unique id.
        /// </summary>
        /// <param name="subordinateObjectId"></param>
        /// <returns></returns>
        public string GenerateUniqueObjectId(string subordinateObjectId)
        {
            // For example, UniqueObjectId "Main.Lesson" with "Quiz" gives "Main.Lesson.Quiz"; with
            // a null UniqueObjectId it gives ".Quiz".
            return UniqueObjectId + "." + subordinateObjectId;
        }

        #endregion IHierarchyObject Members

        #endregion Public

        public virtual bool SetState(string stateCode, object stateValue, bool isToSuperior)
        {
            // The match uses the name of the direct base type, not the runtime type, so the class
            // named in a state code is the parent of this control's type.
            Type baseType = this.GetType().BaseType;
            // A code must contain the delimiter to give a property name; with more than one dot
            // only the first two parts are used.
            string[] stateName = stateCode.Split(StateCodeDelimiter);
            string nestingClassName = stateName[0];
            string propertyName = stateName[1];

            if (baseType.Name.Equals(nestingClassName))
            {
                // GetProperty finds a public property by that name, and stateValue must be
                // assignable to its type or SetValue throws.
                PropertyInfo pinfo = baseType.GetProperty(propertyName);
                pinfo.SetValue(this, stateValue, null);
                return true;
            }
            else
            {
                // Upward requests go only to the superior and downward ones only to subordinates,
                // so a value cannot bounce back and forth.
                if (isToSuperior)
                {
                    if (this._superior == null)
                    {
                        return false;
                    }
                    else
                    {
                        return SetSuperiorState(stateCode, stateValue);
                    }
                }
                else
                {
                    if (this.Subordinates.Count == 0)
                    {
                        return false;
                    }
                    else
                    {
                        return SetSubordinateState(stateCode, stateValue);
                    }
                }
            }
        }
        #region Protected

        /// <summary>
        /// Returns nullValue when the key is absent; a stored value of another type makes the cast
        /// throw.
        /// </summary>
        protected TValue GetStateValue<TValue>(string propertyName, TValue nullValue)
        {
            object value;
            if (this.ObjectState.TryGetValue(propertyName, out value))
            {
                return (TValue)value;
            }
            else
            {
                return nullValue;
            }
        }

        protected void SetStateValue<TValue>(string propertyName, TValue value)
        {
            // The indexer adds the key or overwrites an existing value.
            this.ObjectState[propertyName] = value;
        }
        #endregion Protected

        #region Override

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // Hierarchy links are set up before control properties so InitControlProperties can
            // rely on them.
            InitHierarchyRelationship();
            this.InitControlProperties();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Reading the property caches the page as the map container, which both
            // MapClientProperty overloads need later.
            if (ClientPropertyMapContainer != null)
            {
                ClientPropertyMapContainer.UpdateClientPropertyMapValue(this); 
                this.InitializeClientPropertyMap();
            }
            SetVersionInformation();
        }
        protected override void TrackViewState()
        {
            base.TrackViewState();
            // Runs at the point view state tracking begins, so object state is loaded before
            // OnLoad and later lifecycle code.
            SynchronizeObjectState();
        }

        /// <summary>
        /// Synchronize the objectState collection:
        /// 1: when page is first loaded, the IsFirstTimeLoadded is set to true and objectState 
        /// data collection is created and added to stateManager. 
        /// 2: when page is loaded due to postback or viewstate reloaded, 
        /// the data collection(the object states) is reloaded from stateManager, and 
        /// the _isFirstTimeLoadded  is set to false.
        /// </summary>
        protected void SynchronizeObjectState()
        {
            // When the page is not IStateMaintainable, the collection is never registered and the
            // control counts as first loaded.
            IStateMaintainable page = (this.Page) as IStateMaintainable;
            bool isFirstTimeLoaded = true;
            if (page != null)
            {
                string uniqueId = this.UniqueID;
                if (page.CurrentStateManager.ContainsObjectState(uniqueId))
                {
                    ObjectStateCollection state = page.CurrentStateManager.GetObjectState(uniqueId);
                    // State stored under the same UniqueID by a different control type fails this
                    // check and is discarded.
                    if (state.ContainsKey(TYPE_CODE_KEY)&&state[TYPE_CODE_KEY].ToString()==this.GetType().ToString())
                    {
                        this._objectState = state;
                        isFirstTimeLoaded = false;
                    }
                    else
                    {
                        // After removing stale state, the first-time branch below registers a
                        // fresh collection under the same id.
                        page.CurrentStateManager.RemoveObjectState(uniqueId);
                    }
                }
                if (isFirstTimeLoaded)
                {
                    // Tags the field's own collection with this type before registering it, so the
                    // next request can accept it.
                    this._objectState[TYPE_CODE_KEY] = this.GetType().ToString();
                    page.CurrentStateManager.AddObjectState(uniqueId, _objectState);
                }
            }
            this.IsFirstTimeLoaded = isFirstTimeLoaded;
        }
        #endregion Override

        #endregion Methods

        /// <summary>
        /// Starts empty and is replaced by the registered collection when SynchronizeObjectState
        /// finds matching state.
        /// </summary>
        private ObjectStateCollection _objectState = new ObjectStateCollection();

        #region IClientPropertyMapControl Members

        public void MapClientProperty(string clientId, string clientProperty, string serverProperty, ClientPropertyOwnerType clientPropertyOwnerType, bool isReadOnly)
        {
            // Reads the field directly, so mapping does nothing until the
            // ClientPropertyMapContainer getter has cached the page, as OnLoad does.
            if (_clientPropertyMapContainer != null)
            {
                _clientPropertyMapContainer.MapClientProperty(clientId, clientProperty, this, serverProperty, clientPropertyOwnerType, isReadOnly);
            }
        }

        public void MapClientProperty(string clientId, string clientProperty, string serverProperty, ClientPropertyOwnerType clientPropertyOwnerType)
        {
            if (_clientPropertyMapContainer != null)
            {
                // This overload maps the property as read-only.
                _clientPropertyMapContainer.MapClientProperty(clientId, clientProperty, this, serverProperty, clientPropertyOwnerType, true);
            }
        }
        private IClientPropertyMapContainer _clientPropertyMapContainer;

        /// <summary>
        /// Hook called from OnLoad after the container has updated this control's mapped values.
        /// </summary>
        public virtual void InitializeClientPropertyMap()
        {
        }

        public IClientPropertyMapContainer ClientPropertyMapContainer
        {
            get
            {
                if (_clientPropertyMapContainer == null)
                {
                    // When the page does not implement the interface, the field stays null and the
                    // cast is retried on each access.
                    _clientPropertyMapContainer = this.Page as IClientPropertyMapContainer;
                }
                return _clientPropertyMapContainer;
            }
        }

        protected virtual void SetVersionInformation()
        {
            // Runs only for ids such as "A.B.C" and needs the page's master to implement
            // IMasterPage, which receives the markup.
            if (!string.IsNullOrEmpty(UniqueObjectId) && UniqueObjectId.Split('.').Length == 3)
            {
        
                StringBuilder stbObjectId = new StringBuilder();
                stbObjectId.Append("<span style='color:#2561DE;font-size:12px;'>");
                stbObjectId.Append("<span style='color:#CC4915; font-weight:600;'>Version: </span>");
                // Reports the version of the assembly holding this base class, not the assembly of
                // the derived control.
                stbObjectId.Append(System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString());
                string controlId = this.GetType().BaseType.Name;
                // Replace strips every occurrence, so "QuizActivityControl" becomes "Quiz" and
                // then "MenuControl" style names become "Menu".
                controlId = controlId.Replace("ActivityControl", string.Empty); 
                controlId = controlId.Replace("Control", string.Empty); 
                stbObjectId.Append("<span style='color:#CC4915;margin-left:10px; font-weight:600;'>Page Id: </span>");
              

                stbObjectId.Append(controlId);
                stbObjectId.Append("</span>");
                ((IMasterPage)this.Page.Master).VersionInformationBar.Inform(stbObjectId.ToString());
            }
       
        }

        #endregion
    }
    #endregion UserControl
}
