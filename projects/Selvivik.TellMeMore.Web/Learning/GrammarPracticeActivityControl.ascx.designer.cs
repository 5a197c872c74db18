using Selvivik.TellMeMore.Controls.WebComponents;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.WebControls;
using Selvivik.TellMeMore.WebControls.Learning;

namespace Selvivik.TellMeMore.Web.Learning
{
    public partial class GrammarPracticeActivityControl
    {
        protected global::Selvivik.TellMeMore.WebControls.TooltipControl tooltipOnButton;

        protected global::System.Web.UI.WebControls.Label lblTitle;

        protected Toolbar tmmToolbar;

        protected global::System.Web.UI.WebControls.Label lblInstructions;

        protected global::Selvivik.TellMeMore.WebControls.ScreenHelperControl screenHelper;

        protected global::Selvivik.TellMeMore.WebControls.Learning.ActivityInformation activityInformation;

        protected global::System.Web.UI.WebControls.Label lblSampleQuestion;

        protected global::System.Web.UI.WebControls.Label lblSampleSolution;

        protected global::Selvivik.TellMeMore.WebControls.Learning.PrimaryGrammarLinks primaryGrammarLinks;

        protected global::System.Web.UI.WebControls.Panel pnlSubActivity;

        protected global::System.Web.UI.WebControls.Panel pnlContent;

        protected global::Selvivik.TellMeMore.Controls.WebComponents.SoundPlayerCtrl SoundPlayerCtrl1;

        protected global::Selvivik.Web.WebControls.PopupMenu secondaryGrammarLink;
    }
}
