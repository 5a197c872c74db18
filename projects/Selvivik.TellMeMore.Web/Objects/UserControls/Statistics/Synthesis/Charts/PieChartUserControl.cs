using System.Collections;
using System.Collections.ObjectModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Infragistics.UltraChart.Core.Primitives;
using Infragistics.UltraChart.Resources;
using Infragistics.UltraChart.Shared.Styles;
using Infragistics.WebUI.UltraWebChart;

using Selvivik.Log;
using Selvivik.TellMeMore.Security;

namespace Selvivik.TellMeMore.Web.Objects.UserControls.Statistics.Synthesis.Charts
{
	/// <summary>
	/// Pie chart control that binds a list of named values to an Infragistics chart and sets how
	/// its tooltips are rendered.
	/// </summary>
	public class PieChartUserControl : Common.UserControl, ISelvivikChart<PieChartDataItem>
	{
		#region ... Constructors ...

		public PieChartUserControl()
		{
			_cutEdge = true;
		}

		#endregion

		/// <summary>
		/// A string constant field that specifies the name of the custom tooltip renderer.
		/// </summary>
		protected const string CUSTOM_TOOLTIP_NAME = "CUSTOM_TOOLTIP";

		/// <summary>
		/// A string constant field containing the request for the image pipe to present the chart.
		/// </summary>
		protected const string IMAGE_PIPE_PAGE = "~/ImagePipe.aspx";

		/// <summary>
		/// A constant filed containing the cut space adjustment value for horizontal scale.
		/// </summary>
		protected const int CUT_SPACE_H = 20;

		/// <summary>
		/// A constant filed containing the cut space adjustment value for vertical scale.
		/// </summary>
		protected const int CUT_SPACE_V = 29;

		/// <summary>
		/// Private member variable that used to adjust the control size to the space that is needed to present the chart without scrollbars.
		/// </summary>
		private bool _cutEdge;

		/// <summary>
		/// An Infragistics chart control instance, that is used to present the pie chart.
		/// </summary>
		protected Infragistics.WebUI.UltraWebChart.UltraChart MainPieChart;

		#region Base WebControl overrides

		protected override void InitControlProperties()
		{
			//Call Base Class Implementation
			base.InitControlProperties();

			// Tell the charge to use the Image Pipe Page that handles the HTTP requests for images
			MainPieChart.ImagePipePageName =  Page.ResolveUrl(IMAGE_PIPE_PAGE);
		}

		#endregion

		#region ISelvivikChart<PieChartDataItem> Members

		/// <summary>
		/// Synchronized locks on this instance, so two threads cannot change LabelHash and rebind
		/// the same chart at the same time.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public void SetChartData(Collection<PieChartDataItem> dataList, IRenderLabel tooltipProvider)
		{
			if (tooltipProvider != null)
			{
				if (MainPieChart.LabelHash == null)
				{
					// initialize LabelHash
					MainPieChart.LabelHash = new Hashtable();
				}

				// The first renderer stored under the key is kept; passing a different provider on
				// a later call does not replace it.
				if (!MainPieChart.LabelHash.ContainsKey(CUSTOM_TOOLTIP_NAME))
				{
					// add tooltip renderer
					MainPieChart.LabelHash.Add(CUSTOM_TOOLTIP_NAME, tooltipProvider);
				}
			}
			else
			{
				// With exactly two items the tooltip shows the first item's share, e.g. 30 and 70
				// give "30.00%". If both values are 0, the division gives NaN.
				if (dataList.Count == 2)
				{
					double firstValue = dataList[0].Value;
					double secondValue = dataList[1].Value;
					double percentValue = (firstValue * 100) / (firstValue + secondValue);

					MainPieChart.Tooltips.Format = TooltipStyle.YPercent;
					MainPieChart.Tooltips.FormatString = string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0:F2}%", percentValue);
				}
				else
				{
					// With any count other than two, and no renderer, tooltips are turned off.
					MainPieChart.Tooltips.Display = TooltipDisplay.Never;
				}
			}

			System.Data.DataTable datasource = new System.Data.DataTable();
			// Invariant locale so the table does not depend on the culture of the request thread.
			datasource.Locale = System.Globalization.CultureInfo.InvariantCulture;

			datasource.Columns.Add("Label", typeof(string));
			datasource.Columns.Add("Value", typeof(double));

			// One row per item, in list order; that order becomes the slice order.
			foreach(PieChartDataItem item in dataList)
			{
				datasource.Rows.Add(new object[] { item.Name, item.Value });
			}

			MainPieChart.DataSource = datasource;
			MainPieChart.DataBind();
		}

		#endregion

		#region Properties

		/// <summary>
		/// Width of the chart
		/// </summary>
		public int Width
		{
			set
			{
				MainPieChart.Width = value;
			}
		}

		/// <summary>
		/// Height of the chart
		/// </summary>
		public int Height
		{
			set
			{
				MainPieChart.Height = value;
			}
		}

		public Infragistics.WebUI.UltraWebChart.UltraChart ChartControl
		{
			get
			{
				return MainPieChart;
			}
		}

		/// <summary>
		/// When false, no resizing is done here; Render behaves the same for either value.
		/// </summary>
		public bool CutEdge
		{
			get { return _cutEdge; }
			set { _cutEdge = value; }
		}

		#endregion

		protected override void Render(HtmlTextWriter writer)
		{
			if (CutEdge)
			{
				base.Render(writer);
			}
			else
			{
				base.Render(writer);
			}
		}
	}
}
