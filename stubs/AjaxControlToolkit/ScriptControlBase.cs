// Stand-in for AjaxControlToolkit.ScriptControlBase, written from its callers
// (Selvivik.Web.WebControls; Selvivik.TellMeMore.WebControls, .Web): an ASP.NET AJAX script control
// whose client control is described from the attributes of the derived class (see ComponentDescriber).
// Each one is a naming container: the callers give the children they add fixed IDs (TestLauncher's
// "tmmMessageBox" beside the page's own, RadioButtonItemContainer's "rbt0".. in every container of
// UserOptions).
using System;
using System.Collections.Generic;
using System.Web.UI;

namespace AjaxControlToolkit
{
    public class ScriptControlBase : ScriptControl, INamingContainer
    {
        private readonly HtmlTextWriterTag _tagKey;

        protected ScriptControlBase()
            : this(HtmlTextWriterTag.Span)
        {
        }

        protected ScriptControlBase(HtmlTextWriterTag tag)
        {
            _tagKey = tag;
        }

        protected override HtmlTextWriterTag TagKey
        {
            get { return _tagKey; }
        }

        /// <summary>
        /// The ScriptManager of the page; it must be there.
        /// </summary>
        protected ScriptManager ScriptManager
        {
            get { return ComponentDescriber.GetScriptManager(this); }
        }

        /// <summary>
        /// Renders the control, then describes it, as ASP.NET's ScriptControl does (Mono's describes it first): the
        /// client properties that a control sets while it renders (SoftKeyboard's kbHtml, kbBaseId) are sent.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            RenderBeginTag(writer);
            RenderContents(writer);
            RenderEndTag(writer);
            ScriptManager.RegisterScriptDescriptors(this);
        }

        protected override IEnumerable<ScriptDescriptor> GetScriptDescriptors()
        {
            string componentType = ComponentDescriber.GetComponentType(GetType());
            if (componentType == null)
            {
                return new ScriptDescriptor[0];
            }

            ScriptControlDescriptor descriptor = new ScriptControlDescriptor(componentType, ClientID);
            return ComponentDescriber.Describe(this, descriptor, false);
        }

        protected override IEnumerable<ScriptReference> GetScriptReferences()
        {
            return ComponentDescriber.GetScriptReferences(GetType());
        }
    }
}
