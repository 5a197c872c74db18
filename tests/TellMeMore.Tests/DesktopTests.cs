using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Threading;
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

        // Job 118 (TorbeRia) and the unpacking of job 117: pack a folder into one archive + index,
        // save and load the index, then write the files back as UpdateSetup's Form2 does.
        [Fact]
        public void PackedFolderComesBackThroughTheIndex()
        {
            string src = Path.Combine(_dir, "src") + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(src);
            File.WriteAllText(src + "a.txt", "first file");
            byte[] big = new byte[100000];
            new Random(1).NextBytes(big);
            File.WriteAllBytes(src + "b.bin", big);

            int nbFiles = 0;
            FilesInfo.FindDirectoryFilesNumber(src, src, ref nbFiles);
            CabFiles cf = new CabFiles { _iMajorVersion = 10, _iMinorVersion = 2 };
            BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true };
            FileStream outFile = new FileStream(Path.Combine(_dir, "TmmBin.cab"), FileMode.Create);
            long total = 0;
            int index = 0;
            FilesInfo.FindDirectory(ref worker, src, src, ref outFile, ref cf, ref total, ref index, nbFiles);
            outFile.Close();
            FilesInfo.SaveFilesInfos(cf, Path.Combine(_dir, "TmmBin.afi"));

            CabFiles loaded = FilesInfo.LoadFilesContent(Path.Combine(_dir, "TmmBin.afi"));
            string dst = Path.Combine(_dir, "dst") + Path.DirectorySeparatorChar;
            Form2.ExtractFiles(null, loaded, Path.Combine(_dir, "TmmBin.cab"), dst);

            Assert.Equal(2, nbFiles);
            Assert.Equal(new[] { 10, 2 }, new[] { loaded._iMajorVersion, loaded._iMinorVersion });
            Assert.Equal("first file", File.ReadAllText(dst + "a.txt"));
            Assert.Equal(big, File.ReadAllBytes(dst + "b.bin"));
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

        // Job 117: the user rights are recorded in the installation's autorun.inf.
        [Fact]
        public void AutorunUpdateAppendsTheModeSection()
        {
            string install = _dir + Path.DirectorySeparatorChar;
            File.WriteAllText(install + "autorun.inf", "[autorun]\r\nopen=setup.exe\r\n");

            new Autorun(install).Update("cppRights");

            string[] lines = File.ReadAllLines(install + "autorun.inf");
            Assert.Equal(new[] { "[autorun]", "open=setup.exe", "", "[mode]", "UR=cppRights" }, lines);
            Assert.Throws<ArgumentException>(() => new Autorun(install + "missing" + Path.DirectorySeparatorChar));
        }

        // Job 117: localization.xml, by the UI culture; an unknown culture falls back to en-US, a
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

        // Job 113: the browser's strings by language code (unknown codes fall back to AME); the
        // licence dialog stays switched on for every language shipped.
        [Theory]
        [InlineData("FRA", "FRA")]
        [InlineData("XYZ", "AME")]
        [InlineData("", "AME")]
        public void BrowserStringsKeepTheLicenceDialog(string languageId, string expected)
        {
            global::TellMeMoreBrowser.LocalizedStrings text = new global::TellMeMoreBrowser.LocalizedStrings(languageId);

            Assert.Equal(expected, text.GetLanguageIdForTmm());
            Assert.Equal("1", text.Get("ShowLicenceDlg"));
            Assert.Contains("{0}", text.Get("InsertDVD"));
        }
    }
}
