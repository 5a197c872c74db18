// Test helper: starts the Browser's main window the way Selvivik.TellMeMore.Browser.Program.Main starts it once its
// single-instance and DVD checks have passed. The checks stay in Program (and the EULA in the window); this helper only
// lets the desktop tests reach the window without a DVD.
using System;
using System.Windows.Forms;

namespace BrowserHost
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Selvivik.TellMeMore.Browser.TellMeMoreBrowser(args));
        }
    }
}
