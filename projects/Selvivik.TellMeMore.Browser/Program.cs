/*
 * Starts the browser form only if two checks pass, with the first command-line argument used as a
 * language id for messages. First, no other process may have the same name. Second, local content
 * must be allowed or the content path must be on a CD or DVD drive. Each failed check shows a
 * localized message box and ends Main without running the form.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Diagnostics;
using Selvivik.TellMeMore.Hosting;
using System.IO;
using System.Security.Permissions;
using System.Xml;
using System.Reflection;
using System.Configuration;
using Microsoft.Win32;
using System.Drawing;


namespace Selvivik.TellMeMore.Browser
{
	static class Program
	{
        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

		/// <summary>
		/// Point d'entrée principal de l'application.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
            // The && short-circuits, so DVDCheck runs only when no other instance was found, and
            // at most one message box appears.
            if (!AlreadyLaunched(args) && DVDCheck(args))
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new TellMeMoreBrowser(args));
            }
		}

        private static bool DVDCheck(string[] args)
        {
            // Case-insensitive match, so "True" or "TRUE" in the application config skips every
            // other check.
            string sAllowLocalContent = ConfigurationManager.AppSettings["AllowLocalContent"];
            if (!String.IsNullOrEmpty(sAllowLocalContent) && sAllowLocalContent.ToUpperInvariant() == "TRUE")
            {
                return true;
            }

            Assembly assembly = Assembly.GetEntryAssembly();
            string sLocation = Path.GetDirectoryName(assembly.Location);

            // Appending the separator only when missing turns C:\App into
            // C:\App\Website\settings.config and leaves C:\App\ without a doubled slash.
            if (!sLocation.EndsWith("\\", StringComparison.CurrentCulture))
                sLocation += "\\";
            sLocation += @"Website\settings.config";

            XmlDocument doc = new XmlDocument();
            // With no resolver, loading never fetches external DTDs or entities named in
            // settings.config.
            doc.XmlResolver = null;
            doc.Load(sLocation);
            string path = String.Empty;

            XmlNode myNode = doc.SelectSingleNode("//appSettings/add[@key='ContentPath']");
            if (myNode != null)
            {
                path = myNode.Attributes["value"].Value;
            }

            // An empty ContentPath, or the literal \TmmData\, falls back to the executable's
            // folder, so the drive test below checks where the program itself runs.
            if (String.IsNullOrEmpty(path) || path==@"\TmmData\")
                path = Path.GetDirectoryName(assembly.Location);

            // AllowLocalContent in settings.config is read only after the application config did
            // not allow it, so either source can allow local content.
            myNode = doc.SelectSingleNode("//appSettings/add[@key='AllowLocalContent']");
            if (myNode != null)
            {
                sAllowLocalContent = myNode.Attributes["value"].Value;
                if (!String.IsNullOrEmpty(sAllowLocalContent) && sAllowLocalContent.ToUpperInvariant() == "TRUE")
                {
                    return true;
                }
            }

            // Any exception from the drive lookup is swallowed, so that path is treated as not on
            // a DVD and falls through to the message.
            try 
            { 
                DriveInfo drive = new DriveInfo(path);
                if (drive.DriveType == DriveType.CDRom)
                    return true;
            }
            catch (System.Exception) {}

            // The first argument is the language id, with "AME" when none is given; the same args
            // also go to TellMeMoreBrowser.
            string sIdLan = "AME";
            if (args.Length > 0)
                sIdLan = args[0];

            global::TellMeMoreBrowser.LocalizedStrings text = new global::TellMeMoreBrowser.LocalizedStrings(sIdLan);
            // The {0} placeholder in the localized text is replaced by ProductName from the
            // application config, which also titles the box.
            MessageBox.Show(text.Get("InsertDVD").Replace("{0}",ConfigurationManager.AppSettings["ProductName"]),
                            ConfigurationManager.AppSettings["ProductName"], MessageBoxButtons.OK, MessageBoxIcon.Information);

            return false;
        }

        /// <summary>
        /// Returns true when another instance is found, after telling the user and bringing that
        /// instance's main window forward.
        /// </summary>
        private static bool AlreadyLaunched(string[] args)
        {
            Process me = Process.GetCurrentProcess();
            Process[] allprocs = Process.GetProcesses();
            foreach (var otherprocess in allprocs)
            {
                // Processes match on name only, with the current one excluded by Id, so any other
                // executable with the same name also counts as a running instance.
                if (me.Id != otherprocess.Id && me.ProcessName == otherprocess.ProcessName)
                {
                    string sIdLan = "AME";
                    if (args.Length > 0)
                        sIdLan = args[0];

                    global::TellMeMoreBrowser.LocalizedStrings text = new global::TellMeMoreBrowser.LocalizedStrings(sIdLan);
                    if (MessageBox.Show(text.Get("StrAlreadyRunning"), ConfigurationManager.AppSettings["ProductName"], 
                        MessageBoxButtons.OK, MessageBoxIcon.Information) == DialogResult.OK)
                    {
                        // MainWindowHandle is zero when the other process has no main window yet,
                        // in which case nothing is brought forward.
                        SetForegroundWindow(otherprocess.MainWindowHandle);
                    }

			        // Stops at the first matching process, so only one message is shown even if
			        // several instances exist.
			        return true;
                }
            }
            return false;
        }
	}
}
