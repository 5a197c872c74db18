namespace Selvivik.Types
{
    using System.Text;

    /// <summary>
    /// Static methods to handle languages for Selvivik services.
    /// </summary>
    public static class Languages
    {
        #region Static functions
        /// <summary>
        /// Gets the language code from the language id.
        /// </summary>
        /// <param name="languageId">The language id to convert.</param>
        /// <returns>The corresponding language code.</returns>
        public static string GetLanguageCodeFromLanguageId(int languageId)
        {
            // Language ids are sparse; any id without a case returns an empty string rather than
            // throwing.
            switch (languageId)
            {
                case 1:
                    return "ALB";
                case 2:
                    return "ARA";
                case 5:
                    return "BRA";
                case 6:
                    return "BUL";
                case 8:
                    return "CAT";
                case 10:
                    return "CRO";
                case 11:
                    return "CZE";
                case 12:
                    return "DAN";
                case 13:
                    return "DUT";
                case 14:
                    return "ANG";
                case 15:
                    return "AME";
                case 16:
                    return "FIN";
                case 17:
                    return "FRA";
                case 18:
                    return "ALL";
                case 19:
                    return "GRE";
                case 20:
                    return "HEB";
                case 21:
                    return "HUN";
                case 22:
                    return "ICE";
                case 23:
                    return "ITA";
                case 24:
                    return "JPN";
                case 25:
                    return "KOR";
                case 26:
                    return "NOR";
                case 27:
                    return "POL";
                case 28:
                    return "POR";
                case 30:
                    return "ROM";
                case 31:
                    return "RUS";
                case 32:
                    return "SLO";
                case 33:
                    return "ESP";
                case 34:
                    return "SWE";
                case 35:
                    return "THA";
                case 36:
                    return "TUR";
                case 38:
                    return "VIE";
                case 39:
                    return "CHS";
                case 40:
                    return "CHT";
                case 45:
                    return "BAS";
                case 55:
                    return "UKR";
                case 66:
                    return "MEX";
                case 67:
                    return "FRC";
                case 68:
                    return "AMC";
            }
            // Callers must check for an empty string to detect an unknown id.
            return (string.Empty);
        }

        /// <summary>
        /// Gets the language code from the discipline id.
        /// </summary>
        /// <param name="disciplineId">The discipline id to convert.</param>
        /// <returns>The corresponding language code.</returns>
        public static string GetLanguageCodeFromDisciplineId(int disciplineId)
        {
            // Discipline ids 1 to 14 are the only ones mapped; note 11 yields "FRP", which
            // GetCultureFromLanguageCode does not map.
            switch (disciplineId)
            {
                case 1:
                    return "ANG";
                case 2:
                    return "FRA";
                case 3:
                    return "ALL";
                case 4:
                    return "AME";
                case 5:
                    return "ITA";
                case 6:
                    return "ESP";
                case 7:
                    return "DUT";
                case 8:
                    return "MEX";
                case 9:
                    return "FRC";
                case 10:
                    return "AMC";
                case 11:
                    return "FRP";
                case 12:
                    return "CHS";
                case 13:
                    return "ARA";
                case 14:
                    return "JPN";
            }
            // Unknown discipline ids give an empty string.
            return (string.Empty);
        }

        /// <summary>
        /// Gets the language identification from the discipline id.
        /// </summary>
        /// <param name="disciplineId">The discipline identifier.</param>
        /// <returns>The language identification for the given discipline identification.</returns>
        public static int GetLanguageIdFromDisciplineId(int disciplineId)
        {
            // Results here are language ids; for example discipline 1 gives 14, which
            // GetLanguageCodeFromLanguageId maps to "ANG", the same code the discipline map gives.
            switch (disciplineId)
            {
                case 1:
                    return 14;
                case 2:
                    return 17;
                case 3:
                    return 18;
                case 4:
                    return 15;
                case 5:
                    return 23;
                case 6:
                    return 33;
                case 7:
                    return 13;
                case 8:
                    return 66;
                case 9:
                    return 67;
                case 10:
                    return 68;
                case 11:
                    // 69 has no entry in GetLanguageCodeFromLanguageId, so chaining the two maps
                    // yields an empty code for discipline 11.
                    return 69;
                case 12:
                    return 39;
                case 13:
                    return 2;
                case 14:
                    return 24;
            }
            // 0 signals an unknown discipline; no language id uses 0.
            return 0;
        }

        /// <summary>
        /// Gets the culture identification from the language code.
        /// </summary>
        /// <param name="languageCode">The language code.</param>
        /// <returns>The culture id (Microsoft).</returns>
        public static string GetCultureFromLanguageCode(string languageCode)
        {
            // Matching is case-sensitive and ordinal, so "ang" gives an empty string.
            switch (languageCode)
            {
                case "ALB": return "sq-AL";
                case "ARA": return "ar";
                case "BRA": return "pt-BR";
                case "BUL": return "bg-BG";
                case "CRO": return "hr-HR";
                case "CZE": return "cs-CZ";
                case "DAN": return "da-DK";
                case "DUT": return "nl-NL";
                case "ANG": return "en-GB";
                case "AME": return "en-US";
                case "FIN": return "fi-FI";
                case "FRA": return "fr-FR";
                case "ALL": return "de-DE";
                case "GRE": return "el-GR";
                case "HEB": return "he-IL";
                case "HUN": return "hu-HU";
                case "ICE": return "is-IS";
                case "ITA": return "it-IT";
                case "JPN": return "ja-JP";
                case "KOR": return "ko-KR";
                case "NOR": return "no";
                case "POL": return "pl-PL";
                case "POR": return "pt-PT";
                case "ROM": return "ro-RO";
                case "RUS": return "ru-RU";
                case "SLO": return "sk-SK";
                case "ESP": return "es-ES";
                case "SWE": return "sv-SE";
                case "THA": return "th-TH";
                case "TUR": return "tr-TR";
                case "VIE": return "vi-VN";
                // Chinese maps to neutral culture names, which WeekInformation rejects.
                case "CHS": return "zh-Hans";
                case "CHT": return "zh-Hant";
                case "BAS": return "eu-ES";
                // "SLV" has no language id in GetLanguageCodeFromLanguageId, so it is reachable
                // only from a code supplied directly.
                case "SLV": return "sl-SI";
                case "UKR": return "uk-UA";
                case "MEX": return "es-MX";
                case "FRC": return "fr-CA";
                case "AMC": return "en-CA";
                case "CAT": return "ca-ES";
            }
            // Unknown codes return an empty string rather than throwing.
            return "";
        }

        /// <summary>
        /// Gets the discipline id from a culture. Must a string like en-US/en-GB or de-DE.
        /// </summary>
        /// <param name="culture">Culture in the .NET format, i.e en-GB.</param>
        /// <returns>Id of the discipline, 0 for failure</returns>
        public static int GetDisciplineIdFromCulture(string culture)
        {
            // Only exact culture names match; "en-gb" or "en" return 0.
            switch (culture)
            {
                case "en-GB": return 1;
                case "fr-FR": return 2;
                case "de-DE": return 3;
                case "en-US": return 4;
                case "it-IT": return 5;
                case "es-ES": return 6;
                case "nl-NL": return 7;
                case "es-MX": return 8;
                case "fr-CA": return 9;
                case "en-CA": return 10;
                // fr-BE maps to discipline 11 though no language id map produces fr-BE.
                case "fr-BE": return 11;
                case "zh-Hans": return 12;
                case "ar": return 13;
                case "ja-JP": return 14;
                default: return 0;
            }
        }

        /// <summary>
        /// This function returns true if the language code corresponds to a language that
        /// is not represented with ASCII characters (could be on several bytes).
        /// </summary>
        /// <param name="languageCode">A language code string (e.g: ANG, FRA, ESP).</param>
        /// <returns>
        /// True: if languageCode corresponds to a language that is represented with 
        /// multiple bytes. False: otherwise.
        /// </returns>
        public static bool IsLanguageCodeTranscription(string languageCode)
        {
            // Only these five codes count as transcriptions; every other code, including null,
            // gives false.
            switch (languageCode)
            {
                case "PIN":
                case "RMJ":
                case "KAN":
                case "AR2":
                case "AR3":
                    {
                        return (true);
                    }
                default:
                    {
                        return (false);
                    }
            }
        }

        /// <summary>
        /// Get the code page number corresponding to a language id.
        /// </summary>
        /// <param name="languageId">The language id to convert in a codePage number.</param>
        /// <returns>The code page corresponding to this language.</returns>
        /// <remarks>This function doesn't cache value for now. If you need to call it often,
        /// place the result into a cache system, for example create a Dictionary with 
        /// the codePage and the languageId (i.e. Dictionary &lt;int, int &gt;)</remarks>
        public static int GetCodePage(int languageId)
        {
            // The case numbers are the language ids of GetLanguageCodeFromLanguageId.
            switch (languageId)
            {
                case 1: // Albanian
                case 11: // Czech
                case 12: // Danish
                case 13: // Dutch/Flemish
                case 14: // English/UK
                case 15: // English/US
                case 16: // Finnish
                case 17: // French/France
                case 67: // French/Canada
                case 18: //German
                case 23: //Italian
                    {
                        return (1252);
                    }
                case 39://Chinese, Simplified
                    {
                        return 936;
                    }
                case 2://Arabic
                    {
                        return 1256;
                    }
                case 24://Japanese
                    {
                        return 932;
                    }
                // Default value is ascii - for languages not yet handled
                default:
                    {
                        // Any unlisted id falls back to Windows-1252.
                        return (1252);
                    }
            }
        }

        /// <summary>
        /// This function converts well a string from many Asiatic language to unicode 
        /// so that the DotNet will display it well. Need to specify the codepage of the 
        /// language originating the value - i.e. Japanese 932.
        ///
        /// This is usefull in parsing - however, if the language source changed, 
        /// we must handle this
        /// change up front. We may need to convert this to a string directly at source 
        /// instead of doing this afterwards.
        /// </summary>
        /// <param name="value">String with language pronunciation in received form</param>
        /// <param name="codePage">The source code page (often 1252 for European, 932 
        /// for Japanese, 936 for Chinese, ...)</param>
        /// <returns>string in converted form</returns>
        public static string SetCodePage(string value, int codePage)
        {
            // The string is turned back into bytes with the machine's default ANSI page and then
            // decoded with codePage, so the result depends on the server's system locale; an
            // unsupported codePage throws.
            return (Encoding.GetEncoding(codePage).
                GetString(Encoding.Default.GetBytes(value)));
        }

        /// <summary>
        /// Gets the locale id of the language from the culture.
        /// </summary>
        /// <param name="culture">Locale id for Selvivik.</param>
        /// <returns>Culture id for Microsoft.</returns>
        public static int GetLanguageIdFromCulture(string culture)
        {
            // The inverse of GetCultureFromLanguageCode chained with
            // GetLanguageCodeFromLanguageId; "sl-SI" is absent and gives 0.
            switch (culture)
            {
                case "sq-AL": return 1;
                case "ar": return 2;
                case "pt-BR": return 5;
                case "bg-BG": return 6;
                case "ca-ES": return 8;
                case "hr-HR": return 10;
                case "cs-CZ": return 11;
                case "da-DK": return 12;
                case "nl-NL": return 13;
                case "en-GB": return 14;
                case "en-US": return 15;
                case "fi-FI": return 16;
                case "fr-FR": return 17;
                case "de-DE": return 18;
                case "el-GR": return 19;
                case "he-IL": return 20;
                case "hu-HU": return 21;
                case "is-IS": return 22;
                case "it-IT": return 23;
                case "ja-JP": return 24;
                case "ko-KR": return 25;
                case "no": return 26;
                case "pl-PL": return 27;
                case "pt-PT": return 28;
                case "ro-RO": return 30;
                case "ru-RU": return 31;
                case "sk-SK": return 32;
                case "es-ES": return 33;
                case "sv-SE": return 34;
                case "th-TH": return 35;
                case "tr-TR": return 36;
                case "vi-VN": return 38;
                case "zh-Hans": return 39;
                case "zh-Hant": return 40;
                case "eu-ES": return 45;
                case "uk-UA": return 55;
                case "es-MX": return 66;
                case "fr-CA": return 67;
                case "en-CA": return 68;
            }
            // 0 marks an unknown culture.
            return 0;
        }
        #endregion
    }
}
