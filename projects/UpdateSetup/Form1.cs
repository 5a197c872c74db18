/*
 * Lists installed products that can be updated to the version described by TmmBin.afi, and opens
 * Form2 to update the one the user picks. The constructor reads the target version, records
 * matching running processes and reads the command line. Form1_Load then loads the localization
 * strings and calls BuildList, which uses those strings and so must run after them. BuildList
 * scans the Uninstall registry key in either HKLM or HKCU. Each accepted entry adds one list item
 * and one element to each of three parallel lists, and Form2's CloseRequest clears and rebuilds
 * the list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using System.Collections;
using System.Text;
using Microsoft.Win32;
using TorbeRia;
using System.Drawing;

using UpdateSetup.Localization;


namespace UpdateSetup
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// _installPaths, _subKeys and _initialVersions are appended together in BuildList, so
        /// index i in each list matches list item i. button1_Click relies on this when it reads all
        /// three by SelectedIndex.
        /// </summary>
        private ArrayList _installPaths;
        private ArrayList _subKeys;
        private ArrayList _initialVersions;
        /// <summary>
        /// Scratch value, overwritten for every registry entry examined. Only the copies stored in
        /// _initialVersions are used later.
        /// </summary>
        private Version _initialVersion;
        private Version _targetVersion;

        /// <summary>
        /// Passed to Form2. It is "Admin" whenever bNoRights is set and "User" otherwise.
        /// </summary>
        private string _strUserType = "User";
        /// <summary>
        /// When true, BuildList reads HKEY_LOCAL_MACHINE; when false, it reads HKEY_CURRENT_USER.
        /// </summary>
        private bool bNoRights;

        /// <summary>
        /// Maps the main module path of each matching running process to its process name.
        /// BuildList looks entries up here by exact key to tag them as running.
        /// </summary>
        private Dictionary<string, string> dicPaths;

        /// <summary>
        /// Second command-line argument, passed to Form2 unchanged; null when fewer than two
        /// arguments are given.
        /// </summary>
        private string _cppRights;
        /// <summary>
        /// Created in Form1_Load, so it is still null while the constructor runs.
        /// </summary>
        private LocalizationCollection _loc;

        public Form1(string[] args)
        {
            this.InitializeComponent();
             this._targetVersion = new Version();
            this._initialVersion = new Version();

            this.dicPaths = new Dictionary<string, string>();

            CabFiles filesInf = null;
            // The information file is looked for in the application's startup folder.
            string savePath = Application.StartupPath + "\\TmmBin.afi";
            if (File.Exists(savePath))
            {
                filesInf = FilesInfo.LoadFilesContent(savePath);
            }

            // Without the file the constructor returns here. The target stays at 0.0 and the rest
            // of the setup below is skipped.
            if (filesInf == null)
            {
                MessageBox.Show("No information file found (*.afi)!");
                return;
            }

            this._targetVersion = new Version(filesInf._iMajorVersion, filesInf._iMinorVersion);

            this.BackColor = Color.LightGray;
            this._installPaths = new ArrayList();
            this._subKeys = new ArrayList();
            this._initialVersions = new ArrayList();

            Process[] procs = Process.GetProcesses();
            for (int i = 0; i <= procs.GetUpperBound(0); i++)
            {
                // Under Mono the name is read when asked for: a process that has exited since GetProcesses throws
                // InvalidOperationException, and is not running any more.
                try
                {
                    // MainModule.FileName is the full executable path, which is the same form as
                    // the key BuildList builds from InstallLocation.
                    if (procs[i].ProcessName.ToUpperInvariant().Contains("TELLMEMOREBROWSER"))
                        this.dicPaths[procs[i].MainModule.FileName] = procs[i].ProcessName;
                }
                catch (InvalidOperationException)
                {
                }
            }

            // No arguments, or a first argument containing "admin" in any letter case, selects
            // machine-wide mode. Any other first argument keeps the defaults, HKCU and "User".
            if (args.Length == 0)
            {
                this.bNoRights = true;
                this._strUserType = "Admin";
            }
            else
            {
                if (args[0].ToUpperInvariant().Contains("ADMIN"))
                {
                    this.bNoRights = true;
                    this._strUserType = "Admin";
                }


            }

            if (args.Length > 1)
            {
                this._cppRights = args[1];
            }
        }



        /// <summary>
        /// Fills the list box from the Uninstall key. An entry is considered only when
        /// UninstallString, Publisher and Type are all present and non-empty.
        /// </summary>
        private void BuildList()
        {
            string fullKey = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\";

            RegistryKey inst = null;
            if (this.bNoRights)
            {
                inst = Registry.LocalMachine.OpenSubKey(fullKey);
            }
            else
            {
                inst = Registry.CurrentUser.OpenSubKey(fullKey);
            }

            if ((inst != null) && (inst.SubKeyCount != 0))
            {
               
                string[] names = inst.GetSubKeyNames();
                for (int k = 0; k < inst.SubKeyCount; k++)
                {
                    RegistryKey instSub = null;
                    if (this.bNoRights)
                    {
                        instSub = Registry.LocalMachine.OpenSubKey(fullKey + names[k]);
                    }
                    else
                    {
                        instSub = Registry.CurrentUser.OpenSubKey(fullKey + names[k]);
                    }

                    if (instSub != null)
                    {
                        // Each value is cast to string, so a value stored as another registry type
                        // throws InvalidCastException.
                        string uninstProg = (string)instSub.GetValue("UninstallString");
                        string publisher = (string)instSub.GetValue("Publisher");
                        string sType = (string)instSub.GetValue("Type");
                        if (!string.IsNullOrEmpty(uninstProg) && !string.IsNullOrEmpty(publisher) && !string.IsNullOrEmpty(sType))
                        {
                            string sMajor = (string)instSub.GetValue("MajorVersion");
                            string sMinor = (string)instSub.GetValue("MinorVersion");

                            int iMajor = 0;
                            int iMinor = 0;

                            // A missing version value counts as 0. A non-numeric value makes
                            // int.Parse throw FormatException, which BuildList does not catch.
                            if (!string.IsNullOrEmpty(sMajor))
                                iMajor = int.Parse(sMajor);

                            if (!string.IsNullOrEmpty(sMinor))
                                iMinor = int.Parse(sMinor);

                            // The version of each listed entry is kept in _initialVersions, in the
                            // order of the list items, for the one selected in button1_Click.
                            this._initialVersion = new Version(iMajor, iMinor);
                            // An entry qualifies only when its uninstaller is Uninstall.exe, its
                            // publisher contains "Selvivik", its Type is not "0" and its version
                            // is lower than the target's. For example, target 10.2 accepts 10.1 and 9.5.
                            if (uninstProg.Contains("Uninstall.exe") && publisher.Contains("Selvivik") && 
                                sType != "0" && (this._targetVersion.Major > iMajor || this._targetVersion.Major == iMajor && this._targetVersion.Minor > iMinor))
                            {
                                uninstProg = uninstProg.Replace("\"", "");
                                // InstallLocation is stored as read and may be null. It is later
                                // passed to Form2 and used as the prefix for the running-process
                                // lookup.
                                this._installPaths.Add((string)instSub.GetValue("InstallLocation"));
                                this._subKeys.Add(fullKey + names[k]);
                                this._initialVersions.Add(this._initialVersion);

                                // The item text is DisplayName, then the localized version label
                                // and the version such as "9.5", plus the localized running marker
                                // when the lookup below matches.
                                StringBuilder sb = new StringBuilder();
                                sb.Append((string)instSub.GetValue("DisplayName"));
                                sb.Append(" ");
                                sb.Append(_loc.GetResource("STR_VERSION_V10"));
                                sb.Append(" ");
                                sb.Append(this._initialVersion.ToString());
                                // Checks whether the browser executable under TmmBin in this
                                // install folder was running. The key is built by plain
                                // concatenation and compared case-sensitively, so it matches only
                                // when InstallLocation ends with a backslash and its letter case
                                // equals the process path.
                                if (this.dicPaths.ContainsKey((string)instSub.GetValue("InstallLocation") + "TmmBin\\TellMeMoreBrowser.exe"))
                                {
                                    sb.Append(" ");
                                    sb.Append(_loc.GetResource("STR_RUNNING"));
                                }

                                this.listBox1.Items.Add(sb.ToString());
                            }
                        }
                    }
                }
            }

            // The Wow6432Node path is tried only when the first pass listed nothing. Its subkey
            // names are read from the Wow6432Node key itself.
            if (this.listBox1.Items.Count == 0)
            {
                fullKey = "SOFTWARE\\Wow6432Node\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\";
                if (this.bNoRights)
                {
                    inst = Registry.LocalMachine.OpenSubKey(fullKey);
                }
                else
                {
                    inst = Registry.CurrentUser.OpenSubKey(fullKey);
                }
                if ((inst != null) && (inst.SubKeyCount != 0))
                {


                    string[] names = inst.GetSubKeyNames();
                    for (int k = 0; k < inst.SubKeyCount; k++)
                    {
                        RegistryKey instSub = null;
                        if (this.bNoRights)
                        {
                            instSub = Registry.LocalMachine.OpenSubKey(fullKey + names[k]);
                        }
                        else
                        {
                            instSub = Registry.CurrentUser.OpenSubKey(fullKey + names[k]);
                        }

                        if (instSub != null)
                        {
                            string uninstProg = (string)instSub.GetValue("UninstallString");
                            string publisher = (string)instSub.GetValue("Publisher");
                            string sType = (string)instSub.GetValue("Type");
                            if (!string.IsNullOrEmpty(uninstProg) && !string.IsNullOrEmpty(publisher) && !string.IsNullOrEmpty(sType))
                            {
                                string sMajor = (string)instSub.GetValue("MajorVersion");
                                string sMinor = (string)instSub.GetValue("MinorVersion");

                                int iMajor = 0;
                                int iMinor = 0;

                                if (!string.IsNullOrEmpty(sMajor))
                                    iMajor = int.Parse(sMajor);

                                if (!string.IsNullOrEmpty(sMinor))
                                    iMinor = int.Parse(sMinor);

                                this._initialVersion = new Version(iMajor, iMinor);
                                // This pass repeats the first pass's tests and list updates
                                // against the Wow6432Node key.
                                if (uninstProg.Contains("Uninstall.exe") && publisher.Contains("Selvivik") &&
                                    sType != "0" && (this._targetVersion.Major > iMajor || this._targetVersion.Major == iMajor && this._targetVersion.Minor > iMinor))
                                {
                                    uninstProg = uninstProg.Replace("\"", "");
                                    this._installPaths.Add((string)instSub.GetValue("InstallLocation"));
                                    this._subKeys.Add(fullKey + names[k]);
                                    this._initialVersions.Add(this._initialVersion);
                                    
                                    StringBuilder sb = new StringBuilder();
                                    sb.Append((string)instSub.GetValue("DisplayName"));
                                    sb.Append(" ");
                                    sb.Append(_loc.GetResource("STR_VERSION_V10"));
                                    sb.Append(" ");
                                    sb.Append(this._initialVersion.ToString());
                                    if (this.dicPaths.ContainsKey((string)instSub.GetValue("InstallLocation") + "TmmBin\\TellMeMoreBrowser.exe"))
                                    {
                                        sb.Append(" ");
                                        sb.Append(_loc.GetResource("STR_RUNNING"));
                                    }
                                    this.listBox1.Items.Add(sb.ToString());
                                }
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Refuses to update an entry tagged as running, detected by the localized marker in its
        /// text. The tag reflects the process snapshot taken in the constructor, not the current
        /// state.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (((string)this.listBox1.Items[this.listBox1.SelectedIndex]).Contains(_loc.GetResource("STR_RUNNING")))
            {
                MessageBox.Show(_loc.GetResource("STR_PROCESS_ACTIVE"));
                return;
            }

            // The same SelectedIndex picks the path, key and initial version from the parallel
            // lists.
            Form2 f = new Form2(this._strUserType, (string)this._installPaths[this.listBox1.SelectedIndex], (string)this._subKeys[this.listBox1.SelectedIndex],
                (Version)this._initialVersions[this.listBox1.SelectedIndex], this._targetVersion, _loc, this._cppRights);
            f.CloseRequest += new EventHandler(this._f2_CloseRequest);
            f.BackColor = Color.LightGray;
            f.ShowDialog(this);
            // This form closes once the modal Form2 dialog returns, whatever happened inside it.
            this.Close();

        }

        /// <summary>
        /// Clears the items and runs BuildList again to reread the registry while Form2 is still
        /// open.
        /// </summary>
        private void _f2_CloseRequest(object sender, EventArgs e)
        {
            this.listBox1.Items.Clear();
            this.BuildList();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // Must complete before any GetResource call, including those made in BuildList below.
            this._loc = new LocalizationCollection();
            this._loc.Deserialize("localization.xml");


            this.button1.Text = _loc.GetResource("STR_INST_UPDATE_NOW");
            this.button2.Text = _loc.GetResource("STR_CLOSE");
            this.label1.Text = _loc.GetResource("STR_PRODUCTS") + _loc.GetResource("STR_B_SEMI_COLON");
            this.Text = _loc.GetResource("STR_WINDOW");
            

            if (this._targetVersion != null)
            {
                this.BuildList();

                // Selecting index 0 gives button1_Click a valid index; when there are no items,
                // the Update button is disabled instead.
                if (this.listBox1.Items.Count > 0)
                    this.listBox1.SelectedIndex = 0;
                else
                    this.button1.Enabled = false;

            }
        }
    }
}
