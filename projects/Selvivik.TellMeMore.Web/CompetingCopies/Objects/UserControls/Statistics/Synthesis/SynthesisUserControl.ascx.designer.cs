namespace Selvivik.TellMeMore.Web.Objects.UserControls.Statistics.Synthesis {
    using System.Web.UI.WebControls;
    using Selvivik.Web.WebControls;
    using Selvivik.TellMeMore.Web.Objects.UserControls.Statistics.Synthesis.Charts;

    public partial class SynthesisUserControl {

        protected Literal lblTitle;
        protected Literal lblCurrentTime;

        protected Label lblFormationTime_Title;
        protected Label lblFormationTime_Start_Prefix;
        protected Label lblFormationTime_Start_Content;
        protected Label lblFormationTime_Duration_Prefix;
        protected Label lblFormationTime_Duration_Content;
        protected Label lblFormationTime_Rpt_Title;
        protected Label lblFormationTime_RptApp_Studying_Prefix;
        protected Label lblFormationTime_RptApp_Studying_Content;
        protected Label lblFormationTime_RptApp_Library_Prefix;
        protected Label lblFormationTime_RptApp_Library_Content;
        protected Label lblFormationTime_RptApp_Other_Prefix;
        protected Label lblFormationTime_RptApp_Other_Content;
        protected Label lblFormationTime_RptMon_Title;
        protected Label lblFormationTime_RptMon_Summary;
        protected Label lblFormationTime_RptMon_Recommand;

        protected HistogramUserControl ucHistogram;

        protected Label lblMyWork_Title;
        protected Label lblMyWork_Competences_Title;

        protected PieChartUserControl ucPieChart;

        protected Label lblMyWork_Levels_Title;
        protected Literal lblMyWork_Levels_Content;

        protected Panel pnlMyProgression;
        protected Label lblMyProgression_Title;

        protected Panel pnlMyProgression_ContCtrl;
        protected Label lblMyProgression_ContCtrl_Title;
        protected Literal lblMyProgression_ContCtrl_First_Prefix;
        protected Literal lblMyProgression_ContCtrl_First_Note;
        protected Label lblMyProgression_ContCtrl_First_Time;
        protected Literal lblMyProgression_ContCtrl_Last_Prefix;
        protected Literal lblMyProgression_ContCtrl_Last_Note;
        protected Label lblMyProgression_ContCtrl_Last_Time;
        protected Label lblMyProgression_ContCtrl_Hint;

        protected Panel pnlMyProgression_Cert;
        protected Label lblMyProgression_Cert_Title;
        protected Literal lblMyProgression_Cert_Note_Prefix;
        protected Literal lblMyProgression_Cert_Note_Note;
        protected Label lblMyProgression_Cert_Note_Time;
        protected SelvivikButton linkMyProgression_Cert_Doc;
    }
}
