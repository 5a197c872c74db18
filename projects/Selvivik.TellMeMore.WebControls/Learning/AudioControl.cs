/*
 * Server-side audio player control. The constructor creates a SoundPlayerCtrl child and adds it to
 * Controls. EnableStop is sent to the client script as enableStop, and DisplayStop turns the same
 * flag into a CSS display keyword.
 */
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Selvivik.Web.WebControls;
using Selvivik.Web;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Controls.WebComponents;
using AjaxControlToolkit;

namespace Selvivik.TellMeMore.WebControls.Learning
{
	[HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Learning.FreeDialogue.AudioControl.AudioControl.htm", "Selvivik.TellMeMore.WebControls")]
	[ClientScriptResource("Selvivik.TellMeMore.WebControls.Learning.AudioControl", "Selvivik.TellMeMore.WebControls.Learning.FreeDialogue.AudioControl.AudioControl.js")]
	[ToolboxData("<{0}:AudioControl runat=server></{0}:AudioControl>")]
	public class AudioControl : AudioControlBase
	{
        public AudioControl()
        {
            // The player is created in the constructor, so SoundPlayerControl is never null once
            // the control exists.
            SoundPlayerControl = new SoundPlayerCtrl();
            SoundPlayerControl.Visible = true;
            // Fixed pixel size of 185 by 7.
            SoundPlayerControl.Width = new Unit(185);
            SoundPlayerControl.Height = new Unit(7);
            Controls.Add(SoundPlayerControl);
        }

        public SoundPlayerCtrl SoundPlayerControl { get; private set; }

        [ClientPropertyName("enableStop")]
        [ExtenderControlProperty]
        public bool EnableStop { get; set; }

        /// <summary>
        /// Maps EnableStop to "block" or "none", with the same rule as DisplayPrevious and
        /// DisplayNext in the base class.
        /// </summary>
        public string DisplayStop
        {
            get
            {
                if (EnableStop)
                    return "block";
                else
                    return "none";
            }
        }

        
        
	}
}
