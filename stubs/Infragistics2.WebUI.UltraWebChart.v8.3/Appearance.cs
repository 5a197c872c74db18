// Stand-in for the Infragistics.UltraChart.Resources.Appearance settings, written from the
// callers (Selvivik.TellMeMore.Web code and markup, ASP.PrecompiledPages). They hold what the
// pages set; the HTML rendering of UltraChart uses the data, the tooltips and the box paint
// (PaintElement), and the rest is kept without effect. The types the callers reach only through
// UltraChart properties (ColorAppearance, DataAppearance, LegendAppearance, ...) are named here
// freely.
using System.Drawing;
using System.Web.UI;
using System.Web.UI.WebControls;
using Infragistics.UltraChart.Resources.Effects;
using Infragistics.UltraChart.Shared.Styles;
using Infragistics.WebUI.UltraWebChart;

namespace Infragistics.UltraChart.Resources.Appearance
{
    public class PaintElement
    {
        public PaintElementType ElementType { get; set; }

        public Color Fill { get; set; }

        public Brush CustomBrush { get; set; }
    }

    public class GridlinesAppearance
    {
        public byte AlphaLevel { get; set; }

        public Color Color { get; set; }

        public LineDrawStyle DrawStyle { get; set; }

        public int Thickness { get; set; }

        public bool Visible { get; set; }
    }

    public class AxisLabelLayoutAppearance
    {
        public AxisLabelLayoutBehaviors Behavior { get; set; }
    }

    public class AxisSeriesLabelAppearance
    {
        private readonly AxisLabelLayoutAppearance _layout = new AxisLabelLayoutAppearance();

        public System.Drawing.Font Font { get; set; }

        public Color FontColor { get; set; }

        public StringAlignment HorizontalAlign { get; set; }

        public StringAlignment VerticalAlign { get; set; }

        public TextOrientation Orientation { get; set; }

        public int OrientationAngle { get; set; }

        public string FormatString { get; set; }

        public AxisLabelLayoutAppearance Layout
        {
            get { return _layout; }
        }
    }

    public class AxisLabelAppearance
    {
        private readonly AxisLabelLayoutAppearance _layout = new AxisLabelLayoutAppearance();
        private AxisSeriesLabelAppearance _seriesLabels = new AxisSeriesLabelAppearance();

        public System.Drawing.Font Font { get; set; }

        public Color FontColor { get; set; }

        public StringAlignment HorizontalAlign { get; set; }

        public StringAlignment VerticalAlign { get; set; }

        public AxisItemLabelFormat ItemFormat { get; set; }

        public string ItemFormatString { get; set; }

        public TextOrientation Orientation { get; set; }

        public bool Visible { get; set; }

        public AxisLabelLayoutAppearance Layout
        {
            get { return _layout; }
        }

        public AxisSeriesLabelAppearance SeriesLabels
        {
            get { return _seriesLabels; }
            set { _seriesLabels = value; }
        }
    }

    public class AxisAppearance
    {
        private GridlinesAppearance _majorGridLines = new GridlinesAppearance();
        private GridlinesAppearance _minorGridLines = new GridlinesAppearance();
        private AxisLabelAppearance _labels = new AxisLabelAppearance();

        public int LineThickness { get; set; }

        public int Extent { get; set; }

        public double TickmarkInterval { get; set; }

        public AxisTickStyle TickmarkStyle { get; set; }

        public bool Visible { get; set; }

        public AxisRangeType RangeType { get; set; }

        public double RangeMin { get; set; }

        public double RangeMax { get; set; }

        public GridlinesAppearance MajorGridLines
        {
            get { return _majorGridLines; }
            set { _majorGridLines = value; }
        }

        public GridlinesAppearance MinorGridLines
        {
            get { return _minorGridLines; }
            set { _minorGridLines = value; }
        }

        public AxisLabelAppearance Labels
        {
            get { return _labels; }
            set { _labels = value; }
        }
    }

    public class ChartGridAppearance
    {
        private PaintElement _pe = new PaintElement();
        private AxisAppearance _x = new AxisAppearance();
        private AxisAppearance _y = new AxisAppearance();
        private AxisAppearance _x2 = new AxisAppearance();
        private AxisAppearance _y2 = new AxisAppearance();
        private AxisAppearance _z = new AxisAppearance();
        private AxisAppearance _z2 = new AxisAppearance();

        public PaintElement PE
        {
            get { return _pe; }
            set { _pe = value; }
        }

        public AxisAppearance X
        {
            get { return _x; }
            set { _x = value; }
        }

        public AxisAppearance Y
        {
            get { return _y; }
            set { _y = value; }
        }

        public AxisAppearance X2
        {
            get { return _x2; }
            set { _x2 = value; }
        }

        public AxisAppearance Y2
        {
            get { return _y2; }
            set { _y2 = value; }
        }

        public AxisAppearance Z
        {
            get { return _z; }
            set { _z = value; }
        }

        public AxisAppearance Z2
        {
            get { return _z2; }
            set { _z2 = value; }
        }
    }

    /// <summary>
    /// Tooltips of the data values. FormatString may name &lt;ITEM_LABEL&gt;,
    /// &lt;DATA_VALUE&gt; (or &lt;DATA_VALUE:format&gt;) and any renderer key of
    /// UltraChart.LabelHash.
    /// </summary>
    public class WebTooltipAppearance
    {
        private readonly Style _style = new Style();

        public TooltipDisplay Display { get; set; }

        public TooltipStyle Format { get; set; }

        public string FormatString { get; set; }

        public FontInfo Font
        {
            get { return _style.Font; }
        }

        public Color BackColor
        {
            get { return _style.BackColor; }
            set { _style.BackColor = value; }
        }

        public Color BorderColor
        {
            get { return _style.BorderColor; }
            set { _style.BorderColor = value; }
        }

        public int Padding { get; set; }
    }

    public class BorderAppearance
    {
        public Color Color { get; set; }

        public int Thickness { get; set; }
    }

    /// <summary>
    /// GradientEffect has no members here and changes nothing, unlike UltraChart, where a gradient
    /// effect shades the chart's painted fills.
    /// </summary>
    public class GradientEffect
    {
    }

    public class EffectsAppearance
    {
        private readonly EffectsCollection _effects = new EffectsCollection();

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public EffectsCollection Effects
        {
            get { return _effects; }
        }
    }

    public class ColorAppearance
    {
        public ColorModels ModelStyle { get; set; }

        public Color[] CustomPalette { get; set; }

        public byte AlphaLevel { get; set; }

        public Color ColorBegin { get; set; }

        public Color ColorEnd { get; set; }
    }

    /// <summary>
    /// The data of the chart: DataSource (a DataTable, DataView, DataSet or list of objects),
    /// read when DataBind is called. LabelMember and ValueMember name the label and the value
    /// column; without them the first non-numeric column gives the labels and every numeric
    /// column is a series. DataMember names the table of a DataSet.
    /// </summary>
    public class DataAppearance
    {
        public object DataSource { get; set; }

        public string DataMember { get; set; }

        public string ValueMember { get; set; }

        public string LabelMember { get; set; }

        internal ChartTable Table { get; private set; }

        public void DataBind()
        {
            Table = ChartTable.Read(DataSource, DataMember, LabelMember, ValueMember);
        }
    }

    public class PieLabelAppearance
    {
        public bool Visible { get; set; }
    }

    public class PieChart3DAppearance
    {
        private readonly PieLabelAppearance _labels = new PieLabelAppearance();

        public double OthersCategoryPercent { get; set; }

        public int PieThickness { get; set; }

        public int RadiusFactor { get; set; }

        public PieLabelAppearance Labels
        {
            get { return _labels; }
        }
    }

    public class Transform3DAppearance
    {
        public float XRotation { get; set; }

        public float Perspective { get; set; }

        public float Scale { get; set; }
    }

    public class MarginsAppearance
    {
        public int Left { get; set; }
    }

    public class LegendAppearance
    {
        private readonly MarginsAppearance _margins = new MarginsAppearance();

        public Color BackgroundColor { get; set; }

        public System.Drawing.Font Font { get; set; }

        public Color FontColor { get; set; }

        public bool Visible { get; set; }

        public int BorderThickness { get; set; }

        public LegendLocation Location { get; set; }

        public string FormatString { get; set; }

        public int SpanPercentage { get; set; }

        public MarginsAppearance Margins
        {
            get { return _margins; }
        }
    }

    public class ColumnChartAppearance
    {
        public int SeriesSpacing { get; set; }
    }

    public class ColumnLineChartAppearance
    {
        private readonly ColumnChartAppearance _column = new ColumnChartAppearance();

        public ColumnChartAppearance Column
        {
            get { return _column; }
        }
    }

    public class DeploymentScenarioAppearance
    {
        public ImageDeploymentScenario Scenario { get; set; }
    }
}
