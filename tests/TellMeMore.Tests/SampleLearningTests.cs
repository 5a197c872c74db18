using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Web.SessionState;
using System.Configuration.Provider;
using System.Web.Hosting;
using System.Web.Security;
using Selvivik.TellMeMore.BusinessData.Administration.Types;
using Selvivik.TellMeMore.BusinessData.Navigation.Context;
using Selvivik.TellMeMore.BusinessData.Navigation.FreeMode;
using Selvivik.TellMeMore.BusinessData.Navigation.GuidedMode;
using Selvivik.TellMeMore.BusinessObjects.Administration.Hosts;
using Selvivik.TellMeMore.BusinessObjects.NavigationModes;
using Selvivik.TellMeMore.BusinessProcesses.Administration.Hosts;
using Selvivik.TellMeMore.BusinessProcesses.Administration.Solution;
using Selvivik.TellMeMore.BusinessProcesses.NavigationModes;
using Selvivik.TellMeMore.ContentAccess;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.TellMeMore.Security;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.Types;
using TellMeMore.Tests.DataAccess;
using TellMeMore.Tests.DataAccessCore;
using Xunit;
using Exploitation = Selvivik.EditorialContent.Exploitation;
using Generator = SampleProduct.Program;

namespace TellMeMore.Tests.SampleLearning
{
    /// <summary>
    /// One AppDomain run on the site's own web.config (membership and role providers, caches, paths; the
    /// database is tmm_test), with every table of database/schema.sql and the rows and content files of the
    /// sample product (tools/SampleProduct), one host made as the solution administrator makes it, and one
    /// pupil made as the AccountCreation page makes it. No activation key is stored.
    /// </summary>
    public class SampleSite : IDisposable
    {
        public const string PupilName = "sample-pupil";
        public readonly AppDomain Domain;
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "tmm-site-" + Guid.NewGuid().ToString("N"));
        private readonly string _root;

        /// <summary>The run's folder: sample/ (the generated product) and, for the whole site, site/.</summary>
        public string Folder
        {
            get { return _dir; }
        }

        public SampleSite() : this(false)
        {
        }

        /// <param name="site">
        /// The application's folder is the whole site as tools/site/make-site.sh lays it out (markup, bin with the
        /// *.compiled map of the ASP.* classes) in {dir}/site, rather than {dir} with the test output as bin.
        /// </param>
        protected SampleSite(bool site)
        {
            Generator.Generate(Path.Combine(_dir, "sample"), Path.Combine(_dir, "sample-product.sql"), null, false);
            string cs = Environment.GetEnvironmentVariable(Domains.MySqlVariable);
            _root = site ? LayOutSite(Path.Combine(_dir, "site")) : _dir;
            string config = Path.Combine(_root, site ? "web.config" : "Web.config");
            File.WriteAllText(config, File.ReadAllText(Find("site-config", "web.config"))
                .Replace("@REPO@", _dir)
                .Replace("server=127.0.0.1;database=tellmemore;uid=tellmemore;pwd=tellmemore;",
                         string.IsNullOrEmpty(cs) ? Domains.MySqlDefault : cs)
                // This application is hosted at "/", not under the site's virtual folder.
                .Replace("<add key=\"ServerVirtualPath\" value=\"TellMeMore\"/>", "<add key=\"ServerVirtualPath\" value=\"\"/>")
                // The site finds the native stand-ins through LD_LIBRARY_PATH (tools/site/start-site.sh); here the
                // assemblies stay where they are, beside them.
                .Replace("<system.web>", "<system.web><hostingEnvironment shadowCopyBinAssemblies=\"false\"/>"));
            // The site's own hosting: an ASP.NET application on this folder, whose bin is the test output.
            if (!site && symlink(AppDomain.CurrentDomain.BaseDirectory, Path.Combine(_dir, "bin")) != 0)
            {
                throw new IOException("symlink " + _dir + "/bin");
            }
            Domain = ((SiteHost)ApplicationHost.CreateApplicationHost(typeof(SiteHost), "/", _root)).Domain;
            Domain.SetData("schema", File.ReadAllText(Find("database", "schema.sql")));
            Domain.SetData("sql", File.ReadAllText(Path.Combine(_dir, "sample-product.sql")));
            Domain.DoCallBack(Load);
        }

        private static readonly string[] SampleFolders = { "Resources", "ProductSettings", "ProductInformation" };

        /// <summary>
        /// tools/site/make-site.sh into the folder, then the sample folders of this run instead of the repository's,
        /// and the test output's files that the site's bin lacks (this assembly, for the host and the loading job).
        /// </summary>
        private string LayOutSite(string root)
        {
            System.Diagnostics.ProcessStartInfo start = new System.Diagnostics.ProcessStartInfo("bash",
                "\"" + Find(Path.Combine("tools", "site"), "make-site.sh") + "\" \"" + root + "\"") { UseShellExecute = false, RedirectStandardOutput = true };
            using (System.Diagnostics.Process process = System.Diagnostics.Process.Start(start))
            {
                process.StandardOutput.ReadToEnd();
                process.WaitForExit();
            }
            foreach (string folder in SampleFolders)
            {
                // make-site.sh links the repository's sample folder, or makes an empty one where it has none.
                if (unlink(Path.Combine(root, folder)) != 0 && Directory.Exists(Path.Combine(root, folder)))
                {
                    Directory.Delete(Path.Combine(root, folder), true);
                }
                symlink(Path.Combine(_dir, "sample", folder), Path.Combine(root, folder));
            }
            foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory))
            {
                string target = Path.Combine(root, "bin", Path.GetFileName(file));
                if (!File.Exists(target))
                {
                    File.Copy(file, target);
                }
            }
            return root;
        }

        [System.Runtime.InteropServices.DllImport("libc")]
        private static extern int symlink(string target, string link);

        [System.Runtime.InteropServices.DllImport("libc")]
        private static extern int unlink(string link);

        private static string Find(string folder, string name)
        {
            for (DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
            {
                string file = Path.Combine(dir.FullName, folder, name);
                if (File.Exists(file))
                {
                    return file;
                }
            }
            throw new FileNotFoundException(Path.Combine(folder, name));
        }

        private static void Load()
        {
            string schema = (string)AppDomain.CurrentDomain.GetData("schema");
            DaSql db = new DaSql();
            db.Execute("DROP VIEW IF EXISTS p_activity_behaviour");
            foreach (Match table in Regex.Matches(schema, @"CREATE TABLE (\w+)"))
            {
                db.Execute("DROP TABLE IF EXISTS " + table.Groups[1].Value);
            }
            foreach (string statement in Regex.Replace(schema, @"^--.*$", string.Empty, RegexOptions.Multiline).Split(new[] { ";\n" }, StringSplitOptions.None)
                         .Select(s => s.Trim()).Where(s => s.Length > 0 && !s.StartsWith("ALTER DATABASE", StringComparison.Ordinal)))
            {
                db.Execute(statement);
            }
            foreach (string line in ((string)AppDomain.CurrentDomain.GetData("sql")).Split('\n').Where(l => l.StartsWith("INSERT", StringComparison.Ordinal)))
            {
                db.Execute(line);
            }
            // The solution administrator creates the host (with its default client), then a visitor creates his
            // account on the AccountCreation page.
            Thread.CurrentPrincipal = new GenericPrincipal(new GenericIdentity("admin"), new[] { "SolutionAdministrator" });
            SelvivikId host = BpSolution.Instance.CreateHost(MarketType.CorporateLanguageSchools, "Sample host", "Sample host");
            // A host's default client is not listed among its clients; the host administrator adds one
            // (BpHosts.CreateClient, past its permission check).
            new BoClient("Sample client", "Sample client", string.Empty, "Default", SelvivikId.Empty, MarketType.CorporateLanguageSchools, host);
            AppDomain.CurrentDomain.SetData("pupil", BpPupils.Instance.CreateLocalPupil(PupilName, "en-GB").ToString());
        }

        /// <summary>Runs a job in the domain as the pupil, with the roles his account gives him.</summary>
        public T RunAsPupil<T>(CrossAppDomainDelegate job)
        {
            Domain.SetData("result", null);
            Domain.DoCallBack(SignIn);
            Domain.DoCallBack(job);
            return (T)Domain.GetData("result");
        }

        private static void SignIn()
        {
            string pupil = (string)AppDomain.CurrentDomain.GetData("pupil");
            Thread.CurrentPrincipal = new GenericPrincipal(new GenericIdentity(pupil), Roles.Provider.GetRolesForUser(pupil));
        }

        public static SelvivikId Pupil
        {
            get { return new SelvivikId((string)AppDomain.CurrentDomain.GetData("pupil")); }
        }

        public void Dispose()
        {
            AppDomain.Unload(Domain);
            // The links first, so that nothing of the test output or the sample behind them is deleted.
            unlink(Path.Combine(_dir, "bin"));
            foreach (string folder in SampleFolders)
            {
                unlink(Path.Combine(_root, folder));
            }
            Directory.Delete(_dir, true);
        }
    }

    /// <summary>Made by ApplicationHost in the application's domain, to hand that domain back.</summary>
    public sealed class SiteHost : MarshalByRefObject
    {
        public AppDomain Domain
        {
            get { return AppDomain.CurrentDomain; }
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }
    }

    public class SampleLearningTests : IClassFixture<SampleSite>
    {
        private static readonly SelvivikId English = new SelvivikId("00001");
        private readonly SampleSite _site;

        public SampleLearningTests(SampleSite site)
        {
            _site = site;
        }

        private static void SignInAsTheLoginPageDoes()
        {
            DataAccessDomain.Result(Membership.ValidateUser(SampleSite.PupilName, "") + " " +
                                    SampleSite.Pupil.Equals(((SelvivikMembershipProvider)Membership.Provider).TemporaryAuthenticationId) + " " +
                                    string.Join(",", Roles.Provider.GetRolesForUser(SampleSite.Pupil.ToString())));
        }

        /// <summary>
        /// The web.config membership provider checks the account in the database: a local pupil's password is
        /// empty.
        /// </summary>
        [Fact]
        public void ThePupilMadeOnTheAccountCreationPageSignsInWithItsEmptyPassword()
        {
            Assert.Equal("True True Pupil", _site.RunAsPupil<string>(SignInAsTheLoginPageDoes));
        }

        private static void ReadSequenceDashboard()
        {
            SelvivikId sequence = new SelvivikId("SEQ0001");
            SelvivikId level = new SelvivikId("1");
            Collection<Cell> cells = BpGuidedMode.Instance.GetSequenceDashboard(SampleSite.Pupil, English, "en-GB", level, sequence);
            string start;
            try
            {
                start = BpGuidedMode.Instance.GetSequenceToStartWith(SampleSite.Pupil, English).ToString();
            }
            catch (DataAccessRecordNotFoundException)
            {
                start = "none";
            }
            DataAccessDomain.Result(BpGuidedMode.Instance.GetCurrentLevel(SampleSite.Pupil, English) + "|" + start + "|" +
                string.Join(",", BpGuidedMode.Instance.GetDashboardOfSequencesForLevel(SampleSite.Pupil, English, level, "en-GB").Select(s => s.Id)) + "|" +
                cells.Count + " " + cells[0].Id + " " + cells[0].ActivityType);
        }

        /// <summary>
        /// Guided mode over the sample: the sequences of level 1 and the cells of the first. No key is stored, so the
        /// pupil has no activated level: no current level and no sequence to start with.
        /// </summary>
        [Fact]
        public void GuidedModeShowsTheSequencesAndCellsOfTheSampleLevel()
        {
            Assert.Equal("|none|SEQ0001,SEQ0002|24 CELL0001 (en-GB) Sample DialogueExpressionWithoutReco", _site.RunAsPupil<string>(ReadSequenceDashboard));
        }

        private static void StartASequenceFromItsEnd()
        {
            SelvivikId sequence = new SelvivikId("SEQ0001");
            SelvivikId level = new SelvivikId("1");
            BoSequence cells = new BoSequence(sequence);
            var last = cells[cells.CellCount - 1];
            // The pupil's saved position in level 1 is the last activity of the sequence's last cell.
            DaSql sql = new DaSql();
            sql.Execute("INSERT INTO j_learning_projects_pupils_levels (learning_project_pupilID, learning_levelID, current_level, last_sequenceID, last_cellID, last_activity_index) " +
                        "SELECT LPP.learning_project_pupilID, '1', 1, 'SEQ0001', @cell, @index FROM j_learning_projects_pupils LPP, j_users_actors UA " +
                        "WHERE LPP.user_actorID = UA.user_actorID AND UA.userID = @pupil", "cell", last.Id.ToString(), "index", last.Activities.Count - 1, "pupil", SampleSite.Pupil.ToString());
            try
            {
                NavigationContextGuided context = BpGuidedMode.Instance.StartSequence(SampleSite.Pupil, level, sequence);
                DataAccessDomain.Result(context.CellId + " " + string.Join(",", context.ActivityParameters.SubActivityIndexes) + "|" +
                                        cells[0].Id + " " + string.Join(",", cells[0].Activities[0].SubActivityIndexes));
            }
            finally
            {
                sql.Execute("DELETE FROM j_learning_projects_pupils_levels");
            }
        }

        /// <summary>
        /// Started from its end, a sequence searches again from its first activity, with that activity's sub-activities.
        /// </summary>
        [Fact]
        public void ASequenceStartedFromItsEndGoesBackToItsFirstActivity()
        {
            string[] started = _site.RunAsPupil<string>(StartASequenceFromItsEnd).Split('|');
            Assert.Equal(started[1], started[0]);
        }

        private static void OpenFreeMode()
        {
            string workshops;
            try
            {
                workshops = BpFreeMode.Instance.GetWorkshops(SampleSite.Pupil, English, "en-GB").Count.ToString();
            }
            catch (DataAccessRecordNotFoundException)
            {
                workshops = "refused";
            }
            TopicItem topic = BpThematicWorkshop.Instance.GetTopic(English, new SelvivikId("WK_THEMATIC_1"));
            DataAccessDomain.Result(workshops + "|" + topic.Id);
        }

        /// <summary>
        /// Free mode opens the workshops of the pupil's current level; without an activated level it is refused.
        /// A topic of a workshop type is still read by its id.
        /// </summary>
        [Fact]
        public void FreeModeNeedsAnActivatedLevelWhileATopicIsReadByItsId()
        {
            Assert.Equal("refused|WK_THEMATIC_1", _site.RunAsPupil<string>(OpenFreeMode));
        }

        private static void RenderAQuestionWithIndexes()
        {
            string activity = Generator.ActivityId(Selvivik.TellMeMore.Types.ActivityType.DialogueExpressionWithoutReco);
            // The question's glossary verb, moved after a first word: "I dance".
            Exploitation.AIDialogue dialogue = (Exploitation.AIDialogue)ActivityAccess.GetActivityContent(new SelvivikId(activity));
            Exploitation.Slice verb = ((Exploitation.SliceCollection)dialogue.Questions[0].ComputerQuestion.Slices[Exploitation.Enumerations.SliceType.GlossaryLink]).Slices[0];
            verb.IndexStart = 2;
            verb.IndexEnd = 6;
            HttpContext.Current = new HttpContext(new HttpRequest(string.Empty, "http://127.0.0.1/", string.Empty), new HttpResponse(TextWriter.Null));
            SessionStateUtility.AddHttpSessionStateToContext(HttpContext.Current, new HttpSessionStateContainer("s", new SessionStateItemCollection(),
                new HttpStaticObjectsCollection(), 1, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            int[] indexes;
            try
            {
                DataAccessDomain.Result(LearningUtility.GetSentenceHtml(new SelvivikId(activity + "_1_S0"), "I dance", "en-GB", true, out indexes));
            }
            finally
            {
                HttpContext.Current = null;
            }
        }

        /// <summary>
        /// A sentence rendered with its index mapping keeps the text before a word with help (WordAndThemes,
        /// WordOrderWithReco, the mixed words' list).
        /// </summary>
        [Fact]
        public void SentenceWithIndexesKeepsTheTextBeforeAWordWithHelp()
        {
            string html = _site.RunAsPupil<string>(RenderAQuestionWithIndexes);

            Assert.StartsWith("I <span ", html);
            Assert.EndsWith(">dance</span>", html);
        }

        private static void AdministerANewHost()
        {
            Thread.CurrentPrincipal = new GenericPrincipal(new GenericIdentity("admin"), new[] { "SolutionAdministrator" });
            SelvivikId host = BpSolution.Instance.CreateHost(MarketType.CorporateLanguageSchools, "New host", "New host");
            SelvivikId admin = BpHostAdministrators.Instance.CreateHostAdministrator("host-admin", "secret", "Host", "Admin", new SelvivikId("TimezoneUtc"), "en-GB", string.Empty, string.Empty, string.Empty, "None");
            BpHostAdministrators.Instance.AttachHostAdministratorToHost(admin, host);
            Thread.CurrentPrincipal = new GenericPrincipal(new GenericIdentity(admin.ToString()), Roles.Provider.GetRolesForUser(admin.ToString()));
            BpHosts.Instance.CreateClient(host, true, "New client", "New client", string.Empty, "Default", SelvivikId.Empty);
            BpHosts.Instance.CreatePedagogicGroup(host, English, "New group", "New group", string.Empty);
            DataAccessDomain.Result(string.Join(",", BpClients.Instance.GetClientList(host).Select(c => c.Name)) + "|" +
                                    string.Join(",", BpPedagogicGroups.Instance.GetPedagogicGroupList(host).Select(g => g.Name)));
        }

        /// <summary>
        /// The solution administrator makes a host and its administrator, who, signed in with the roles of his account,
        /// creates a client and a pedagogic group there (his permissions are those of his HostAdministrator actor).
        /// </summary>
        [Fact]
        public void TheHostAdministratorCreatesAClientAndAPedagogicGroup()
        {
            _site.Domain.SetData("result", null);
            _site.Domain.DoCallBack(AdministerANewHost);
            Assert.Equal("New client|New group", _site.Domain.GetData("result"));
        }
    }
}
