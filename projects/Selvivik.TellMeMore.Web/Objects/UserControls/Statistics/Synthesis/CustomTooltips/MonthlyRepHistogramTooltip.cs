/*
 * Builds the tooltip text for monthly histogram bars. Only a label drawn inside a bar gets text:
 * the data value is read as hours and shown through a localized hours-and-minutes format. Any
 * other context returns an empty string.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Text;

using Infragistics.UltraChart.Resources;
using Infragistics.UltraChart.Shared.Styles;

using Selvivik.TellMeMore.Localization;

namespace Selvivik.TellMeMore.Web.Objects.UserControls.Statistics.Synthesis.CustomTooltips
{
	/// <summary>
	/// This class is responsible to provide the content for each tooltip for Montly Histogram.
	/// </summary>
	public class MonthlyRepHistogramTooltip : IRenderLabel
	{
		#region IRenderLabel Members

		public string ToString(Hashtable context)
		{
			StringBuilder tooltip = new StringBuilder();

			// Contexts without a render location, or with one other than Inside, skip the append
			// and leave the builder empty.
			if (context.ContainsKey("LABEL_RENDER_LOCATION"))
			{
				LabelRenderLocation renderLocation = (LabelRenderLocation)context["LABEL_RENDER_LOCATION"];
				if (renderLocation == LabelRenderLocation.Inside)
				{
					double value = (double)context["DATA_VALUE"];
					// The value counts hours, so 2.75 becomes 2 hours and 45 minutes for the
					// resource format's two placeholders.
					TimeSpan ts = TimeSpan.FromHours(value);

					tooltip.AppendFormat(CultureInfo.CurrentCulture,
						LocalizationUtility.GetResourceString("STR_TIME_HOURS"),
						ts.Hours,
						ts.Minutes);
				}
			}

			return tooltip.ToString();
		}

		#endregion
	}
}
