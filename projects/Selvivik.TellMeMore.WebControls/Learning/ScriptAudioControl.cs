/*
 * An AudioControlBase variant whose only child is a ScriptProgressBar rather than a sound player.
 * The constructor creates the bar and adds it to Controls. The bar's ClientID is sent to the
 * client script as progressBarId, alongside the button ids and CSS names inherited from the base.
 */
using System.Web.UI;
using Selvivik.Web.WebControls;
using Selvivik.Web;
using AjaxControlToolkit;
using System.Web.UI.WebControls;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    [ClientScriptResource("Selvivik.TellMeMore.WebControls.Learning.ScriptAudioControl", "Selvivik.TellMeMore.WebControls.Learning.FreeDialogue.AudioControl.ScriptAudioControl.js")]
    [ToolboxData("<{0}:ScriptAudioControl runat=server></{0}:ScriptAudioControl>")]
    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Learning.FreeDialogue.AudioControl.ScriptAudioControl.htm", "Selvivik.TellMeMore.WebControls")]
    public class ScriptAudioControl : AudioControlBase
    {
        
        public ScriptAudioControl()
        {
            // Created in the constructor, so ProgressBar is never null when ProgressBarId is read.
            ProgressBar = new ScriptProgressBar();
            Controls.Add(ProgressBar);
        }

        public ScriptProgressBar ProgressBar { get; private set; }

        [ClientPropertyName("progressBarId")]
        [ExtenderControlProperty]
        public string ProgressBarId
        {
            get
            {
                // Read at the time of the call, once the bar is in the control tree.
                return ProgressBar.ClientID;
            }
        }
    }

}
