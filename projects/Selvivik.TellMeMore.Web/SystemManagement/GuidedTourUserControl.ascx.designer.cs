namespace Selvivik.TellMeMore.Web.SystemManagement
{
    public partial class GuidedTourUserControl
    {
        protected global::System.Web.UI.WebControls.Panel pnlGuideTour;
        protected global::System.Web.UI.WebControls.Panel pnlHeader;
        protected global::System.Web.UI.WebControls.Label lblGuidedModeTitle;
        protected global::System.Web.UI.WebControls.Panel pnlContent;
        protected global::System.Web.UI.WebControls.Label lblGuidedTour;
    }
}
