namespace Selvivik.TellMeMore.Web.Objects.UserControls.Tests
{
    public partial class CertificationTestsUserControl
    {
        protected global::System.Web.UI.WebControls.Label lblTitle;

        protected global::System.Web.UI.WebControls.Literal lblSubTitle;

        protected global::System.Web.UI.WebControls.Literal lblExplanation;

        protected global::Selvivik.Web.WebControls.SelvivikButton buttonDocumentLink;

        protected global::Selvivik.TellMeMore.Web.Objects.UserControls.Tests.CertificationTestResultUserControl ucTestResultOne;

        protected global::Selvivik.TellMeMore.Web.Objects.UserControls.Tests.CertificationTestResultUserControl ucTestResultTwo;

        protected global::Selvivik.TellMeMore.WebControls.Learning.TestLauncher testLauncher;
    }
}
