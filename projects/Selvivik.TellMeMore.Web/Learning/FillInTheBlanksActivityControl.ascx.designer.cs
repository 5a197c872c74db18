using System.Web.UI.WebControls;
using Selvivik.TellMeMore.Controls.WebComponents;
using Selvivik.TellMeMore.WebControls;
using Selvivik.TellMeMore.WebControls.Learning;


namespace Selvivik.TellMeMore.Web.Learning
{
    public partial class FillInTheBlanksActivityControl
    {
        protected TooltipControl tooltipOnButton;

        protected Label lblTitle;

        protected Toolbar tmmToolbar;

        protected Label lblInstructions;

        protected ScreenHelperControl screenHelper;

        protected ActivityInformation activityInformation;

        protected PrimaryGrammarLinks primaryGrammarLinks;

        protected Panel pnlSubActivity;

        protected SoundPlayerCtrl SoundPlayerCtrl1;
    }
}
