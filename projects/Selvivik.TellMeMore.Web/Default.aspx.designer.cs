namespace Selvivik.TellMeMore.Web
{
    public partial class Default
    {
        protected global::Selvivik.TellMeMore.Web.SystemManagement.AuthenticationUserControl authentication;
    }
}
