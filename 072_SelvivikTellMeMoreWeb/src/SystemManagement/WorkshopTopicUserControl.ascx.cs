namespace Selvivik.TellMeMore.Web.SystemManagement
{
    /// <summary>
    /// User control of the WorkshopTopic page (the topic workshop). The page only holds it;
    /// no code calls a member of it.
    /// </summary>
    public partial class WorkshopTopicUserControl : Selvivik.TellMeMore.Web.Common.UserControl
    {
    }
}
