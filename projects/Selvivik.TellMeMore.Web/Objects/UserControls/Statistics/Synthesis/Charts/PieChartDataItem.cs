using System;

namespace Selvivik.TellMeMore.Web.Objects.UserControls.Statistics.Synthesis.Charts {
	/// <summary>
	/// Structure to present the dataitems that appear on the pie chart.
	/// </summary>
	public class PieChartDataItem
	{
		#region Properties

		/// <summary>
		/// Presented label for the item.
		/// </summary>
		public String Name
		{
			// Used as the slice label and passed to tooltip renderers as ITEM_LABEL.
			get;
			set;
		}

		/// <summary>
		/// Presented value.
		/// </summary>
		public Double Value
		{
			// Slice size; slices are drawn in proportion to the total of all values.
			get;
			set;
		}
		#endregion // End Properties
	}
}
