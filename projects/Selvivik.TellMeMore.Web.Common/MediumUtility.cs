/*
 * Builds URLs to the MediumHandler.ashx handler under the current website's base URL. Each URL
 * carries quality, medium subtype, file extension and reference id for media, or a process id and
 * file name for exported files. Quality and format choices come from the MediaQuality, SoundFormat
 * and VideoFormat appSettings. When there is no reference or the medium type is unsupported, the
 * methods return an empty string.
 */
using System;
using System.Configuration;
using System.Globalization;
using System.Web;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.Web.Common
{
    public static class MediumUtility
    {
        #region Medium File Url

        private struct MediumConstant
        {
            public const string MediumFilePathFormat = @"{8}\D{0}\C{1}\MEDIA\R{2}\{3}\Q{4}\{0}{1}{2}{3}{5}{6}.{7}";
            public const string MediumFileUrlMediumType = "mediumType";
            public const string MediumFileUrlExtension = "extension";
            public const string LanguageIdIntToStringFormat = @"00";
            public const string EditionCenterIntToStringFormat = @"000000";
            public const string ActivityTypeIntToStringFormat = @"0000";
            public const string MediumTypeIntToStringFormat = @"00";
            public const string QualityIntToStringFormat = @"00";
            public const string MediumSubtypeIntToStringFormat = @"00";
            public const string MediumIdIntToStringFormat = @"00000000";
            /// <summary>
            /// Appended directly to the site base URL to form the handler address.
            /// </summary>
            public const string HandleFileLocation = @"MediumHandler.ashx";
        }
        #endregion Medium File Url

        #region Get Medium Url

        /// <summary>
        /// Reads MediaQuality on every call; if the setting is missing, the null value renders as
        /// an empty quality in the query string.
        /// </summary>
        public static string GetMediumUrlAddress(Medium medium)
        {
            string quality = ConfigurationManager.AppSettings["MediaQuality"];
            return GetMediumUrlAddress(medium, quality);
        }
        /// <summary>
        /// Chooses the extension by type: Picture is "jpg", Sound comes from the SoundFormat
        /// setting, and Video is "flv" with subtype 1 for FLVVP6SNF, 2 for FLVVP6WAV, otherwise 0.
        /// None and any other type return an empty string.
        /// </summary>
        public static string GetMediumUrlAddress(Medium medium, string quality)
        {
            MediumType mediumType = medium.MediumType;
            string idReference = medium.Reference;
            string extension = string.Empty;
            int mediumSubtype = 0;

            switch (mediumType)
            {
                case MediumType.None:
                    return string.Empty;

                case MediumType.Picture:
                    extension = "jpg";
                    break;

                case MediumType.Sound:
                    extension = ConfigurationManager.AppSettings["SoundFormat"];
                    break;

                case MediumType.Video:
                    if (ConfigurationManager.AppSettings["VideoFormat"] == "FLVVP6SNF")
                    {
                        mediumSubtype = 1;
                    }
                    else if (ConfigurationManager.AppSettings["VideoFormat"] == "FLVVP6WAV")
                    {
                        mediumSubtype = 2;
                    }

                    extension = "flv";
                    break;

                default:
                    return string.Empty;
            }

            string url = string.Empty;
            // An empty reference yields an empty string, which LearningUtility treats as "no
            // audio".
            if (!string.IsNullOrEmpty(idReference))
            {
                // For example, quality "2", extension "mp3" and id "R1" give base +
                // "MediumHandler.ashx?quality=2&mediumSubtype=0&extension=mp3&id=R1".
                url = string.Format(CultureInfo.CurrentUICulture, "{0}{1}?quality={2}&mediumSubtype={3}&extension={4}&id={5}", GetWebSiteUrl(), MediumConstant.HandleFileLocation, quality, mediumSubtype, extension, idReference);
            }

            return url;

        }
        #endregion Get Medium Url

        #region Get Export Medium Url
        /// <summary>
        /// Construct the exported file url address with export processId.
        /// </summary>
        /// <param name="fileName">if fileName is empty, the handler url without query is returned</param>
        public static string GetMediumUrlAddress(SelvivikId processId, string fileName)
        {
            string urlstr;
            // A query is added only when processId is non-null with a non-empty value and fileName
            // is non-empty; otherwise the bare handler address is returned.
            if (processId != null && !String.IsNullOrEmpty(processId.Value) && !String.IsNullOrEmpty(fileName))
            {
                urlstr = string.Format(CultureInfo.CurrentUICulture, "{0}{1}?processid={2}&type=export&filename={3}", GetWebSiteUrl(), MediumConstant.HandleFileLocation, processId.Value, fileName);
            }
            else
            {
                urlstr = GetWebSiteUrl() + MediumConstant.HandleFileLocation;
            }

            return urlstr;
        }

        #endregion Get Export Medium Url

        #region Get PNG image Url

        /// <summary>
        /// Grammar images are served as PNG through the same handler address.
        /// </summary>
        public static string GetGrammarImageAddress(Medium medium)
        {
            return GetPortableNetworkGraphicAddress(medium);
        }

        /// <summary>
        /// Always uses extension "png" and subtype 0 with the MediaQuality setting, and returns
        /// empty when the medium has no reference.
        /// </summary>
        public static string GetPortableNetworkGraphicAddress(Medium medium)
        {
            string idReference = medium.Reference;
            string quality = ConfigurationManager.AppSettings["MediaQuality"];
            int mediumSubtype = 0;
            string url = string.Empty;
            string extension = "png";
            if (!string.IsNullOrEmpty(idReference))
            {
                url = string.Format(CultureInfo.CurrentUICulture, "{0}{1}?quality={2}&mediumSubtype={3}&extension={4}&id={5}", GetWebSiteUrl(), MediumConstant.HandleFileLocation, quality, mediumSubtype, extension, idReference);
            }
            return url;
        }
        #endregion Get PNG image Url
        #region Support Methods

        /// <summary>
        /// Base URL of the current request's website; requires HttpContext.Current.
        /// </summary>
        private static string GetWebSiteUrl()
        {
            return CommonUtility.GetWebsiteUrl(HttpContext.Current);
        }
        #endregion Support Methods
    }
}
