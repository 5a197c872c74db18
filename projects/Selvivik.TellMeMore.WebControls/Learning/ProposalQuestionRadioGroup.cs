using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using AjaxControlToolkit;
using Selvivik.Web;
using Selvivik.Web.WebControls;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    /// <summary>
    /// The ProposalQuestionRadioGroup for radio button question.
    /// </summary>
    [ClientScriptResource("Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalQuestionRadioGroup", "Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalQuestionRadioGroup.Script.ProposalQuestionRadioGroup.js")]
    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Learning.RightWord.ProposalQuestionRadioGroup.Html.ProposalQuestionRadioGroup.htm", "Selvivik.TellMeMore.WebControls")]
    [ToolboxData("<{0}:ProposalRadioGroup runat=server></{0}:ProposalRadioGroup>")]
    public class ProposalQuestionRadioGroup : AjaxScriptControlBase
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
        private string _containterID = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProposalQuestionRadioGroup"/> class.
        /// </summary>
        public ProposalQuestionRadioGroup()
        {
            // The panel is added in the constructor, so it is always the only direct child, and
            // every proposal lives inside it.
            Controls.Add(_groupPanel);
        }

        /// <summary>
        /// Gets the control panel.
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
        [ClientPropertyName("containterID")]
        public string ContainerId
        {
            get
            {
                return _containterID;
            }

            set
            {
                _containterID = value;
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
                // Every child of the panel is listed, whatever its type, so anything added to
                // GroupPanel directly shows up as an item id in the script.
                int count = _groupPanel.Controls.Count;

                // concat all text into a JSON array.
                for (int i = 0; i < count; i++)
                {
                    sb.Append("\"");
                    sb.Append(_groupPanel.Controls[i].ClientID);
                    sb.Append("\",");
                }

                // Removes the trailing comma left by the loop. With no children the result is
                // "[]"; with two it is, for example, ["a","b"].
                if (count > 0)
                {
                    sb.Remove(sb.Length - 1, 1);
                }

                sb.Append("]");

                return sb.ToString();
            }
        }

        /// <summary>
        /// Renders the output markup for the control that the server control class derives from.
        /// </summary>
        /// <param name="writer">Receives the markup.</param>
        protected override void Render(HtmlTextWriter writer)
        {
            base.Render(writer);
            // Here descriptors are registered during Render, after the markup is written, whereas
            // ProposalRadioGroup registers in OnPreRender.
            ScriptManager.RegisterScriptDescriptors(this);
        }

        /// <summary>
        /// Adds the specified item.
        /// </summary>
        /// <param name="item">The item.</param>
        public void Add(Proposal item)
        {
            // The group's ClientID becomes each item's GroupId, so the browser script can tie each
            // radio back to its group. If the group is moved to another naming container after
            // this, ClientID changes and the stored GroupId no longer matches.
            item.GroupId = ClientID;
            _groupPanel.Controls.Add(item);
        }
    }
}
