namespace Selvivik.TellMeMore.Web.SystemManagement
{
    public partial class RoleChoosingPage
    {
        protected global::Selvivik.TellMeMore.Web.SystemManagement.RoleChoosingUserControl roleChoosing;
    }
}
