/*
 * Contract for chart wrappers around an Infragistics UltraChart. Data comes in through
 * SetChartData with a label renderer for tooltips. Width and height are set-only, and the control
 * itself is exposed.
 */
using System.Collections.ObjectModel;
using Infragistics.UltraChart.Resources;
using Infragistics.WebUI.UltraWebChart;
namespace Selvivik.TellMeMore.Web.Objects.UserControls.Statistics.Synthesis.Charts
{
	/// <summary>
	/// Summary description for ISelvivikChart.
	/// </summary>
	public interface ISelvivikChart<DataItemType>
	{
		void SetChartData(Collection<DataItemType> dataList,IRenderLabel tooltipProvider );
		
		int  Width{set;}
		int  Height{set;}
		UltraChart ChartControl{get;}
	}
}
