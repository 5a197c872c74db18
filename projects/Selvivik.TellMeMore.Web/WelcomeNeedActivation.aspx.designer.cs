namespace Selvivik.TellMeMore.Web
{
    public partial class WelcomeNeedActivation
    {
        protected global::System.Web.UI.UpdatePanel upContainer;

        protected global::Selvivik.TellMeMore.Web.SystemManagement.WelcomeNeedActivation WelcomeNeedActivationUserControl1;
    }
}
