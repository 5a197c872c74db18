/*
 * Composite control that builds a ContextDropDownMenu and an AudioControl in its constructor and
 * adds both to Controls. It passes the two children's ClientIDs to its client script as
 * audioControlId and contextDropDownControlId, so the client side can find them. Script
 * descriptors are registered in Render after the base output is written. This differs from
 * AudioControlBase and ContextDropDownMenu, which register theirs in OnPreRender.
 */
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using AjaxControlToolkit;
using Selvivik.Web.WebControls;
using Selvivik.Web;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    [ToolboxData("<{0}:PlayContainer runat=server></{0}:PlayContainer>")]
    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Learning.FreeDialogue.PlayContainer.PlayContainer.htm", "Selvivik.TellMeMore.WebControls")]
    [ClientScriptResource("Selvivik.TellMeMore.WebControls.Learning.PlayContainer", "Selvivik.TellMeMore.WebControls.Learning.FreeDialogue.PlayContainer.PlayContainer.js")]

    public class PlayContainer: AjaxScriptControlBase
    {
        public PlayContainer()
        {
            // The children are created in the constructor, so both properties are set before any
            // ClientID is read.
            SelvivikContextDropDownMenu = new ContextDropDownMenu();
            SelvivikAudioControl = new AudioControl();
            // Adding the children to Controls places them in this control's tree. Their ClientID
            // values then come from that position.
            Controls.Add(SelvivikContextDropDownMenu);
            Controls.Add(SelvivikAudioControl);
        }

        public ContextDropDownMenu SelvivikContextDropDownMenu { get; private set; }

        public AudioControl SelvivikAudioControl { get; private set; }
  
        /// <summary>
        /// Returns the client-type id of this location on DOM
        /// </summary>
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
        /// Returns the client-type id of the audio control
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("audioControlId")]
        public string SelvivikAudioControlId
        {
            // Reads the child's ClientID when the property is read, not when the child is created.
            get { return SelvivikAudioControl.ClientID; }
        }


        /// <summary>
        /// Returns the client-type id of the context dropdown menu
        /// </summary>
        [ClientPropertyName("contextDropDownControlId")]
        [ExtenderControlProperty]
        public string SelvivikContextDropDownMenuId
        {
            get { return SelvivikContextDropDownMenu.ClientID; }
        }
        

        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            base.Render(writer);
            // Registration follows base.Render, so the descriptors are registered during the
            // render phase.
            ScriptManager.RegisterScriptDescriptors(this);
        }
    }
}
