/*
 * Defines two client-scripted overlays. The veil's client object gets its own id, a play button
 * id, and whether that button shows. The voice-over panel's client object gets its own id and the
 * id of its text element. Both derive child element ids by suffixing ClientID and turn a boolean
 * into a CSS display value. Both register script descriptors in Render, after the base output is
 * written.
 */
using System.Web.UI;
using AjaxControlToolkit;
using Selvivik.Web.WebControls;
using Selvivik.Web;

namespace Selvivik.TellMeMore.WebControls.Learning
{
	/// <summary>
	/// A veil control, these control will overlap learning activity window when a Voice over control is playing.
	/// </summary>
	[ToolboxData("<{0}:VeilControl runat=server></{0}:VeilControl>")]
	[ClientScriptResource("Selvivik.TellMeMore.WebControls.Learning.VeilControl", "Selvivik.TellMeMore.WebControls.Learning.FreeDialogue.VeilControl.VeilControl.js")]
    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Learning.FreeDialogue.VeilControl.VeilControl.htm", "Selvivik.TellMeMore.WebControls")]
	public class VeilControl : AjaxScriptControlBase
	{
		#region Properties

		[ExtenderControlProperty]
		[ClientPropertyName("id")]
		public string JSObjectId 
		{
			get { return ClientID; }
		}

		[ExtenderControlProperty]
		[ClientPropertyName("playButtionId")]
		public string PlayButtonId 
		{
			// With a ClientID of "veil1", this yields "veil1_p". It changes whenever the ClientID
			// does, for example when the control sits in a different naming container.
			get { return ClientID + "_p"; }
		}

		[ExtenderControlProperty]
		[ClientPropertyName("displayPlay")]
		public bool DisplayPlayButton { get; set; }

		public string DisplayPlayString 
		{
			get 
			{
				// Gives "block" when the play button should show and "none" otherwise; the button
				// is hidden by default.
				if (DisplayPlayButton)
					return "block";
				else
					return "none";
			}
		}
		#endregion

		#region Custom Methods

		protected override void Render(HtmlTextWriter writer)
		{
			// Registration happens during Render, after base.Render has written the markup,
			// whereas the other controls in this namespace register in pre-render.
			base.Render(writer);
			ScriptManager.RegisterScriptDescriptors(this);  
		}

		#endregion
	}

    /// <summary>
    /// Voice Over Control.
    /// </summary>
    [ToolboxData("<{0}:VoiceoverControl runat=server></{0}:VoiceoverControl>")]
    [ClientScriptResource("Selvivik.TellMeMore.WebControls.Learning.VoiceoverControl", "Selvivik.TellMeMore.WebControls.Learning.FreeDialogue.VoiceoverControl.VoiceoverControl.js")]
    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Learning.FreeDialogue.VoiceoverControl.VoiceoverControl.htm", "Selvivik.TellMeMore.WebControls")]
    public class VoiceoverControl : AjaxScriptControlBase
    {

        #region Properties

        public string VoiceText { get; set; }

        [ExtenderControlProperty]
        [ClientPropertyName("id")]
        public string JSObjectId
        {
            get { return ClientID; }
        }

        [ExtenderControlProperty]
        [ClientPropertyName("voiceTextId")]
        public string VoiceTextId
        {
            // Follows the same suffix rule: a ClientID of "vo1" gives "vo1_v".
            get { return ClientID + "_v"; }
        }

        public bool Display { get; set; }

        public string DisplayControl
        {
            get {
                // Display is false by default, so the voice-over yields "none" unless it is set.
                if (Display)
                    return "block";
                else
                    return "none";
            }
        }
        #endregion

        #region Base Property Override

        protected override void Render(HtmlTextWriter writer)
        {
            base.Render(writer);
            ScriptManager.RegisterScriptDescriptors(this);  
        }

        #endregion
    }
}
