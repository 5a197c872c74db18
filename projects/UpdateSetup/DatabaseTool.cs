/*
 * Finds copies of the tmm.sdf database for one product and copies one of them into each user's
 * local data folder. The constructor scans right away. It looks first for an init copy under the
 * installation path, then for one candidate path in each profile folder that is not skipped, and
 * keeps every file it finds as a DatabaseFile with owner name, path and size. DeployFiles acts
 * only when the initial version is 10.0. It picks the largest user copy, or the newest when sizes
 * tie, writes it for each listed owner, and raises FileDeployed once per listed entry.
 */
using System;
using System.IO;
using System.Collections.ObjectModel;
using System.Xml.Serialization;

using System.Security.Principal;
using System.Security.AccessControl;

namespace UpdateSetup
{
    public class DatabaseTool
    {
        /// <summary>
        /// Filled by GetDatabaseFiles. A User of "PROGRAMFILES" marks the copy under the
        /// installation path, and any other User is the profile folder name the copy was found in.
        /// </summary>
        private Collection<DatabaseFile> _dbFiles;
        private string _currentUser;
        /// <summary>
        /// Local application data path with the current user's folder replaced by {USR}, so that
        /// GenerateEnvironment can substitute each target user into it.
        /// </summary>
        private string _finalBaseDirectory;
        private string _searchDirectory;
        private string _productId;
        private string _installationPath;

        private Version _initial;
        private Version _target;

        /// <summary>
        /// Count of entries found, which is also how many times FileDeployed fires when DeployFiles
        /// deploys; 0 if the list does not exist.
        /// </summary>
        public int FilesToUpdate
        {
            get
            {
                if (this._dbFiles != null)
                    return this._dbFiles.Count;

                return 0;
            }
        }

        public Collection<DatabaseFile> DbFiles
        {
            get
            {
                return this._dbFiles;
            }
        }

        private DatabaseTool() { }

        /// <summary>
        /// The scan runs here, so the file system is read once at construction and the list is not
        /// refreshed afterwards.
        /// </summary>
        public DatabaseTool(string installationPath, string productId, Version initial, Version target)
        {
            this._initial = initial;
            this._target = target;
            this._installationPath = installationPath;
            this._productId = productId;
            this.GetDatabaseFiles();
        }

        /// <summary>
        /// Raised after each entry is handled in DeployFiles, including "PROGRAMFILES" entries,
        /// which copy nothing.
        /// </summary>
        public event EventHandler FileDeployed;

        protected virtual void OnFileDeployed(EventArgs e)
        {
            if (this.FileDeployed != null)
                this.FileDeployed(this, e);
        }

        protected void GetDatabaseFiles()
        {
            this._dbFiles = new Collection<DatabaseFile>();
            
            string tempLocalAppdata = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData); //AppData\Roaming
            string localAppdata = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData); //AppData\Local
            this._currentUser = DatabaseTool.CleanUser(WindowsIdentity.GetCurrent().Name);

            DirectoryInfo inf = new DirectoryInfo(tempLocalAppdata);
            // Only the first two parts of the roaming path are kept, which gives the users root.
            // For example, C:\Users\<name>\AppData\Roaming becomes C:\Users, and its subfolders
            // are then treated as profiles.
            string[] name = inf.FullName.Split(new char[] { Path.DirectorySeparatorChar });
            // For example, C:\Users\<name>\AppData\Local becomes C:\Users\{USR}\AppData\Local. The
            // match needs the account name to sit between two backslashes.
            this._finalBaseDirectory = localAppdata.Replace(@"\" + this._currentUser + @"\", @"\{USR}\");


            inf = new DirectoryInfo(name[0] + Path.DirectorySeparatorChar + name[1]);

            this._searchDirectory = inf.FullName;
            // The installation copy is added first, so when it exists it sits at index 0, ahead of
            // the profile entries.
            this.ManageProgramFilesDirectory();

            foreach (DirectoryInfo dir in inf.GetDirectories())
            {
                this.ManageDirectory(dir);
            }

        }

        public void DeployFiles()
        {
            // Only an installation at version 10.0 is handled. For any other initial version
            // nothing is copied and no event is raised.
            if ((this._initial.Major == 10) && (this._initial.Minor == 0))
            {
                // Index of the source copy. Every owner receives this same file, not the copy
                // found in their own folder.
                int occ = this.GetBiggerIndex();
                if (occ >= 0)
                {
                    foreach (DatabaseFile file in this._dbFiles)
                    {
                        switch (file.User)
                        {                                
                            case "PROGRAMFILES":
                                break;

                            case "All Users":
                            case "AllUsers":
                                // Entries for the shared profile are written into the current
                                // user's local folder.
                                GenerateEnvironment(this._currentUser, this._productId, this._finalBaseDirectory, this._dbFiles[occ].Path);
                                break;

                            default:
                                // The profile folder name replaces {USR}; with folder "x",
                                // C:\Users\{USR}\AppData\Local becomes C:\Users\x\AppData\Local.
                                GenerateEnvironment(file.User, this._productId, this._finalBaseDirectory, this._dbFiles[occ].Path);
                                break;
                        }
                        this.OnFileDeployed(new EventArgs());
                    }


                }

            }
        }

        /// <summary>
        /// Creates Selvivik\productId and its db, logs and tmp folders under the user's local data,
        /// then overwrites db\tmm.sdf with the source.
        /// </summary>
        private static void GenerateEnvironment(string user, string productId, string finalBaseDirectory, string source)
        {
            // Errors from creating directories or copying are not caught here, so one failure ends
            // the DeployFiles loop and propagates to its caller.
            string curDir = finalBaseDirectory.Replace("{USR}", user) + "\\Selvivik";
            DatabaseTool.CheckDirectory(curDir); 
            curDir = curDir + "\\" + productId;
            DatabaseTool.CheckDirectory(curDir);
            DatabaseTool.CheckDirectory(curDir + "\\db");
            DatabaseTool.CheckDirectory(curDir + "\\logs");
            DatabaseTool.CheckDirectory(curDir + "\\tmp");

            File.Copy(source, curDir + "\\db\\tmm.sdf", true);
        }

        private static void CheckDirectory(string path)
        {
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
        }

        /// <summary>
        /// Returns the largest copy that is not the installation copy, and breaks ties by the later
        /// last-write time. Example: for [PROGRAMFILES 500, A 300, B 300] with B newer, A beats the
        /// starting size 0 and becomes index 1, then B ties and wins on time, which gives 2. A size
        /// of -1 never beats the starting 0.
        /// </summary>
        private int GetBiggerIndex()
        {
            int index = 0;
            long iSize = 0;

            if (this._dbFiles != null)
            {
                for (int i = 0; i < this._dbFiles.Count; i++)
                {
                    if (this._dbFiles[i].User != "PROGRAMFILES")
                    {
                        if (this._dbFiles[i].Size > iSize)
                        {
                            iSize = this._dbFiles[i].Size;
                            index = i;
                        }
                        else if (this._dbFiles[i].Size == iSize)
                        {
                            FileInfo f = new FileInfo(this._dbFiles[i].Path);
                            FileInfo o = new FileInfo(this._dbFiles[index].Path); 
                            if (DateTime.Compare(f.LastWriteTimeUtc, o.LastWriteTimeUtc) > 0)
                            {
                                index = i;
                            }
                        }
                    }
                }
            }
            return index;
        }

        private void ManageProgramFilesDirectory()
        {
            string savePath = this._installationPath + "tmmBin\\init\\tmm.sdf";
            try
            {
                if (File.Exists(savePath))
                {
                    this._dbFiles.Add(new DatabaseFile("PROGRAMFILES", savePath));
                }
            }
            catch (Exception)
            {
            }
        }

        private void ManageDirectory(DirectoryInfo inf)
        {
            bool bManage = true;
            // Folders for service accounts, "conf" and "Default User" are skipped. Every other
            // folder gets exactly one candidate path checked.
            switch (inf.Name)
            {
                case "NetworkService":
                case "LocalService":
                case "conf":
                case "Default User":
                    bManage = false;
                    break;

            }
            if (bManage)
            {
                string savePath = string.Empty;
                // The shared profile's copy is looked for under common application data. Any other
                // profile's copy is looked for under its VirtualStore folder on drive C:, where
                // redirected ProgramData writes are stored.
                if ((inf.Name == "All Users") || (inf.Name == "AllUsers"))
                {
                    savePath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                    savePath = savePath + @"\Selvivik\" + this._productId + @"\db\tmm.sdf";
                }
                else
                {
                    savePath = @"c:\Users\" + inf.Name + @"\AppData\Local\VirtualStore\ProgramData\Selvivik\";
                    savePath = savePath + this._productId + @"\db\tmm.sdf";
                }

                if (!string.IsNullOrEmpty(savePath))
                {
                    try
                    {
                        if (File.Exists(savePath))
                        {
                            // Only existing files are listed. An access error during the check is
                            // swallowed, which leaves that profile out.
                            this._dbFiles.Add(new DatabaseFile(inf.Name, savePath));
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Drops a domain prefix, so "DOMAIN\name" gives "name". A name with no backslash, or one
        /// that starts with a backslash (pos 0), comes back unchanged.
        /// </summary>
        private static string CleanUser(string user)
        {
            int pos = user.IndexOf('\\', 0);
            if (pos > 0)
            {
                user = user.Substring(pos + 1, user.Length - pos - 1);
            }
            return user;
        }
    }

    /// <summary>
    /// One candidate database: owner name, full path, and byte length read once at construction.
    /// </summary>
    public class DatabaseFile
    {
        private DatabaseFile() { }

        public DatabaseFile(string user, string path)
        {
            this._user = user;
            this._path = path;
            // Size stays -1 when the file is missing or its length cannot be read.
            this._size = -1;
            try
            {
                if (File.Exists(path))
                {
                    FileInfo f = new FileInfo(path);
                    this._size = f.Length;
                    f = null;
                }
            }
            catch (Exception)
            {
            }
        }

        public string User
        {
            get
            {
                return this._user;
            }
        }

        public string Path
        {
            get
            {
                return this._path;
            }
        }

        public long Size
        {
            get
            {
                return this._size;
            }
        }

        public DirectoryInfo Dir
        {
            get
            {
                if (!string.IsNullOrEmpty(this._path))
                {
                    // Removes the file name to get the folder, so ...\db\tmm.sdf gives ...\db\.
                    // Every occurrence of "tmm.sdf" in the path is removed.
                    string dir = this._path.Replace("tmm.sdf", "");
                    return new DirectoryInfo(dir);
                }
                else
                    return null;
            }
        }

        private string _user;
        private string _path;
        private long _size;
    }
}
