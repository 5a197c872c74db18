/*
 * Wraps a role-playing control bar whose client behaviour lives in a child extender aimed back at
 * this control. The constructor creates the extender, and SubRolePlayingActivityId reads and
 * writes straight through to it. OnInit names the extender, targets it at this control's ID and
 * adds it as a child. BehaviorId exposes the extender's ClientID.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

using AjaxControlToolkit;

using Selvivik.Web;
using Selvivik.Web.WebControls;
using Selvivik.TellMeMore.Controls.WebComponents;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    [ClientScriptResource(
        "Selvivik.TellMeMore.WebControls.Learning.RolePlaying.RolePlayingControlBarBehavior",
        "Selvivik.TellMeMore.WebControls.Learning.RolePlaying.RolePlayingControlBar.Script.RolePlayingControlBarBehavior.js"
    )]
    [HtmlTemplateResource(
        "Selvivik.TellMeMore.WebControls.Learning.RolePlaying.RolePlayingControlBar.Html.RolePlayingControlBar.htm",
        "Selvivik.TellMeMore.WebControls"
    )]
    [ToolboxData("<{0}:RolePlayingControlBar runat=server></{0}:RolePlayingControlBar>")]
    public class RolePlayingControlBar : AjaxScriptControlBase
    {
        private VideoPlayerCtrl tmmVideoPlayer = new VideoPlayerCtrl();

        /// <summary>
        /// Created in the constructor, so SubRolePlayingActivityId can be set before OnInit runs.
        /// Values set early are kept because the same instance is added later.
        /// </summary>
        private RolePlayingControlBarExtender extender;

        public RolePlayingControlBar()
        {
            extender = new RolePlayingControlBarExtender();
        }

        public VideoPlayerCtrl VideoPlayer
        {
            get
            {
                return tmmVideoPlayer;
            }
        }

        public string SubRolePlayingActivityId
        {
            get
            {
                return extender.SubRolePlayingActivityId;
            }
            set
            {
                extender.SubRolePlayingActivityId = value;
            }
        }

        public string BehaviorId
        {
            get
            {
                return extender.ClientID;
            }
        }

        public RolePlayingControlBarExtender RolePlayingControlExtender
        {
            get
            {
                return extender;
            }
        }

        #region Overrides

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            // Derives the extender ID from this control's ID (for example, bar1 gives bar1ext), so
            // ID must be assigned before OnInit. TargetControlID ties the extender to this
            // control.
            extender.ID = ID + "ext";
            extender.TargetControlID = ID;

            Controls.Add(extender);
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
        }
        #endregion
    }
}
