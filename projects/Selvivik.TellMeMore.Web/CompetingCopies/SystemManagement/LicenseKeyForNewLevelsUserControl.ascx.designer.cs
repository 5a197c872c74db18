namespace Selvivik.TellMeMore.Web.SystemManagement
{
    public partial class LicenceKeyForNewLevelsUserControl
    {
        protected global::System.Web.UI.WebControls.Label lblPageTitle;

        protected global::System.Web.UI.WebControls.Label lblIntroduction;

        protected global::System.Web.UI.WebControls.Label lblStep1Title;

        protected global::System.Web.UI.WebControls.TextBox txtLicence1;

        protected global::System.Web.UI.WebControls.TextBox txtLicence2;

        protected global::System.Web.UI.WebControls.TextBox txtLicence3;

        protected global::System.Web.UI.WebControls.TextBox txtLicence4;

        protected global::System.Web.UI.WebControls.HyperLink lnkHelp;

        protected global::System.Web.UI.WebControls.Label lblStep2Title;

        protected global::System.Web.UI.WebControls.RadioButton rbtnByTest;

        protected global::System.Web.UI.WebControls.Label lblChoice1;

        protected global::System.Web.UI.WebControls.Label lblChoice1Detail;

        protected global::System.Web.UI.WebControls.RadioButton rbtnByList;

        protected global::System.Web.UI.WebControls.Label lblChoice2;

        protected global::System.Web.UI.WebControls.Label lblChoice2Detail;

        protected global::Selvivik.Web.WebControls.SelvivikButton btnPrevious;

        protected global::Selvivik.Web.WebControls.SelvivikButton btnNext;

        protected global::Selvivik.Web.WebControls.SelvivikButton btnCancel;

        protected global::Selvivik.TellMeMore.WebControls.DialogueWindowInformationControl infoDialogue;

        protected global::Selvivik.TellMeMore.WebControls.DialogueWindowInformationControl errorMessageDialogue;

        protected global::Selvivik.TellMeMore.WebControls.Learning.TestLauncher testLauncher;
    }
}
