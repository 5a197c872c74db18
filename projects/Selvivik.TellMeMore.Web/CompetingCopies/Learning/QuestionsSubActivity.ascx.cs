/*
 * Declares the protected control fields of QuestionsSubActivity, another BaseActivityControl,
 * which ASP.NET binds by matching ID. The StatusType alias names ProposalGroup.PropositionStatus
 * in shorter form for code in this namespace block.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using StatusType = Selvivik.TellMeMore.Web.Learning.ProposalGroup.PropositionStatus;
using Selvivik.TellMeMore.Web.Learning;
using Selvivik.Web.WebControls;

namespace Selvivik.TellMeMore.Web.Learning
{
    public partial class QuestionsSubActivity : BaseActivityControl
    {
        protected global::System.Web.UI.WebControls.Label lblQuestion;
        /// <summary>
        /// The radio group and the check group are separate fields of distinct proposal types, so
        /// code can reach either one directly.
        /// </summary>
        protected global::Selvivik.TellMeMore.WebControls.Learning.ProposalQuestionRadioGroup pnlProposalQuestionRadio;
        protected global::Selvivik.TellMeMore.WebControls.Learning.ProposalCheckGroup pnlProposalCheck;
        protected global::Selvivik.Web.WebControls.SelvivikButton btnCorrection;
        protected global::Selvivik.Web.WebControls.SelvivikButton btnSolution;
        protected global::Selvivik.TellMeMore.Controls.WebComponents.SoundPlayerCtrl tmmSoundPlayer;
    }
}
