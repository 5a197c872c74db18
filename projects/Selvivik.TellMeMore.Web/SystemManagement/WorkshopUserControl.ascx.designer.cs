namespace Selvivik.TellMeMore.Web.SystemManagement
{
    public partial class WorkshopUserControl
    {
        protected global::Selvivik.TellMeMore.WebControls.Learning.WorkshopGroups WorkshopGroups1;
    }
}
