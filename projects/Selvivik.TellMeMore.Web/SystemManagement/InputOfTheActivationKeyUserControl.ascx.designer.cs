namespace Selvivik.TellMeMore.Web.SystemManagement
{
    public partial class InputOfTheActivationKeyUserControl
    {
        protected global::System.Web.UI.WebControls.Label lblPageTitle;

        protected global::System.Web.UI.WebControls.Label lblIntroduction;

        protected global::System.Web.UI.WebControls.Label lblEnterKey;

        protected global::System.Web.UI.WebControls.TextBox txtActivation1;

        protected global::System.Web.UI.WebControls.TextBox txtActivation2;

        protected global::System.Web.UI.WebControls.TextBox txtActivation3;

        protected global::System.Web.UI.WebControls.TextBox txtActivation4;

        protected global::System.Web.UI.WebControls.TextBox txtActivation5;

        protected global::System.Web.UI.WebControls.HyperLink lnkHelp;

        protected global::Selvivik.Web.WebControls.SelvivikButton btnValidate;

        protected global::Selvivik.Web.WebControls.SelvivikButton btnCancel;

        protected global::Selvivik.TellMeMore.WebControls.DialogueWindowInformationControl infoDialogue;

        protected global::Selvivik.TellMeMore.WebControls.DialogueWindowInformationControl errorMessageDialogue;
    }
}
