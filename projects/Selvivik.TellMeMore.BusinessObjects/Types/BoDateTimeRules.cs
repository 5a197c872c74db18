namespace Selvivik.TellMeMore.BusinessObjects.Types
{
    using System;
    using System.Globalization;

    /// <summary>
    /// Deals with <see cref="DateTime"/> type business objects.
    /// </summary>
    public static class BoDateTimeRules
    {
        #region Public methods
        /// <summary>
        /// Gets the string representation for the long date format patter.
        /// </summary>
        /// <param name="date">A certain date.</param>
        /// <param name="formatProvider">The format provider.</param>
        /// <returns>The string representation.</returns>
        public static string FormatFullDate(DateTime date, IFormatProvider formatProvider)
        {
            // "D" is the culture's long date pattern, so the wording and order depend on
            // formatProvider.
            return date.ToString("D", formatProvider); 
        }

        /// <summary>
        /// Gets the string representation for the long date format patter.
        /// </summary>
        /// <param name="date">A certain date.</param>
        /// <param name="interfaceLanguage">The interface language.</param>
        /// <returns>The string representation.</returns>
        public static string FormatFullDate(DateTime date, string interfaceLanguage)
        {
            // An unknown culture name throws CultureNotFoundException, and a null name throws
            // ArgumentNullException.
            IFormatProvider formatProvider = new CultureInfo(interfaceLanguage);

            return BoDateTimeRules.FormatFullDate(date, formatProvider);
        }
        #endregion
    }
}
