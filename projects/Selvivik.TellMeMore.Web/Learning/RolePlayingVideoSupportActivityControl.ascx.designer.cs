namespace Selvivik.TellMeMore.Web.Learning
{
    public partial class RolePlayingVideoSupportActivityControl
    {
        protected global::Selvivik.TellMeMore.WebControls.TooltipControl tootipOnButton;

        protected global::System.Web.UI.WebControls.Label lblTitle;

        protected Toolbar tmmToolbar;

        protected global::Selvivik.Web.WebControls.SelvivikLabel lblInstruction;

        protected global::Selvivik.TellMeMore.WebControls.ScreenHelperControl screenHelper;

        protected global::Selvivik.TellMeMore.WebControls.Learning.ActivityInformation activityInformation;

        protected global::System.Web.UI.WebControls.Panel pnlSubActivity;
    }
}
