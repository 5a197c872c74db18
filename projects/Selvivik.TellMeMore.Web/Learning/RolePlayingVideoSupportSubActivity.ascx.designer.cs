namespace Selvivik.TellMeMore.Web.Learning
{
    public partial class RolePlayingVideoSupportSubActivity
    {
        protected global::System.Web.UI.WebControls.Label lbTitle;

        protected global::Selvivik.TellMeMore.Controls.WebComponents.VideoPlayerCtrl VideoPlayerCtrl1;

        protected global::System.Web.UI.WebControls.Panel pnlScriptList;

        protected global::Selvivik.TellMeMore.Controls.WebComponents.SoundPlayerCtrl tmmSoundPlayer;
    }
}
