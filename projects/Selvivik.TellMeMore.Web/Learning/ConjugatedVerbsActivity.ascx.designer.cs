using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.WebControls;

namespace Selvivik.TellMeMore.Web.Learning
{
    public partial class ConjugatedVerbsActivityControl
    {
        protected global::Selvivik.TellMeMore.WebControls.TooltipControl tootipOnButton;

        protected global::System.Web.UI.WebControls.Label lblTitle;

        protected Toolbar tmmToolbar;

        protected global::System.Web.UI.WebControls.Label lblInstructions;

        protected global::Selvivik.TellMeMore.WebControls.ScreenHelperControl screenHelper;

        protected global::Selvivik.TellMeMore.WebControls.Learning.ActivityInformation activityInformation;

        protected global::System.Web.UI.WebControls.Panel pnlSubActivity;
    }
}
