namespace Selvivik.TellMeMore.Web
{
    public partial class WorkshopTopic
    {
        protected global::Selvivik.TellMeMore.Web.SystemManagement.WorkshopTopicUserControl WorkshopTopic1;
    }
}
