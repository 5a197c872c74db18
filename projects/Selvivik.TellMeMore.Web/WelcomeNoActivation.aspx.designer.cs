namespace Selvivik.TellMeMore.Web
{
    public partial class WelcomeNoActivation
    {
        protected global::Selvivik.TellMeMore.Web.SystemManagement.WelcomeNoActivation WelcomeNoActivation1;
    }
}
