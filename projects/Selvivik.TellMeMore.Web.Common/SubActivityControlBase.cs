/*
 * Base user control for one sub-activity, paired with a client behaviour script. Properties marked
 * ExtenderControlPropertyAttribute are handed to the client under their ClientPropertyName names,
 * including the processor type taken from the derived class's CallbackProcessorAttribute and the
 * event names defined by SubActivityCallbackProcessor. Server state for the processor lives in a
 * per-control dictionary saved to the page's PublicData under the control's ClientID during
 * PreRender, and the same ClientID key is used to read back stored values.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.Ajax;
using AjaxControlToolkit;
using System.Security.Permissions;
using Selvivik.TellMeMore.BusinessData.Administration;
using Selvivik.TellMeMore.BusinessProcesses.Administration;
using Selvivik.TellMeMore.Security;
using Selvivik.TellMeMore.Controls;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.BusinessData.Navigation;
using Selvivik.TellMeMore.BusinessProcesses;
using static Selvivik.TellMeMore.Paths;
using Selvivik.Utility;
using System.Xml.XPath;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation;
using Selvivik.Web;

namespace Selvivik.TellMeMore.Web.Common
{
    /// <summary>
    /// This is a common base class for all the sub activities.
    /// </summary>
    /// <typeparam name="TSubActivity"></typeparam>
    [RequiredScript(typeof(Selvivik.Web.WebControls.AjaxExtenderControlBase))]
    [ClientScriptResource("Selvivik.Web.WebControls.SubActivityControlBase", "Selvivik.TellMeMore.Web.Common.SubActivity.SubActivityControlBase.js")]
    public class SubActivityControlBase<TSubActivity> : ScriptUserControl, ICallbackProcessorHost where TSubActivity : SubActivity
    {
        #region Private Field
        /// <summary>
        /// Only stored and returned here; nothing in this class sets it.
        /// </summary>
        private bool _isFirstTimeLoaded;
        /// <summary>
        /// Starts empty on every instance, so OnPreRender publishes only values set during the
        /// current request.
        /// </summary>
        private Dictionary<string, object> _processorStateData = new Dictionary<string, object>();

        private string _callbackProcessorAssemblyName;
        private string _callbackProcessorTypeName;
        private string _userId = string.Empty;
        private string _trackingId = string.Empty;
        private int _subActivityControlIndex;

        private IActivityControl _activityControl;
        #endregion

        #region Public property

        /// <summary>
        /// Is the instance of the control is created the first time for the whole activity.
        /// </summary>        
        public bool IsFirstTimeLoaded
        {
            get { return _isFirstTimeLoaded; }
            set { _isFirstTimeLoaded = value; }
        }

        /// <summary>
        /// Ordered java script loader
        /// </summary>
        public IOrderedJavaScriptLoader JavaScriptLoader
        {
            // Null when the hosting page does not implement IOrderedJavaScriptLoader.
            get { return this.Page as IOrderedJavaScriptLoader; }
        }

        #endregion

        #region Public ICallbackProcessor Properties
        /// <summary>
        /// Gets the assembly name of the activity which implements the <see cref="ICallbackProcessor"/>.
        /// </summary>
        [ExtenderControlPropertyAttribute, ClientPropertyName("processorAssembly")]
        public string CallbackProcessorAssemblyName
        {
            get { return _callbackProcessorAssemblyName; }
            set { _callbackProcessorAssemblyName = value; }
        }

        /// <summary>
        /// Gets the type name of the activity which implements the <see cref="ICallbackProcessor"/>.
        /// </summary>
        [ExtenderControlPropertyAttribute, ClientPropertyName("processorType")]
        public string CallbackProcessorTypeName
        {
            get { return _callbackProcessorTypeName; }
            set { _callbackProcessorTypeName = value; }
        }

        [ExtenderControlPropertyAttribute, ClientPropertyName("exceptionPageUrl")]
        public string ExceptionPageUrl
        {
            // Resolves the configured exception page and ends with ?em= and no value.
            get { return ResolveUrl(CommonUtility.ExceptionPageUrl) + "?em="; }
        }

        /// <summary>
        /// Gets and sets the SubActivityControlIndex property
        /// </summary>
        [ExtenderControlPropertyAttribute, ClientPropertyName("subActivityControlIndex")]
        public int SubActivityControlIndex
        {
            get { return _subActivityControlIndex; }
            set { _subActivityControlIndex = value; }
        }

        /// <summary>
        /// Gets and sets the UserID property
        /// </summary>
        [ExtenderControlPropertyAttribute, ClientPropertyName("userId")]
        public string UserId
        {
            get { return _userId; }
            set { _userId = value; }
        }

        /// <summary>
        /// Gets and sets the TrackingID property
        /// </summary>
        [ExtenderControlPropertyAttribute, ClientPropertyName("trackingId")]
        public string TrackingId
        {
            get { return _trackingId; }
            set { _trackingId = value; }
        }

        [ExtenderControlPropertyAttribute, ClientPropertyName("activityId")]
        public string ActivityId
        {
            // Reads through ActivityControl, which must be assigned before the client properties
            // are built, or this throws.
            get { return ActivityControl.ActivityId.Value; }
        }

        [ExtenderControlPropertyAttribute, ClientPropertyName("activityExtenderId")]
        public string ActivityExtenderId
        {
            get
            {
                // Null when the activity control has no extender; _activityControl itself must
                // already be set.
                if (_activityControl.ActivityExtender != null)
                {
                    return _activityControl.ActivityExtender.BehaviorID;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Hearbeat interval in milisecond
        /// </summary>
        [ExtenderControlPropertyAttribute, ClientPropertyName("heartbeatInterval")]
        public int HeartbeatInterval
        {
            get { return CommonUtility.HeartbeatInterval; }
        }

        public IActivityControl ActivityControl
        {
            get { return _activityControl; }
            set { _activityControl = value; }
        }

        [ExtenderControlPropertyAttribute, ClientPropertyName("correctUserAnswerEventName")]
        public string CorrectUserAnswerEventName
        {
            // Taken from the processor's constants, so the client posts exactly the names that
            // ProcessCallback compares against.
            get { return SubActivityCallbackProcessor.SubActivityCorrectUserAnswerEventName; }
        }

        [ExtenderControlPropertyAttribute, ClientPropertyName("getSolutionEventName")]
        public string GetSolutionEventName
        {
            get { return SubActivityCallbackProcessor.SubActivityGetSolutionEventName; }
        }

        [ExtenderControlPropertyAttribute, ClientPropertyName("heartbeatEventName")]
        public string HeartbeatEventName
        {
            get { return SubActivityCallbackProcessor.SubActivityHeartbeatEventName; }
        }

        /// <summary>
        /// Gets the TranslationLanguage property
        /// </summary>
        [ExtenderControlPropertyAttribute, ClientPropertyName("translationLanguage")]
        public string TranslationLanguage
        {
            // Returns the interface culture; the processor's own TranslationLanguage comes from
            // UserContext.TranslationCulture instead.
            get { return UserContext.InterfaceCulture; }
        }

        [ExtenderControlPropertyAttribute, ClientPropertyName("pageHistoryId")]
        public string PageHistoryPointKey
        {
            get
            {
                // An empty string when the page is not a BasePage; otherwise the current history
                // point key as text.
                BasePage basePage = this.Page as BasePage;
                if (basePage != null)
                {
                    return basePage.HistoryManager.CurrentHistoryPointKey.ToString();
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        [ExtenderControlPropertyAttribute, ClientPropertyName("toolbarId")]
        [IDReferenceProperty]
        public string ToolBarControlId
        {
            get;
            set;
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Sets the attibute CallbackProcessorAssemblyName and CallbackProcessorTypeName
        /// </summary>
        public SubActivityControlBase()
            : base(false, "DIV")
        {
            // Uses the runtime type, so the attribute on the concrete derived control supplies the
            // processor; without the attribute, both names stay null.
            Attribute attr = Attribute.GetCustomAttribute(this.GetType(), typeof(CallbackProcessorAttribute));

            CallbackProcessorAttribute callbackAttr = attr as CallbackProcessorAttribute;
            if (callbackAttr != null)
            {
                _callbackProcessorTypeName = callbackAttr.ProcessorType;
                _callbackProcessorAssemblyName = callbackAttr.AssemblyName;
            }
        }
        #endregion

        #region Public method
        /// <summary>
        /// Set Processor state data.
        /// </summary>
        /// <param name="key">specify the key which used to store given values</param>
        /// <param name="value">values to be stored</param>
        public void SetProcessorStateData(string key, object value)
        {
            // Adds or overwrites the entry, and a null key throws as with any Dictionary. Values
            // only reach PublicData when OnPreRender runs.
            if (_processorStateData.ContainsKey(key))
            {
                _processorStateData[key] = value;
            }
            else
            {
                _processorStateData.Add(key, value);
            }
        }

        /// <summary>
        /// This method gets the data stored by processor which can be accessible only at server side.
        /// </summary>
        /// <param name="key">Specify the key to get corresponding values</param>
        /// <returns>return corresponding values or null</returns>
        public object GetDataStoredByProcessor(string key)
        {
            BasePage basePage = this.Page as BasePage;
            if (basePage == null || string.IsNullOrEmpty(this.ClientID))
            {
                return null;
            }

            // Reads the dictionary saved under this ClientID, the same key OnPreRender writes
            // with.
            Dictionary<string, object> stateData = basePage.PublicData.GetData<Dictionary<string, object>>(this.ClientID, null);

            // Missing page data, an empty dictionary, an absent key and a stored null all return
            // null, so callers cannot tell these cases apart.
            if (stateData == null || stateData.Count == 0)
            {
                return null;
            }

            if (stateData.ContainsKey(key))
            {
                return stateData[key];
            }
            else
            {
                return null;
            }
        }

        #endregion

        #region Protected method
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            // Runs the derived hook after base initialization, so overrides can rely on the base
            // OnInit having completed.
            this.InitializeControlProperties();
        }

        protected virtual void InitializeControlProperties()
        {
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // Calls RenderContents instead of base Render, so only the child content is written,
            // and then registers the script descriptors that carry the client properties.
            base.RenderContents(writer);

            this.ScriptManager.RegisterScriptDescriptors(this);
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            BasePage basePage = this.Page as BasePage;
            if (basePage != null)
            {
                // Replaces whatever dictionary was stored under ClientID with this instance's one,
                // so values read earlier through GetDataStoredByProcessor are lost unless they are
                // set again in this request.
                basePage.PublicData.SetData(this.ClientID, _processorStateData); 
            }
        }

        /// <summary>
        /// Load dynamic controls.
        /// </summary>
        public virtual void LoadControls() { }

        #endregion
    }
}
