namespace Selvivik.TellMeMore.Web.Objects.UserControls.Statistics.Synthesis
{
	public partial class GuidedModeUserControl
	{
		protected global::System.Web.UI.WebControls.Literal lblTitle;

		protected global::System.Web.UI.WebControls.Literal lblCurrentTime;

		protected global::System.Web.UI.WebControls.Label lblHeader_Levels;

		protected global::Selvivik.Web.WebControls.StyledDropDownListWithButton ddlHeader_Levels;

		protected global::System.Web.UI.WebControls.Literal lblHeader_TimePast_Prefix;

		protected global::System.Web.UI.WebControls.Label lblHeader_TimePast_Content;

		protected global::Selvivik.TellMeMore.Web.Objects.UserControls.Statistics.Synthesis.Charts.PieChartUserControl chartHeader_Done;

		protected global::Selvivik.TellMeMore.Web.Objects.UserControls.Statistics.Synthesis.Charts.PieChartUserControl chartHeader_Correct;

		protected global::System.Web.UI.WebControls.Label lblHeader_ActivitiesFinished;

		protected global::System.Web.UI.WebControls.Label lblHeader_FinishedAndCorrect;

		protected global::Selvivik.Web.WebControls.Pagination pgnTop;

		protected global::System.Web.UI.WebControls.DataList listMain;

		protected global::Selvivik.Web.WebControls.Pagination pgnBottom;
	}
}
