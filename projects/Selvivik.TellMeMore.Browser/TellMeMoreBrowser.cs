/*
 * Hosts the application's web front end inside a zoomable embedded browser and bridges its pages
 * to native speech recognition and sound playback. At load, the form prepares per-user folders,
 * may copy a seed database and may start a local web server, then navigates to the configured
 * site. Each completed document gets click handlers on known element IDs, which route PDF links,
 * test launches, closing and recording buttons to this form. Recording runs on a worker thread,
 * and the native modules report back through window messages in WndProc. Those messages are
 * relayed to page scripts named dll_* in the main document or in the LinkModeIframe frame.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Configuration;
using System.Reflection;
using Selvivik.TellMeMore.Hosting;
using Selvivik.TellMeMore.Components.SpeechRecognition;
using CaldeVan;

using System.Drawing;
using System.Threading;
using Microsoft.Win32;
using System.Diagnostics;
using System.Security.Permissions;
using System.Text;
using System.Net;
using System.Globalization;

namespace Selvivik.TellMeMore.Browser
{
    public partial class TellMeMoreBrowser : Form
    {
        /// <summary>
        /// Folder prefixes come from the process's current directory, not the executable's folder,
        /// so they change if the working directory differs from the install location.
        /// </summary>
        string _strRootFolder = Directory.GetCurrentDirectory() + @"\";
        /// <summary>
        /// Reco folder under the current directory; the constructor creates it if absent, and
        /// DocumentCompleted looks here for AuraCabs.dll before trusting native recognition checks.
        /// </summary>
        string _strRecoRootFolder = Directory.GetCurrentDirectory() + @"\Reco\";

        /// <summary>
        /// Stays -1 until a network-deployed page exposes RecoLanguageId; then DocumentCompleted
        /// parses that value into it and passes it as unsigned to the discipline check.
        /// </summary>
        int _IdDiscipline = -1;
        bool _bFirstLoad = true;
        /// <summary>
        /// Makes the zoom controls' visibility decision happen once, on the first completed
        /// document, not on later navigations.
        /// </summary>
        bool _bFirstZoom = true;
        /// <summary>
        /// Local web server, present only in modes that start one; StopWebServer stops it and sets
        /// it back to null.
        /// </summary>
        private Server _server;
        private string _strLastUrl;
        private bool _bIsNetworkDeployed;
        /// <summary>
        /// Splash form shown from construction until the first DocumentCompleted, which closes it
        /// and sets this to null so it is closed only once.
        /// </summary>
        private FormStart _fStart;
        /// <summary>
        /// Command-line arguments after ClickOnce re-splitting; the first entry selects the
        /// localized strings and the whole array is handed to the splash and licence forms.
        /// </summary>
        private string[] _args;
        private string _title;
        private global::TellMeMoreBrowser.FormTest _formTest;
        /// <summary>
        /// Score URL read from the page when a test is launched; formTest_Closing requests it when
        /// the test window closes.
        /// </summary>
        private string _hiddenFieldScoreUrl;
        private global::TellMeMoreBrowser.LocalizedStrings _localizedStrings;
        /// <summary>
        /// When true, FormClosing skips the quit confirmation; set by HandleError and by the page's
        /// close link before they call Close.
        /// </summary>
        private bool _autoClose;
        /// <summary>
        /// CompatibilityMode setting; besides the registry write, DocumentCompleted only offers
        /// zoom when it equals "8".
        /// </summary>
        private string _compatibilityMode;
        /// <summary>
        /// Identifier passed as the first argument to every dll_* script call and to the
        /// javascript-URL error fallback, so the page can find its recognition behaviour.
        /// </summary>
        private string _recoAjaxID = "SpeechRecognitionBehavior1";

        // recording thread
        private Thread _recoThread;
        /// <summary>
        /// Speech module created lazily on the worker thread for the current language, and
        /// recreated when the language changes.
        /// </summary>
        private SpeechModule _speechModule;
        /// <summary>
        /// Playback module created on the first history play and bound to this window's handle,
        /// which its messages come back through.
        /// </summary>
        private SignalModule _signalModule;

        // management of vocabulary
        string _vocabulary;
        /// <summary>
        /// Word sets from RecoWordsSets; when non-empty, HtmlRecordingSuccess asks the speech
        /// module for a bad-word index using them.
        /// </summary>
        string _vocabularySets;

        // handle international speech recognition
        int _languageId;

        // for showing sndlevel
        int _msgCount;

        // for changement of language
        bool _isSameLanguage;

        // window handle
        IntPtr _handle;

        // manual stop
        bool _manualStopping = false;

        // iframe
        bool _iframe = false;

        // history of recording
        string _historyId;

        // history listening
        bool _playingHistory;

        /// <summary>
        /// Builds the form: normalizes arguments, shows the splash, creates the Reco folder, builds
        /// the designer controls, then applies configuration to buttons, icon, script errors and
        /// registry emulation mode.
        /// </summary>
        [EnvironmentPermission(SecurityAction.LinkDemand, Unrestricted = true)]
        public TellMeMoreBrowser(string[] args)
        {
            // More than one argument is taken as the ClickOnce launch; this flag later gates the
            // licence dialog, SendToBack and the recognition component checks.
            if (args.Length > 1)
            {
                _bIsNetworkDeployed = true;
            }
            
            // The command line given by ClickOnce merges params that are between double quotes
            // in args[1]. We want to split args[1] again.
            if (args.Length > 3)
            {
                // Rebuilds a three-entry array: first argument, all middle arguments joined by
                // single spaces, last argument. For example, {a, b, c, d, e} becomes {a, "b c d",
                // e}; arrays of three or fewer are kept as they are.
                string[] _splittedArgs = new string[3];
                string _internalArg = "";
                for (int i = 1; i < args.Length - 1; i++)
                {
                    if (_internalArg.Length > 0)
                    {
                        _internalArg += " ";
                    }
                    _internalArg += args[i];
                }
                _splittedArgs[0] = args[0];
                _splittedArgs[1] = _internalArg;
                _splittedArgs[2] = args[args.Length - 1];
                _args = _splittedArgs;
            }
            else
            {
                _args = args;
            }
            
            // With no arguments the strings object is built from an empty string, so
            // LocalizedStrings is never null after construction.
            if (_args.Length > 0)
            {
                _localizedStrings = new global::TellMeMoreBrowser.LocalizedStrings(_args[0]);
            }
            else
            {
                _localizedStrings = new global::TellMeMoreBrowser.LocalizedStrings(String.Empty);
            }

            // Loading form
            _fStart = new FormStart(_args, this);
            // Shown before InitializeComponent, so the splash is up while the main form and its
            // controls are still being built.
            _fStart.Show();

            if (!Directory.Exists(_strRecoRootFolder))
            {
                Directory.CreateDirectory(_strRecoRootFolder);
            }

            // Must run before the AppSettings checks below, which set Visible on toolbar buttons
            // that this call creates.
            InitializeComponent();

            // Display/hide buttons depending of config file
            string sDisplayPrintButton = ConfigurationManager.AppSettings["DisplayPrintButton"];
            string sDisplayPreviousButton = ConfigurationManager.AppSettings["DisplayPreviousButton"];
            string sDisplayNextButton = ConfigurationManager.AppSettings["DisplayNextButton"];

            // Each button is shown only when its setting equals TRUE in any letter case; a missing
            // or other value hides it. If all three stay hidden, noButton remains true.
            bool noButton = true;
            if (!String.IsNullOrEmpty(sDisplayPreviousButton) && sDisplayPreviousButton.ToUpperInvariant() == "TRUE")
            {
                noButton = false;
                toolStripBack.Visible = true;
            }
            else
            {
                toolStripBack.Visible = false;
            }

            if (!String.IsNullOrEmpty(sDisplayNextButton) && sDisplayNextButton.ToUpperInvariant() == "TRUE")
            {
                noButton = false;
                toolStripForward.Visible = true;
            }
            else
            {
                toolStripForward.Visible = false;
            }

            if (!String.IsNullOrEmpty(sDisplayPrintButton) && sDisplayPrintButton.ToUpperInvariant() == "TRUE")
            {
                noButton = false;
                toolStripPrint.Visible = true;
            }
            else
            {
                toolStripPrint.Visible = false;
            }

            if (noButton)
            {
                // Hide the toolstrip: move the ZoomBrowser up, and set it bigger
                this.WebBrowser.Location = new Point(0, 0);
                // The designer places the browser at y 47 under the toolbar, so moving it to the
                // top and adding 47 pixels covers the strip; with the designer height of 610 the
                // browser becomes 657 high.
                this.WebBrowser.Size = new Size(WebBrowser.Size.Width, WebBrowser.Size.Height + 47);
            }

            // Runs after InitializeComponent so the cached window handle belongs to the fully
            // built form.
            InitializeSpeechRecognition();

            //Load ico file
            string IcoFile = ExePath() + "tmm.ico";
            // The icon file is optional; without it the form keeps its designer icon.
            if (File.Exists(IcoFile))
                this.Icon = new System.Drawing.Icon(IcoFile);
            // hide or display JavaScript/VBScript error messages
            string sShowJsErrors = ConfigurationManager.AppSettings["ShowJsErrors"];
            // Script errors are shown only when ShowJsErrors equals TRUE in any case; otherwise
            // they are suppressed, as in the designer.
            if (!String.IsNullOrEmpty(sShowJsErrors) && sShowJsErrors.ToUpperInvariant() == "TRUE")
            {
                WebBrowser.ScriptErrorsSuppressed = false;
            }
            else
            {
                WebBrowser.ScriptErrorsSuppressed = true;
            }

            // If any, modify registry for IE compatibility mode
            try
            {
                _compatibilityMode = ConfigurationManager.AppSettings["CompatibilityMode"];
                if (!String.IsNullOrEmpty(_compatibilityMode))
                {
                    // Writes a per-user FEATURE_BROWSER_EMULATION value keyed by the executable
                    // name: "7" stores 7000 and "8" stores 8000. Any other non-empty value opens
                    // the key but writes nothing, and every exception here is swallowed.
                    RegistryKey subKey = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Internet Explorer\Main\FeatureControl\FEATURE_BROWSER_EMULATION");
                    if (subKey != null)
                    {
                        if (_compatibilityMode == "7")
                        {
                            subKey.SetValue("TellMeMoreBrowser.exe", 7000);
                        }
                        else if (_compatibilityMode == "8")
                        {
                            subKey.SetValue("TellMeMoreBrowser.exe", 8000);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        public global::TellMeMoreBrowser.LocalizedStrings LocalizedStrings
        {
            get { return _localizedStrings; }
            set { _localizedStrings = value; }
        }

        /// <summary>
        /// Startup sequence: hide zoom UI, set the title, optionally show the licence, pick the
        /// execution mode, prepare folders and database, start the server, then navigate.
        /// </summary>
        private void TellMeMoreBrowser_Load(object sender, EventArgs e)
        {
            toolStripStatusLabel2.Visible = false;
            toolStripDropDownButton1.Visible = false;
            this.Text = ConfigurationManager.AppSettings["ProductName"];
 
            // Display license on startup if needed
            string nodeValue = LocalizedStrings.Get("ShowLicenceDlg");
            // The licence is shown only for a network-deployed start whose localized
            // ShowLicenceDlg value is exactly "1".
            bool bShowLicence = false;
            if (_bIsNetworkDeployed && nodeValue == "1")
            {
                bShowLicence = true;
            }

            // Entered when the per-user db folder does not exist yet or the licence must be shown;
            // the splash is hidden and stopped so a modal dialog can take focus, then restarted
            // and shown again.
            if (!Directory.Exists(DbPath()) || (_bIsNetworkDeployed && bShowLicence != false))
            {
                _fStart.Hide();
                _fStart.Stop();
                if (bShowLicence)
                {
                    FormEula eula = new FormEula(_args);
                    // Any answer other than Yes exits the application and returns before the
                    // server or navigation are started.
                    if (eula.ShowDialog() != DialogResult.Yes)
                    {
                        Application.Exit();
                        return;
                    }
                }
                _fStart.Start();
                _fStart.Show();
            }

            // Sends the main form behind other windows so the splash stays in front until the
            // first document completes.
            if (_bIsNetworkDeployed)
            {
                this.SendToBack();
            }

            // Read application source config
            bool bCopyDatabase = false;
            bool bStartWebServer = false;
            // ReadOnlySolution copies the seed database and starts the server; ReadWriteSolution
            // only starts the server; LanSolution does neither. Any other or missing value calls
            // HandleError, which closes the form while both flags stay false.
            switch (GetMode())
            {
                case "ReadOnlySolution":
                    bCopyDatabase = true; bStartWebServer = true;
                    break;
                case "ReadWriteSolution":
                    bCopyDatabase = false; bStartWebServer = true;
                    break;
                case "LanSolution":
                    bCopyDatabase = false; bStartWebServer = false;
                    break;
                default:
                    HandleError("Application Execution Mode is not supported");
                    break;
            }

            // Create temporary directories
            CreateTemporaryDirectoriesIfNeeded();

            // Runs after CreateTemporaryDirectoriesIfNeeded, which makes the db folder the copy
            // writes into.
            if(bCopyDatabase) 
            {
                CopyDatabaseIfNeeded();
            }

            if (bStartWebServer)
            {
                StartWebServer();
            }

            // Start navigating to the web site
            string sUrl = GetWebSiteUrl();
            if (sUrl != null)
            {
                try
                {
                    // Only a URL whose text contains LANGUAGE in any case gets the query appended,
                    // e.g. a configured URL plus "?languageID=" and the localized language id.
                    if (sUrl.ToUpperInvariant().Contains("LANGUAGE"))
                    {
                        sUrl = sUrl + "?languageID=" + _localizedStrings.GetLanguageIdForTmm();
                    }
                    // Navigation happens only when LocalServerUrl is set; failures such as an
                    // invalid URI close the form through HandleError.
                    WebBrowser.Navigate(new Uri(sUrl), false);
                }
                catch (InvalidProgramException exc)
                {
                    HandleError("Can not navigate to the website. Exception: " + exc.Message);
                }
                catch (Exception exc)
                {
                    HandleError("Can not navigate to the website. Exception: " + exc.Message);
                }
            }
        }

        private void WebBrowser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
        }

        /// <summary>
        /// Shows the progress bar only while 0 &lt;= CurrentProgress &lt; MaximumProgress; on -1 or
        /// when current reaches the maximum, the bar is hidden and the Ready label returns.
        /// </summary>
        private void WebBrowser_ProgressChanded(object sender, WebBrowserProgressChangedEventArgs e)
        {
            if (e.CurrentProgress > -1 && e.CurrentProgress < e.MaximumProgress)
            {
                toolStripStatusLabel1.Visible = false;
                toolStripProgressBar1.Visible = true;
                toolStripProgressBar1.Maximum = (int)e.MaximumProgress;
                toolStripProgressBar1.Value = (int)e.CurrentProgress;
            }
            else
            {
                toolStripProgressBar1.Visible = false;
                toolStripStatusLabel1.Visible = true;
            }
        }

        /// <summary>
        /// Polls once per second, as set in the designer, until a recognition component's buttons
        /// are bound; it does nothing while a recording thread is alive.
        /// </summary>
        private void t_Tick(object sender, EventArgs e)
        {
            if (_recoThread == null || !_recoThread.IsAlive)
            {
                HtmlWindow _iframeWindow = null;
                // Every frame is checked and the last one named LinkModeIframe wins; without such
                // a frame the main document is searched.
                foreach (HtmlWindow fr in WebBrowser.Document.Window.Frames)
                {
                    if (fr.Name == "LinkModeIframe")
                    {
                        _iframeWindow = fr;
                    }
                }
                HtmlElement recoComponent = null;
                if (_iframeWindow == null)
                {
                    recoComponent = WebBrowser.Document.GetElementById("RecoComponent");
                }
                else
                {
                    recoComponent = _iframeWindow.Document.GetElementById("RecoComponent");
                }
                if (recoComponent != null)
                {
                    // RegisterSpeechRecognition returns true only when a record button was found,
                    // so the timer keeps polling until the page has one.
                    if (RegisterSpeechRecognition())
                    {
                        timer.Stop();
                    }
                }
            }
        }

        /// <summary>
        /// StopWebServer clears _server, so the server is stopped at most once.
        /// </summary>
        private void TellMeMoreBrowser_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (_server != null)
            {
                StopWebServer();
            }
        }

        /// <summary>
        /// Only a user-initiated close without _autoClose asks for confirmation, with {0} in
        /// StrConfirmQuit replaced by the product name; Cancel keeps the form open. Every close
        /// that proceeds unregisters speech recognition.
        /// </summary>
        private void TellMeMoreBrowser_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing && !_autoClose)
            {
                if (MessageBox.Show(LocalizedStrings.Get("StrConfirmQuit").Replace("{0}", ConfigurationManager.AppSettings["ProductName"]), ConfigurationManager.AppSettings["ProductName"],  MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.Cancel)
                {
                    e.Cancel = true;
                    return;
                }
                UnRegisterSpeechRecognition();
            }
            else
            {
                UnRegisterSpeechRecognition();
            }
        }

        /// <summary>
        /// Runs for each completed document, including frames, so every handler binding below
        /// removes the handler before adding it, leaving one subscription per element however often
        /// it fires.
        /// </summary>
        private void WebBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // The first completed document ends the splash; clearing the field keeps later
            // completions from closing it again.
            if (_fStart != null)
            {
                _fStart.SetProgressBarToMaximum();
                _fStart.Close();
                _fStart = null;
            }

            // browser toolbar
            toolStripBack.Enabled = WebBrowser.CanGoBack;
            toolStripForward.Enabled = WebBrowser.CanGoForward;

            if (_bFirstZoom)
            {
                // Zoom UI is shown once, on the first document, and only when the primary monitor
                // is wider than 1024 pixels, the browser engine's major version is above 7 and
                // CompatibilityMode is "8".
                Version version = WebBrowser.Version;
                Size size = SystemInformation.PrimaryMonitorSize;
                // IE >= 8
                if (size.Width > 1024 && version.Major > 7 && _compatibilityMode == "8")
                {
                    toolStripStatusLabel2.Text = "100%";
                    toolStripMenuItem2.Checked = true;
                    toolStripStatusLabel2.Visible = true;
                    toolStripDropDownButton1.Visible = true;
                }
                _bFirstZoom = false;
            }

            // Restarts polling after each completed document, since t_Tick stops the timer once
            // buttons are bound and a new page needs fresh bindings.
            if (!timer.Enabled)
            {
                timer.Enabled = true;
                timer.Start();
            }

            try
            {
                // Anchors whose rel or value attribute equals pdf in any case are routed to
                // OnPdfLinkClick instead of normal navigation.
                HtmlElementCollection elementCollection = WebBrowser.Document.GetElementsByTagName("a");

                foreach (HtmlElement element in elementCollection)
                {
                    if (element.GetAttribute("rel").Equals("pdf", StringComparison.OrdinalIgnoreCase)
                        || element.GetAttribute("value").Equals("pdf", StringComparison.OrdinalIgnoreCase))
                    {
                        element.Click -= new HtmlElementEventHandler(OnPdfLinkClick);
                        element.Click += new HtmlElementEventHandler(OnPdfLinkClick);
                    }
                }

                // Also scans the LinkModeIframe document when there is one; its links are not in
                // the main document's collection. Any exception in this block is swallowed.
                HtmlDocument doc = GetCurrentDocument();

                if (doc != WebBrowser.Document)
                {
                    HtmlElementCollection elementCollection2 = doc.GetElementsByTagName("a");

                    foreach (HtmlElement element in elementCollection2)
                    {
                        if (element.GetAttribute("rel").Equals("pdf", StringComparison.OrdinalIgnoreCase)
                            || element.GetAttribute("value").Equals("pdf", StringComparison.OrdinalIgnoreCase))
                        {
                            element.Click -= new HtmlElementEventHandler(OnPdfLinkClick);
                            element.Click += new HtmlElementEventHandler(OnPdfLinkClick);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            // A page element with this ID lets the page close the whole form without the quit
            // confirmation.
            HtmlElement linkElement = WebBrowser.Document.GetElementById("CloseTmmBrowserLink");
            if (linkElement != null)
            {
                linkElement.Click -= new HtmlElementEventHandler(OnCloseLinkClick);
                linkElement.Click += new HtmlElementEventHandler(OnCloseLinkClick);
            }

            // Recognition setup only happens for .aspx pages; static documents skip the component
            // and install checks.
            if (e.Url.LocalPath.Contains(".aspx"))
            {
                HtmlWindow _iframeWindow = null;
                foreach (HtmlWindow fr in WebBrowser.Document.Window.Frames)
                {
                    if (fr.Name == "LinkModeIframe")
                    {
                        _iframeWindow = fr;
                    }
                }
                HtmlElement recoComponent = null;
                if (_iframeWindow == null)
                {
                    recoComponent = WebBrowser.Document.GetElementById("RecoComponent");
                }
                else
                {
                    recoComponent = _iframeWindow.Document.GetElementById("RecoComponent");
                }
                if (recoComponent != null)
                {
                    RegisterSpeechRecognition();
                }
                
                // The install check runs only for network deployments: it needs AuraCabs.dll in
                // the Reco folder, installed base files and the page's discipline; missing any of
                // these sends the browser to the installer page.
                HtmlElement recoLanguageId = WebBrowser.Document.GetElementById("RecoLanguageId");
                if (recoLanguageId != null)
                {
                    if (_bIsNetworkDeployed && recoLanguageId != null)
                    {
                        bool bOk = true;

                        // Int32.Parse with the current culture throws if the page value is not
                        // numeric.
                        string idDiscipline = recoLanguageId.GetAttribute("value");
                        _IdDiscipline = Int32.Parse(idDiscipline, CultureInfo.CurrentCulture);
                        _strLastUrl = e.Url.AbsoluteUri;

                        if (File.Exists(_strRecoRootFolder + "AuraCabs.dll"))
                        {
                            if (!NativeMethods.IsRecoBaseFilesInstalled() || !NativeMethods.IsDisciplineExist((uint)_IdDiscipline))
                            {
                                bOk = false;
                            }
                        }
                        else
                        {
                            bOk = false;
                        }

                        if (!bOk)
                        {
                            string url_ = GetWebSiteUrl();
                            // The Contains test is case-sensitive while IndexOf ignores case; a
                            // URL ending in Default.aspx is cut before that name, so
                            // ComponentsInstaller.aspx lands in the same folder.
                            if (url_.Contains("Default.aspx"))
                            {
                                url_ = url_.Remove(url_.IndexOf("Default.aspx", StringComparison.CurrentCultureIgnoreCase));
                            }
                            url_ += "ComponentsInstaller.aspx";
                            WebBrowser.Navigate(url_);
                        }
                    }
                }
            }

            // Binds the page's test-launch button so a click opens the test form instead of acting
            // only inside the page.
            HtmlElement launchTestButton = WebBrowser.Document.GetElementById("LaunchTestOnClick");
            if (launchTestButton != null)
            {
                launchTestButton.Click -= new HtmlElementEventHandler(OnLaunchTestClick);
                launchTestButton.Click += new HtmlElementEventHandler(OnLaunchTestClick);
            }

        }

        /// <summary>
        /// Opens a PDF link in the bundled viewer under Tools\PDF, using the last path segment of
        /// href as the file name inside Website\ProductDocumentation\&lt;ProductId&gt;. For
        /// example, an href ending in /docs/guide.pdf opens
        /// ProductDocumentation\&lt;ProductId&gt;\guide.pdf.
        /// </summary>
        void OnPdfLinkClick(object sender, HtmlElementEventArgs e)
        {
            Process LaunchPdfReader = new Process();
            LaunchPdfReader.StartInfo = new ProcessStartInfo(ExePath() + @"Tools\PDF\PDFXCview.exe");
            // RemoveEmptyEntries drops empty pieces from a trailing or double slash, so the last
            // entry is the last named segment; an href made only of slashes launches nothing.
            string pdfPath = ((HtmlElement)sender).GetAttribute("href");
            string[] pdfSplitted = pdfPath.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (pdfSplitted.Length > 0)
            {
                // Double quotes are removed from the name and the whole path is then quoted, so
                // spaces reach the viewer as a single argument.
                string pdfFullPath = GetWebSiteConfigPath() + @"\ProductDocumentation\" + ConfigurationManager.AppSettings["ProductId"] + @"\" + pdfSplitted[pdfSplitted.Length - 1].Replace("\"", String.Empty);
                LaunchPdfReader.StartInfo.Arguments = "\"" + pdfFullPath + "\"";
                LaunchPdfReader.Start();
            }

            // Setting ReturnValue to false cancels the browser's own handling of the click, so the
            // link is not also followed.
            e.ReturnValue = false;
        }

        void OnCloseLinkClick(object sender, HtmlElementEventArgs e)
        {
            _autoClose = true;
            Close();
        }

        /// <summary>
        /// Reads the test URL and score URL from hidden fields; the test form opens modally only
        /// when both are non-empty.
        /// </summary>
        void OnLaunchTestClick(object sender, HtmlElementEventArgs e)
        {
            HtmlElement hiddenFieldUrl = WebBrowser.Document.GetElementById("LaunchTestUrlForTmmBrowser");

            string hiddenFieldUrlValue = String.Empty;
            if (hiddenFieldUrl != null)
            {
                hiddenFieldUrlValue = hiddenFieldUrl.GetAttribute("value");
            }

            hiddenFieldUrl = WebBrowser.Document.GetElementById("GetScoreUrlForTmmBrowser");
            if (hiddenFieldUrl != null)
            {
                _hiddenFieldScoreUrl = hiddenFieldUrl.GetAttribute("value");
            }

            // A score URL found on an earlier page is kept when the current page lacks the score
            // field, so the test can still open with that older value.
            if (!String.IsNullOrEmpty(hiddenFieldUrlValue) && !String.IsNullOrEmpty(_hiddenFieldScoreUrl))
            {
                _formTest = new global::TellMeMoreBrowser.FormTest(hiddenFieldUrlValue);
                _formTest.FormClosing += new FormClosingEventHandler(formTest_Closing);
                _formTest.ShowDialog();
            }
        }

        /// <summary>
        /// When the test window closes, fetches the score URL with a GET request, reads the body as
        /// UTF-8 and passes the text to the page's SetScoreFromTmmBrowser script.
        /// </summary>
        void formTest_Closing(object sender, EventArgs e)
        {
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(_hiddenFieldScoreUrl);
            HttpWebResponse response = (HttpWebResponse)req.GetResponse();
            StreamReader readStream = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
            WebBrowser.Document.InvokeScript("SetScoreFromTmmBrowser", new object[] { readStream.ReadToEnd() });
        }

        static string GetMode()
        {
            return ConfigurationManager.AppSettings["ApplicationExecution"];
        }

        static string GetWebSiteUrl()
        {
            return ConfigurationManager.AppSettings["LocalServerUrl"];
        }

        static string GetWebSiteConfigPath()
        {
            return ExePath() + @"Website";
        }

        /// <summary>
        /// Per-user root under local application data; ProductPath, DbPath, TempPath and LogPath
        /// all add segments to it, e.g. ProductPath() + "db\".
        /// </summary>
        static string BasePath()
        {
            String retVal;
            retVal = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + @"\Selvivik\";
            return retVal;
        }

        static string ProductPath()
        {
            String retVal;
            retVal = BasePath() + ConfigurationManager.AppSettings["ProductId"] + @"\";
            return retVal;
        }

        static string DbPath()
        {
            String retVal;
            retVal = ProductPath() + @"db\";
            return retVal;
        }

        static string TempPath()
        {
            String retVal;
            retVal = ProductPath() + @"tmp\";
            return retVal;
        }

        static string LogPath()
        {
            String retVal;
            retVal = ProductPath() + @"logs\";
            return retVal;
        }

        /// <summary>
        /// Directory of the entry executable, always ending with a backslash, so callers append
        /// file or folder names directly.
        /// </summary>
        static string ExePath()
        {
            Assembly myExeAssembly = Assembly.GetEntryAssembly();
            string executableLocation = Path.GetDirectoryName(myExeAssembly.Location);
            if (!executableLocation.EndsWith(@"\", StringComparison.CurrentCulture))
                executableLocation += @"\";
            return executableLocation;
        }

        /// <summary>
        /// Serves the Website folder beside the executable at the root path, on the port taken from
        /// LocalServerUrl.
        /// </summary>
        private void StartWebServer()
        {
            string sFolderPath = GetWebSiteConfigPath();
            if (!String.IsNullOrEmpty(sFolderPath))
            {
                try
                {
                    Uri url = new Uri(GetWebSiteUrl());
                    // The port comes only from the URI, so a URL without an explicit port gives
                    // the scheme's default port.
                    _server = new Server(url.Port, "/", sFolderPath);
                    _server.Start();
                }
                catch (System.Net.Sockets.SocketException exc)
                {
                    HandleError(exc.Message);
                }
                catch (System.Exception exc)
                {
                    HandleError(exc.Message);
                }
            }
            else
            {
                HandleError("Can't find application configuration file");
            }
        }

        /// <summary>
        /// Stops the server if one is running; errors close the form through HandleError.
        /// </summary>
        public void StopWebServer()
        {
            try
            {
                if (_server != null)
                {
                    _server.Stop();
                    _server = null;
                }
            }
            catch (System.Net.Sockets.SocketException exc)
            {
                HandleError(exc.Message);
            }
            catch (System.Exception exc)
            {
                HandleError(exc.Message);
            }
        }

        /// <summary>
        /// Builds the per-user tree: base, product, db, tmp and logs. Each failure goes through
        /// HandleError and closes the form, but the remaining calls still run.
        /// </summary>
        private void CreateTemporaryDirectoriesIfNeeded()
        {
            CreateDirectory(BasePath());
            CreateDirectory(ProductPath());
            CreateDirectory(DbPath());
            CreateDirectory(TempPath());
            CreateDirectory(LogPath());
        }

        /// <summary>
        /// Copies the seed tmm.sdf from the Init folder only when the per-user copy is missing, so
        /// an existing database is never overwritten.
        /// </summary>
        private void CopyDatabaseIfNeeded()
        {
            string sSrcFile = ExePath() + @"Init\" + "tmm.sdf";
            try
            {
                if (!File.Exists(DbPath() + "tmm.sdf"))
                {
                    File.Copy(sSrcFile, DbPath() + "tmm.sdf");
                    // SetAttributes replaces all attributes with Archive, clearing flags such as
                    // read-only that the copied file may carry.
                    File.SetAttributes(DbPath() + "tmm.sdf", FileAttributes.Archive);
                }
            }
            catch (UnauthorizedAccessException exc)
            {
                HandleError("Not authorized to copy database. Exception: " + exc.Message);
            }
            catch (Exception exc)
            {
                HandleError("Can not copy database. Exception: " + exc.Message);
            }
        }

        /// <summary>
        /// Creates a directory if the path is non-empty and absent; failures are reported and close
        /// the form.
        /// </summary>
        private void CreateDirectory(string path)
        {
            try
            {
                if (!String.IsNullOrEmpty(path) && !Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
            }
            catch (UnauthorizedAccessException exc)
            {
                HandleError("Not authorized to create directory: " + path + ". Exception: " + exc.Message);
            }
            catch (Exception exc)
            {
                HandleError("Can not create directory: " + path + ". Exception: " + exc.Message);
            }
        }

        /// <summary>
        /// Every setup error path ends here: the message box goes to the default desktop, and
        /// _autoClose makes the close skip the quit confirmation.
        /// </summary>
        private void HandleError(string errorText)
        {
            MessageBox.Show("error: " + errorText, "", MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
            _autoClose = true;
            Close();
        }

        private void toolStripBack_Click(object sender, EventArgs e)
        {
            WebBrowser.GoBack();
        }

        private void toolStripForward_Click(object sender, EventArgs e)
        {
            WebBrowser.GoForward();
        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            switch (toolStripBack.DisplayStyle)
            {
                case ToolStripItemDisplayStyle.ImageAndText:
                    toolStripBack.DisplayStyle = ToolStripItemDisplayStyle.Image;
                    break;
                case ToolStripItemDisplayStyle.Image:
                    toolStripBack.DisplayStyle = ToolStripItemDisplayStyle.Text;
                    break;
                case ToolStripItemDisplayStyle.Text:
                    toolStripBack.DisplayStyle = ToolStripItemDisplayStyle.None;
                    break;
                case ToolStripItemDisplayStyle.None:
                    toolStripBack.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                    break;
                default:
                    toolStripBack.DisplayStyle = ToolStripItemDisplayStyle.Image;
                    break;
            }
        }

        /// <summary>
        /// Applies a zoom picked from the drop-down: the trailing % is cut and the rest parsed, so
        /// "125%" calls Zoom(125). The label shows the pick and the 75, 100 and 150 items are
        /// checked by text match; the 125 item is not updated here.
        /// </summary>
        private void toolStripDropDownButton1_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            toolStripStatusLabel2.Text = e.ClickedItem.Text;
            WebBrowser.Zoom(Int32.Parse(e.ClickedItem.Text.Substring(0, e.ClickedItem.Text.Length - 1), CultureInfo.CurrentCulture));
            if (toolStripMenuItem4.Text == e.ClickedItem.Text)
            {
                toolStripMenuItem4.Checked = true;
            }
            else
            {
                toolStripMenuItem4.Checked = false;
            }
            if (toolStripMenuItem3.Text == e.ClickedItem.Text)
            {
                toolStripMenuItem3.Checked = true;
            }
            else
            {
                toolStripMenuItem3.Checked = false;
            }
            if (toolStripMenuItem2.Text == e.ClickedItem.Text)
            {
                toolStripMenuItem2.Checked = true;
            }
            else
            {
                toolStripMenuItem2.Checked = false;
            }
        }

        /// <summary>
        /// Steps zoom up on each click, 75 to 100 to 125 to 150, then stays at 150 without calling
        /// Zoom again. Any other label text is zoomed as it stands.
        /// </summary>
        private void toolStripStatusLabel2_Click(object sender, EventArgs e)
        {
            if (toolStripStatusLabel2.Text == "150%")
            {
                return;
            }
            else if (toolStripStatusLabel2.Text == "75%")
            {
                toolStripStatusLabel2.Text = "100%";
            }
            else if (toolStripStatusLabel2.Text == "100%")
            {
                toolStripStatusLabel2.Text = "125%";
            }
            else if (toolStripStatusLabel2.Text == "125%")
            {
                toolStripStatusLabel2.Text = "150%";
            }
            // Same parsing as the drop-down: "100%" becomes 100. Item check marks follow the same
            // text match, again leaving the 125 item unchanged.
            WebBrowser.Zoom(Int32.Parse(toolStripStatusLabel2.Text.Substring(0, toolStripStatusLabel2.Text.Length - 1), CultureInfo.CurrentCulture));
            if (toolStripMenuItem4.Text == toolStripStatusLabel2.Text)
            {
                toolStripMenuItem4.Checked = true;
            }
            else
            {
                toolStripMenuItem4.Checked = false;
            }
            if (toolStripMenuItem3.Text == toolStripStatusLabel2.Text)
            {
                toolStripMenuItem3.Checked = true;
            }
            else
            {
                toolStripMenuItem3.Checked = false;
            }
            if (toolStripMenuItem2.Text == toolStripStatusLabel2.Text)
            {
                toolStripMenuItem2.Checked = true;
            }
            else
            {
                toolStripMenuItem2.Checked = false;
            }
        }

        private void toolStripPrint_Click_1(object sender, EventArgs e)
        {
            WebBrowser.ShowPrintPreviewDialog();
        }

        private void WebBrowser_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
        }

        /// <summary>
        /// Shows the version from Setup.ini in the startup folder: the text after the first '=' on
        /// lines beginning KEYs_MajorVersion or KEYs_MinorVersion, last occurrence winning. A
        /// missing file leaves both empty, so the box shows only "."
        /// </summary>
        private void toolStripHelp_Click(object sender, EventArgs e)
        {
            string sMajorVersion = String.Empty;
            string sMinorVersion = String.Empty;

            try
            {
                // Parse version in ini file
                StreamReader sr = new StreamReader(System.Windows.Forms.Application.StartupPath + @"\Setup.ini");
                while (!sr.EndOfStream)
                {
                    string sLine = sr.ReadLine();

                    // The key match ignores case and is a prefix test, so any line starting with
                    // the key name counts; "KEYs_MajorVersion=5" gives "5".
                    if (sLine.StartsWith("KEYs_MajorVersion", StringComparison.InvariantCultureIgnoreCase))
                        sMajorVersion = sLine.Substring(sLine.IndexOf('=') + 1);
                    if (sLine.StartsWith("KEYs_MinorVersion", StringComparison.InvariantCultureIgnoreCase))
                        sMinorVersion = sLine.Substring(sLine.IndexOf('=') + 1);
                }
                sr.Close();
            }
            catch
            {
            }
            MessageBox.Show(_localizedStrings.Get("Version")
                + _localizedStrings.Get("Colon") + " " + sMajorVersion + "." + sMinorVersion,
                ConfigurationManager.AppSettings["ProductName"], MessageBoxButtons.OK, MessageBoxIcon.Asterisk); 
        }

        void InitializeSpeechRecognition()
        {
            // Reading Handle creates the window handle if needed; the cached value is what
            // LaunchRecognition passes to the speech module from its worker thread, where Handle
            // is not read.
            _handle = this.Handle;
        }

        /// <summary>
        /// Returns the LinkModeIframe document when that frame exists, else the main document, and
        /// records which one in _iframe; recording and playback use this to choose file names.
        /// </summary>
        HtmlDocument GetStartingDocument()
        {
            HtmlDocument currentDoc;

            // get the starting iframe document
            foreach (HtmlWindow fr in WebBrowser.Document.Window.Frames)
            {
                if (fr.Name == "LinkModeIframe")
                {
                    // set global variable
                    _iframe = true;
                    currentDoc = fr.Document;
                    return currentDoc;
                }
            }

            // no iframe, the document the classical document
            _iframe = false;
            return WebBrowser.Document;
        }

        /// <summary>
        /// Like GetStartingDocument but leaves _iframe unchanged; it returns null when the frame
        /// has gone while _iframe still says one was used, and every caller returns early on null.
        /// </summary>
        HtmlDocument GetCurrentDocument()
        {
            HtmlDocument currentDoc;

            // get the current iframe document
            foreach (HtmlWindow fr in WebBrowser.Document.Window.Frames)
            {
                if (fr.Name == "LinkModeIframe")
                {
                    currentDoc = fr.Document;
                    return currentDoc;
                }
            }
            
            // no iframe, the document the classical document
            if (! _iframe)
            {
                return WebBrowser.Document;
            }
            
            return null;
        }

        /// <summary>
        /// Binds record, stop and play-history handlers on whichever document GetStartingDocument
        /// picks. It returns true only if a record button exists; an exception reports an error to
        /// the page through a javascript URL and returns false.
        /// </summary>
        bool RegisterSpeechRecognition()
        {
            try
            {
                // A live recording is stopped first because the buttons it belongs to are about to
                // be rebound.
                if (_recoThread != null && _recoThread.IsAlive)
                {
                    _speechModule.StopRecording();
                }

                // get the iframe document if any
                HtmlDocument currentDoc = GetStartingDocument();

                // Not ready: OnRecord register page was not called before the oter document was loaded
                if (currentDoc == null)
                {
            		return false;
                }
                
                HtmlElement recordButtonElem;
                recordButtonElem = currentDoc.GetElementById("RecoButtonRecord");
                if (recordButtonElem != null)
                {
                    recordButtonElem.Click -= new HtmlElementEventHandler(OnRecordClick);
                    recordButtonElem.Click += new HtmlElementEventHandler(OnRecordClick);
                }

                HtmlElement stopButtonElem;
                stopButtonElem = currentDoc.GetElementById("RecoButtonStop");
                if (stopButtonElem != null)
                {
                    stopButtonElem.Click -= new HtmlElementEventHandler(OnStopClick);
                    stopButtonElem.Click += new HtmlElementEventHandler(OnStopClick);
                }

                HtmlElement playHistoryElem;
                playHistoryElem = currentDoc.GetElementById("RecoPlayHistory");
                if (playHistoryElem != null)
                {
                    playHistoryElem.Click -= new HtmlElementEventHandler(OnPlayHistoryClick);
                    playHistoryElem.Click += new HtmlElementEventHandler(OnPlayHistoryClick);
                }

                if (recordButtonElem != null)
                {
                    return true;
                }
                else
                {
                    return false;
                }

            }
            catch (Exception)
            {
                // Fallback error report that does not rely on InvokeScript: navigating to a
                // javascript URL runs dll_RecordingError with the behaviour ID.
                WebBrowser.Navigate("Javascript:dll_RecordingError('"+_recoAjaxID+"');");
                return false;
            }
        }

        /// <summary>
        /// Shutdown path: mark the stop as manual so WndProc reports no success, stop recording,
        /// wait until the worker thread ends, then unload and terminate the speech module and
        /// unload the sound module, ignoring their own exception types.
        /// </summary>
        void UnRegisterSpeechRecognition()
        {
            // user stop recording
            _manualStopping = true;

            // stop recording thread
            if (_recoThread != null && _recoThread.IsAlive)
            {
                _speechModule.StopRecording();
            }

            // wait for the thread to be really stopped
            while (_recoThread != null && _recoThread.IsAlive)
            {
            }

            // Unload comes before Terminate; LaunchRecognition follows the same order when
            // switching language.
            if (_speechModule != null)
            {
                // close the speech module
                try
                {
                    _speechModule.Unload();
                    _speechModule.Terminate();
                }
                catch (RecoException)
                {
                }
            }

            if (_signalModule != null)
            {
                // close the sound module
                try
                {
                    _signalModule.Unload();
                }
                catch (SignalException)
                {
                }
            }
        }

        /// <summary>
        /// Checks the page before starting a recording and returns silently on any failed check: a
        /// record button without the recoButtonRecordDisabled class, a vu-meter whose markup has no
        /// .gif, and a RecoHistoryId element must all exist.
        /// </summary>
        void OnRecoClick(object sender, HtmlElementEventArgs e)
        {
            try
            {
                // get the iframe document if any
                HtmlDocument currentDoc = GetStartingDocument();

                // no iframe, this function could not do a thing
                if (currentDoc == null)
                {
                    return;
                }

                HtmlElement recoLanguageValue;
                recoLanguageValue = currentDoc.GetElementById("RecoLanguageId");
                if (recoLanguageValue != null)
                {
                    // get the language
                    string languageValue = recoLanguageValue.GetAttribute("value");
                    // A parseable language ID that differs from the last one clears
                    // _isSameLanguage, which makes LaunchRecognition rebuild the speech module for
                    // that language.
                    int languageId = 0;

                    // Process the language selected
                    if (Int32.TryParse(languageValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out languageId))
                    {
                        // change the language
                        if (_languageId != languageId)
                        {
                            _isSameLanguage = false;
                            _languageId = languageId;
                        }
                    }
                }

                // record button exists ?
                HtmlElement recordButton;
                recordButton = currentDoc.GetElementById("RecoButtonRecord");
                if (recordButton != null)
                {
                    // record button disabled ?
                    if (recordButton.OuterHtml.Contains("recoButtonRecordDisabled"))
                    {
                        return;
                    }
                }
                else
                {
                    return;
                }

                // vu-meter exists ?
                HtmlElement defineSndLevelElem;
                defineSndLevelElem = currentDoc.GetElementById("RecoVuMeter");
                if (defineSndLevelElem != null)
                {
                    // vu-meter still in use ?
                    if (defineSndLevelElem.OuterHtml.Contains(".gif"))
                    {
                        return;
                    }
                }
                else
                {
                    return;
                }

                // get the new vocabulary if changed
                HtmlElement recoWords;
                recoWords = currentDoc.GetElementById("RecoWords");
                if (recoWords != null)
                {
                    // change the vocabulary
                    if (recoWords.GetAttribute("value") != _vocabulary)
                    {
                        _vocabulary = recoWords.GetAttribute("value");
                    }
                }
                
                // Word sets are reset to empty when the page has none, so a previous page's sets
                // do not drive bad-word detection.
                recoWords = currentDoc.GetElementById("RecoWordsSets");
                if (recoWords != null)
                {
                    _vocabularySets = recoWords.GetAttribute("value");
                }
                else
                {
                    _vocabularySets = string.Empty;
                }

                // The history ID selects the wav file name; inside the iframe it is prefixed with
                // _i, e.g. "3" becomes "_i3" and the recording goes to output_i3.wav in the temp
                // folder.
                recoWords = currentDoc.GetElementById("RecoHistoryId");
                _historyId = string.Empty;
                if (recoWords != null)
                { 
                    _historyId = recoWords.GetAttribute("value");
                }
                else
                {
                    return;
                }

                if (_iframe)
                {
                    _historyId = "_i" + _historyId;
                }

                // lock the thread: concurrent access on create and check IsAlive
                if (_recoThread == null)
                {
                    // An unstarted thread is created only so there is an object to lock; its
                    // IsAlive is false, so it is replaced below by a new thread that is started.
                    _recoThread = new Thread(new ThreadStart(LaunchRecognition));
                }
                // Only one recording thread may be alive; a click during a live recording returns
                // without starting another.
                lock (_recoThread)
                {
                    // final test: no more than one recording thread
                    if (_recoThread.IsAlive)
                    {
                        return;
                    }

                    // create the recording thread
                    _recoThread = new Thread(new ThreadStart(LaunchRecognition));

                    // launch the recording thread
                    _recoThread.Start();
                }
            }
            catch (Exception)
            {
                WebBrowser.Navigate("Javascript:dll_RecordingError('" + _recoAjaxID + "');");
            }
        }

        /// <summary>
        /// Worker-thread body: makes sure a speech module exists for the current language, loads
        /// the vocabulary, then records from the microphone into the history wav file. Progress
        /// arrives later as window messages handled by WndProc.
        /// </summary>
        void LaunchRecognition()
        {
            // user did not ask to stopped before the end of recording
            _manualStopping = false;

            // no speech module, create one
            if (_speechModule == null)
            {
                // The language ID is cast to unsigned for the factory; Init failures are reported
                // to the page and the module is terminated.
                _speechModule = SpeechModuleFactory.CreateSpeechModule((uint)_languageId);
                try
                {
                    _speechModule.Init();
                }
                catch (RecoException)
                {
                    HtmlRecordingError();
                    CloseRecognition();
                }
            }
            else
            {
                // unload last voice: one voice by speech module
                UnloadRecognition();

                // the language switched: close the last CAB and open a new one
                if (!_isSameLanguage)
                {
                    // Setting the flag before rebuilding means the next recording in the same
                    // language reuses this module.
                    _isSameLanguage = true;
                    CloseRecognition();
                    _speechModule = SpeechModuleFactory.CreateSpeechModule((uint)_languageId);
                    try
                    {
                        _speechModule.Init();
                    }
                    catch (RecoException)
                    {
                        HtmlRecordingError();
                        CloseRecognition();
                    }
                }
            }

            // load the base
            try
            {
                // A load failure reports the error, unloads, and ends the thread without
                // recording.
                _speechModule.Load(_vocabulary);
            }
            catch (RecoException)
            {
                HtmlRecordingError();
                UnloadRecognition();
                return;
            }

            // start recording
            try
            {
                // The cached handle tells the module where to post its messages; the wav path uses
                // the history ID set by OnRecoClick, e.g. output3.wav in TempPath.
                _speechModule.RecognizeFromMicro(_handle, TempPath() + "output" + _historyId + ".wav");
            }
            catch (RecoException)
            {
                // nothing to do
            }
        }

        /// <summary>
        /// Unloads the loaded vocabulary and ignores recognition errors; it also runs before each
        /// new recording with an existing module.
        /// </summary>
        void UnloadRecognition()
        {
            // unload the base
            try
            {
                _speechModule.Unload();
            }
            catch (RecoException)
            {
            }
        }

        /// <summary>
        /// Terminates the speech module and ignores recognition errors; the field still refers to
        /// the terminated module until it is replaced.
        /// </summary>
        void CloseRecognition()
        {
            // close CAB
            try
            {
                _speechModule.Terminate();
            }
            catch (RecoException)
            {
            }
        }

        /// <summary>
        /// Plays a recorded take, or resumes the current sound when the ID is "c". The sound module
        /// is created on first use with this window's handle, and all exceptions are swallowed.
        /// </summary>
        void PlayHistory(string id)
        {
            try
            {
                // could be stop by 'record' of 'end recording'
                _playingHistory = true;

                if (_signalModule == null)
                {
                    _signalModule = new SignalModule(this.Handle);
                }

                // get the iframe document if any
                HtmlDocument currentDoc = GetStartingDocument();

                // GetStartingDocument is called just above for its side effect of refreshing
                // _iframe, which decides the _i prefix: ID 2 inside the iframe plays
                // output_i2.wav.
                string modeIframe = string.Empty;

                if (id == "c")
                {
                    _signalModule.ResumeCurrentSound();
                }
                else
                {
                    if (_iframe)
                    {
                        modeIframe = "_i";
                    }

                    // history play
                    _signalModule.PlayWavSound(TempPath() + "output" + modeIframe + id + ".wav");
                }
            }
            catch (SignalException)
            {
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Clears the playing flag and stops playback; it runs before recording, before stopping
        /// and before a new playback so only one sound plays.
        /// </summary>
        void StopSound()
        {
            try
            {
                _playingHistory = false;

                if (_signalModule != null)
                {
                    _signalModule.StopSound();
                }
            }
            catch (SignalException)
            {
            }
        }

        /// <summary>
        /// Native modules report through window messages; subtracting 2560 gives the case code, so
        /// message 2564 hits case 4. Every message, handled or not, is still passed to
        /// base.WndProc.
        /// </summary>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg - 2560)
            {
                case 4:
                    
                    // speech recognition started
                    HtmlStartRecording();
                    break;

                // Success is reported only when the stop was not manual;
                // UnRegisterSpeechRecognition and OnStopClick set that flag to suppress the
                // result.
                case 5:
                    if (!_manualStopping)
                    {
                        // speech recognition succeeded
                        HtmlRecordingSuccess(_speechModule.RecognizedStringIndex, _speechModule.TmmScore);
                    }
                    break;

                // Only one level message in five reaches the page: with the counter at 0 the first
                // is sent, the next four only count up to 5, and the sixth is sent, then the
                // eleventh.
                case 8:
                    // to Not send to often the level
                    if (_msgCount % 5 == 0)
                    {
                        HtmlDefineSoundLevel((int)m.LParam);
                        _msgCount = 0;
                    }
                    _msgCount += 1;
                    break;

                // Clears the playing flag and tells the page the playback or recording stopped,
                // using the same notice as a manual stop.
                case 11:
                    _playingHistory = false;
                    HtmlRecoManualStop();
                    break;

                case 6:
                    
                    // not used in HTML
                    break;

                case 7:

                    // not used in HTML
                    break;
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// Sends the sound level from the message's LParam to dll_DefineSoundLevel in the current
        /// document; failures fall back to the javascript-URL error report.
        /// </summary>
        void HtmlDefineSoundLevel(int level)
        {
            try
            {
                // unique ID
                object[] args = new object[2];
                args[0] = _recoAjaxID;
                args[1] = level;

                // process iframe
                HtmlDocument currentDoc = GetCurrentDocument();

                if (currentDoc == null)
                {
                    return;
                }

                currentDoc.InvokeScript("dll_DefineSoundLevel", args);
            }
            catch (Exception )
	        {
		        WebBrowser.Navigate("Javascript:dll_RecordingError('"+_recoAjaxID+"');");
	        }
        }
 
        /// <summary>
        /// Tells the page recording has started through dll_StartRecording, in the iframe document
        /// when one is in use.
        /// </summary>
        void HtmlStartRecording()
        {
            try
            {
                // unique ID
                object[] args = new object[1];
                args[0] = _recoAjaxID;

                // process iframe
                HtmlDocument currentDoc = GetCurrentDocument();

                if (currentDoc == null)
                {
                    return;
                }

                currentDoc.InvokeScript("dll_StartRecording", args);
            }
            catch (Exception)
            {
                WebBrowser.Navigate("Javascript:dll_RecordingError('" + _recoAjaxID + "');");
            }
        }

        /// <summary>
        /// Can be called from the recording thread, so it re-queues itself on the UI thread with
        /// BeginInvoke before touching the document.
        /// </summary>
        void HtmlRecordingError()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(HtmlRecordingError));
                return;
            }
            try
            {
                HtmlDocument currentDoc = GetCurrentDocument();

                if (currentDoc == null)
                {
                    return;
                }

                object[] args = new object[1];
                args[0] = _recoAjaxID;
                currentDoc.InvokeScript("dll_RecordingError", args);
            }
            catch (Exception)
            {
                WebBrowser.Navigate("Javascript:dll_RecordingError('" + _recoAjaxID + "');");
            }
        }

        /// <summary>
        /// Builds the success call for the page: recognized index, score, bad-word index and wave
        /// curves of the recorded file, sent to dll_RecordingSuccess.
        /// </summary>
        void HtmlRecordingSuccess(int index, int score)
        {
            // argument of the function
            try
            {
                HtmlDocument currentDoc = GetCurrentDocument();

                if (currentDoc == null)
                {
                    return;
                }

                // Without a RecoHistoryId element nothing is reported, since the wav file name
                // cannot be rebuilt.
                HtmlElement historyIdElem = currentDoc.GetElementById("RecoHistoryId");
                string idRecord = string.Empty;
                if (historyIdElem != null)
                {
                    idRecord = historyIdElem.GetAttribute("value");
                }
                else
                {
                    return;
                }

                int intIdRecord = 0;

                // -1 because the counter for record is incremented in the .txt
                if (Int32.TryParse(idRecord, out intIdRecord))
                {
                    // Per the existing note, the page counter is one ahead by now, so "3" becomes
                    // "2" and output2.wav is read, or output_i2.wav inside the iframe. A
                    // non-numeric value is used unchanged.
                    idRecord = (intIdRecord - 1).ToString();
                }

                if (_iframe)
                {
                    idRecord = "_i" + idRecord;
                }

                // bad word
                int badWordIndex = -1;
                // The bad-word index stays -1 when there are no word sets or detection fails; a
                // failure reports an error and unloads, but success is still sent.
                try
                {
                    if (!string.IsNullOrEmpty(_vocabularySets))
                    {
                         // detect if there is a bad word
                        badWordIndex = _speechModule.GetBadWordIndex(_vocabularySets,
                                TempPath() + "output" + idRecord + ".wav");
                    }
                }
                catch (RecoException)
                {
                    HtmlRecordingError();
                    UnloadRecognition();
                }
                
                // Curve data is computed from the same wav file and passed to the page as the
                // fifth script argument.
                string curves = SignalModule.GetWaveCurves(TempPath() + "output" + idRecord + ".wav", 200, 99);

                // unique ID
                object[] args = new object[5];
                args[0] = _recoAjaxID;
                args[1] = index;
                args[2] = score;
                args[3] = badWordIndex;
                args[4] = curves;
                
                currentDoc.InvokeScript("dll_RecordingSuccess", args);
            }
            catch (Exception)
            {
                WebBrowser.Navigate("Javascript:dll_RecordingError('"+_recoAjaxID+"');");
            }
        }

        void HtmlRecoManualStop()
        {
            try
            {
                // unique ID
                object[] args = new object[1];
                args[0] = _recoAjaxID;

                // process iframe
                HtmlDocument currentDoc = GetCurrentDocument();

                if (currentDoc == null)
                {
                    return;
                }

                currentDoc.InvokeScript("dll_RecoManualStop", args);
            }
            catch (Exception)
            {
                WebBrowser.Navigate("Javascript:dll_RecordingError('" + _recoAjaxID + "');");
            }
        }

        /// <summary>
        /// Stops any history playback before the record checks, so the microphone and playback do
        /// not overlap.
        /// </summary>
        void OnRecordClick(object sender, HtmlElementEventArgs e)
        {
            StopSound();
            OnRecoClick(sender, e);
        }

        /// <summary>
        /// Stops playback and recording. The playing flag is read before StopSound clears it, so
        /// the page gets a manual-stop notice only if playback was running.
        /// </summary>
        void OnStopClick(object sender, HtmlElementEventArgs e)
        {
            bool manual = false;
            if (_playingHistory)
            {
                manual = true;
            }
            StopSound();
            if (_recoThread != null && _recoThread.IsAlive)
            {
                _manualStopping = true;
            }
            // StopRecording is called over and over until the worker thread ends, so this handler
            // returns only after recording has stopped.
            while (_recoThread != null && _recoThread.IsAlive)
            {
                _speechModule.StopRecording();
            }
            if (manual)
            {
                HtmlRecoManualStop();
            }
        }

        void OnPlayHistoryClick(object sender, HtmlElementEventArgs e)
        {
            try
            {
                StopSound();
                // The history ID is taken from the clicked element's class name; "c" resumes the
                // current sound, and any other value names a take.
                string id = ((HtmlElement)sender).GetAttribute("classname");
                PlayHistory(id);
            }
            catch (System.InvalidCastException)
            {
            }
        }

    }

}
