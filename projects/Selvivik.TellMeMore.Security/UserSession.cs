using System;
using System.Globalization;

using System.Web;

using Selvivik.Log;

namespace Selvivik.TellMeMore.Security
{
    /// <summary>
    /// Set and get session variables
    /// </summary>
    public class UserSession
    {
        #region Constructors
        /// <summary>
        /// Set the default session variables on instanciation
        /// </summary>
        public UserSession()
        {
            // Clears the whole session (keeping only RecoDll), then applies en-GB and the Default
            // theme.
            ResetSessions();
            SetSession(SessionType.InterfaceCulture, "en-GB");
            SetSession(SessionType.UserTheme, "Default");
        }

        public UserSession(string interfaceLanguage, string theme)
        {
            ResetSessions();
            SetSession(SessionType.InterfaceCulture, interfaceLanguage);
            SetSession(SessionType.UserTheme, theme);
        }

        /// <summary>
        /// Does nothing without an HttpContext. If Session is null while the context exists, it
        /// throws NullReferenceException.
        /// </summary>
        public static void ResetSessions()
        {
            if (HttpContext.Current != null)
            {
                // Backup of the DLL Mode
                string dllMode = GetSession(SessionType.RecoDll);

                HttpContext.Current.Session.Clear();

                SetSession(SessionType.RecoDll, dllMode);

            }
        }
        #endregion

        #region Accessors

        /// <summary>
        /// Create a new session for a type with a string value.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="value">The value.</param>
        public static void SetSession(SessionType type, string value)
        {
            // The value is masked in the log only for EncryptedPassword. This method throws when
            // there is no HttpContext, unlike the SelvivikId and bool overloads.
            LogSecurityFactory.Current.Debug("adding Session type " + type.ToString() + " with value " + (type == SessionType.EncryptedPassword ? "****" : value));
            HttpContext.Current.Session[type.ToString()] = value;
            LogSecurityFactory.Current.Debug("Session added");
        }


        /// <summary>
        /// Create a new session for a type with an integer value.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="value">The value.</param>
        public static void SetSession(SessionType type, int value)
        {
            // Formats with the invariant culture, so the stored text does not change with the
            // thread culture.
            HttpContext.Current.Session[type.ToString()] = value.ToString((IFormatProvider)CultureInfo.InvariantCulture);
        }

        public static void SetSession(SessionType type, Selvivik.Types.SelvivikId value)
        {
            if (HttpContext.Current != null)
            {
                HttpContext.Current.Session[type.ToString()] = value.ToString();
            }
        }


        public static void SetSession(SessionType type, bool value)
        {
            if (HttpContext.Current != null)
            {
                if (value)
                {
                    HttpContext.Current.Session[type.ToString()] = "1";
                }
                else
                {
                    HttpContext.Current.Session[type.ToString()] = "0";
                }
            }
        }

        /// <summary>
        /// Returns a session value for a type
        /// Type : The Session Type
        /// </summary>
        public static string GetSession(SessionType type)
        {
            // Returns an empty string, never null, when there is no context, no session or no
            // value, so callers cannot tell "missing" from "empty".
            string value = string.Empty;
            if (HttpContext.Current != null)
            {
                if (HttpContext.Current.Session != null)
                {
                    try
                    {
                        if (HttpContext.Current.Session[type.ToString()] != null)
                        {
                            value = HttpContext.Current.Session[type.ToString()].ToString();
                        }
                    }
                    catch (Exception exception)
                    {
                        LogSecurityFactory.Current.Error("Error while returning the session value for " + type.ToString(), exception);
                        throw;
                    }
                }
            }
            return value;
        }

        #endregion

        #region Utility Methods
        /// <summary>
        /// Gets the type of culture.
        /// </summary>
        /// <param name="cultureName">Name of the culture.</param>
        /// <returns>The name of the culture type.</returns>
        public static string GetCultureType(string cultureName)
        {
            // Throws ArgumentOutOfRangeException for a one-character name and
            // NullReferenceException for null. The match is case-sensitive and returns "Arabian",
            // while the CultureType enum uses Arabic.
            string cultureType = "European";
            if (cultureName.Length > 0)
            {
                switch (cultureName.Substring(0, 2))
                {
                    case "zh":
                        cultureType = "Chinese";
                        break;
                    case "ja":
                        cultureType = "Japanese";
                        break;
                    case "ar":
                        cultureType = "Arabian";
                        break;
                    default:
                        break;
                }
            }
            return cultureType;
        }
        #endregion
    }

    /// <summary>
    /// The available culture types
    /// </summary>
    public enum CultureType
    {
        European,
        Chinese,
        Arabic,
        Japanese
    }
}
