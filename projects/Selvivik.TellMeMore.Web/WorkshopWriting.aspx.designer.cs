namespace Selvivik.TellMeMore.Web
{
    public partial class WorkshopWriting
    {
        protected global::Selvivik.TellMeMore.Web.SystemManagement.WorkshopWritingUserControl WorkshopWriting1;
    }
}
