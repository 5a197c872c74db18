namespace Selvivik.TellMeMore.Web.Objects.UserControls.Statistics.Synthesis
{
	public partial class ProgressionTestsUserControl
	{
		protected global::System.Web.UI.WebControls.Literal lblTitle;

		protected global::System.Web.UI.WebControls.Literal lblVerifyMyProgress;

		protected global::System.Web.UI.WebControls.Literal lblProposal;

		protected global::Selvivik.Web.WebControls.SelvivikButton btnLaunchTest;

		protected global::System.Web.UI.WebControls.Panel panelScores;

		protected global::System.Web.UI.WebControls.Literal lblResults;

		protected global::System.Web.UI.WebControls.Repeater rptNotes;

		protected global::System.Web.UI.WebControls.Literal lblComment;

		protected global::System.Web.UI.WebControls.Panel pnlEncouragement;

		protected global::System.Web.UI.WebControls.Literal lblNotes_Encouragement;

		protected global::Selvivik.TellMeMore.WebControls.Learning.TestLauncher testLauncher;
	}
}
