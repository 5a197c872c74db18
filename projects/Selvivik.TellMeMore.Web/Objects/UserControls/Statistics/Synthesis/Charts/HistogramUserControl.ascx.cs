/*
 * Draws a column chart of the average time per week for each month, using an Infragistics
 * UltraChart. OnInit fixes the axes, labels, tooltips and image delivery. SetChartData then hides
 * the chart when there is no data; otherwise it hands the items to FillChartControl.
 * FillChartControl picks minutes or hours as the unit, binds a table with one row per month and
 * five week columns, and sets the axis ranges and colors. Render adds a delay when renders follow
 * each other closely, using a timestamp shared by every instance; HistogramDataItem carries one
 * month's label and its five weekly values.
 */
using System;
using System.Drawing;
using System.Data;
using System.Globalization;
using System.Collections.ObjectModel;
using System.Web.UI;
using Infragistics.WebUI.UltraWebChart;
using Infragistics.UltraChart.Shared.Styles;
using Infragistics.UltraChart.Resources;
using Selvivik.TellMeMore.Web.Common;
using System.Threading;
using Selvivik.TellMeMore.Localization;

namespace Selvivik.TellMeMore.Web.Objects.UserControls.Statistics.Synthesis.Charts
{
    public partial class HistogramUserControl : Common.UserControl, ISelvivikChart<HistogramDataItem>
    {
        /// <summary>
        /// Headroom added above the tallest column: 2 when the values are in minutes, and 0.2 when
        /// they have been divided into hours.
        /// </summary>
        const double EXTRA_HEIGHT = 2;
        const double EXTRA_HEIGHT_HOUR = 0.2;
        const string TABLE_NAME_COLUMNCHART = "ColumnChartDataTable";
        const string TABLE_NAME_LINECHART = "LineChartDataTable";
        const string COLUMN_NAME_MONTH = "Month";
        const string COLUMN_NAME_FIRST_WEEK = "FirstWeek";
        const string COLUMN_NAME_SECOND_WEEK = "SecondWeek";
        const string COLUMN_NAME_THIRD_WEEK = "ThirdWeek";
        const string COLUMN_NAME_FOURTH_WEEK = "FourthWeek";
        const string COLUMN_NAME_FIFTH_WEEK = "FifthWeek";
        const string DATE_FORMAT_STRING = "MMM. yyyy";
        /// <summary>
        /// Resolved in OnInit and given to the chart as the page that serves its generated images,
        /// which are kept in session state.
        /// </summary>
        const string IMAGE_PIPE_PAGE = "~/ImagePipe.aspx";

        //If one time average is bigger than this, then convert every average to hour.
        const double SWITCH_VALUE = 60;        
        /// <summary>
        /// Minimum gap, in seconds, between renders; a shorter gap makes Render pause.
        /// </summary>
        const double SPACE = 2;

        //used to reduce time on generating chart
        private static DateTime lastVisit = DateTime.MinValue;

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // Axis Extent values reserve space for each axis. Y2 keeps 50 for the time labels, and
            // FillChartControl widens it to 55 when hours are shown.
            ucMainHistogram.Axis.X.Labels.SeriesLabels.Orientation = TextOrientation.Custom;
            ucMainHistogram.Axis.X.Labels.SeriesLabels.OrientationAngle = 0;
            ucMainHistogram.Axis.X.Extent = 30;
            ucMainHistogram.Axis.X2.Extent = 0;
            ucMainHistogram.Axis.Y.Extent = 15;
            ucMainHistogram.Axis.Y2.Extent = 50;
            
            // Only the Y2 axis shows labels; X, X2 and Y have their labels hidden and a line
            // thickness of zero.
            ucMainHistogram.Axis.X.Labels.Visible = false;
            ucMainHistogram.Axis.X2.Labels.Visible = false;
            ucMainHistogram.Axis.X.LineThickness = 0;
            ucMainHistogram.Axis.X2.LineThickness = 0;

            ucMainHistogram.Axis.Y.Labels.Visible = false;
            ucMainHistogram.Axis.Y.LineThickness = 0;
            ucMainHistogram.Axis.Y2.LineThickness = 0;
            
            ucMainHistogram.Axis.X.TickmarkStyle = AxisTickStyle.Percentage;
            ucMainHistogram.Tooltips.Display = TooltipDisplay.MouseMove;
            ucMainHistogram.Tooltips.Display = TooltipDisplay.MouseMove;

            ucMainHistogram.Axis.Y2.Labels.ItemFormat = AxisItemLabelFormat.Custom;
            // The <DATA_VALUE> token is placed into the localized minutes format so the chart
            // substitutes each tick value. FillChartControl swaps in the hours format when needed.
            ucMainHistogram.Axis.Y2.Labels.ItemFormatString = string.Format(CultureInfo.CurrentCulture, LocalizationUtility.GetResourceString("STR_TIME_MINUTS"), "<DATA_VALUE>");
            ucMainHistogram.ColumnLineChart.Column.SeriesSpacing = 1;
            ucMainHistogram.BackColor = Color.FromArgb(255, 255, 255);
            ucMainHistogram.ImagePipePageName = Page.ResolveUrl(IMAGE_PIPE_PAGE);
            ucMainHistogram.DeploymentScenario.Scenario = ImageDeploymentScenario.Session;

        }

        protected override void Render(HtmlTextWriter writer)
        {
            // The base render runs first. If fewer than SPACE (2) seconds have passed since the
            // last render, the thread sleeps one second. Because lastVisit is static, renders from
            // separate requests affect each other.
            base.Render(writer);
            // So display is better to control refresh
            TimeSpan ts = DateTime.Now.Subtract(lastVisit);
            if (ts.CompareTo(TimeSpan.FromSeconds(SPACE)) < 0)
            {
                Thread.Sleep(1000);
           
            }
            lastVisit = DateTime.Now;
        }

        /// <summary>
        /// When it switches to hours, it changes the caller's items in place. Passing the same
        /// collection again would divide the values a second time.
        /// </summary>
        private void FillChartControl(Collection<HistogramDataItem> values)
        {
            /* If any average time is bigger than SWITCH_VALUE minutes,
             * every time is displayed in hours instead of minutes.
            */
            Boolean hourTime = false;
            foreach (HistogramDataItem temp in values)
            {
                // A single value above 60 switches every item to hours; for example, weeks of 30
                // and 90 minutes become 0.5 and 1.5 hours.
                if (temp.FirstWeek > SWITCH_VALUE || temp.SecondWeek > SWITCH_VALUE || temp.ThirdWeek > SWITCH_VALUE
                    || temp.FourthWeek > SWITCH_VALUE || temp.FifthWeek > SWITCH_VALUE)
                {
                    hourTime = true;
                    break;
                }
            }

            // Change to hour as time unit.
            if (hourTime)
            {
                foreach (HistogramDataItem temp in values)
                {
                    temp.FirstWeek = temp.FirstWeek / SWITCH_VALUE;
                    temp.SecondWeek = temp.SecondWeek / SWITCH_VALUE;
                    temp.ThirdWeek = temp.ThirdWeek / SWITCH_VALUE;
                    temp.FourthWeek = temp.FourthWeek / SWITCH_VALUE;
                    temp.FifthWeek = temp.FifthWeek / SWITCH_VALUE;
                }
                ucMainHistogram.Axis.Y2.Labels.ItemFormatString = string.Format(CultureInfo.CurrentCulture, LocalizationUtility.GetResourceString("STR_HOURS_TIME"), "<DATA_VALUE>");
                ucMainHistogram.Axis.Y2.Extent = 55;
            }

            // The column order sets the series order: Month as the label column, then the five
            // week columns.
            DataTable dtColumnChart = new DataTable(TABLE_NAME_COLUMNCHART);
            dtColumnChart.Columns.Add(COLUMN_NAME_MONTH, typeof(string));
            dtColumnChart.Columns.Add(COLUMN_NAME_FIRST_WEEK, typeof(double));
            dtColumnChart.Columns.Add(COLUMN_NAME_SECOND_WEEK, typeof(double));
            dtColumnChart.Columns.Add(COLUMN_NAME_THIRD_WEEK, typeof(double));
            dtColumnChart.Columns.Add(COLUMN_NAME_FOURTH_WEEK, typeof(double));
            dtColumnChart.Columns.Add(COLUMN_NAME_FIFTH_WEEK, typeof(double));

            // Starts at double.MinValue. SetChartData calls this only with at least one item, so a
            // real value replaces it.
            double maxValue = double.MinValue;
            foreach (HistogramDataItem value in values)
            {
                dtColumnChart.Rows.Add(value.Month, value.FirstWeek, value.SecondWeek, value.ThirdWeek, value.FourthWeek, value.FifthWeek);
                if (value.FirstWeek > maxValue)
                {
                    maxValue = value.FirstWeek;
                }
                if (value.SecondWeek > maxValue)
                {
                    maxValue = value.SecondWeek;
                }
                if (value.ThirdWeek > maxValue)
                {
                    maxValue = value.ThirdWeek;
                }
                if (value.FourthWeek > maxValue)
                {
                    maxValue = value.FourthWeek;
                }
                if (value.FifthWeek > maxValue)
                {
                    maxValue = value.FifthWeek;
                }
            }
            ucMainHistogram.Data.DataSource = dtColumnChart;
            ucMainHistogram.Data.DataBind();


            // Y and Y2 get the same range, from 0 to the maximum plus the headroom, so the
            // labelled Y2 scale lines up with the columns. For example, a maximum of 45 minutes
            // gives 47, and a maximum of 1.5 hours gives 1.7.
            double plusHeight = hourTime ? EXTRA_HEIGHT_HOUR : EXTRA_HEIGHT;
            ucMainHistogram.Axis.Y.RangeType = AxisRangeType.Custom;
            ucMainHistogram.Axis.Y.RangeMin = 0;
            ucMainHistogram.Axis.Y.RangeMax = maxValue + plusHeight;

            ucMainHistogram.Axis.Y2.RangeType = AxisRangeType.Custom;
            ucMainHistogram.Axis.Y2.RangeMin = 0;
            ucMainHistogram.Axis.Y2.RangeMax = maxValue + plusHeight;
            // A scroll bar is enabled only when there are more than three months.
            ucMainHistogram.EnableScrollBar = (values.Count > 3);
            ucMainHistogram.Axis.X.RangeType = AxisRangeType.Custom;
            ucMainHistogram.Axis.X.RangeMin = 0;
            // Each item takes six units on the X axis; for example, 3 months give a range of 0 to
            // 17.
            ucMainHistogram.Axis.X.RangeMax = values.Count * 6 - 1;

            ucMainHistogram.ColorModel.ModelStyle = ColorModels.CustomLinear;
            // Five identical palette entries, one for each week column, so all columns share one
            // color drawn at an alpha of 120 out of 255.
            Color[] customColor = new Color[5];
            Color commonColor = Color.FromArgb(176,195,9);
            for (int i = 0; i < 5; i++)
            {
                customColor[i] = commonColor;
            }
            ucMainHistogram.ColorModel.CustomPalette = customColor;
            ucMainHistogram.ColorModel.AlphaLevel = 120;
        }

        public void SetChartData(Collection<HistogramDataItem> dataList, IRenderLabel tooltipProvider)
        {
            // Null or empty data hides the chart instead of drawing it.
            if (dataList != null && dataList.Count > 0)
            {                
                FillChartControl(dataList);                
            }
            else
            {
                ucMainHistogram.Visible = false;
            }
        }



        #region ISelvivikChart Members

        public UltraChart ChartControl
        {
            get { return ucMainHistogram; }
        }

        public int Width
        {
            get
            {
                // The getter truncates the Unit value to an int; the setter passes the int through
                // the implicit conversion to a pixel Unit.
                return (int)ucMainHistogram.Width.Value;
            }
            set
            {
                ucMainHistogram.Width = value;
            }
        }

        public int Height
        {
            get
            {
                return (int)ucMainHistogram.Height.Value;
            }
            set
            {
                ucMainHistogram.Height = value;
            }
        }

        #endregion
    }

    public class HistogramDataItem
    {
        /// <summary>
        /// Defaults to an empty month label and zero for every week, so unset weeks plot as
        /// zero-height columns.
        /// </summary>
        public HistogramDataItem()
        {
            Month = string.Empty;
            FirstWeek = 0;
            SecondWeek = 0;
            ThirdWeek = 0;
            FourthWeek = 0;
            FifthWeek = 0;
        }

        public string Month { get; set; }

        public double FirstWeek { get; set; }

        public double SecondWeek { get; set; }

        public double ThirdWeek { get; set; }

        public double FourthWeek { get; set; }

        public double FifthWeek { get; set; }          
    }
}
