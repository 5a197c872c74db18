namespace Selvivik.TellMeMore.Web.SystemManagement
{
    public partial class IdentifiedHomeWithoutLevelUserControl
    {
        protected global::System.Web.UI.WebControls.Label lblUserName;

        protected global::System.Web.UI.WebControls.Label lblIntroduction;

        protected global::System.Web.UI.WebControls.LinkButton lbnDisconnect;

        protected global::System.Web.UI.WebControls.Label lblActionTitle;

        protected global::System.Web.UI.WebControls.Label lblNoNetSolution;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pnlTestBlock;

        protected global::System.Web.UI.WebControls.Label lblTestBlockTitle;

        protected global::System.Web.UI.WebControls.Label lblTestBlockText;

        protected global::Selvivik.Web.WebControls.SelvivikButton btnLaunchTest;

        protected global::System.Web.UI.WebControls.Label lblNotificationModeTitle;

        protected global::System.Web.UI.WebControls.Label lblNotificationModeText;

        protected global::Selvivik.Web.WebControls.SelvivikButton btnGoLevelList;

        protected GuidedTourUserControl GuidedTourUserControl1;

        protected global::Selvivik.TellMeMore.WebControls.Learning.TestLauncher testLauncher;

        protected global::Selvivik.TellMeMore.WebControls.DialogueWindowInformationControl tmmMessageBox;
    }
}
