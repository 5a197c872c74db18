using System;
using System.Text;
using System.Threading;
using System.Web;
using Selvivik.TellMeMore.Internationalization;

namespace Selvivik.TellMeMore.Localization
{
    /// <summary>
    /// Localization utility class
    /// </summary>
    public static class LocalizationUtility
    {
        private const string ResourceKeyPrefix = "$";

        /// <summary>
        /// The log always English
        /// </summary>
        private static readonly string LogLanguage = "en-US";

        public const string SpecialUILanguageKey = "SpecialUILanguageKey";

        public const string SpecialLanL50 = "L15";

        public const string SpecialLanL100 = "L100";

        public const string SpecialLanL00 = "L00";

        /// <summary>
        /// Get a specific string for current user interface language that cannot be null or empty.
        /// Returns key if there is any problem getting the message.
        /// </summary>
        /// <param name="key">The string key.</param>
        public static string GetResourceString(string key)
        {
            // Keys containing "TMP_" skip translation and session lookup entirely and come back
            // marked with the "$" prefix.
            if (key.IndexOf("TMP_") > -1)
            {
                return ResourceKeyPrefix + key;
            }

            // Read from the session on every call, so this needs a current HTTP context with
            // session state.
            string specialLan = HttpContext.Current.Session[SpecialUILanguageKey] as string;

            if (string.IsNullOrEmpty(specialLan))
            {
                return GetResourceString(key, Thread.CurrentThread.CurrentUICulture.Name);
            }

            // The culture is still resolved and the real string fetched first, because its length
            // drives the filler size.
            return GetSpecialResource(specialLan, key, Thread.CurrentThread.CurrentUICulture.Name);
        }

        public static string GetSpecificCultureResourceString(string key, string culture)
        {
            return GetResourceString(key, culture);
        }

        /// <summary>
        /// Gets a message for a specific language. on error returns default language message. on error returns key
        /// </summary>
        /// <param name="key">key</param>
        /// <param name="languageId">The language id</param>
        public static string GetResourceString(string key, string languageId)
        {
            return Strings.Instance.GetString(key, languageId);
        }

        public static string GetResourceString(int key, string languageId)
        {
            return Strings.Instance.GetString(key, languageId);
        }

        /// <summary>
        /// Make a special resource for scale test.
        /// </summary>
        /// <param name="specialLan">L15:Enlarge one and a half of length. </param>
        /// <param name="key">The language key.</param>
        /// <returns>Special test resource.</returns>
        private static string GetSpecialResource(string specialLan, string key, string languageId)
        {
            var str = GetResourceString(key, languageId);

            var len = str.Length;

            switch (specialLan)
            {
                    // Zoom in one and a half
                case SpecialLanL50:
                    // Scales the length of the translated text, not of the key, so the filler
                    // mirrors the real string; 5 characters become 7.
                    return GetStringByLength(len * 1.5);

                    // Zoom in double
                case SpecialLanL100:
                    return GetStringByLength(len * 2);

                    // Show the key itself
                case SpecialLanL00:
                    return key;
            }

            // Any other session value that is not empty falls through to an empty string.
            return string.Empty;
        }

        private static string GetStringByLength(double length)
        {
            var unit = "aaa-";

            // Declared before the loop; the loop compares against the unrounded double, which
            // still stops once the builder reaches or passes it.
            var ilength = (int)length;

            var sb = new StringBuilder();
            while (sb.Length < length)
            {
                sb.Append(unit);
            }

            // Truncates to the integer part of the target length; the loop overshoots by up to
            // three characters, e.g. 7.5 builds "aaa-aaa-" and returns "aaa-aaa".
            return sb.ToString().Substring(0, ilength);
        }

        /// <summary>
        /// Gets the Logger string in the server language
        /// </summary>
        /// <param name="key">The key</param>
        public static string GetLogString(string key)
        {
            // Log text ignores the user's culture and always uses LogLanguage.
            return Strings.Instance.GetString(key, LogLanguage);
        }
    }
}
