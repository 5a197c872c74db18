namespace Selvivik.TellMeMore.Web.SystemManagement
{
    public partial class ActivationKeyDisplayingUserControl
    {
        protected global::System.Web.UI.WebControls.Label lblTitle;
        protected global::System.Web.UI.WebControls.Label lblContentTitle;
        protected global::System.Web.UI.WebControls.Label lblTip;
        protected global::System.Web.UI.WebControls.Label lblLicenceKey;
        protected global::System.Web.UI.WebControls.HyperLink hlnkPrint;
        protected global::System.Web.UI.WebControls.Label lblSendByEmail;
        protected global::System.Web.UI.WebControls.Label lblUserEmail;
        protected global::System.Web.UI.WebControls.Label lblPDFAccess;
        protected global::Selvivik.Web.WebControls.SelvivikButton btnPrious;
        protected global::Selvivik.Web.WebControls.SelvivikButton btnNext;
        protected global::Selvivik.Web.WebControls.SelvivikButton btnCancel;
    }
}
