namespace Selvivik.TellMeMore.Web.SystemManagement
{
    public partial class AccountCreation
    {
        protected global::System.Web.UI.WebControls.Label lblPageTitle;

        protected global::System.Web.UI.WebControls.Label lblIntroductionText;

        protected global::System.Web.UI.WebControls.Label lblInputAreaTip;

        protected global::System.Web.UI.WebControls.TextBox txtUserName;

        protected global::System.Web.UI.WebControls.PlaceHolder plhMessage;

        protected global::System.Web.UI.WebControls.Label lblMessage;

        protected global::Selvivik.Web.WebControls.SelvivikButton btnOk;

        protected global::Selvivik.Web.WebControls.SelvivikButton btnCancel;

        protected global::Selvivik.TellMeMore.WebControls.DialogueWindowInformationControl errorMessageDialogue;
    }
}
