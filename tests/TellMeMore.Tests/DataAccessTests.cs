/*
 * Integration tests for the data-access layer, each running a static job inside a separate
 * AppDomain that is configured like the site and talks to a MySQL test database. DataAccessDomain
 * is the xUnit class fixture: it builds that domain, hands it the schema text as domain data,
 * recreates a fixed set of tables, and on Dispose unloads the domain and deletes the files it
 * wrote. Each job first clears or reloads its tables through DaSql, then calls the factories under
 * test and reports back through DataAccessDomain.Result, which Run returns to the test for
 * assertions. Inputs such as the page number go in through Domain.SetData before Run, because the
 * jobs take no arguments. One database and one domain serve every test, so no job may rely on rows
 * left behind by another.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Selvivik.TellMeMore;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
using Selvivik.TellMeMore.BusinessData.Administration.Solutions;
using Selvivik.TellMeMore.BusinessData.FreeMode.Exploitation;
using Selvivik.TellMeMore.BusinessData.Product;
using Selvivik.TellMeMore.BusinessData.Tracking;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.DataAccess.Export;
using Selvivik.TellMeMore.DataAccess.NavigationModes.FreeMode;
using Selvivik.TellMeMore.DataAccess.Product;
using Selvivik.TellMeMore.DataAccess.SystemCore;
using Selvivik.TellMeMore.DataAccess.Tracking;
using Selvivik.TellMeMore.DataAccess.Users;
using Selvivik.TellMeMore.Internationalization;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using TellMeMore.Tests.DataAccessCore;
using Xunit;

namespace TellMeMore.Tests.DataAccess
{
    /// <summary>Runs SQL on the test database through DaTool, to load tables and rows.</summary>
    public class DaSql : DaTool
    {
        public DaSql() { }
        /// <summary>
        /// Used below as a unit of work: the factories are handed its CurrentTransaction and it is
        /// then ended with RollbackTransaction.
        /// </summary>
        public DaSql(bool requiredTransaction) : base(requiredTransaction) { }
        /// <summary>
        /// Joins a transaction the caller already holds instead of starting one.
        /// </summary>
        public DaSql(DbTransaction currentTransaction) : base(currentTransaction) { }

        /// <summary>Runs the SQL with its values as parameters, given as name, value pairs.</summary>
        public void Execute(string sql, params object[] parameters)
        {
            // Declared outside the try so the finally block can close whatever connection was
            // opened; it stays null if SelectAndOpenConnection throws.
            DbConnection db = null;
            try
            {
                db = SelectAndOpenConnection();
                using (DbCommand cmd = DefineQuery(db, sql))
                {
                    // Parameters come in pairs: the name at an even index and the value after it.
                    // For example, Execute("... WHERE id = @id", "@id", 5) adds one parameter. An
                    // odd count makes parameters[i + 1] throw IndexOutOfRangeException, and a name
                    // that is not a string fails the cast.
                    for (int i = 0; i < parameters.Length; i += 2)
                    {
                        // Only boxed ints are typed Int32. Every other value, null included, is
                        // sent as String.
                        cmd.Parameters.Add(BuildSqlParameter((string)parameters[i], parameters[i + 1] is int ? DbType.Int32 : DbType.String, parameters[i + 1]));
                    }
                    // Runs inside the using block, so the command is disposed before the finally
                    // block closes its connection.
                    ExecuteNonQuery(cmd);
                }
            }
            finally
            {
                CloseDBConnection(db);
            }
        }
    }

    /// <summary>
    /// One AppDomain configured as the site is (DatabaseType=MySql, SelvivikDatabase connection string from
    /// TMM_TEST_MYSQL or the 127.0.0.1 default, local resource cache, resource files under ServerPhysicalPath),
    /// with the tables it needs taken from database/schema.sql.
    /// </summary>
    public sealed class DataAccessDomain : IDisposable
    {
        /// <summary>
        /// Recreated once, when the fixture is built. Jobs that need other tables load them with
        /// LoadTables themselves.
        /// </summary>
        private static readonly string[] Tables =
        {
            "p_languages_alternatives", "t_products", "j_products_activation",
            "j_users_actors", "j_learning_projects_pupils", "t_tracking_notions",
            "t_export_processes", "j_export_process_items",
            "t_tracking", "j_tracking_cells", "j_tracking_activities_items",
        };

        /// <summary>
        /// Public so that tests can put job inputs into the domain with SetData before calling Run.
        /// </summary>
        public readonly AppDomain Domain;
        /// <summary>
        /// A fresh temporary folder for each fixture, used as the domain's ServerPhysicalPath.
        /// Resource files and the ProductSettings folder are created under it.
        /// </summary>
        private readonly string _root = Path.Combine(Path.GetTempPath(), "tmm-da-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Files deleted on Dispose: the domain's configuration file and every Global.xml written.
        /// Without MONO_IOMAP on Linux, a Global.xml lies outside _root, so deleting _root alone
        /// would miss it.
        /// </summary>
        private readonly System.Collections.Generic.List<string> _files = new System.Collections.Generic.List<string>();

        public DataAccessDomain()
        {
            // Assembly-qualified type names of the two cache configuration sections that the
            // domain's configuration declares.
            const string settingsType = "Selvivik.TellMeMore.Cache.CacheSettingsSection, Selvivik.TellMeMore.Cache";
            const string providersType = "Selvivik.TellMeMore.Cache.Provider.Configuration.ProviderSection, Selvivik.TellMeMore.Cache";
            // An unset or empty variable falls back to Domains.MySqlDefault.
            string cs = Environment.GetEnvironmentVariable(Domains.MySqlVariable);
            // Going by their contents, the strings are the appSettings entries, the connection
            // string, the section declarations and the section bodies. ServerPhysicalPath and
            // ResourcesPath end in a backslash, so paths are built by plain concatenation.
            Domain = Domains.Create("dataaccess",
                "<add key=\"DatabaseType\" value=\"MySql\"/><add key=\"ApplicationExecution\" value=\"DevMode\"/>" +
                "<add key=\"ServerPhysicalPath\" value=\"" + _root + "\\\"/><add key=\"ResourcesPath\" value=\"Resources\\\"/>" +
                "<add key=\"ResourceEnable\" value=\"true\"/><add key=\"ProductSettings\" value=\"ProductSettings\"/>",
                string.IsNullOrEmpty(cs) ? Domains.MySqlDefault : cs,
                "<section name=\"resourceCache\" type=\"" + settingsType + "\"/>" +
                "<section name=\"CacheProviderBase\" type=\"" + providersType + "\"/>",
                "<resourceCache cacheName=\"resourceCache\" cacheLocation=\"Local\" lifecycleMode=\"NoExpiration\" expirationTime=\"30\" checkCleanUpInterval=\"20\"/>" +
                "<CacheProviderBase><providers defaultProvider=\"local\">" +
                "<add name=\"local\" type=\"Selvivik.TellMeMore.Cache.Access.Local, Selvivik.TellMeMore.Cache\"/></providers></CacheProviderBase>");
            _files.Add(Domain.SetupInformation.ConfigurationFile);
            // Set before DoCallBack because CreateTables is static and runs in the other domain,
            // where it can read the schema only from that domain's own data.
            Domain.SetData("schema", File.ReadAllText(FindSchema()));
            // Runs CreateTables inside Domain, so its DaSql uses the MySQL settings configured
            // there.
            Domain.DoCallBack(CreateTables);
        }

        internal static string FindSchema()
        {
            // Walks up from the base directory, for example from a bin folder to the repository
            // root, and returns the first database/schema.sql found. It throws once it passes the
            // filesystem root without a match.
            for (DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
            {
                string file = Path.Combine(dir.FullName, "database", "schema.sql");
                if (File.Exists(file))
                {
                    return file;
                }
            }
            throw new FileNotFoundException("database/schema.sql");
        }

        /// <summary>
        /// Static and parameterless so that it fits CrossAppDomainDelegate for DoCallBack.
        /// </summary>
        private static void CreateTables()
        {
            LoadTables(new DaSql(), Tables);
        }

        /// <summary>Recreates the given tables of database/schema.sql (set as the domain's "schema" data).</summary>
        internal static void LoadTables(DaSql sql, string[] tables)
        {
            // Reads the "schema" data of the current domain, so this only works inside a domain
            // where that data was set, such as Domain.
            string schema = (string)AppDomain.CurrentDomain.GetData("schema");
            foreach (string table in tables)
            {
                // Dropping first means every load starts from an empty table with the current
                // definition.
                sql.Execute("DROP TABLE IF EXISTS " + table);
                // The lazy match, with Singleline letting . span newlines, takes the text from
                // "CREATE TABLE name (" to the first line that begins with ");". Because the name
                // must be followed by " (", loading t_tracking does not match t_tracking_notions.
                sql.Execute(Regex.Match(schema, @"CREATE TABLE " + table + @" \(.*?\n\);", RegexOptions.Singleline).Value);
            }
        }

        /// <summary>
        /// Writes a Global.xml where DaResource looks for it: WebSite + ResourcesPath + language + "\Global.xml".
        /// The path holds backslashes; with MONO_IOMAP (as the site runs) they are folders, without it on Linux
        /// they are part of one file name.
        /// </summary>
        public void WriteResources(string language, params string[] nameValues)
        {
            // Built with backslashes, the same shape of path that the summary above gives for
            // DaResource.
            string file = _root + "\\Resources\\" + language + "\\Global.xml";
            // Only on Windows or under MONO_IOMAP are the backslashes turned into real separators
            // and the folders created. Otherwise the whole string stays one file name.
            if (Path.DirectorySeparatorChar == '\\' || Environment.GetEnvironmentVariable("MONO_IOMAP") != null)
            {
                file = file.Replace('\\', Path.DirectorySeparatorChar);
                Directory.CreateDirectory(Path.GetDirectoryName(file));
            }
            string elements = string.Empty;
            // nameValues alternate name and value. An odd count throws on the last name. Values
            // are inserted without escaping, so they must already be valid XML text.
            for (int i = 0; i < nameValues.Length; i += 2)
            {
                elements += "<ResourceElement><Name>" + nameValues[i] + "</Name><Value>" + nameValues[i + 1] + "</Value></ResourceElement>";
            }
            // Recorded before writing so that Dispose removes the file.
            _files.Add(file);
            File.WriteAllText(file, "<?xml version=\"1.0\"?><ResourceElementCollection><Language>" + language +
                                    "</Language><Elements>" + elements + "</Elements></ResourceElementCollection>");
        }

        /// <summary>
        /// The jobs in this file are static methods that report their value through Result. Run
        /// returns it typed as T, for example a string or a string array.
        /// </summary>
        public T Run<T>(CrossAppDomainDelegate job)
        {
            return Domains.Run<T>(Domain, job);
        }

        /// <summary>
        /// Called from inside Domain by a job, to give Run its return value.
        /// </summary>
        public static void Result(object value)
        {
            Domains.Result(value);
        }

        public void Dispose()
        {
            // The domain is unloaded, then the recorded files are deleted (File.Delete ignores a
            // missing file), then the temporary root is deleted with everything under it.
            AppDomain.Unload(Domain);
            _files.ForEach(File.Delete);
            if (Directory.Exists(_root))
            {
                Directory.Delete(_root, true);
            }
        }
    }

    /// <summary>
    /// xUnit builds one DataAccessDomain for all tests of this class, so the domain, its data and
    /// the database tables carry over from one test to the next.
    /// </summary>
    public class DataAccessTests : IClassFixture<DataAccessDomain>
    {
        private readonly DataAccessDomain _fixture;

        public DataAccessTests(DataAccessDomain fixture)
        {
            _fixture = fixture;
        }

        /// <summary>
        /// Seeds one default product P1, adds activations for licences L1 and L2, then changes the
        /// activation of licence L1 to KEY-C. Listing the result gives "L1=KEY-C,L2=KEY-B": the
        /// change replaced L1's key instead of adding a row, and L1 is still listed first as the
        /// older entry.
        /// </summary>
        private static void AddUpdateAndReadActivations()
        {
            DaSql sql = new DaSql();
            sql.Execute("DELETE FROM j_products_activation");
            sql.Execute("DELETE FROM t_products");
            sql.Execute("INSERT INTO t_products (productID, default_product) VALUES ('P1', 1)");
            IDaActivation da = DaActivationFactory.CreateFactory();
            da.Add(new ProductActivation { ActivationKey = "KEY-A", LicenseNumber = "L1" });
            // Sleeping just over a second puts the two adds in different seconds, so the
            // oldest-first order cannot tie.
            System.Threading.Thread.Sleep(1100);
            da.Add(new ProductActivation { ActivationKey = "KEY-B", LicenseNumber = "L2" });
            da.Change(new ProductActivation { ActivationKey = "KEY-C", LicenseNumber = "L1" });
            DataAccessDomain.Result(string.Join(",", da.SelectAll().Select(a => a.LicenseNumber + "=" + a.ActivationKey)));
        }

        [Fact]
        public void ActivationsAreAddedChangedByLicenceAndListedOldestFirst()
        {
            Assert.Equal("L1=KEY-C,L2=KEY-B", _fixture.Run<string>(AddUpdateAndReadActivations));
        }

        private static void ReadNotionPage()
        {
            // Set by the test with Domain.SetData before Run, since the job takes no parameters.
            int page = (int)AppDomain.CurrentDomain.GetData("page");
            DaSql sql = new DaSql();
            sql.Execute("DELETE FROM t_tracking_notions");
            sql.Execute("DELETE FROM j_learning_projects_pupils");
            sql.Execute("DELETE FROM j_users_actors");
            // User U1 reaches learning project LP1 in discipline D1 through user actor UA1, which
            // is the path GetPaginatedAccessedNotion is queried by.
            sql.Execute("INSERT INTO j_users_actors (user_actorID, userID, actorID, active_user) VALUES ('UA1', 'U1', 'Pupil', 1)");
            sql.Execute("INSERT INTO j_learning_projects_pupils (learning_project_pupilID, user_actorID, disciplineID) VALUES ('LP1', 'UA1', 'D1')");
            // Explanation notions were accessed on Jan 1 (N1), Jan 3 (N2) and Jan 2 (N3). N4 is
            // Thematic, so the query leaves it out. With two per page, most recent first, page 1
            // is "N2,N3" and page 2 is "N1".
            sql.Execute("INSERT INTO t_tracking_notions (tracking_notionID, learning_projectID, notion_typeID, last_access, notionID) VALUES " +
                        "('T1', 'LP1', 'Explanation', '2020-01-01 10:00:00', 'N1'), ('T2', 'LP1', 'Explanation', '2020-01-03 10:00:00', 'N2'), " +
                        "('T3', 'LP1', 'Explanation', '2020-01-02 10:00:00', 'N3'), ('T4', 'LP1', 'Thematic', '2020-01-04 10:00:00', 'N4')");
            Collection<TrackingAccessedNotion> notions = DaActivityFactory.CreateFactory().GetPaginatedAccessedNotion(
                new SelvivikId("U1"), new SelvivikId("D1"), NotionType.Explanation, 2, page);
            DataAccessDomain.Result(string.Join(",", notions.Select(n => n.NotionId.ToString())));
        }

        [Theory]
        [InlineData(1, "N2,N3")]
        [InlineData(2, "N1")]
        public void AccessedNotionsArePagedMostRecentFirst(int page, string expected)
        {
            // Must come before Run, because ReadNotionPage reads the page number from the domain's
            // data.
            _fixture.Domain.SetData("page", page);
            Assert.Equal(expected, _fixture.Run<string>(ReadNotionPage));
        }

        private static void StepAfterCancel()
        {
            DaSql sql = new DaSql();
            sql.Execute("DELETE FROM j_export_process_items");
            sql.Execute("DELETE FROM t_export_processes");
            // Export X1 has item SEQ1 in progress at step 1 of 3.
            sql.Execute("INSERT INTO t_export_processes (export_processID, export_process_stateID) VALUES ('X1', 'OnProgress')");
            sql.Execute("INSERT INTO j_export_process_items (export_processID, export_process_itemID, export_process_item_stateID, current_step, max_step) " +
                        "VALUES ('X1', 'SEQ1', 'OnProgress', 1, 3)");
            IDaProcess da = DaProcessFactory.CreateFactory();
            SelvivikId process = new SelvivikId("X1"), item = new SelvivikId("SEQ1");
            // The cancellation comes first, so the step to 2 that follows is expected to return
            // false and leave the item state Canceled.
            da.RequestProcessCancellation(process);
            // the export's worker reports its next step after the cancel
            bool stepped = da.StepInProcessItem(process, item, 2);
            DataAccessDomain.Result(stepped + "," + da.GetProcessItem(process, item).ProcessItemState);
        }

        [Fact]
        public void AStepReportedAfterACancelLeavesTheItemCanceled()
        {
            Assert.Equal("False,Canceled", _fixture.Run<string>(StepAfterCancel));
        }

        private static void ChangeAHostWithTwoServices()
        {
            DaSql sql = new DaSql();
            // Reloaded from the schema here because these tables are not in the fixture's fixed
            // list.
            DataAccessDomain.LoadTables(sql, new[] { "t_hosts", "t_hosts_solutions_services", "t_offers", "t_clients", "t_pedagogic_groups" });
            sql.Execute("INSERT INTO t_hosts (hostID, active, market_typeID, default_languageID, reco_typeID, name) VALUES ('H1', 1, 'Education', 'en-GB', 'None', 'Host')");
            // H1 has two services, each with one offer. Only the offer on S2 is the default, so
            // H1's DefaultOfferId should be that offer's id, and CountOffers should give 2.
            sql.Execute("INSERT INTO t_hosts_solutions_services (host_solution_serviceID, hostID) VALUES ('S1', 'H1'), ('S2', 'H1')");
            sql.Execute("INSERT INTO t_offers (offerID, host_solution_serviceID, default_offer) VALUES ('O1', 'S1', 0), ('00000000-0000-0000-0000-0000000000O2', 'S2', 1)");
            sql.Execute("INSERT INTO t_clients (clientID, hostID) VALUES ('C1', 'H1')");
            sql.Execute("INSERT INTO t_pedagogic_groups (pedagogic_groupID, hostID) VALUES ('G1', 'H1')");
            IDaHost da = DaHostFactory.CreateFactory();
            Host host = da.LoadById(new SelvivikId("H1"));
            host.DefaultInterfaceLanguageId = new SelvivikId("fr-FR");
            host.DefaultPedagogicGroupId = new SelvivikId("G1");
            host.DefaultClientId = new SelvivikId("C1");
            // After the change, SelectAll is expected to list H1 once with its default offer and
            // the three new defaults, with the offer count appended after ";".
            da.Change(host);
            DataAccessDomain.Result(string.Join(";", da.SelectAll().Select(h => h.Id + "," + h.DefaultOfferId + "," + h.DefaultInterfaceLanguageId + "," +
                                                                                 h.DefaultPedagogicGroupId + "," + h.DefaultClientId)) +
                                    ";" + da.CountOffers(new SelvivikId("H1")));
        }

        [Fact]
        public void AHostWithTwoServicesIsChangedWithItsDefaultsAndListedOnce()
        {
            Assert.Equal("H1,00000000-0000-0000-0000-0000000000O2,fr-FR,G1,C1;2", _fixture.Run<string>(ChangeAHostWithTwoServices));
        }

        private static void ReadBonusTopicsInATransaction()
        {
            DaSql sql = new DaSql();
            // Six tables are reloaded. Level L1 sits at row 1 of the level list LIST, which is the
            // range queried below.
            DataAccessDomain.LoadTables(sql, new[] { "t_workshops_items", "j_workshop_item_links", "j_learning_levels_lists", "p_learning_levels", "t_workshop_details", "t_ref_activities" });
            sql.Execute("INSERT INTO p_learning_levels (learning_levelID) VALUES ('L1')");
            sql.Execute("INSERT INTO j_learning_levels_lists (learning_level_listID, learning_levelID, level_listID, row_order) VALUES ('LLL1', 'L1', 'LIST', 1)");
            // The caller's unit of work adds a bonus topic, then reads the bonus topics within it.
            DaSql work = new DaSql(true);
            work.Execute("INSERT INTO t_workshops_items (disciplineID, workshop_item_typeID, workshop_itemID) VALUES ('D1', 'Bonus', 'B1')");
            work.Execute("INSERT INTO j_workshop_item_links (learning_levelID, objectID, workshop_itemID) VALUES ('L1', 'X', 'B1')");
            // The factory gets the unit of work's transaction, so it sees B1 even though B1 is not
            // committed. Reading "B1" proves the read ran inside that transaction.
            Collection<TopicData> topics = DaBonusFactory.CreateFactory(work.CurrentTransaction).GetTopicItems(
                new LevelRange("LIST", new SelvivikId("L1")), new SelvivikId("D1"), new Collection<string>());
            // Rolled back after the collection is read, so B1 and its link do not stay in the
            // tables.
            work.RollbackTransaction();
            DataAccessDomain.Result(string.Join(",", topics.Select(t => t.Id.ToString())));
        }

        [Fact]
        public void BonusTopicsAreReadWithinTheCallersTransaction()
        {
            Assert.Equal("B1", _fixture.Run<string>(ReadBonusTopicsInATransaction));
        }

        private static void AddAndChangeASolutionAdministratorInATransaction()
        {
            DaSql sql = new DaSql();
            // Emptied first, because other jobs seed j_users_actors too and the count below must
            // start from zero.
            sql.Execute("DELETE FROM j_users_actors");
            // The caller's unit of work gives user U1 a pupil role, then adds him as solution administrator, and is rolled back.
            DaSql work = new DaSql(true);
            work.Execute("INSERT INTO j_users_actors (user_actorID, userID, actorID, active_user) VALUES ('UA1', 'U1', 'Pupil', 1)");
            DaSolutionAdministratorFactory.CreateFactory(work.CurrentTransaction).Add(new SolutionAdministrator(null, true), new SelvivikId("U1"));
            work.RollbackTransaction();
            // Read through a factory without a transaction after the rollback. A count of 0 shows
            // that the administrator added inside the unit of work was undone with it.
            int added = DaSolutionAdministratorFactory.CreateFactory().SelectAll().Count;
            // An administrator deactivated within a unit of work that is rolled back stays active.
            sql.Execute("INSERT INTO j_users_actors (user_actorID, userID, actorID, active_user) VALUES ('SA2', 'U2', 'SolutionAdministrator', 1)");
            work = new DaSql(true);
            // The unit of work already holds a write when Change runs with its transaction.
            work.Execute("INSERT INTO j_users_actors (user_actorID, userID, actorID, active_user) VALUES ('UA3', 'U3', 'Pupil', 1)");
            DaSolutionAdministratorFactory.CreateFactory(work.CurrentTransaction).Change(new SolutionAdministrator(new SelvivikId("SA2"), false));
            work.RollbackTransaction();
            // "True" shows that the deactivation was rolled back along with the Pupil row.
            DataAccessDomain.Result(added + "," + DaSolutionAdministratorFactory.CreateFactory().LoadById(new SelvivikId("SA2")).Active);
        }

        [Fact]
        public void ASolutionAdministratorAddedOrChangedWithinTheCallersTransactionIsRolledBackWithIt()
        {
            Assert.Equal("0,True", _fixture.Run<string>(AddAndChangeASolutionAdministratorInATransaction));
        }

        private static void AddReadAndDeleteInterruptions()
        {
            // Reloading drops the table, so interruptions left from earlier runs are gone.
            DataAccessDomain.LoadTables(new DaSql(), new[] { "t_learning_projects_pupils_interruptions" });
            IDaLearningProject da = DaLearningProjectFactory.CreateFactory();
            SelvivikId project = new SelvivikId("LP1");
            Period first = new Period(null, new DateTime(2020, 1, 13), new DateTime(2020, 1, 20));
            Period second = new Period(null, new DateTime(2020, 2, 13), new DateTime(2020, 2, 25));
            // The periods are built with a null id, and the later calls rely on AddInterruption
            // filling in first.Id and second.Id.
            da.AddInterruption(first, project);
            da.AddInterruption(second, project);
            // Read back under a day-first culture.
            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            string read;
            try
            {
                // A day-first culture for the reads. The second period ends on 25 February, and 25
                // can only come back if the end date survives unchanged while fr-FR is current.
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("fr-FR");
                read = da.GetInterruptions(project).Count + "," + da.GetInterruption(second.Id).EndDate.Day;
            }
            finally
            {
                // Restored in finally so that the rest of the job runs under the original culture
                // even if a read throws.
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
            // Removing one of two interruptions leaves a count of 1.
            da.DeleteInterruption(first.Id);
            read += "," + da.GetInterruptions(project).Count;
            // Delete all with two interruptions, then with none.
            da.AddInterruption(first, project);
            da.DeleteInterruptions(project);
            da.DeleteInterruptions(project);
            DataAccessDomain.Result(read + "," + da.GetInterruptions(project).Count);
        }

        [Fact]
        public void InterruptionsOfALearningProjectAreAddedReadAndDeleted()
        {
            Assert.Equal("2,25,1,0", _fixture.Run<string>(AddReadAndDeleteInterruptions));
        }

        private static void FindTrackingItemsOfTheSubactivitySet()
        {
            // t_tracking gets a free-mode row TF and a guided row TG for LP1, with the guided cell
            // PATH/SEQ/CELL on TG.
            DaSql sql = new DaSql();
            sql.Execute("DELETE FROM j_tracking_activities_items");
            sql.Execute("DELETE FROM j_tracking_cells");
            sql.Execute("DELETE FROM t_tracking");
            sql.Execute("INSERT INTO t_tracking (trackingID, learning_projectID, navigation_modeID) VALUES ('TF', 'LP1', 'Free'), ('TG', 'LP1', 'Guided')");
            sql.Execute("INSERT INTO j_tracking_cells (trackingID, learning_pathID, sequenceID, cellID) VALUES ('TG', 'PATH', 'SEQ', 'CELL')");
            // The free-mode activity has an item for another subactivity set first, then one without subactivities;
            // the guided cell only has an item for another set.
            // A2 has an item for the subactivity set { 0, 1 }, keyed by the SHA-1 of its ids written one after another.
            string key01 = Convert.ToBase64String(new System.Security.Cryptography.SHA1Managed().ComputeHash(System.Text.Encoding.UTF8.GetBytes("01")));
            sql.Execute("INSERT INTO j_tracking_activities_items (tracking_activity_itemID, trackingID, ref_activityID, subactivity_key) VALUES " +
                        "('I1', 'TF', 'A1', 'other-set'), ('I2', 'TF', 'A1', NULL), ('I3', 'TG', 'A1', 'other-set'), ('I4', 'TF', 'A2', '" + key01 + "')");
            IDaActivity da = DaActivityFactory.CreateFactory();
            SelvivikId project = new SelvivikId("LP1"), activity = new SelvivikId("A1");
            // Turns a null tracking id into "none" so that a miss shows up in the result array.
            Func<SelvivikId, Collection<int>, string> free = (act, set) => (da.GetTrackingActivityIdFreeMode(project, act, set) ?? (object)"none").ToString();
            // A1 with no set finds I2, not I1, which has another set and comes first. The guided
            // lookup is False because I3 has another set. A2 with {0, 1} matches I4's key, and A2
            // with {5, 7} matches nothing.
            DataAccessDomain.Result(new[]
            {
                free(activity, null),
                da.TrackingActivityExistsGuidedMode(project, new SelvivikId("PATH"), new SelvivikId("SEQ"), new SelvivikId("CELL"), activity, null).ToString(),
                free(new SelvivikId("A2"), new Collection<int> { 0, 1 }),
                free(new SelvivikId("A2"), new Collection<int> { 5, 7 }),
            });
        }

        [Fact]
        public void TrackingItemsAreFoundOnlyForTheirOwnSubactivitySet()
        {
            Assert.Equal(new[] { "I2", "False", "I4", "none" }, _fixture.Run<string[]>(FindTrackingItemsOfTheSubactivitySet));
        }

        private static void WriteFreeModeConfiguration()
        {
            // The ProductSettings setting has no trailing slash.
            string folder = Paths.WebSite(true) + "ProductSettings";
            Directory.CreateDirectory(folder);
            bool added = DaGeneralFactory.CreateFactory().AddFreeModeConfiguration(new SelvivikId("P1"), new FreeModeConfiguration());
            bool inFolder = File.Exists(folder + "\\P1.xml");
            // The file and folder are removed before Result. Directory.Delete without recursion
            // would throw if anything else were left in the folder.
            File.Delete(folder + "\\P1.xml");
            Directory.Delete(folder);
            DataAccessDomain.Result(added + "," + inFolder);
        }

        [Fact]
        public void FreeModeConfigurationIsWrittenInTheProductSettingsFolder()
        {
            Assert.Equal("True,True", _fixture.Run<string>(WriteFreeModeConfiguration));
        }

        private static void LookUpStrings()
        {
            DaSql sql = new DaSql();
            sql.Execute("DELETE FROM p_languages_alternatives");
            // fr-CA has one alternative, fr-FR. The expected chain ends with en-US and en-GB, so
            // these come from the default languages rather than from this table.
            sql.Execute("INSERT INTO p_languages_alternatives (languageID, alternative_languageId, language_order) VALUES ('fr-CA', 'fr-FR', 1)");
            DataAccessDomain.Result(new[]
            {
                string.Join(",", FallbackLanguages.Instance.GetFallbackTranslationLanguagesWithFallbacksToDefaultLanguages("fr-CA")),
                Strings.Instance.GetString("STR_CAR", "fr-CA"),
                Strings.Instance.GetString("STR_HELLO", "fr-CA"),
                LocalizationUtility.GetResourceString("STR_ONLY_EN", "fr-CA"),
                LocalizationUtility.GetResourceString("STR_NONE", "fr-CA"),
            });
        }

        [Fact]
        public void StringsComeFromTheLanguageThenItsFallbacksThenTheDefaultsElseTheKey()
        {
            // Written from the test's domain into the temporary root that the job's domain uses as
            // ServerPhysicalPath. The files stay until the fixture is disposed.
            _fixture.WriteResources("fr-CA", "STR_CAR", "Char");
            _fixture.WriteResources("fr-FR", "STR_HELLO", "Bonjour", "STR_CAR", "Voiture");
            _fixture.WriteResources("en-US", "STR_ONLY_EN", "Only in English");
            Assert.Equal(new[] { "fr-CA,fr-FR,en-US,en-GB", "Char", "Bonjour", "Only in English", "STR_NONE" },
                         _fixture.Run<string[]>(LookUpStrings));
        }
    }
}
