using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;
using TorbeRia;
using FileUninstall;

using UpdateSetup.Localization;

namespace UpdateSetup
{
    /// <summary>
    /// Carries out the update of the installation chosen in Form1: unpacks the TmmBin payload
    /// (TmmBin.cab, indexed by TmmBin.afi beside the executable) into the installation, adds the
    /// written files to the uninstall log, writes the target version into the uninstall entry,
    /// deploys the learner databases and records the user rights in autorun.inf.
    /// Written from its caller in Form1 and the classes beside it.
    /// </summary>
    public partial class Form2 : Form
    {
        private string _strUserType;
        private string _installPath;
        private string _subKey;
        private Version _initialVersion;
        private Version _targetVersion;
        private LocalizationCollection _loc;
        private string _cppRights;
        private BackgroundWorker _worker;

        public event EventHandler CloseRequest;

        public Form2(string userType, string installPath, string subKey, Version initial, Version target, LocalizationCollection loc, string cppRights)
        {
            this.InitializeComponent();

            this._strUserType = userType;
            this._installPath = installPath;
            this._subKey = subKey;
            this._initialVersion = initial;
            this._targetVersion = target;
            this._loc = loc;
            this._cppRights = cppRights;

            this.Text = _loc.GetResource("STR_WINDOW");
            this.label1.Text = _loc.GetResource("STR_UPDATING");
            this.button1.Text = _loc.GetResource("STR_CLOSE");
            this.button1.Enabled = false;

            this._worker = new BackgroundWorker();
            this._worker.WorkerReportsProgress = true;
            this._worker.DoWork += new DoWorkEventHandler(this._worker_DoWork);
            this._worker.ProgressChanged += new ProgressChangedEventHandler(this._worker_ProgressChanged);
            this._worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this._worker_RunWorkerCompleted);
        }

        protected virtual void OnCloseRequest(EventArgs e)
        {
            if (this.CloseRequest != null)
                this.CloseRequest(this, e);
        }

        private void Form2_Shown(object sender, EventArgs e)
        {
            this._worker.RunWorkerAsync();
        }

        private void _worker_DoWork(object sender, DoWorkEventArgs e)
        {
            Form2.UpdateInstallation((BackgroundWorker)sender, Application.StartupPath + "\\TmmBin.afi", this._strUserType, this._installPath,
                this._subKey, this._initialVersion, this._targetVersion, this._cppRights);
        }

        /// <summary>
        /// The update itself, run by the worker: infoFile is the TmmBin.afi index, with TmmBin.cab beside it.
        /// </summary>
        public static void UpdateInstallation(BackgroundWorker worker, string infoFile, string userType, string installPath,
            string subKey, Version initialVersion, Version targetVersion, string cppRights)
        {
            // Files of the new version
            CabFiles cf = FilesInfo.LoadFilesContent(infoFile);
            Collection<string> files = Form2.ExtractFiles(worker, cf, Path.ChangeExtension(infoFile, ".cab"), installPath + "TmmBin\\");

            // Uninstall log
            string uninstallFile = installPath + "Uninstall.log";
            AppendFileUninstall uninstall = new AppendFileUninstall();
            if (uninstall.LoadUninstallFile(uninstallFile))
            {
                foreach (string file in files)
                {
                    uninstall.AddFileAndDirectory(file);
                }
                uninstall.SaveUninstallFile(uninstallFile);
            }

            // Version of the installation
            RegistryKey key = null;
            if (userType == "Admin")
            {
                key = Registry.LocalMachine.OpenSubKey(subKey, true);
            }
            else
            {
                key = Registry.CurrentUser.OpenSubKey(subKey, true);
            }
            if (key != null)
            {
                key.SetValue("MajorVersion", targetVersion.Major.ToString());
                key.SetValue("MinorVersion", targetVersion.Minor.ToString());
                key.Close();
            }

            // Learner databases
            DatabaseTool db = new DatabaseTool(installPath, Form2.GetProductId(installPath), initialVersion, targetVersion);
            db.DeployFiles();

            // User rights
            if (!string.IsNullOrEmpty(cppRights))
            {
                try
                {
                    Autorun autorun = new Autorun(installPath);
                    autorun.Update(cppRights);
                }
                catch (ArgumentException)
                {
                }
            }
        }

        private void _worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            this.progressBar1.Value = e.ProgressPercentage;
        }

        private void _worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.progressBar1.Value = this.progressBar1.Maximum;
            if (e.Error != null)
            {
                this.label1.Text = _loc.GetResource("STR_UPDATE_ERROR");
                MessageBox.Show(e.Error.Message);
            }
            else
            {
                this.label1.Text = _loc.GetResource("STR_UPDATE_DONE");
            }
            this.button1.Enabled = true;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            this.OnCloseRequest(new EventArgs());
            this.Close();
        }

        /// <summary>
        /// Writes back every file of the index: each entry is one gzip chunk of cabFile starting at
        /// _FileBegin, and the chunks of one file follow each other, so they are appended in order.
        /// Returns the full names of the written files.
        /// </summary>
        public static Collection<string> ExtractFiles(BackgroundWorker worker, CabFiles cf, string cabFile, string targetFolder)
        {
            Collection<string> files = new Collection<string>();
            using (FileStream inFile = new FileStream(cabFile, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                for (int index = 0; index < cf._CabFileInfoArray.Count; index++)
                {
                    CabFileInfo cfi = cf._CabFileInfoArray[index];
                    string strFilePath = targetFolder + cfi._RelativePath + cfi._FileName;
                    string strDir = Path.GetDirectoryName(strFilePath);
                    if (!string.IsNullOrEmpty(strDir) && !Directory.Exists(strDir))
                    {
                        Directory.CreateDirectory(strDir);
                    }

                    // The first chunk of a file replaces the old file, the next ones are appended.
                    bool bFirstChunk = !files.Contains(strFilePath);
                    if (bFirstChunk)
                    {
                        files.Add(strFilePath);
                    }

                    byte[] compressed = new byte[cfi._CompressedFileLength];
                    inFile.Seek(cfi._FileBegin, SeekOrigin.Begin);
                    int read = 0;
                    while (read < compressed.Length)
                    {
                        int count = inFile.Read(compressed, read, compressed.Length - read);
                        if (count == 0)
                            throw new EndOfStreamException(cabFile);
                        read += count;
                    }

                    using (FileStream outFile = new FileStream(strFilePath, bFirstChunk ? FileMode.Create : FileMode.Append, FileAccess.Write))
                    using (GZipStream unzipStream = new GZipStream(new MemoryStream(compressed), CompressionMode.Decompress))
                    {
                        unzipStream.CopyTo(outFile);
                    }

                    if (worker != null)
                    {
                        worker.ReportProgress((index + 1) * 100 / cf._CabFileInfoArray.Count);
                    }
                }
            }
            return files;
        }

        /// <summary>
        /// The product id is the ProductId appSetting of the installed browser's configuration,
        /// the same key that the browser reads for its data folders.
        /// </summary>
        private static string GetProductId(string installPath)
        {
            string productId = string.Empty;
            XmlDocument doc = new XmlDocument();
            doc.Load(installPath + "TmmBin\\TellMeMoreBrowser.exe.config");
            XmlNode myNode = doc.SelectSingleNode("//appSettings/add[@key='ProductId']");
            if (myNode != null)
            {
                productId = myNode.Attributes["value"].Value;
            }
            return productId;
        }
    }
}
