using Selvivik.TellMeMore.Controls;
using Selvivik.TellMeMore.WebControls;
using Selvivik.TellMeMore.WebControls.Learning;
using Selvivik.Web.WebControls;

namespace Selvivik.TellMeMore.Web.Learning
{
    public partial class DialogueExpressionWithRecoActivityControl
    {
        protected TooltipControl tooltipOnButton;

        protected SelvivikLabel lblTitle;

        protected Toolbar tmmToolbar;

        protected SelvivikLabel lblMsg;

        protected SelvivikLabel lblInstruction;

        protected ScreenHelperControl screenHelper;

        protected ActivityInformation activityInformation;

        protected global::System.Web.UI.WebControls.Panel pnlSubActivity;
    }
}
