// Stand-in for AjaxControlToolkit.ScriptUserControl, written from its callers
// (Selvivik.TellMeMore.Web, .Web.Common): a user control that is also an ASP.NET AJAX script
// control. It renders its content inside one element that carries its ClientID, and its client
// control is described from the attributes of the derived class (see ComponentDescriber).
using System;
using System.Collections.Generic;
using System.Web.UI;

namespace AjaxControlToolkit
{
    public class ScriptUserControl : UserControl, IScriptControl, ICallbackEventHandler
    {
        private readonly string _tagName;
        private readonly HtmlTextWriterTag _tagKey;
        private readonly bool _enableClientState;

        protected ScriptUserControl(HtmlTextWriterTag tag)
        {
            _tagKey = tag;
        }

        protected ScriptUserControl(bool enableClientState, string tag)
        {
            _enableClientState = enableClientState;
            _tagName = tag;
        }

        /// <summary>
        /// The ScriptManager of the page; it must be there.
        /// </summary>
        protected ScriptManager ScriptManager
        {
            get { return ComponentDescriber.GetScriptManager(this); }
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (!DesignMode)
            {
                ScriptManager.RegisterScriptControl(this);
            }
        }

        /// <summary>
        /// The outer element (id = ClientID, plus the control's Attributes), the content, and the
        /// client-state field when it is enabled; then the client control is described.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID);
            foreach (string key in Attributes.Keys)
            {
                writer.AddAttribute(key, Attributes[key]);
            }
            if (_tagName != null)
            {
                writer.RenderBeginTag(_tagName);
            }
            else
            {
                writer.RenderBeginTag(_tagKey);
            }

            RenderContents(writer);

            if (_enableClientState)
            {
                ComponentDescriber.RenderClientState(this, writer);
            }

            writer.RenderEndTag();

            if (!DesignMode)
            {
                ScriptManager.RegisterScriptDescriptors(this);
            }
        }

        /// <summary>
        /// The content of the control: its child controls.
        /// </summary>
        protected virtual void RenderContents(HtmlTextWriter writer)
        {
            base.Render(writer);
        }

        protected virtual IEnumerable<ScriptDescriptor> GetScriptDescriptors()
        {
            string componentType = ComponentDescriber.GetComponentType(GetType());
            if (componentType == null)
            {
                return new ScriptDescriptor[0];
            }

            ScriptControlDescriptor descriptor = new ScriptControlDescriptor(componentType, ClientID);
            return ComponentDescriber.Describe(this, descriptor, _enableClientState);
        }

        protected virtual IEnumerable<ScriptReference> GetScriptReferences()
        {
            return ComponentDescriber.GetScriptReferences(GetType());
        }

        IEnumerable<ScriptDescriptor> IScriptControl.GetScriptDescriptors()
        {
            return GetScriptDescriptors();
        }

        IEnumerable<ScriptReference> IScriptControl.GetScriptReferences()
        {
            return GetScriptReferences();
        }

        /// <summary>
        /// A client callback aimed at this control. The base has nothing to run; derived controls
        /// override it.
        /// </summary>
        protected virtual void RaiseCallbackEvent(string eventArgument)
        {
        }

        void ICallbackEventHandler.RaiseCallbackEvent(string eventArgument)
        {
            RaiseCallbackEvent(eventArgument);
        }

        /// <summary>
        /// The base produces no callback result.
        /// </summary>
        string ICallbackEventHandler.GetCallbackResult()
        {
            return string.Empty;
        }
    }
}
