// Stand-in for AjaxControlToolkit.CollapsiblePanelExtender, written from its callers
// (UserOptionsUserControl of Selvivik.TellMeMore.Web and ASP.PrecompiledPages): it lets a
// header control show and hide a target panel on the client, through the small behaviour in
// CollapsiblePanelBehavior.js.
using System.Collections.Generic;
using System.Web.UI;

[assembly: WebResource("AjaxControlToolkit.CollapsiblePanel.CollapsiblePanelBehavior.js", "text/javascript")]

namespace AjaxControlToolkit
{
    public enum CollapsiblePanelExpandDirection
    {
        Horizontal,
        Vertical
    }

    [ClientScriptResource("AjaxControlToolkit.CollapsiblePanelBehavior", "AjaxControlToolkit.CollapsiblePanel.CollapsiblePanelBehavior.js")]
    [TargetControlType(typeof(Control))]
    public class CollapsiblePanelExtender : ExtenderControlBase
    {
        /// <summary>
        /// Server ID of the control that expands the panel when clicked.
        /// </summary>
        public string ExpandControlID
        {
            get { return GetPropertyValue("ExpandControlID", string.Empty); }
            set { SetPropertyValue("ExpandControlID", value); }
        }

        /// <summary>
        /// Server ID of the control that collapses the panel when clicked. When it is the expand
        /// control too, a click toggles the panel.
        /// </summary>
        public string CollapseControlID
        {
            get { return GetPropertyValue("CollapseControlID", string.Empty); }
            set { SetPropertyValue("CollapseControlID", value); }
        }

        /// <summary>
        /// Server ID of a control whose text becomes CollapsedText or ExpandedText.
        /// </summary>
        public string TextLabelID
        {
            get { return GetPropertyValue("TextLabelID", string.Empty); }
            set { SetPropertyValue("TextLabelID", value); }
        }

        [ExtenderControlProperty]
        [ClientPropertyName("collapsedText")]
        public string CollapsedText
        {
            get { return GetPropertyValue("CollapsedText", string.Empty); }
            set { SetPropertyValue("CollapsedText", value); }
        }

        [ExtenderControlProperty]
        [ClientPropertyName("expandedText")]
        public string ExpandedText
        {
            get { return GetPropertyValue("ExpandedText", string.Empty); }
            set { SetPropertyValue("ExpandedText", value); }
        }

        /// <summary>
        /// Whether the panel starts collapsed.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("collapsed")]
        public bool Collapsed
        {
            get { return GetPropertyValue("Collapsed", false); }
            set { SetPropertyValue("Collapsed", value); }
        }

        /// <summary>
        /// Whether the expanded panel scrolls its content rather than clipping it.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("scrollContents")]
        public bool ScrollContents
        {
            get { return GetPropertyValue("ScrollContents", false); }
            set { SetPropertyValue("ScrollContents", value); }
        }

        /// <summary>
        /// Whether a click on the expand or collapse control stays on the client.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("suppressPostBack")]
        public bool SuppressPostBack
        {
            get { return GetPropertyValue("SuppressPostBack", false); }
            set { SetPropertyValue("SuppressPostBack", value); }
        }

        [ExtenderControlProperty]
        [ClientPropertyName("expandDirection")]
        public CollapsiblePanelExpandDirection ExpandDirection
        {
            get { return GetPropertyValue("ExpandDirection", CollapsiblePanelExpandDirection.Vertical); }
            set { SetPropertyValue("ExpandDirection", value); }
        }

        /// <summary>
        /// Adds the client ids of the expand, collapse and label controls, found by server ID the
        /// same way as the target control.
        /// </summary>
        protected override IEnumerable<ScriptDescriptor> GetScriptDescriptors(Control targetControl)
        {
            IEnumerable<ScriptDescriptor> descriptors = base.GetScriptDescriptors(targetControl);
            foreach (ScriptDescriptor descriptor in descriptors)
            {
                ScriptBehaviorDescriptor behavior = (ScriptBehaviorDescriptor)descriptor;
                behavior.AddProperty("expandControlID", GetClientID(ExpandControlID));
                behavior.AddProperty("collapseControlID", GetClientID(CollapseControlID));
                behavior.AddProperty("textLabelID", GetClientID(TextLabelID));
            }
            return descriptors;
        }

        private string GetClientID(string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                return null;
            }
            Control control = FindControl(id);
            return control != null ? control.ClientID : id;
        }
    }
}
