/*
 * Turns a dividend/divisor ratio into a PercentView that carries the rounded fraction, its percent
 * text and a reusable format string.
 */
using System;

namespace Selvivik.TellMeMore.Types
{
	public static class MathRules
	{
		#region Methods

		#region Static methods

        public static PercentView GetRoundedPercent(int dividend, int divisor, int precision, IFormatProvider formatProvider)
		{
			PercentView result = new PercentView();
			result.Value = GetRoundedPercentValue(dividend, divisor, precision);
			result.Text = FormatPercent(result.Value, precision, formatProvider);

			// Formats 0 as a whole percent in the caller's culture, then replaces each "0" with
			// "{0:F<precision>}". A culture that prints "0 %" with precision 1 therefore yields
			// the composite format "{0:F1} %".
			const string defaultNumberFormat = "{0:P0}";
			string defaultPercentView = String.Format(formatProvider, defaultNumberFormat, 0);
			const string zeroString = "0";
			const string fFormatString = "{{0:F{0}}}";
            result.Format = defaultPercentView.Replace(zeroString, String.Format(formatProvider, fFormatString, precision));

			return result;
		}

		/// <summary>
		/// Clamps the fraction into [10^-(precision+2), 1 minus that], so a tiny nonzero share
		/// never reads as 0% and a near-complete one never reads as 100%. With precision 0,
		/// 1/100000 becomes 0.01 (1%) and 99999/100000 becomes 0.99. Math.Round takes only 0 to 15
		/// digits, so precision must lie between -2 and 13.
		/// </summary>
		private static double GetRoundedPercentValue(int dividend, int divisor, int precision)
		{
			// Check validity - no check except for defensive programming
			if ((dividend <= 0) || (divisor <= 0))
			{
				return 0;
			}

			if (dividend >= divisor)
			{
				return 1;
			}

			// Calculate the percent value
			double result = (double) dividend/divisor;

			// Calculate the bounds
			double lowBound = Math.Pow(10, -(precision + 2));
			double highBound = 1 - lowBound;

			result = result < lowBound ? lowBound : (result > highBound ? highBound : result);

			return Math.Round(result, precision + 2);
		}

		private static string FormatPercent(double value, int precision, IFormatProvider formatProvider)
		{
            return value.ToString(String.Format(formatProvider, "P{0}", precision), formatProvider);
		}

		#endregion Static methods

		#endregion Methods
    }
}
