using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using AjaxControlToolkit;
using Selvivik.Web.WebControls;
using Selvivik.Web;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    [ToolboxData("<{0}:ContextControl runat=server></{0}:ContextControl>")]
    [ClientScriptResource("Selvivik.TellMeMore.WebControls.Learning.ContextControl", "Selvivik.TellMeMore.WebControls.Learning.FreeDialogue.ContextControl.ContextControl.js")]
    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Learning.FreeDialogue.ContextControl.ContextControl.htm", "Selvivik.TellMeMore.WebControls")]
    public class ContextControl : AjaxScriptControlBase
    {
        /// <summary>
        /// CSS class of the "active" context control style 
        /// </summary>
        private const string CSSCLASS_ACTIVE = "active";

        /// <summary>
        /// CSS class of the "inactive" context control style
        /// </summary>
        private const string CSSCLASS_INACTIVE = "inactive";
        
        public ContextControl()
        {
        }
        
        /// <summary>
        /// Returns the client-type id of this location on DOM
        /// </summary>
        [ClientPropertyName("id")]
        [ExtenderControlProperty]
        public string JSObjectId
        {
            get
            {
                return ClientID;
            }
        }
        
        
        /// <summary>
        /// Returns the client-type id of the close button
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("closeButtonId")]
        public string CloseButtonId
        {
            // Ids are the ClientID plus a suffix, and the HTML template must use the same ids.
            get { return ClientID + "_c"; }
        }

        [ExtenderControlProperty]
        [ClientPropertyName("contextTextId")]
        public string ContextTextId
        {
            get { return ClientID + "_t"; }
        }

        [ClientPropertyName("iconId")]
        [ExtenderControlProperty]
        public string IconId
        {
            get { return ClientID + "_i"; }
        }

        /// <summary>
        /// These texts and the icon URL are used only on the server side, by the template. None of
        /// them is sent to the client.
        /// </summary>
        public string TitleText { get; set; }

        public string ContextText { get; set; }

        public string IconUrl { get; set; }
        

        public bool Display { get; set; }

        public string DisplayControl
        {
            get
            {
                if (!Display)
                    return "none";
                else
                    return "block";
            }
        }

        /// <summary>
        /// EnableClose false gives "none", which hides the close button.
        /// </summary>
        public bool EnableClose { get; set; }

        public string DisplayClose
        {
            get
            {
                if (!EnableClose)
                    return "none";
                else
                    return "block";
            }
        }

        /// <summary>
        /// Renders the control and tells the ScriptManager that this control
        /// requires its scripts to be loaded.
        /// </summary>
        /// <param name="writer"></param>
        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            // Descriptors are registered here during Render, after the markup has been written,
            // and not during pre-render.
            base.Render(writer);
            ScriptManager.RegisterScriptDescriptors(this);
        }

    }
}
