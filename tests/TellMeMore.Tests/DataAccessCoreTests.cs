/*
 * Exercises the shared data-access helpers through DaNote, a small class built like the production
 * data-access classes, under MySQL and SQL CE configurations. For each database kind, Domains
 * writes a temporary configuration file and creates an AppDomain on it. It then runs a static job
 * there and returns the job's value through the domain's "result" data slot. MySqlDomain creates
 * the notes table once per test class, and each MySQL test empties it first; the SQL CE test
 * builds and removes its own domain and database file. DaToolRuleTests call the static conversion
 * rules directly, with no domain.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.DataAccess.Core.DataType;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.Types;
using TellMeMore.Tests.DataAccess;
using Xunit;

namespace TellMeMore.Tests.DataAccessCore
{
    /// <summary>A row of the test table.</summary>
    [Serializable]
    public class Note
    {
        public string Id;
        public string Text;
        public int Rank;
    }

    /// <summary>
    /// A data-access class written the way the Da* classes of Selvivik.TellMeMore.DataAccess are: DaTool's
    /// connection, query, parameter and execution helpers, '@' parameters, IDaDataReader for reading back.
    /// </summary>
    public class DaNote : DaSql, IDaDataReader<Note>
    {
        /// <summary>
        /// Ordered by rank, so SelectAll and the paged read give notes in rank order: rank 1 before
        /// rank 2 whatever the insert order.
        /// </summary>
        private const string SELECTALL = @"SELECT note_id, note_text, note_rank FROM t_test_notes ORDER BY note_rank";
        private const string SELECTBYID = @"SELECT note_id, note_text, note_rank FROM t_test_notes WHERE note_id = @note_id";
        private const string INSERT = @"INSERT INTO t_test_notes(note_id, note_text, note_rank) VALUES(@note_id, @note_text, @note_rank)";
        private const string COUNT = @"SELECT COUNT(*) FROM t_test_notes";

        /// <summary>
        /// Three ways to build: on its own connections, opening a transaction that later calls on
        /// it share (true), or joining another object's open transaction.
        /// </summary>
        public DaNote() { }
        public DaNote(bool requiredTransaction) : base(requiredTransaction) { }
        public DaNote(DbTransaction currentTransaction) : base(currentTransaction) { }

        /// <summary>The last connection this object worked on.</summary>
        public DbConnection LastConnection;

        public void Add(Note note)
        {
            DbConnection db = null;
            try
            {
                // The connection is remembered so a test can check its state after the transaction
                // has ended.
                db = LastConnection = SelectAndOpenConnection();
                using (DbCommand cmd = DefineQuery(db, INSERT))
                {
                    cmd.Parameters.Add(BuildSqlParameter("note_id", DbType.String, note.Id));
                    cmd.Parameters.Add(BuildSqlParameter("note_text", DbType.String, note.Text));
                    cmd.Parameters.Add(BuildSqlParameter("note_rank", DbType.Int32, note.Rank));
                    // Anything other than exactly one affected row is reported as a
                    // record-not-found error.
                    if (ExecuteNonQuery(cmd) != 1)
                    {
                        throw new DataAccessRecordNotFoundException("Unable to add the note");
                    }
                }
            }
            finally
            {
                // Runs on success and on failure; if opening failed, db is still null when it is
                // passed here.
                CloseDBConnection(db);
            }
        }

        public int Count()
        {
            DbConnection db = null;
            try
            {
                db = SelectAndOpenConnection();
                using (DbCommand cmd = DefineQuery(db, COUNT))
                {
                    return ExecuteScalar(cmd);
                }
            }
            finally
            {
                CloseDBConnection(db);
            }
        }

        /// <summary>The number of notes on the given page of all notes, cut by DaTool's paged read.</summary>
        public int CountPage(int page, int pageSize)
        {
            DbConnection db = null;
            try
            {
                db = SelectAndOpenConnection();
                using (DbCommand cmd = DefineQuery(db, SELECTALL))
                {
                    // The page number and size go to the paged read; a null view counts as zero
                    // notes.
                    DataView dv = ExecuteDataView(cmd, page, pageSize);
                    return dv == null ? 0 : dv.Count;
                }
            }
            finally
            {
                CloseDBConnection(db);
            }
        }

        /// <summary>
        /// Implemented explicitly, so callers reach SelectAll and LoadById only through an
        /// IDaDataReader&lt;Note&gt; reference, as the tests cast.
        /// </summary>
        Collection<Note> IDaDataReader<Note>.SelectAll()
        {
            Collection<Note> notes = new Collection<Note>();
            DbConnection db = null;
            try
            {
                db = SelectAndOpenConnection();
                using (DbCommand cmd = DefineQuery(db, SELECTALL))
                {
                    DataView dv = ExecuteDataView(cmd);
                    // A null view yields an empty collection instead of an exception.
                    if (dv != null)
                    {
                        foreach (DataRowView row in dv)
                        {
                            notes.Add(Map(row.Row));
                        }
                    }
                }
            }
            finally
            {
                CloseDBConnection(db);
            }
            return notes;
        }

        Note IDaDataReader<Note>.LoadById(SelvivikId id)
        {
            DbConnection db = null;
            try
            {
                db = SelectAndOpenConnection();
                using (DbCommand cmd = DefineQuery(db, SELECTBYID))
                {
                    cmd.Parameters.Add(BuildSqlParameter("note_id", DbType.String, id.ToString()));
                    DataRow dr = ExecuteDataRow(cmd);
                    // No row: the same exception type Add uses, with the missing id in its
                    // message.
                    if (dr == null)
                    {
                        throw new DataAccessRecordNotFoundException("Unable to find the note " + id);
                    }
                    return Map(dr);
                }
            }
            finally
            {
                CloseDBConnection(db);
            }
        }

        private static Note Map(DataRow dr)
        {
            // Every column is read as text first. A database null gives an empty string for Text,
            // as the expected empty text of n1 shows, and the rank goes through GetIntValue, which
            // reads empty as 0.
            return new Note { Id = dr["note_id"].ToString(), Text = dr["note_text"].ToString(), Rank = GetIntValue(dr["note_rank"].ToString()) };
        }
    }

    /// <summary>
    /// DaConnection reads DatabaseType once per process, so each database kind runs in an
    /// AppDomain of its own, whose configuration file names it as web.config/app.config would.
    /// The code to run is a static method, and its result comes back through the domain's data.
    /// </summary>
    internal static class Domains
    {
        public const string MySqlVariable = "TMM_TEST_MYSQL";
        /// <summary>
        /// Used when TMM_TEST_MYSQL is unset or empty.
        /// </summary>
        public const string MySqlDefault = "server=127.0.0.1;port=3306;database=tmm_test;uid=tmm;pwd=tmm;";

        /// <summary>
        /// Writes a .config under a unique temp name holding the section declarations, the
        /// appSettings entries, the SelvivikDatabase connection string unless it is null, and the
        /// extra section settings. It then creates a domain that loads assemblies from this
        /// domain's base directory and reads that file. The caller owns the file: RunOnce and
        /// ProductDomain delete it, Run does not.
        /// </summary>
        public static AppDomain Create(string name, string appSettings, string connectionString, string sections = "", string sectionSettings = "")
        {
            string config = Path.Combine(Path.GetTempPath(), name + "-" + Guid.NewGuid().ToString("N") + ".config");
            File.WriteAllText(config,
                "<?xml version=\"1.0\"?><configuration><configSections>" + sections + "</configSections><appSettings>" + appSettings + "</appSettings>" +
                (connectionString == null ? string.Empty :
                    "<connectionStrings><add name=\"SelvivikDatabase\" connectionString=\"" + connectionString + "\"/></connectionStrings>") +
                sectionSettings + "</configuration>");
            AppDomainSetup setup = new AppDomainSetup
            {
                ApplicationBase = AppDomain.CurrentDomain.BaseDirectory,
                ConfigurationFile = config,
            };
            return AppDomain.CreateDomain(name, null, setup);
        }

        public static T Run<T>(AppDomain domain, CrossAppDomainDelegate job)
        {
            // Cleared first, so a job that never calls Result yields null instead of the previous
            // job's value.
            domain.SetData("result", null);
            // Runs the job synchronously inside the target domain; the value is read back only
            // after the job returns.
            domain.DoCallBack(job);
            return (T)domain.GetData("result");
        }

        /// <summary>Runs the job in the domain, then unloads it and deletes its configuration file.</summary>
        public static T RunOnce<T>(AppDomain domain, CrossAppDomainDelegate job)
        {
            // Read before the try, because an unloaded domain's setup information can no longer be
            // read in the finally.
            string config = domain.SetupInformation.ConfigurationFile;
            try
            {
                return Run<T>(domain, job);
            }
            finally
            {
                AppDomain.Unload(domain);
                File.Delete(config);
            }
        }

        public static void Result(object value)
        {
            // Called from inside a job, so it writes to the domain the job runs in, the one Run
            // reads from afterwards.
            AppDomain.CurrentDomain.SetData("result", value);
        }
    }

    public sealed class MySqlDomain : IDisposable
    {
        public readonly AppDomain Domain;

        /// <summary>
        /// The domain lives for the whole test class; its table is dropped and created once, at the
        /// start.
        /// </summary>
        public MySqlDomain()
        {
            string cs = Environment.GetEnvironmentVariable(Domains.MySqlVariable);
            Domain = Domains.Create("mysql",
                "<add key=\"DatabaseType\" value=\"MySql\"/><add key=\"ApplicationExecution\" value=\"DevMode\"/>",
                string.IsNullOrEmpty(cs) ? Domains.MySqlDefault : cs);
            Domain.DoCallBack(CreateTable);
        }

        private static void CreateTable()
        {
            DaNote da = new DaNote();
            // Dropping first keeps a table left by an earlier run from making CREATE TABLE fail.
            da.Execute("DROP TABLE IF EXISTS t_test_notes");
            da.Execute("CREATE TABLE t_test_notes (note_id VARCHAR(36) PRIMARY KEY, note_text VARCHAR(200) NULL, note_rank INT NOT NULL) ENGINE=InnoDB");
        }

        public void Dispose()
        {
            AppDomain.Unload(Domain);
        }
    }

    /// <summary>
    /// DaTool against MariaDB (DatabaseType=MySql). The connection string is the
    /// SelvivikDatabase one, from TMM_TEST_MYSQL or the 127.0.0.1 default.
    /// </summary>
    public class MySqlDaToolTests : IClassFixture<MySqlDomain>
    {
        private readonly AppDomain _domain;

        public MySqlDaToolTests(MySqlDomain fixture)
        {
            _domain = fixture.Domain;
        }

        private static void Clear()
        {
            // Each MySQL test starts by emptying the table, since all tests of the class share one
            // domain and one table.
            new DaNote().Execute("DELETE FROM t_test_notes");
        }

        [Fact]
        public void AddThenReadBackThroughIDaDataReader()
        {
            string[] rows = Domains.Run<string[]>(_domain, () =>
            {
                Clear();
                DaNote da = new DaNote();
                // The text holds an '@' and a quote: values travel as parameters, not in the SQL.
                da.Add(new Note { Id = "n2", Text = "b@x 'q'", Rank = 2 });
                // A null text is stored as a database null and read back as an empty string, hence
                // the third expected value.
                da.Add(new Note { Id = "n1", Text = null, Rank = 1 });
                IDaDataReader<Note> reader = new DaNote();
                // Rank order puts n1 (rank 1) first, though it was added second.
                Collection<Note> all = reader.SelectAll();
                Note one = reader.LoadById(new SelvivikId("n2"));
                Domains.Result(new[]
                {
                    all.Count + ":" + all[0].Id + "," + all[1].Id,
                    one.Text,
                    all[0].Text,
                    da.Count().ToString(CultureInfo.InvariantCulture),
                    DaTool.DatabaseType.ToString(),
                });
            });

            // Expected: two rows in rank order, the quoted text unchanged, the null text as empty,
            // a count of 2 and the configured database type.
            Assert.Equal(new[] { "2:n1,n2", "b@x 'q'", string.Empty, "2", "MySql" }, rows);
        }

        [Fact]
        public void LoadByIdOfAMissingRowThrowsRecordNotFound()
        {
            string error = Domains.Run<string>(_domain, () =>
            {
                Clear();
                try
                {
                    ((IDaDataReader<Note>)new DaNote()).LoadById(new SelvivikId("none"));
                    Domains.Result("no exception");
                }
                catch (DataAccessRecordNotFoundException ex)
                {
                    Domains.Result(ex.GetType().Name);
                }
            });

            Assert.Equal("DataAccessRecordNotFoundException", error);
        }

        [Fact]
        public void SqlErrorIsWrappedInDataAccessException()
        {
            string error = Domains.Run<string>(_domain, () =>
            {
                try
                {
                    // An unknown table makes the driver fail; the helper must rethrow as
                    // DataAccessException and keep the driver's exception as its inner exception.
                    new DaNote().Execute("INSERT INTO t_no_such_table VALUES(1)");
                    Domains.Result("no exception");
                }
                catch (DataAccessException ex)
                {
                    Domains.Result(ex.GetType().Name + "|" + ex.InnerException.GetType().Name);
                }
            });

            Assert.Equal("DataAccessException|MySqlException", error);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void TransactionSharedByTwoDaObjectsCommitsOrRollsBackBoth(bool commit)
        {
            // The first method group is cast, so the conditional has one delegate type for both
            // branches.
            string result = Domains.Run<string>(_domain, commit ? (CrossAppDomainDelegate)Commit : Rollback);

            // After commit or rollback the transaction's connection is closed again.
            Assert.Equal(commit ? "2|Closed" : "0|Closed", result);
        }

        private static void Commit()
        {
            TwoWritesInOneTransaction(true);
        }

        private static void Rollback()
        {
            TwoWritesInOneTransaction(false);
        }

        private static void TwoWritesInOneTransaction(bool commit)
        {
            Clear();
            DaNote first = new DaNote(true);
            // DaNote(true) opens a transaction, and its Add runs on that transaction's connection,
            // which is recorded in LastConnection.
            first.Add(new Note { Id = "t1", Text = "first", Rank = 1 });
            // A second DA object joins the open transaction, as DaPupil hands its
            // CurrentTransaction to DaUserAccount.
            DaNote second = new DaNote(first.CurrentTransaction);
            second.Add(new Note { Id = "t2", Text = "second", Rank = 2 });
            // Taken after both writes; its state is read again once the transaction has ended.
            DbConnection connection = first.LastConnection;
            if (commit)
            {
                first.CommitTransaction();
            }
            else
            {
                first.RollbackTransaction();
            }

            // Counted by a fresh DaNote outside the transaction: 2 after commit, 0 after rollback.
            // The old connection reads Closed either way.
            Domains.Result(new DaNote().Count() + "|" + connection.State);
        }
    }

    /// <summary>
    /// DaTool in the desktop mode (DatabaseType=SqlCE, ApplicationExecution=ReadOnlySolution):
    /// tmm.sdf under the user's local application data, through the SQL CE stand-in (SQLite).
    /// </summary>
    public class SqlCeDaToolTests
    {
        private const string ProductId = "TmmTestsDataAccessCore";

        [Fact]
        public void AddThenReadBackFromTheUserDatabase()
        {
            // Builds LocalApplicationData/Selvivik/<ProductID>/db/tmm.sdf, the folder the
            // ProductID setting below points the desktop mode to.
            string db = Path.Combine(Path.Combine(Path.Combine(Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Selvivik"), ProductId), "db"), "tmm.sdf");
            Directory.CreateDirectory(Path.GetDirectoryName(db));
            // SQL CE opens only an existing database; an empty file is an empty SQLite database.
            File.WriteAllBytes(db, new byte[0]);
            // A null connection string leaves out the connectionStrings element entirely.
            AppDomain domain = Domains.Create("sqlce",
                "<add key=\"DatabaseType\" value=\"SqlCE\"/><add key=\"ApplicationExecution\" value=\"ReadOnlySolution\"/>" +
                "<add key=\"ProductID\" value=\"" + ProductId + "\"/>", null);
            try
            {
                string[] rows = Domains.Run<string[]>(domain, () =>
                {
                    DaNote da = new DaNote();
                    da.Execute("CREATE TABLE t_test_notes (note_id NVARCHAR(36) PRIMARY KEY, note_text NVARCHAR(200), note_rank INT NOT NULL)");
                    // One note goes in through a committed transaction and the other without one,
                    // so both write paths must land in the same file.
                    DaNote inTransaction = new DaNote(true);
                    inTransaction.Add(new Note { Id = "c2", Text = "deux", Rank = 2 });
                    inTransaction.CommitTransaction();
                    da.Add(new Note { Id = "c1", Text = "un", Rank = 1 });
                    // Rank order gives "un" (rank 1) before "deux" (rank 2), though "deux" was
                    // written first.
                    Collection<Note> all = ((IDaDataReader<Note>)da).SelectAll();
                    // The SQL CE texts have no paging: the page is cut from all rows, and page 2 of 2 rows is empty.
                    Domains.Result(new[] { all.Count + ":" + all[0].Text + "," + all[1].Text, da.Count().ToString(CultureInfo.InvariantCulture),
                                           da.CountPage(1, 20) + "," + da.CountPage(2, 20) });
                });

                // Page 1 of size 20 holds both rows and page 2 none, so the counts read "2,0".
                Assert.Equal(new[] { "2:un,deux", "2", "2,0" }, rows);
            }
            finally
            {
                AppDomain.Unload(domain);
                // Deletes the product's folder, two levels above tmm.sdf, with everything under
                // it.
                Directory.Delete(Path.GetDirectoryName(Path.GetDirectoryName(db)), true);
            }
        }
    }

    /// <summary>The conversion rules the Da* classes map their rows with.</summary>
    public class DaToolRuleTests
    {
        /// <summary>
        /// Trace for page 3 of size 20: both kinds start at (3 − 1) × 20 = 40. SqlServer ends at 40
        /// + 20 − 1 = 59, the page's last row, while MySql gives the size 20 as its end. Page 0
        /// with size 0 on MySql still gives "0" and "20".
        /// </summary>
        [Theory]
        [InlineData(SelvivikDatabaseType.SqlServer, 3, 20, "40", "59")]
        [InlineData(SelvivikDatabaseType.MySql, 3, 20, "40", "20")]
        [InlineData(SelvivikDatabaseType.MySql, 0, 0, "0", "20")]
        public void PagingGivesTheRowRangeOfEachDatabase(SelvivikDatabaseType type, int page, int size, string start, string end)
        {
            Paging paging = new Paging(type, page, size);

            Assert.Equal(start, paging.StartSqlItem);
            Assert.Equal(end, paging.EndSqlItem);
        }

        /// <summary>
        /// Null and empty both read as 0; digit strings parse normally.
        /// </summary>
        [Theory]
        [InlineData(null, 0)]
        [InlineData("", 0)]
        [InlineData("42", 42)]
        public void GetIntValueReadsEmptyAsZero(string text, int expected)
        {
            Assert.Equal(expected, DaTool.GetIntValue(text));
        }

        [Fact]
        public void GetIntValueRejectsText()
        {
            // A decimal string is rejected with DataAccessException, not rounded.
            Assert.Throws<DataAccessException>(() => DaTool.GetIntValue("4.5"));
        }

        [Fact]
        public void StoredDateIsReadInTheDatabaseCulture()
        {
            // No DbServerCulture setting here: dates stored as text are read in the invariant
            // culture, whatever the thread's culture.
            CultureInfo before = CultureInfo.CurrentCulture;
            try
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("fr-FR");
                // Under fr-FR a culture-sensitive parse would read 03/04 as 3 April; the expected
                // value is 4 March, month first, as the invariant culture reads it.
                Assert.Equal(new DateTime(2011, 3, 4, 5, 6, 7), DaTool.TransformToValidDateFormat("03/04/2011 05:06:07"));
            }
            finally
            {
                // Restored in the finally, so other tests on this thread keep their original
                // culture.
                System.Threading.Thread.CurrentThread.CurrentCulture = before;
            }
        }
    }
}
