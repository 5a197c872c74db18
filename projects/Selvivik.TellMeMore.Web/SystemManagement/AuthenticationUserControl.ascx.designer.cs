namespace Selvivik.TellMeMore.Web.SystemManagement
{
    public partial class AuthenticationUserControl
    {
        protected global::Selvivik.Web.WebControls.SelvivikBox tmmBoxLogOn;

        protected global::System.Web.UI.WebControls.Label lblUserName;

        protected global::System.Web.UI.WebControls.TextBox tbUserName;

        protected global::System.Web.UI.WebControls.Label lblPassword;

        protected global::System.Web.UI.WebControls.TextBox tbPassword;

        protected global::Selvivik.Web.WebControls.SelvivikButton btnLogin;

        protected global::System.Web.UI.WebControls.HyperLink hlForgottenUserName;

        protected global::System.Web.UI.WebControls.HyperLink hlForgottenPassword;
    }
}
