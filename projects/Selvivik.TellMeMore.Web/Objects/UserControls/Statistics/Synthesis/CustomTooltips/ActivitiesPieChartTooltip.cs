using System.Collections;
using System.Text;

using Infragistics.UltraChart.Resources;

namespace Selvivik.TellMeMore.Web.Objects.UserControls.Statistics.Synthesis.CustomTooltips
{
	/// <summary>
	/// This class is responsible to provide the content for each tooltip for Activities Bar Chart.
	/// </summary>
	public class ActivitiesPieChartTooltip : IRenderLabel
	{
		#region IRenderLabel Members

		/// <summary>
		/// Builds "name(value%)" with no space and the value unrounded, so 12.5 gives
		/// "Reading(12.5%)".
		/// </summary>
		public string ToString(Hashtable context)
		{
			string itemName = (string)context["ITEM_LABEL"];
			double value = (double)context["DATA_VALUE"];

			StringBuilder tooltip = new StringBuilder();
			tooltip.Append(itemName);
			tooltip.AppendFormat("({0}%)", value);

			return tooltip.ToString();
		}

		#endregion
	}
}
