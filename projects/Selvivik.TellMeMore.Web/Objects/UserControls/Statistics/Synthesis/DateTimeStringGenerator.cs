namespace Selvivik.TellMeMore.Web.Objects.UserControls.Statistics.Synthesis
{
    using System;
    using System.Linq;
    using System.Globalization;

    /// <summary>
    /// A class generating a DateTime string formatted according to current culture short date pattern.
    /// </summary>
    public static class DateTimeStringGenerator
    {
        // NOTE: fallback it is impossible to have the short date pattern: it is the date format used if there is none.
        private const string DEFAULT_FORMAT = "dd MMMM yyyy";

        /// <summary>
        /// Static method generating the current DateTime string representation formatted using short date pattern.
        /// </summary>
        /// <returns>The current DateTime string representation formatted using short date pattern.</returns>
        public static string Generate()
        {
            return Generate(DateTime.Now);
        }

        /// <summary>
        /// Static method generating the DateTime passed as parameter string representation formatted using short date pattern.
        /// </summary>
        /// <returns>The current DateTime string representation formatted using short date pattern.</returns>
        public static string Generate(DateTime dateTime)
        {
            // Candidates are the culture's long date patterns.
            String[] possibleFormats = DateTimeFormatInfo.CurrentInfo.GetAllDateTimePatterns('D');
            if (possibleFormats == null)
            {
                return dateTime.ToString(DEFAULT_FORMAT);
            }
            // The first pattern taken has a four-digit year, a full month name and a day, has no
            // weekday name, and appears inside LongDatePattern. For example, "MMMM d, yyyy"
            // qualifies inside "dddd, MMMM d, yyyy". If none qualifies, DEFAULT_FORMAT is used.
            foreach (String format in possibleFormats)
            {
                //We do not want the day of the week :
                if (!string.IsNullOrEmpty(format) && !format.Contains("dddd") && format.Contains("yyyy") && format.Contains("MMMM") && format.Contains("d")
                    && DateTimeFormatInfo.CurrentInfo.LongDatePattern.Contains(format) )
                {
                    return dateTime.ToString(format);   
                }
            }
            return dateTime.ToString(DEFAULT_FORMAT);            
        }
    }
}
