using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Win32;
using TorbeRia;
using UpdateSetup;
using UpdateSetup.Localization;
using Xunit;

namespace TellMeMore.Tests.Desktop
{
    public class DesktopTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "tmm-desktop-" + Guid.NewGuid().ToString("N"));

        public DesktopTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        // A folder packed into TmmBin.cab + TmmBin.afi is written into an installed product by the
        // update that Form2 runs: the files into TmmBin, the uninstall log, the version of the uninstall entry, the
        // learner databases (DatabaseTool) and the user rights in autorun.inf. The installation's names are the
        // backslash names the update builds (folders under MONO_IOMAP=all, as the program runs; plain names without it).
        [Fact]
        public void UpdateWritesThePackedFilesIntoTheInstallation()
        {
            string src = Path.Combine(_dir, "src") + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(src);
            File.WriteAllText(src + "a.txt", "first file");
            byte[] big = new byte[100000];
            new Random(1).NextBytes(big);
            File.WriteAllBytes(src + "b.bin", big);
            Pack(src, _dir);

            string install = Path.Combine(_dir, "product") + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(install + "TmmBin");
            File.WriteAllText(install + "TmmBin\\TellMeMoreBrowser.exe.config", "<configuration><appSettings><add key=\"ProductId\" value=\"TmmTest\" /></appSettings></configuration>");
            File.WriteAllText(install + "autorun.inf", "[autorun]\r\n");
            string subKey = @"Software\TellMeMoreTests\Uninstall";
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(subKey))
            {
                key.SetValue("MajorVersion", "10");
                key.SetValue("MinorVersion", "0");
            }
            try
            {
                Form2.UpdateInstallation(null, Path.Combine(_dir, "TmmBin.afi"), "User", install, subKey, new UpdateSetup.Version(10, 0), new UpdateSetup.Version(10, 2), "cppRights");
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(subKey))
                {
                    Assert.Equal(new object[] { "10", "2" }, new[] { key.GetValue("MajorVersion"), key.GetValue("MinorVersion") });
                }
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(@"Software\TellMeMoreTests");
            }

            Assert.Equal("first file", File.ReadAllText(install + "TmmBin\\a.txt"));
            Assert.Equal(big, File.ReadAllBytes(install + "TmmBin\\b.bin"));
            Assert.Contains(install + "TmmBin\\b.bin", File.ReadAllLines(install + "Uninstall.log"));
            Assert.Equal(new[] { "[autorun]", "", "[mode]", "UR=cppRights" }, File.ReadAllLines(install + "autorun.inf"));
        }

        // With three products listed (a 9.5 too, lower than the update's 10.2), the update of the one selected
        // (the first listed, which is not the last entry read) starts from that product's own version: the learner
        // database (DatabaseTool, from the "All Users" copy) is deployed only for a product at 10.0. UpdateSetup runs as a
        // program under Mono, clicked through by tests/UpdateSetupHost, with its registry (HKLM) and user folders in the
        // test folder. Two browsers of another installation run as it starts. The products are found under the 32-bit
        // Wow6432Node key too.
        [Theory]
        [InlineData("")]
        [InlineData("Wow6432Node/")]
        public void UpdateStartsFromTheVersionOfTheSelectedProduct(string node)
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            string app = Path.Combine(_dir, "app") + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(app);
            foreach (string file in new[] { "UpdateSetupHost.exe", "UpdateSetup.exe", "UpdateSetup.exe.config", "libAppendUninstallFile.so", "localization.xml" })
            {
                File.Copy(Path.Combine(bin, file), app + file);
            }
            string src = Path.Combine(_dir, "src") + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(src);
            File.WriteAllText(src + "a.txt", "new file");
            Pack(src, app);
            string productId = Guid.NewGuid().ToString("N");
            string install = Path.Combine(_dir, "product") + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(install + "TmmBin");
            File.WriteAllText(install + "TmmBin/TellMeMoreBrowser.exe.config", "<configuration><appSettings><add key=\"ProductId\" value=\"" + productId + "\" /></appSettings></configuration>");
            // Under Mono, DatabaseTool finds the "All Users" database in CommonApplicationData (/usr/share), for a
            // profile folder "All Users" under the first folder of ApplicationData (XDG_CONFIG_HOME).
            string shared = "/usr/share/Selvivik/" + productId + "/db";
            string profiles = "/tmm-desktop-" + productId;
            Directory.CreateDirectory(shared);
            Directory.CreateDirectory(Path.Combine(profiles, "All Users"));
            File.WriteAllText(Path.Combine(shared, "tmm.sdf"), "learner database");
            string browser = Path.Combine(_dir, "running", "TmmBin", "TellMeMoreBrowser.exe");
            Directory.CreateDirectory(Path.GetDirectoryName(browser));
            File.Copy("/bin/sleep", browser);
            Process[] browsers = { Process.Start(new ProcessStartInfo(browser, "600") { UseShellExecute = false }), Process.Start(new ProcessStartInfo(browser, "600") { UseShellExecute = false }) };
            string display;
            Process xvfb = StartXvfb(out display);
            try
            {
                ProcessStartInfo start = new ProcessStartInfo("mono", "UpdateSetupHost.exe " + install + " " + node + "TmmTestA=10.0 " + node + "TmmTestB=10.1 " + node + "TmmTestC=9.5") { WorkingDirectory = app, UseShellExecute = false, RedirectStandardOutput = true };
                start.EnvironmentVariables["DISPLAY"] = display;
                start.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(_dir, "registry");
                start.EnvironmentVariables["XDG_CONFIG_HOME"] = Path.Combine(profiles, "config");
                start.EnvironmentVariables["XDG_DATA_HOME"] = Path.Combine(_dir, "data");
                using (Process setup = Process.Start(start))
                {
                    Task<string> listed = setup.StandardOutput.ReadLineAsync();
                    Assert.True(listed.Wait(60000), "no product listed");
                    string selected = listed.Result;
                    Assert.Contains("TmmTestC version 9.5", setup.StandardOutput.ReadLine());
                    if (!setup.WaitForExit(60000))
                    {
                        setup.Kill();
                    }
                    Assert.Equal("new file", File.ReadAllText(install + "TmmBin/a.txt"));
                    Assert.Equal(selected.EndsWith(" 10.0", StringComparison.Ordinal), File.Exists(Path.Combine(_dir, "data", "Selvivik", productId, "db", "tmm.sdf")));
                }
            }
            finally
            {
                xvfb.Kill();
                xvfb.WaitForExit();
                Array.ForEach(browsers, running => running.Kill());
                Directory.Delete(profiles, true);
                // Only the test's own product folder: /usr/share/Selvivik is shared with the same test of other runs
                // on the machine, and removing it when empty raced with their creating their folder in it.
                Directory.Delete("/usr/share/Selvivik/" + productId, true);
            }
        }

        // The index loader only binds the index types: any other type in the file is refused.
        [Fact]
        public void IndexWithAnotherTypeIsRefused()
        {
            string file = Path.Combine(_dir, "bad.afi");
            using (FileStream fs = File.Create(file))
            {
                new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(fs, new System.Collections.ArrayList());
            }
            Assert.ThrowsAny<System.Runtime.Serialization.SerializationException>(() => FilesInfo.LoadFilesContent(file));
        }

        // A file whose name is part of its folder's name keeps that folder in the index, the relative path the
        // update writes it under.
        [Fact]
        public void PackedFileKeepsAFolderNamedLikeIt()
        {
            string src = Path.Combine(_dir, "src") + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(src + "docs");
            File.WriteAllText(Path.Combine(src, "docs", "doc"), "in docs");
            Pack(src, _dir);

            CabFileInfo packed = FilesInfo.LoadFilesContent(Path.Combine(_dir, "TmmBin.afi"))._CabFileInfoArray[0];
            Assert.Equal("doc", packed._FileName);
            Assert.Equal("docs\\", packed._RelativePath);
        }

        // localization.xml is read by the UI culture; an unknown culture falls back to en-US, a
        // known culture without the key gives "#key".
        [Theory]
        [InlineData("fr-FR", "STR_CLOSE", "Fermer")]
        [InlineData("de-DE", "STR_CLOSE", "Close")]
        [InlineData("fr-FR", "STR_RUNNING", "#STR_RUNNING")]
        public void LocalizationIsReadByUiCulture(string culture, string key, string expected)
        {
            string file = Path.Combine(_dir, "localization.xml");
            File.WriteAllText(file,
                "<selvivik><language languageId=\"en-US\"><item key=\"STR_CLOSE\" value=\"Close\" /><item key=\"STR_RUNNING\" value=\"(running)\" /></language>" +
                "<language languageId=\"fr-FR\"><item key=\"STR_CLOSE\" value=\"Fermer\" /></language></selvivik>");
            CultureInfo saved = Thread.CurrentThread.CurrentUICulture;
            try
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);
                LocalizationCollection loc = new LocalizationCollection();
                loc.Deserialize(file);
                Assert.Equal(expected, loc.GetResource(key));
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = saved;
            }
        }

        // The main window, started as Program starts it once its DVD check has passed (tests/BrowserHost), starts
        // the local web server of its ReadWriteSolution on LocalServerUrl's port, which serves the Website folder beside
        // the program. It runs under Mono as the program does, on an X server of its own (Xvfb).
        [Fact]
        public void MainWindowServesItsWebsiteThroughItsLocalServer()
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            string app = Path.Combine(_dir, "TmmBin");
            Directory.CreateDirectory(Path.Combine(app, "Website", "bin"));
            foreach (string file in new[] { "BrowserHost.exe", "Selvivik.TellMeMore.Browser.exe", "Selvivik.TellMeMore.Browser.exe.config",
                "Selvivik.TellMeMore.Components.SpeechRecognition.dll", "LocalizedStrings.xml" })
            {
                File.Copy(Path.Combine(bin, file), Path.Combine(app, file));
            }
            File.Copy(Path.Combine(bin, "Selvivik.TellMeMore.Browser.exe"), Path.Combine(app, "Website", "bin", "Selvivik.TellMeMore.Browser.exe"));
            File.WriteAllText(Path.Combine(app, "Website", "Start.htm"), "<html>TellMeMore</html>");
            int port = FreePort();
            File.WriteAllText(Path.Combine(app, "BrowserHost.exe.config"),
                File.ReadAllText(Path.Combine(bin, "Selvivik.TellMeMore.Browser.exe.config")).Replace("http://127.0.0.1:8090/", "http://127.0.0.1:" + port + "/"));

            string display;
            Process xvfb = StartXvfb(out display);
            Process browser = null;
            try
            {
                ProcessStartInfo start = new ProcessStartInfo("mono", "BrowserHost.exe AME") { WorkingDirectory = app, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
                start.EnvironmentVariables["DISPLAY"] = display;
                start.EnvironmentVariables["XDG_DATA_HOME"] = Path.Combine(_dir, "data");
                browser = Process.Start(start);
                browser.OutputDataReceived += (sender, e) => { };
                browser.ErrorDataReceived += (sender, e) => { };
                browser.BeginOutputReadLine();
                browser.BeginErrorReadLine();
                string page = null;
                for (int i = 0; page == null && i < 120 && !browser.HasExited; i++)
                {
                    try
                    {
                        page = new WebClient().DownloadString("http://127.0.0.1:" + port + "/Start.htm");
                    }
                    catch (WebException)
                    {
                        Thread.Sleep(500);
                    }
                }
                Assert.Equal("<html>TellMeMore</html>", page);
                Assert.True(Directory.Exists(Path.Combine(_dir, "data", "Selvivik", "TMM", "db")));
            }
            finally
            {
                if (browser != null && !browser.HasExited)
                {
                    browser.Kill();
                    browser.WaitForExit();
                }
                xvfb.Kill();
                xvfb.WaitForExit();
            }
        }

        /// <summary>An X server of the test's own for the desktop programs, on a free display.</summary>
        private static Process StartXvfb(out string display)
        {
            Process xvfb = Process.Start(new ProcessStartInfo("Xvfb", "-displayfd 1 -nolisten tcp") { UseShellExecute = false, RedirectStandardOutput = true });
            display = ":" + xvfb.StandardOutput.ReadLine();
            return xvfb;
        }

        /// <summary>Packs a folder into TmmBin.cab and TmmBin.afi (version 10.2) in another, as TorbeRia's packer does.</summary>
        private static void Pack(string src, string folder)
        {
            int nbFiles = 0;
            FilesInfo.FindDirectoryFilesNumber(src, src, ref nbFiles);
            CabFiles cf = new CabFiles { _iMajorVersion = 10, _iMinorVersion = 2 };
            BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true };
            FileStream outFile = new FileStream(Path.Combine(folder, "TmmBin.cab"), FileMode.Create);
            long total = 0;
            int index = 0;
            FilesInfo.FindDirectory(ref worker, src, src, ref outFile, ref cf, ref total, ref index, nbFiles);
            outFile.Close();
            FilesInfo.SaveFilesInfos(cf, Path.Combine(folder, "TmmBin.afi"));
        }

        private static int FreePort()
        {
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            return port;
        }
    }
}
