namespace Selvivik.TellMeMore.Web
{
    public partial class OnlineRegistration
    {
        protected global::Selvivik.TellMeMore.Web.SystemManagement.OnlineRegistration OnlineRegistration1;
    }
}
