/*
 * Builds the folder paths and URLs the application uses, from appSettings keys, the current
 * HttpContext and the location of the running assembly. Every method takes isLocal: true asks for
 * a Windows file path, false for an HTTP URL, and only the methods built on WebSite support URLs
 * while the rest throw SelvivikException. The ApplicationExecution key chooses the layout:
 * ReadOnlySolution, ReadWriteSolution and LanSolution derive paths from ApplicationRoot's TmmBin
 * folder, while any other value, including a missing key, reads paths from configuration or the
 * web server. Most results end in a separator so callers can append names directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Selvivik.TellMeMore;
using Selvivik.Types;
using System.Configuration;
using System.Web;
using System.IO;
using System.Reflection;

namespace Selvivik.TellMeMore
{
    /// <summary>
    /// Static class containing the list of all the paths
    /// Sample execution: Paths.ProductInformation(isLocal)
    /// </summary>
    public static class Paths
    {
        /// <summary>
        /// Returns the path to ProductInformation folder, Local or HTTP according to the isLocal parameter
        /// </summary>
        /// <param name="isLocal">true for a local path false for an HTTP path</param>
        /// <returns>Path for the ProductInformation folder</returns>
        public static string ProductInformation(bool isLocal)
        {
            string path;

            // WebSite already ends in a separator, so the configured folder name is appended
            // straight after it; a missing key adds nothing, because concatenating null in C#
            // yields the left operand.
            path = WebSite(isLocal);
            path += ConfigurationManager.AppSettings["ProductInformation"];
            // The replace covers the whole string, WebSite part included, and the local branch
            // adds no trailing backslash, so a local result ends with whatever the configured
            // value ends with.
            if (isLocal)
                path = path.Replace("/", "\\");
            else
            {
                // Only the URL form is guaranteed a trailing "/", e.g. a root ending "tmm/" plus
                // "Products" gives "tmm/Products/".
                if (!path.EndsWith("/", StringComparison.OrdinalIgnoreCase))
                    path += "/";
            }

            return path;
        }

        /// <summary>
        /// Returns the path to the root folder of the web site, Local or HTTP according to the isLocal parameter
        /// </summary>
        public static string WebSite(bool isLocal)
        {
            string path;
            StringBuilder sb;
            string virtualPath;

            if (isLocal)
            {
                // In the desktop modes the site lives under the application folder, e.g.
                // ApplicationRoot "C:\Prog\TmmBin\" gives "C:\Prog\TmmBin\WebSite\".
                switch (ConfigurationManager.AppSettings["ApplicationExecution"])
                {
                    case "ReadOnlySolution":
                    case "ReadWriteSolution":
                    case "LanSolution":
                        path = ApplicationRoot(isLocal) + @"WebSite\";
                        break;
                    // A switch on a null string falls to default, so a missing
                    // ApplicationExecution key is treated like a hosted mode.
                    default:
                        // get the servers physical path (ie, the local hard drive path)
                        if (HttpContext.Current != null && HttpContext.Current.Server != null)
                        {
                            virtualPath = ConfigurationManager.AppSettings["ServerVirtualPath"];
                            if (virtualPath == null)
                                virtualPath = string.Empty;
                            // MapPath resolves the virtual path against the running site; an empty
                            // or missing ServerVirtualPath maps "/" to the site's physical root,
                            // and "tmm" maps "/tmm".
                            path = HttpContext.Current.Server.MapPath("/" + virtualPath);
                        }
                        else
                        {
                            // Used when there is no request context, such as code running outside
                            // an HTTP request; without this key there is no way to find the
                            // folder, hence the exception.
                            path = ConfigurationManager.AppSettings["ServerPhysicalPath"];
                            if (string.IsNullOrEmpty(path))
                                throw new SelvivikException("Unable to get the local path for the WebSite. HttpContext is null and Key ServerPhysicalPath is not defined.");
                        }
                        break;
                }

                // MapPath and the configured value may or may not end in a backslash, so one is
                // added only when missing to avoid doubling it.
                if (!path.EndsWith(@"\", StringComparison.OrdinalIgnoreCase))
                    path += @"\";
            }
            else
            {
                sb = new StringBuilder();
                sb.Append("http");

                // The secure scheme is chosen only when the session flag is the string "1" and
                // SecuredServerCapabilities reads TRUE in any letter case; the && chain stops at
                // the first failing check, so the session is never indexed without a context and a
                // session.
                if (HttpContext.Current != null && HttpContext.Current.Session != null && HttpContext.Current.Session["SslAuthentication"] != null && HttpContext.Current.Session["SslAuthentication"].ToString() == "1" && ConfigurationManager.AppSettings["SecuredServerCapabilities"].ToUpperInvariant() == "TRUE")
                    sb.Append("s");
                sb.Append(@"://");
                sb.Append(ConfigurationManager.AppSettings["ServerAddress"]);

                // get the virtual path name for the product folder
                virtualPath = ConfigurationManager.AppSettings["ServerVirtualPath"];
                // Adds a "/" between the server address and the virtual path only if the address
                // lacks one, e.g. address "srv01" and virtual path "tmm" give the scheme, "://",
                // "srv01/tmm".
                if (!sb.ToString().EndsWith("/", StringComparison.OrdinalIgnoreCase))
                    sb.Append("/");
                if (!string.IsNullOrEmpty(virtualPath))
                    sb.Append(virtualPath);
                path = sb.ToString();

                // Ensures the URL ends in "/" even when the virtual path is empty, so "srv01"
                // alone still becomes "srv01/" after the scheme.
                if (!path.EndsWith(@"/", StringComparison.OrdinalIgnoreCase))
                    path += @"/";
            }

            return path;
        }

        /// <summary>
        /// Returns the path to the FlashComponents folder
        /// Could be localized but currently in the 'WebSite/Components/Flash' folder
        /// </summary>
        public static string FlashComponents(bool isLocal)
        {
            // Same subfolder either way; only the separator changes to match a file path or a URL.
            if (isLocal)
                return WebSite(isLocal) + @"Components\Flash\";
            else
                return WebSite(isLocal) + @"Components/Flash/";
        }

        /// <summary>
        /// Returns the path to the Cabs folder, Content needed by the WebRecorder and Monkey
        /// </summary>
        public static string Cabs(bool isLocal)
        {
            // Mirrors FlashComponents for the Cab subfolder under the site root.
            if (isLocal)
                return WebSite(isLocal) + @"Cab\";
            else
                return WebSite(isLocal) + @"Cab/";
        }

        /// <summary>
        /// Returns the path to the Content base stuff such as lessons/scripts/capabilities
        /// </summary>
        public static string Content(bool isLocal)
        {
            string path;

            if (isLocal)
            {
                switch (ConfigurationManager.AppSettings["ApplicationExecution"])
                {
                    case "ReadOnlySolution":
                    case "ReadWriteSolution":
                    case "LanSolution":
                        // An empty key or the literal "\TmmData\" means the default location
                        // beside TmmBin: "C:\Prog\TmmBin\" + "..\TmmData\" resolves to
                        // "C:\Prog\TmmData\". Any other value is returned exactly as configured,
                        // with no trailing backslash added.
                        path = ConfigurationManager.AppSettings["ContentPath"];
                        if (string.IsNullOrEmpty(path) || path == @"\TmmData\")
                            return ApplicationRoot(isLocal) + @"..\TmmData\";
                        else
                            return path;
                    default:
                        // In hosted modes ContentPath is required to be set; only the trailing
                        // backslash is normalized here.
                        path = ConfigurationManager.AppSettings["ContentPath"];
                        if (!path.EndsWith(@"\", StringComparison.OrdinalIgnoreCase))
                            path += @"\";
                        return path;
                }
            }
            else
                throw new SelvivikException("Content files can not be accessed directly from HTTP");
        }

        /// <summary>
        /// Returns the path to the Tools base stuff such as tools
        /// </summary>
        public static string Tools(bool isLocal)
        {
            string path;

            if (isLocal)
            {
                // Desktop modes place tools in a sibling folder,
                // "C:\Prog\TmmBin\..\TmmBin\Tools\", which resolves back to
                // "C:\Prog\TmmBin\Tools\".
                switch (ConfigurationManager.AppSettings["ApplicationExecution"])
                {
                    case "ReadOnlySolution":
                    case "ReadWriteSolution":
                    case "LanSolution":
                        return ApplicationRoot(isLocal) + @"..\TmmBin\Tools\";
                    default:
                        // Hosted modes take the folder from ToolsPath and add a trailing backslash
                        // if needed.
                        path = ConfigurationManager.AppSettings["ToolsPath"];
                        if (!path.EndsWith(@"\", StringComparison.OrdinalIgnoreCase))
                            path += @"\";
                        return path;
                }
            }
            else
                throw new SelvivikException("Tools can not be accessed directly from HTTP");
        }

        /// <summary>
        /// Returns the path to the audio resources as used by the web site
        /// </summary>
        public static string AudioResources(bool isLocal)
        {
            string wwwPath;
            string folderName;

            if (isLocal)
            {
                wwwPath = WebSite(isLocal);

                // ResourcesPath is a folder name under the site root; one leading backslash is
                // removed because WebSite already ends in one, e.g. "\Resources" becomes
                // "Resources\" and the result is "...\WebSite\Resources\audio\".
                folderName = ConfigurationManager.AppSettings["ResourcesPath"];
                if (folderName.StartsWith(@"\", StringComparison.OrdinalIgnoreCase))
                    folderName = folderName.Remove(0, 1);
                if (!folderName.EndsWith(@"\", StringComparison.OrdinalIgnoreCase))
                    folderName += @"\";

                return wwwPath + folderName + @"audio\";
            }
            else
                throw new SelvivikException("Audio Resources can not be accessed directly from HTTP");
        }

        /// <summary>
        /// Returns the path to the media base stuff such as images and exercises
        /// </summary>
        public static string Media(bool isLocal)
        {
            string path;

            if (isLocal)
            {
                // Same rules as Content but driven by the MediaPath key, including the "\TmmData\"
                // default and returning other configured values unchanged.
                switch (ConfigurationManager.AppSettings["ApplicationExecution"])
                {
                    case "ReadOnlySolution":
                    case "ReadWriteSolution":
                    case "LanSolution":
                        path = ConfigurationManager.AppSettings["MediaPath"];
                        if (string.IsNullOrEmpty(path) || path == @"\TmmData\")
                            return ApplicationRoot(isLocal) + @"..\TmmData\";
                        else
                            return path;
                    default:
                        path = ConfigurationManager.AppSettings["MediaPath"];
                        if (!path.EndsWith(@"\", StringComparison.OrdinalIgnoreCase))
                            path += @"\";
                        return path;
                }
            }
            else
                throw new SelvivikException("Content files can not be accessed directly from HTTP");
        }

        /// <summary>
        /// Returns the path to application root content (english Onax5 exe)
        /// </summary>
        public static string ApplicationRoot(bool isLocal)
        {
            string path;
            Assembly isoOnax5;

            if (isLocal)
            {
                switch (ConfigurationManager.AppSettings["ApplicationExecution"])
                {
                    case "ReadOnlySolution":
                    case "ReadWriteSolution":
                    case "LanSolution":
                        path = string.Empty;
                        // The entry assembly is the launched executable; it is null when the code
                        // is hosted, for example by ASP.NET, so the executing assembly's location
                        // is used instead.
                        isoOnax5 = Assembly.GetEntryAssembly();
                        if (isoOnax5 == null)
                        {
                            isoOnax5 = Assembly.GetExecutingAssembly();
                            path = isoOnax5.CodeBase;
                            path = path.Replace("file:///", "");
                            path = path.Replace("/", "\\");
                            // Clean the path from the manager folder name
                            if (path.IndexOf("Website", StringComparison.OrdinalIgnoreCase) > 0)
                                path = path.Remove(path.IndexOf("TmmBin", StringComparison.OrdinalIgnoreCase));
                        }
                        else
                            path = Path.GetDirectoryName(isoOnax5.Location);
                        // For the executable case GetDirectoryName returns the folder without a
                        // trailing backslash, e.g. "C:\Prog" then "C:\Prog\TmmBin\".
                        if (!path.EndsWith(@"\", StringComparison.OrdinalIgnoreCase))
                            path += @"\";
                        return path + @"TmmBin\";
                    default:
                        // Reco, DbTemplate, Patch, Support and the desktop branches of the other
                        // methods depend on this method, so they cannot work in hosted modes
                        // either.
                        throw new SelvivikException("The application path does not exist in online/intranet modes");
                }
            }
            else
                throw new SelvivikException("The application path can not be accessed from HTTP");
        }

        /// <summary>
        /// Returns the path to ApplicationRoot speech recognition files ('Reco' for english root, '$13_Reco' for French root etc...
        /// </summary>
        public static string Reco(bool isLocal)
        {
            if (isLocal)
            {
                switch (ConfigurationManager.AppSettings["ApplicationExecution"])
                {
                    case "ReadOnlySolution":
                    case "ReadWriteSolution":
                    case "LanSolution":
                        // Speech recognition files sit in the Reco subfolder of TmmBin, e.g.
                        // "C:\Prog\TmmBin\Reco\".
                        return ApplicationRoot(isLocal) + @"Reco\";
                    default:
                        throw new SelvivikException("The speech recognition files path does not exist in online/intranet modes");
                }
            }
            else
                throw new SelvivikException("The speech recognition files path can not be accessed from HTTP");
        }

        /// <summary>
        /// Returns the path to DbTemplate folder
        /// </summary>
        public static string DbTemplate(bool isLocal)
        {
            if (isLocal)
            {
                switch (ConfigurationManager.AppSettings["ApplicationExecution"])
                {
                    case "ReadOnlySolution":
                    case "ReadWriteSolution":
                    case "LanSolution":
                        // The Init subfolder of TmmBin holds the database template files.
                        return ApplicationRoot(isLocal) + @"Init\";
                    default:
                        throw new SelvivikException("The path does not exist in online/intranet modes");
                }
            }
            else
                throw new SelvivikException("The path can not be accessed from HTTP");
        }

        /// <summary>
        /// Returns the path to the Patch folder.
        /// Contains the non-permanent files needed to patch the tmm database.
        /// </summary>
        public static string Patch(bool isLocal)
        {
            if (isLocal)
            {
                switch (ConfigurationManager.AppSettings["ApplicationExecution"])
                {
                    case "ReadOnlySolution":
                    case "ReadWriteSolution":
                    case "LanSolution":
                        // Patch files live in TmmBin\Patch and exist only for the desktop modes.
                        return ApplicationRoot(isLocal) + @"Patch\";
                    default:
                        throw new SelvivikException("The path does not exist in online/intranet modes");
                }
            }
            else
                throw new SelvivikException("The path can not be accessed from HTTP");
        }

        /// <summary>
        /// Returns the path to the Support folder.
        /// Contains the installation and deployment tools as well as the print card template and some demo files.
        /// </summary>
        public static string Support(bool isLocal)
        {
            if (isLocal)
            {
                switch (ConfigurationManager.AppSettings["ApplicationExecution"])
                {
                    case "ReadOnlySolution":
                    case "ReadWriteSolution":
                    case "LanSolution":
                        // Support is a sibling of TmmBin: "C:\Prog\TmmBin\..\TmmSupport\" resolves
                        // to "C:\Prog\TmmSupport\".
                        return ApplicationRoot(isLocal) + @"..\TmmSupport\";
                    default:
                        throw new SelvivikException("The path does not exist in online/intranet modes");
                }
            }
            else
                throw new SelvivikException("The path can not be accessed from HTTP");
        }

        /// <summary>
        /// Returns the path to the user data folder
        /// </summary>
        public static string UserData(bool isLocal)
        {
            if (isLocal)
            {
                // ReadOnlySolution and LanSolution keep user data in the current user's local
                // application data folder under "Selvivik\"; ReadWriteSolution keeps it in TmmUser
                // beside TmmBin.
                switch (ConfigurationManager.AppSettings["ApplicationExecution"])
                {
                    case "ReadOnlySolution":
                    case "LanSolution":
                        return System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + @"\Selvivik\";
                    case "ReadWriteSolution":
                        return ApplicationRoot(isLocal) + @"..\TmmUser\";
                    default:
                        throw new SelvivikException("The path does not exist in online/intranet modes");
                }
            }
            else
                throw new SelvivikException("The path can not be accessed from HTTP");
        }

        /// <summary>
        /// Returns the path to user database
        /// </summary>
        public static string UserDatabasePath(bool isLocal)
        {
            string path;

            if (isLocal)
            {
                switch (ConfigurationManager.AppSettings["ApplicationExecution"])
                {
                    case "ReadOnlySolution":
                    case "LanSolution":
                        // Only the per-user modes add a ProductID subfolder, e.g. "...\Selvivik\"
                        // + ID + "\db\tmm.sdf"; ReadWriteSolution's TmmUser folder holds
                        // "db\tmm.sdf" directly.
                        return UserData(true) + ConfigurationManager.AppSettings["ProductID"] + @"\db\tmm.sdf";
                    case "ReadWriteSolution":
                        return UserData(true) + @"db\tmm.sdf";
                    case "ProductGeneration":
                        // ProductGeneration is recognized only here; the database sits beside the
                        // executing assembly, whose code base is a file URI rather than a plain
                        // path.
                        path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
                        // In a regular C# string "file:\\" is "file:" plus one backslash, so this
                        // removes that prefix left in the directory derived from the URI.
                        path = path.Replace("file:\\", "");
                        path = path.Replace("/", "\\");
                        path += @"\tmm.sdf";
                        return path;
                    default:
                        throw new SelvivikException("The UserDatabasePath does not exist in online/intranet modes");
                }
            }
            else
                throw new SelvivikException("The UserDatabasePath can not be accessed from HTTP");
        }

        /// <summary>
        /// Returns the path to temporary file
        /// </summary>
        public static string TempPath(bool isLocal)
        {
            string path;

            if (isLocal)
            {
                // All desktop modes share one temp folder per product under the user's local
                // application data, e.g. "...\Selvivik\" + ID + "\temp\", ending in a backslash.
                switch (ConfigurationManager.AppSettings["ApplicationExecution"])
                {
                    case "ReadOnlySolution":
                    case "LanSolution":
                    case "ReadWriteSolution":
                        return System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + @"\Selvivik\" + ConfigurationManager.AppSettings["ProductID"] + @"\temp\";
                    default:
                        // Hosted modes must configure TempPath; an empty or missing value throws
                        // instead of falling back, and a trailing backslash is added when absent.
                        path = ConfigurationManager.AppSettings["TempPath"];
                        if (string.IsNullOrEmpty(path))
                            throw new SelvivikException("The TempPath key is missing in the web.config.");
                        if (!path.EndsWith(@"\", StringComparison.OrdinalIgnoreCase))
                            path += @"\";
                        return path;
                }
            }
            else
                throw new SelvivikException("The TempPath can not be accessed from HTTP");
        }
    }
}
