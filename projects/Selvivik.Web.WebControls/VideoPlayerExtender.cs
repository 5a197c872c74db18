/*
 * Extender with no server members; it attaches the VideoPlayerBehavior client script resource to
 * any target Control.
 */
using AjaxControlToolkit;

namespace Selvivik.Web.WebControls
{
    [ClientScriptResource("Selvivik.Web.WebControls.VideoPlayerBehavior", "Selvivik.Web.WebControls.VideoPlayer.Script.VideoPlayerBehavior.js")]
    [System.Web.UI.TargetControlType(typeof(System.Web.UI.Control))]
    public class VideoPlayerExtender : AjaxExtenderControlBase
    {
    }
}
