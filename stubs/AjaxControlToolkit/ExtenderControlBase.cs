// Stand-in for AjaxControlToolkit.ExtenderControlBase, written from its callers
// (Selvivik.Web.WebControls; Selvivik.TellMeMore.WebControls, .Web, .Web.Common): an ASP.NET
// AJAX extender whose client behaviour is described from the attributes of the derived class
// (see ComponentDescriber).
using System;
using System.Collections.Generic;
using System.Web.UI;

namespace AjaxControlToolkit
{
    public class ExtenderControlBase : ExtenderControl
    {
        private bool _enableClientState;

        public ExtenderControlBase()
        {
        }

        /// <summary>
        /// The id of the client behaviour, for $find. Unless set, it is the extender's ClientID.
        /// </summary>
        public string BehaviorID
        {
            get
            {
                string behaviorID = GetPropertyValue<string>("BehaviorID", null);
                return string.IsNullOrEmpty(behaviorID) ? ClientID : behaviorID;
            }
            set
            {
                SetPropertyValue("BehaviorID", value);
            }
        }

        /// <summary>
        /// When true, a hidden field travels with the behaviour (client property ClientStateFieldID)
        /// in which the client keeps its state across postbacks.
        /// </summary>
        public bool EnableClientState
        {
            get { return _enableClientState; }
            set { _enableClientState = value; }
        }

        /// <summary>
        /// The control named by TargetControlID, looked up as ExtenderControl does; null when no
        /// TargetControlID is set or nothing has that ID.
        /// </summary>
        public Control TargetControl
        {
            get
            {
                if (string.IsNullOrEmpty(TargetControlID))
                {
                    return null;
                }
                return FindControl(TargetControlID);
            }
        }

        /// <summary>
        /// A control of the extender's naming container, else of the containers around it (up to the page, where a
        /// UniqueID is found too): the target may stand outside the extender's own container.
        /// </summary>
        public override Control FindControl(string id)
        {
            Control control = base.FindControl(id);
            for (Control container = NamingContainer; control == null && container != null; container = container.NamingContainer)
            {
                control = container.FindControl(id);
            }
            return control;
        }

        /// <summary>
        /// A property kept in view state; nullValue when it was never set.
        /// </summary>
        protected V GetPropertyValue<V>(string propertyName, V nullValue)
        {
            object value = ViewState[propertyName];
            if (value == null)
            {
                return nullValue;
            }
            return (V)value;
        }

        protected void SetPropertyValue<V>(string propertyName, V value)
        {
            ViewState[propertyName] = value;
        }

        protected override IEnumerable<ScriptDescriptor> GetScriptDescriptors(Control targetControl)
        {
            string componentType = ComponentDescriber.GetComponentType(GetType());
            if (componentType == null || targetControl == null)
            {
                return new ScriptDescriptor[0];
            }

            ScriptBehaviorDescriptor descriptor = new ScriptBehaviorDescriptor(componentType, targetControl.ClientID);
            descriptor.ID = BehaviorID;
            return ComponentDescriber.Describe(this, descriptor, EnableClientState);
        }

        protected override IEnumerable<ScriptReference> GetScriptReferences()
        {
            return ComponentDescriber.GetScriptReferences(GetType());
        }

        /// <summary>
        /// Renders the client-state field, holding what the client posted last time.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            base.Render(writer);
            if (EnableClientState)
            {
                ComponentDescriber.RenderClientState(this, writer);
            }
        }
    }
}
