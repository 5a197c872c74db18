using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using AjaxControlToolkit;
using Selvivik.Web;
using Selvivik.Web.WebControls;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    /// <summary>
    /// The ProposalRadioGroup for select sentence.
    /// </summary>
    [ClientScriptResource("Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalRadioGroup", "Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalRadioGroup.Script.ProposalRadioGroup.js")]
    [ToolboxData("<{0}:ProposalRadioGroup runat=server></{0}:ProposalRadioGroup>")]
    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalRadioGroup.Html.ProposalRadioGroup.htm", "Selvivik.TellMeMore.WebControls")]
    public class ProposalRadioGroup : AjaxScriptControlBase
    {
        /// <summary>
        /// On selected item
        /// </summary>
        private string _onSelectedItem;

        /// <summary>
        /// group panel
        /// </summary>
        private Panel _groupPanel = new Panel();
        
        /// <summary>
        /// container id
        /// </summary>
        private string _containerId = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProposalRadioGroup"/> class.
        /// </summary>
        public ProposalRadioGroup()
        {
            // The panel is added in the constructor, so it is always the only direct child and
            // holds every proposal.
            Controls.Add(_groupPanel);
        }

        /// <summary>
        /// Gets the radio group panel.
        /// </summary>
        public Panel GroupPanel
        {
            get { return _groupPanel; }
        }

        /// <summary>
        /// Gets the JS object id.
        /// </summary>
        /// <value>The JS object id.</value>
        [ExtenderControlProperty]
        [ClientPropertyName("id")]
        public string JSObjectId
        {
            get
            {
                return ClientID;
            }
        }

        /// <summary>
        /// Gets or sets the container id.
        /// </summary>
        /// <value>The container id.</value>
        [ExtenderControlProperty]
        [ClientPropertyName("containerId")]
        public string ContainerId
        {
            get
            {
                return _containerId;
            }

            set
            {
                _containerId = value;
            }
        }

        /// <summary>
        /// Gets or sets the control CSS.
        /// </summary>
        /// <value>The control CSS.</value>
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

        /// <summary>
        /// Gets or sets the on selected item.
        /// </summary>
        /// <value>The on selected item.</value>
        [ExtenderControlEvent]
        [ClientPropertyName("onSelectedItem")]
        public string OnSelectedItem
        {
            get { return _onSelectedItem; }
            set { _onSelectedItem = value; }
        }

        /// <summary>
        /// Gets all item ids.
        /// </summary>
        /// <value>All item ids.</value>
        [ClientPropertyName("allItemIds")]
        [ExtenderControlProperty]
        public string AllItemIds
        {
            get
            {
                StringBuilder sb = new StringBuilder("[");
                // Every child of the panel is listed, whatever its type, so controls added to
                // GroupPanel directly also reach the script.
                int count = _groupPanel.Controls.Count;

                // concat all text into a JSON array.
                for (int i = 0; i < count; i++)
                {
                    sb.Append("\"");
                    sb.Append(_groupPanel.Controls[i].ClientID);
                    sb.Append("\",");
                }

                // Removes the trailing comma left by the loop. An empty group yields "[]".
                if (count > 0)
                {
                    sb.Remove(sb.Length - 1, 1);
                }

                sb.Append("]");

                return sb.ToString();
            }
        }

        /// <summary>
        /// Raises the PreRender event.
        /// </summary>
        /// <param name="e">An EventArgs containing the event data.</param>
        protected override void OnPreRender(System.EventArgs e)
        {
            base.OnPreRender(e);
            // Descriptors are registered after base.OnPreRender, so the script gets the values as
            // they stand at the end of PreRender.
            ScriptManager.RegisterScriptDescriptors(this);
        }

        /// <summary>
        /// Renders the output markup for the control that the server control class derives from.
        /// </summary>
        /// <param name="writer">Receives the markup.</param>
        protected override void Render(HtmlTextWriter writer)
        {
            base.Render(writer);
        }

        /// <summary>
        /// Adds the specified item.
        /// </summary>
        /// <param name="item">The item.</param>
        public void Add(Proposal item)
        {
            // The group's ClientID becomes each item's GroupId, so the browser script can match
            // radios to their group. The group must already sit in its final naming container when
            // this runs.
            item.GroupId = ClientID;
            _groupPanel.Controls.Add(item);
        }
    }
}
