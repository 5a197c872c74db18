/*
 * Declares an extender with no properties of its own that may target any control.
 */
using System.Web.UI;

using AjaxControlToolkit;

using Selvivik.Web.WebControls;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    [System.Web.UI.TargetControlType(typeof(Control))]
    public class VideoPlayerControlBarExtender : AjaxExtenderControlBase
    {
    }
}
