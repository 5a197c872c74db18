namespace Selvivik.TellMeMore.Web.SystemManagement
{
    public partial class WorkshopWritingUserControl
    {
        protected global::System.Web.UI.WebControls.Panel upContainer;
        protected global::Selvivik.TellMeMore.WebControls.TooltipControl tootipControl;
        protected global::System.Web.UI.WebControls.Label lblTitle;
        protected global::Selvivik.TellMeMore.WebControls.Learning.CategoriesTopicsPanel CategoriesTopicsPanel1;
        protected global::Selvivik.TellMeMore.WebControls.Learning.ActivityGroups ActivityGroups1;
    }
}
