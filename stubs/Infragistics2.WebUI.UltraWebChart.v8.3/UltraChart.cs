// Stand-in for Infragistics.WebUI.UltraWebChart.UltraChart, written from its callers
// (Selvivik.TellMeMore.Web Synthesis charts, IdentifiedHomeWithLevelUserControl, markup;
// ASP.PrecompiledPages). The chart renderer is not rebuilt: the control renders the bound data as
// an HTML table (one row per item: its label, then one cell per series), with the tooltip of each
// value in its title. Before rendering it raises FillSceneGraph with one Box per value, and a
// value whose Box was given a solid CustomBrush is shown in that colour.
using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Web.UI;
using System.Web.UI.WebControls;
using Infragistics.UltraChart.Core.Primitives;
using Infragistics.UltraChart.Resources;
using Infragistics.UltraChart.Resources.Appearance;
using Infragistics.UltraChart.Shared.Events;
using Infragistics.UltraChart.Shared.Styles;

namespace Infragistics.WebUI.UltraWebChart
{
    public class UltraChart : WebControl
    {
        private static readonly Regex LabelToken = new Regex("<([A-Za-z0-9_]+)(?::([^>]*))?>");

        private readonly EffectsAppearance _effects = new EffectsAppearance();
        private readonly ColorAppearance _colorModel = new ColorAppearance();
        private readonly DataAppearance _data = new DataAppearance();
        private readonly PieChart3DAppearance _pieChart3D = new PieChart3DAppearance();
        private readonly Transform3DAppearance _transform3D = new Transform3DAppearance();
        private readonly LegendAppearance _legend = new LegendAppearance();
        private readonly ColumnLineChartAppearance _columnLineChart = new ColumnLineChartAppearance();
        private readonly DeploymentScenarioAppearance _deploymentScenario = new DeploymentScenarioAppearance();
        private WebTooltipAppearance _tooltips = new WebTooltipAppearance();
        private BorderAppearance _border = new BorderAppearance();
        private ChartGridAppearance _axis = new ChartGridAppearance();
        private Hashtable _labelHash = new Hashtable();

        public UltraChart()
            : base(HtmlTextWriterTag.Div)
        {
        }

        public event FillSceneGraphEventHandler FillSceneGraph;

        public string Version { get; set; }

        public string ImagePipePageName { get; set; }

        public string BackgroundImageFileName { get; set; }

        public ChartType ChartType { get; set; }

        /// <summary>
        /// Shown instead of the table while no data is bound.
        /// </summary>
        public string EmptyChartText { get; set; }

        /// <summary>
        /// Lets the table scroll inside the control's size.
        /// </summary>
        public bool EnableScrollBar { get; set; }

        /// <summary>
        /// Custom label renderers (IRenderLabel) by the key that format strings name as &lt;KEY&gt;.
        /// </summary>
        public Hashtable LabelHash
        {
            get { return _labelHash; }
            set { _labelHash = value; }
        }

        /// <summary>
        /// The same as Data.DataSource.
        /// </summary>
        public object DataSource
        {
            get { return _data.DataSource; }
            set { _data.DataSource = value; }
        }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public WebTooltipAppearance Tooltips
        {
            get { return _tooltips; }
            set { _tooltips = value; }
        }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public BorderAppearance Border
        {
            get { return _border; }
            set { _border = value; }
        }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public EffectsAppearance Effects
        {
            get { return _effects; }
        }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ChartGridAppearance Axis
        {
            get { return _axis; }
            set { _axis = value; }
        }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ColorAppearance ColorModel
        {
            get { return _colorModel; }
        }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public DataAppearance Data
        {
            get { return _data; }
        }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public PieChart3DAppearance PieChart3D
        {
            get { return _pieChart3D; }
        }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public Transform3DAppearance Transform3D
        {
            get { return _transform3D; }
        }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public LegendAppearance Legend
        {
            get { return _legend; }
        }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ColumnLineChartAppearance ColumnLineChart
        {
            get { return _columnLineChart; }
        }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public DeploymentScenarioAppearance DeploymentScenario
        {
            get { return _deploymentScenario; }
        }

        /// <summary>
        /// Binds the control as usual and reads DataSource into the chart.
        /// </summary>
        public override void DataBind()
        {
            base.DataBind();
            _data.DataBind();
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            base.AddAttributesToRender(writer);
            if (EnableScrollBar)
            {
                writer.AddStyleAttribute(HtmlTextWriterStyle.Overflow, "auto");
            }
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            ChartTable table = _data.Table;
            if (table == null || table.Labels.Count == 0)
            {
                writer.WriteEncodedText(EmptyChartText ?? string.Empty);
                return;
            }

            PrimitiveCollection sceneGraph = new PrimitiveCollection();
            Box[,] boxes = new Box[table.Labels.Count, table.SeriesNames.Count];
            for (int row = 0; row < table.Labels.Count; row++)
            {
                for (int column = 0; column < table.SeriesNames.Count; column++)
                {
                    Box box = new Box();
                    box.Row = row;
                    box.Column = column;
                    boxes[row, column] = box;
                    sceneGraph.Add(box);
                }
            }
            if (FillSceneGraph != null)
            {
                FillSceneGraph(this, new FillSceneGraphEventArgs(sceneGraph));
            }

            writer.RenderBeginTag(HtmlTextWriterTag.Table);
            if (table.SeriesNames.Count > 1)
            {
                writer.RenderBeginTag(HtmlTextWriterTag.Tr);
                writer.RenderBeginTag(HtmlTextWriterTag.Th);
                writer.RenderEndTag();
                foreach (string seriesName in table.SeriesNames)
                {
                    writer.RenderBeginTag(HtmlTextWriterTag.Th);
                    writer.WriteEncodedText(seriesName);
                    writer.RenderEndTag();
                }
                writer.RenderEndTag();
            }

            for (int row = 0; row < table.Labels.Count; row++)
            {
                string label = table.Labels[row];
                writer.RenderBeginTag(HtmlTextWriterTag.Tr);
                writer.RenderBeginTag(HtmlTextWriterTag.Th);
                writer.WriteEncodedText(label);
                writer.RenderEndTag();
                for (int column = 0; column < table.SeriesNames.Count; column++)
                {
                    double value = table.Values[row][column];
                    if (!double.IsNaN(value) && _tooltips.Display != TooltipDisplay.Never)
                    {
                        writer.AddAttribute(HtmlTextWriterAttribute.Title, FormatLabel(_tooltips.FormatString, label, value));
                    }
                    PaintElement pe = boxes[row, column].PE;
                    SolidBrush brush = pe != null ? pe.CustomBrush as SolidBrush : null;
                    // Only a CustomBrush element holding a SolidBrush colours the cell; a PE set
                    // to SolidFill with a Fill colour, which UltraChart paints in that colour,
                    // leaves the cell uncoloured in this stub.
                    if (brush != null && pe.ElementType == PaintElementType.CustomBrush)
                    {
                        writer.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, ColorTranslator.ToHtml(brush.Color));
                    }
                    writer.RenderBeginTag(HtmlTextWriterTag.Td);
                    if (!double.IsNaN(value))
                    {
                        writer.WriteEncodedText(value.ToString("0.##", CultureInfo.CurrentCulture));
                    }
                    writer.RenderEndTag();
                }
                writer.RenderEndTag();
            }
            writer.RenderEndTag();
        }

        /// <summary>
        /// Fills a label format: &lt;ITEM_LABEL&gt;, &lt;DATA_VALUE&gt; or &lt;DATA_VALUE:format&gt;,
        /// and &lt;KEY&gt; for a renderer of LabelHash. Without a format the label and value are
        /// shown.
        /// </summary>
        private string FormatLabel(string format, string label, double value)
        {
            if (string.IsNullOrEmpty(format))
            {
                format = "<ITEM_LABEL>: <DATA_VALUE>";
            }
            // A renderer's context holds only ITEM_LABEL and DATA_VALUE here; UltraChart also
            // passes keys such as DATA_ROW and DATA_COLUMN, which read as null from this
            // Hashtable.
            Hashtable context = new Hashtable();
            context["ITEM_LABEL"] = label;
            context["DATA_VALUE"] = value;

            return LabelToken.Replace(format, delegate(Match match)
            {
                string key = match.Groups[1].Value;
                if (key == "ITEM_LABEL")
                {
                    return label;
                }
                if (key == "DATA_VALUE")
                {
                    return match.Groups[2].Success ? value.ToString(match.Groups[2].Value, CultureInfo.CurrentCulture) : value.ToString(CultureInfo.CurrentCulture);
                }
                // Other built-in tokens of UltraChart, such as <SERIES_LABEL> or <PERCENT_VALUE>,
                // are not filled in this stub: without a LabelHash renderer of that name they stay
                // in the tooltip as written.
                IRenderLabel renderer = _labelHash != null ? _labelHash[key] as IRenderLabel : null;
                return renderer != null ? renderer.ToString(context) : match.Value;
            });
        }
    }
}
