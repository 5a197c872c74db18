namespace Selvivik.TellMeMore.Web.Learning
{
    public partial class KeyGrammarExplanationActivityControl
    {
        protected global::Selvivik.TellMeMore.WebControls.TooltipControl tooltipOnButton;

        protected global::Selvivik.Web.WebControls.SelvivikLabel lblActivityTitle;

        protected Toolbar tmmToolbar;

        protected global::Selvivik.Web.WebControls.SelvivikLabel lblInstruction;

        protected global::Selvivik.TellMeMore.WebControls.ScreenHelperControl screenHelper;

        protected global::Selvivik.TellMeMore.WebControls.Learning.ActivityInformation activityInformation;

        protected global::System.Web.UI.WebControls.Panel pnlSubActivity;
    }
}
