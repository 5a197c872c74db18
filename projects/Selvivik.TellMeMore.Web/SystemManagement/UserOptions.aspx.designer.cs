namespace Selvivik.TellMeMore.Web.SystemManagement
{
    public partial class UserOptions
    {
        protected global::Selvivik.TellMeMore.Web.SystemManagement.UserOptionsUserControl userOptions;
    }
}
