namespace Selvivik.TellMeMore.Web.Objects.UserControls.Tests
{
    public partial class CertificationTestResultUserControl
    {
        protected global::System.Web.UI.WebControls.Panel pnlMain;

        protected global::System.Web.UI.WebControls.Label lblTitle;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl ddButton;

        protected global::Selvivik.Web.WebControls.SelvivikButton btnLaunchTest;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl ddDate;

        protected global::System.Web.UI.WebControls.Label lblPassDate;

        protected global::System.Web.UI.WebControls.Label lblNoteObtained;

        protected global::System.Web.UI.WebControls.Label lblScore;

        protected global::System.Web.UI.WebControls.Label lblPassTest;
    }
}
