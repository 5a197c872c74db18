/*
 * Feeds synthesis statistics into an Infragistics pie chart of time spent per skill and overlays
 * two text labels on it. A caller supplies the data through RootDataSource or the inherited
 * DataSourceList, then calls DrawChart. DrawChart reads the first list entry, pushes the timing
 * values into the control's other fields and binds the skill-time list to MainPieChart. The names
 * of the data, value and label members are set on the first page load, before any binding.
 */
using System;
using System.Drawing;
using Infragistics.UltraChart.Resources.Appearance;
using Infragistics.UltraChart.Shared.Styles;
using Infragistics.WebUI.UltraWebChart;
using Brush = System.Drawing.Brush;
using Font = System.Drawing.Font;
using Selvivik.TellMeMore.Api.WebApiCore.DataContracts.Users.Stats.SynthesisTab;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.Web.Common.Properties;

namespace Selvivik.TellMeMore.Web.Objects.UserControls.Statistics.Synthesis.Charts
{
    public partial class PieChartUserControl : DataBind
    {
        #region AccesorsMethods

        #region ForDataBind

        public override object RootDataSource
        {
            set
            {
                // The "as" cast leaves SynthesisStatistics null when the value is of any other
                // type, and the later null checks then skip binding.
                SynthesisStatistics = value as SynthesisStatisticsDataContract;
            }
        }

        #endregion

        #endregion

        #region Events

        protected void Page_Load(Object sender, EventArgs e)
        {
            // The member names are set only on the initial request, not on postbacks.
            if (!Page.IsPostBack)
            {
                InitializeChart();
            }
        }

        #region SecondChartEvents

        protected void MainPieChart_FillSceneGraph(object sender, FillSceneGraphEventArgs e)
        {
            // Both labels are added to the scene graph while the chart renders, so they are drawn
            // on top of the pie.
            FillSceneGraphDoneText(e);
            FillSceneGraphAscendedText(e);
        }

        #endregion

        #endregion

        #region PublicMethods

        public void DrawChart()
        {
            DrawMainPieChart();
        }

        #endregion

        #region PrivateMethods

        #region BindChart

        private void BindTimeChart()
        {
            // Replaces whatever RootDataSource stored with the first DataSourceList entry; a null
            // or mistyped entry gives null here.
            SynthesisStatistics = DataSourceList[0] as SynthesisStatisticsDataContract;

            // Runs before binding and does nothing when the statistics are null.
            SetVaryingValues();

            if (SynthesisStatistics != null)
            {
                MainPieChart.Data.DataSource = SynthesisStatistics.Timing.TimeOnSkillsList;
                MainPieChart.Data.DataBind();
            }
        }

        #endregion
        #region ChartInitialize

        private void InitializeChart()
        {
            MainPieChart.Data.DataMember = ItemsMember;
            MainPieChart.Data.ValueMember = ValueMember;
            MainPieChart.Data.LabelMember = LabelMember;
        }

        #endregion

        #region DrawChart

        private void DrawMainPieChart()
        {
            BindTimeChart();
        }

        #endregion
        #region FillSceneGraphEventDone

        private void FillSceneGraphDoneText(FillSceneGraphEventArgs e)
        {
            // Fixed coordinates put this label at x 46 and the ascended label at x 115, both on
            // the same row at y 43.
            var textAnnotation = new TextAnnotation
            {
                font = AnnotationFont,
                Text = EvolutionTextDone,
                Location = { X = 46, Y = 43 }
            };
            e.SceneGraph.Add(textAnnotation);
        }

        #endregion

        #region FillSceneGraphEventAscended

        private void FillSceneGraphAscendedText(FillSceneGraphEventArgs e)
        {
            var textAnnotation = new TextAnnotation
            {
                font = AnnotationFont,
                Text = EvolutionTextAscended,
                Location = { X = 115, Y = 43 }
            };
            e.SceneGraph.Add(textAnnotation);
        }

        #endregion

        #region SetValues

        private void SetVaryingValues()
        {
            if (SynthesisStatistics != null)
            {
                var timings = SynthesisStatistics.Timing;

                // Visibility is set first, then the lesson, message and done/ascended texts, each
                // from its matching timing property.
                SetCurrentLessonVisible(timings.CurrentLessonStageVisible);
                SetLessonStageText(timings.CurrentLesson, timings.CurrentLessonStage);
                SetMessagesLessonText(timings.WhoSaidWhatMessages, timings.AirTrafficControlPhoneCalls);
                SetLessonDoneAscendedText(timings.LastLessonDone, timings.TotalVsLessonDoneLastMonth);
            }
        }

        #endregion

        #endregion
    }
}
