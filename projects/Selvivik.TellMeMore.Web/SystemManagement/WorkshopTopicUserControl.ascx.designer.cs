namespace Selvivik.TellMeMore.Web.SystemManagement
{
    public partial class WorkshopTopicUserControl
    {
        protected global::Selvivik.TellMeMore.WebControls.Learning.ExportButton exportButton;
    }
}
