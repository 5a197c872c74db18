using System.Globalization;

using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.BusinessObjects
{
    /// <summary>
    /// BoTrackingPercent.
    /// </summary>
    public static class BoTrackingPercent
    {
        /// <summary>
        /// Gets the tracking percent.
        /// </summary>
        /// <param name="dividend">The dividend.</param>
        /// <param name="divisor">The divisor.</param>
        /// <param name="culture">The culture.</param>
        /// <returns></returns>
        public static PercentView GetTrackingPercent(int dividend, int divisor, string culture)
        {
            // A precision of 0 gives whole-number percentages, formatted for the given culture. An
            // invalid culture name makes the CultureInfo constructor throw.
            return MathRules.GetRoundedPercent(dividend, divisor, trackingPrecision, new CultureInfo(culture));
        }
        /// <summary>
        /// Gets the tracking zero percent.
        /// </summary>
        /// <param name="culture">The culture.</param>
        /// <returns></returns>
        public static PercentView GetTrackingZeroPercent(string culture)
        {
            // Dividing 0 by 1 gives a formatted zero percent and avoids a zero divisor.
            return GetTrackingPercent(0, 1, culture);
        }


        private const int trackingPrecision = 0;
    }
}
