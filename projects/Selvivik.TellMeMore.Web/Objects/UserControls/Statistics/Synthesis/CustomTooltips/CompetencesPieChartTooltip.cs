using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

using Infragistics.UltraChart.Resources;

using Selvivik.TellMeMore.Localization;

namespace Selvivik.TellMeMore.Web.Objects.UserControls.Statistics.Synthesis.CustomTooltips
{
	/// <summary>
	/// This class is responsible to provide the content for each tooltip for Competences Pie Chart.
	/// </summary>
	public class CompetencesPieChartTooltip : IRenderLabel
	{
		#region .. Constructors ..

		/// <summary>
		/// The dictionary is kept by reference, not copied, so later changes to it show up in
		/// tooltips.
		/// </summary>
		public CompetencesPieChartTooltip(Dictionary<string, string> achievements)
		{
			_achievements = achievements;
		}

		#endregion

		/// <summary>
		/// dictionary of achievements: for each item there is a [X] string.
		/// </summary>
		protected Dictionary<string, string> _achievements;

		#region IRenderLabel Members

		/// <summary>
		/// Shows a tooltip only for labels found in the achievements dictionary; any other label
		/// gets an empty string, so no tooltip text.
		/// </summary>
		public string ToString(Hashtable context)
		{
			string itemName = (string)context["ITEM_LABEL"];
			double value = (double)context["DATA_VALUE"];

			if (_achievements.ContainsKey(itemName))
			{
				string achievement = _achievements[itemName];

				StringBuilder tooltip = new StringBuilder();
				tooltip.Append("<b>");
				tooltip.Append(itemName);
				// The bold block closes here, before the line break, so only the name and percent
				// are bold.
				tooltip.AppendFormat(CultureInfo.CurrentCulture," ({0:F2}%)</b><br />", value);
				// The localized resource is a format string whose {0} is filled with the
				// achievement text.
				tooltip.AppendFormat(CultureInfo.CurrentCulture, 
					LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_GRAPHIC_WORK_PER_SKILL_Text"),
					achievement);
				return tooltip.ToString();
			}
			
			return string.Empty;
		}

		#endregion
	}
}
