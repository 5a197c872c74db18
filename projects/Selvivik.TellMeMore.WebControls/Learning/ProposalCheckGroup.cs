/*
 * Groups proposal controls inside one child panel and hands their client IDs to a client-side
 * component. Add stamps each proposal with the group's ClientID and then places it in the panel.
 * AllItemIds later walks the panel's children to build a JavaScript array literal of their client
 * IDs. The properties marked with ClientPropertyName reach the client component under those names,
 * and Render writes the markup before it registers the script descriptors.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;

using AjaxControlToolkit;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.BusinessData.Product;
using Selvivik.TellMeMore.BusinessData.Content;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Controls.WebComponents;
using Selvivik.TellMeMore.Web.Common;

using Selvivik.TellMeMore.BusinessData.Navigation;

using Selvivik.Web;
using Selvivik.Web.WebControls;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    [ToolboxData("<{0}:ProposalCheckGroup runat=server></{0}:ProposalCheckGroup>")]
    [ClientScriptResource(
        "Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalCheckGroup",
        "Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalCheckGroup.Script.ProposalCheckGroup.js"
    )]
    [RequiredScript(typeof(ProposalRadioGroup))]
    [HtmlTemplateResource(
        "Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalCheckGroup.Html.ProposalCheckGroup.htm",
        "Selvivik.TellMeMore.WebControls"
    )]
    public class ProposalCheckGroup : AjaxScriptControlBase
    {
        /// <summary>
        /// The only child, added in the constructor. Every proposal goes into it, so its child list
        /// is exactly what AllItemIds enumerates, and its CssClass is what ControlCss reads and
        /// writes.
        /// </summary>
        private Panel _groupPanel = new Panel();
        private string _containterID = String.Empty;

        private string _onSelectedItem;

        public ProposalCheckGroup()
            :
            base()
        {
            Controls.Add(_groupPanel);
        }

        public Panel GroupPanel
        {
            get
            {
                return _groupPanel;
            }
        }

        [ClientPropertyName("id")]
        [ExtenderControlProperty]
        public string JSObjectId
        {
            get
            {
                return ClientID;
            }
        }

        [ClientPropertyName("containterID")]
        [ExtenderControlProperty]
        public string ContainerId
        {
            get { return _containterID; }
            set { _containterID = value; }
        }

        public string ControlCss
        {
            get
            {
                 return _groupPanel.CssClass;
            }
            set
            {
                _groupPanel.CssClass = value;
            }
        }

        [ClientPropertyName("onSelectedItem")]
        [ExtenderControlEvent]
        public string OnSelectedItem
        {
            get
            {
                return _onSelectedItem;
            }
            set
            {
                _onSelectedItem = value;
            }
        }

        [ClientPropertyName("allItemIds")]
        [ExtenderControlProperty]
        public string AllItemIds
        {
            get
            {
                // Builds a list of quoted, comma-separated IDs. For example, two children with
                // client IDs p1 and p2 give ["p1","p2"], and no children give [].
                StringBuilder scriptBuilder = new StringBuilder("[");

                for(int i = 0; i < _groupPanel.Controls.Count; ++i)
                {
                    scriptBuilder.Append("\"");
                    scriptBuilder.Append(_groupPanel.Controls[i].ClientID);
                    scriptBuilder.Append("\",");
                }

                // Drops the trailing comma left by the loop. It is skipped when the panel is
                // empty, so the opening bracket is not removed.
                if (_groupPanel.Controls.Count > 0)
                {
                    scriptBuilder.Remove(scriptBuilder.Length - 1, 1);
                }

                scriptBuilder.Append("]");

                return scriptBuilder.ToString();
            }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            base.Render(writer);

            // Registers this control's script descriptors, so AllItemIds is read from the children
            // present when this runs.
            ScriptManager.RegisterScriptDescriptors(this);
        }
                
        public void Add(Proposal item)
        {
            // The group's ClientID is copied onto the proposal. The proposal then becomes a child
            // of the panel, which puts its own ClientID into AllItemIds.
            item.GroupId = ClientID;

            _groupPanel.Controls.Add(item);
        }
    }
}
