/*
 * An extender that may target any control and carries one value, SubRolePlayingActivityId, to the
 * client as subRolePlayingActivityID. It uses the same client script resource as
 * RolePlayingControlBar.
 */
using System.Web.UI;

using AjaxControlToolkit;

using Selvivik.Web.WebControls;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    [ClientScriptResource(
        "Selvivik.TellMeMore.WebControls.Learning.RolePlaying.RolePlayingControlBarBehavior",
        "Selvivik.TellMeMore.WebControls.Learning.RolePlaying.RolePlayingControlBar.Script.RolePlayingControlBarBehavior.js"
    )]
    [System.Web.UI.TargetControlType(typeof(Control))]
    public class RolePlayingControlBarExtender : AjaxExtenderControlBase
    {
        [ExtenderControlProperty]
        [ClientPropertyName("subRolePlayingActivityID")]
        public string SubRolePlayingActivityId { get; set; }
    }
}
