/*
 * Reads data-access settings from the application's appSettings section, querying it again on
 * every property access; UseWebConfigForConnectionString is derived from the ApplicationExecution
 * value rather than stored.
 */
#define CODE_ANALYSIS

using System;
using System.Configuration;
using System.Diagnostics.CodeAnalysis;

namespace Selvivik.TellMeMore.DataAccess.Core
{
    static internal class DaConfiguration
    {
        public static string DatabaseType
        {
            get
            {
                return ConfigurationManager.AppSettings["DatabaseType"];
            }
        }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Is used")]
        public static string DatabaseCulture
        {
            get
            {
                // A missing DbServerCulture key yields an empty string instead of null.
                if (ConfigurationManager.AppSettings["DbServerCulture"] != null) {
                    return ConfigurationManager.AppSettings["DbServerCulture"];
                }

                return string.Empty;
            }
        }

        public static string ApplicationExecution
        {
            get
            {
                return ConfigurationManager.AppSettings["ApplicationExecution"];
            }
        }

        public static bool UseWebConfigForConnectionString
        {
            get
            {
                bool useWebConfigForConnectionString = false;
                // Upper-casing with the invariant culture makes the match case-insensitive; for
                // example, "DevMode" becomes "DEVMODE" and returns true.
                switch (ApplicationExecution.ToUpper(System.Globalization.CultureInfo.InvariantCulture))
                {
                    case "WORLDWIDEWEB":
                    case "INTRANETSOLUTION":
                    case "DEVMODE":
                        useWebConfigForConnectionString = true;
                        break;
                }
                // Any value not among the three cases, such as "DESKTOP", leaves the result false.
                return useWebConfigForConnectionString;
            }
        }
    }
}
