namespace Selvivik.Log
{
    using System.Globalization;

    /// <summary>
    /// Provides predefined logging messages and string formats to be used in different applications.
    /// </summary>
    public static class LogStringBuilder
    {
        /// <summary>
        /// Builds an invalid parameter error message that can used in logging.
        /// </summary>
        /// <param name="parameterName">The name of the invalid parameter.</param>
        /// <param name="parameterValue">The value of the invalid parameter.</param>
        /// <returns>An invalid parameter error message.</returns>
        public static string BuildInvalidParameter(string parameterName, object parameterValue)
        {
            // The message is formatted with the current UI culture, so numbers and dates in the
            // value follow the user's language settings. A null value is written as "null".
            return string.Format(
                                 CultureInfo.CurrentUICulture,
                                 "{0} {1}: [{2}].",
                                 "Invalid parameter",
                                 parameterName,
                                 parameterValue == null ? "null" : parameterValue.ToString());
        }
    }
}
