/*
 * A single radio option, rendered from an HTML template and driven by a client behavior. Its
 * index, group name, checked flag, container id and ClientID go to the client descriptor, while
 * its value, text and description stay server-side. RadioButtonItemContainer sets Checked from its
 * SelectedIndex by matching this Index.
 */
using System.Globalization;
using System.Web.UI;
using AjaxControlToolkit;
using Selvivik.Utility;
using Selvivik.Web;
using Selvivik.Web.WebControls;

namespace Selvivik.TellMeMore.WebControls.SystemManagement
{
    [ClientScriptResource("Selvivik.TellMeMore.WebControls.SystemManagement.RadioButtonItemBehavior", "Selvivik.TellMeMore.WebControls.SystemManagement.UserOptions.Script.RadioButtonItemBehavior.js")]
    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.SystemManagement.UserOptions.Html.RadioButtonItem.htm", "Selvivik.TellMeMore.WebControls")]
    [ToolboxData("<{0}:RadioButtonItem runat=server></{0}:RadioButtonItem>")]
    public class RadioButtonItem : AjaxScriptControlBase
    {
        [ExtenderControlProperty]
        [ClientPropertyName("itemId")]
        public string ItemId
        {
            get
            {
                return ClientID;
            }
        }

        [ExtenderControlProperty]
        [ClientPropertyName("index")]
        public int Index { get; set; }

        /// <summary>
        /// Not an extender property, so the value is not part of the client descriptor.
        /// </summary>
        public string Value { get; set; }
        
        [ExtenderControlProperty]
        [ClientPropertyName("groupName")]
        public string GroupName { get; set; }
        
        [ExtenderControlProperty]
        [ClientPropertyName("checked")]
        public bool Checked { get; set; }

        public string Text { get; set; }

        private string _description = string.Empty;
        /// <summary>
        /// Wraps a non-empty description in a paragraph that uses DescriptionCssClass: Hi with
        /// class note gives &lt;p class="note"&gt;Hi&lt;/p&gt;. A null or empty description returns
        /// an empty string, so no empty paragraph is produced.
        /// </summary>
        public string Description
        {
            get
            {
                if (!string.IsNullOrEmpty(_description))
                {
                    return string.Format(CultureInfo.CurrentUICulture, 
                        "<p class=\"{1}\">{0}</p>", _description, DescriptionCssClass);
                }
                return string.Empty;
            }
            set { _description = value; }
        }

        public string DescriptionCssClass { get; set; }

        [ExtenderControlProperty]
        [ClientPropertyName("containerId")]
        [PartialSerializable]
        public string ContainerId { get; set; }
        
        protected override void OnPreRender(System.EventArgs e)
        {
            base.OnPreRender(e);
            ScriptManager.RegisterScriptDescriptors(this);      
        }
    }
}
