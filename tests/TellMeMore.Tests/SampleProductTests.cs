/*
 * Runs the sample product generator into a temporary folder and reads its output back through the
 * site's own code. Because xUnit builds a new instance per test, each test generates its own
 * sample. One test deserialises every activity body from the folder its id names. The other
 * rebuilds the tables that the generated SQL fills inside the shared DataAccessDomain, loads its
 * INSERT rows and reads the learning paths back.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Selvivik.EditorialContent.Exploitation;
using Selvivik.TellMeMore.DataAccess.NavigationModes.GuidedMode;
using Selvivik.Types;
using TellMeMore.Tests.DataAccess;
using Xunit;
using ActivityType = Selvivik.TellMeMore.Types.ActivityType;
using Generator = SampleProduct.Program;

namespace TellMeMore.Tests.SampleProduct
{
    /// <summary>
    /// The sample product generator (tools/SampleProduct) run into a temporary folder, then read back
    /// through the site's own readers.
    /// </summary>
    public class SampleProductTests : IClassFixture<DataAccessDomain>, IDisposable
    {
        private readonly DataAccessDomain _database;
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "sample-" + Guid.NewGuid().ToString("N"));

        public SampleProductTests(DataAccessDomain database)
        {
            _database = database;
            // The sample goes to "sample" and its SQL to "sample-product.sql" in this test's
            // folder; Dispose removes both.
            Generator.Generate(Path.Combine(_dir, "sample"), Path.Combine(_dir, "sample-product.sql"), null, false);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        /// <summary>Each kind is read by its reader in ContentAccessTests, from this generator's output.</summary>
        [Fact]
        public void EveryActivityBodyIsWrittenWhereItsIdPoints()
        {
            string content = Path.Combine(_dir, "sample", "Content");
            // Every activity type of the course has its body in the folder its id names.
            foreach (object[] row in Generator.Activities)
            {
                string id = Generator.ActivityId((ActivityType)row[0]);
                // The id is cut into folder parts: characters 0 to 1 follow "D", 2 to 7 follow "C"
                // and 8 to 11 follow "R", so an id must have at least 12 characters.
                string file = Path.Combine(content, "D" + id.Substring(0, 2), "C" + id.Substring(2, 6), "R" + id.Substring(8, 4), id + ".ai");
                // The second column of each row is the type the file must deserialise to.
                Assert.IsType((Type)row[1], Serializer.DeserializeFromFile(file));
            }
        }

        private static void ReadLearningPath()
        {
            string sql = (string)AppDomain.CurrentDomain.GetData("sql");
            string schema = (string)AppDomain.CurrentDomain.GetData("schema");
            DaSql db = new DaSql();
            // The tables the sample fills, fresh from schema.sql, then the sample's rows.
            foreach (string table in Regex.Matches(sql, @"INSERT INTO (\w+)").Cast<System.Text.RegularExpressions.Match>()
                         .Select(m => m.Groups[1].Value).Concat(new[] { "p_activity_behaviours", "j_cell_activity_behaviours" }).Distinct())
            {
                db.Execute("DROP TABLE IF EXISTS " + table);
                db.Execute(Regex.Match(schema, @"CREATE TABLE " + table + @" \(.*?\n\);", RegexOptions.Singleline).Value);
            }
            // Only lines starting with INSERT are run, so each INSERT must sit on a single line;
            // all other lines are skipped.
            foreach (string line in sql.Split('\n').Where(l => l.StartsWith("INSERT", StringComparison.Ordinal)))
            {
                db.Execute(line);
            }
            IDaLearningContent content = DaLearningContentFactory.CreateFactory();
            Collection<SelvivikId> sequences = content.GetCollectionOfSequences(new SelvivikId("LP0001"));
            // Sequences of LP0001, then the learning paths of course 00001, joined into one string
            // separated by a space.
            DataAccessDomain.Result(string.Join(",", sequences) + " " + string.Join(",", content.GetAllLearningPath(new SelvivikId("00001"))));
        }

        [Fact]
        public void LearningPathOfTheSampleIsReadFromTheDatabase()
        {
            // The generated SQL reaches the job as domain data, because the job runs in the other
            // domain and takes no arguments.
            _database.Domain.SetData("sql", File.ReadAllText(Path.Combine(_dir, "sample-product.sql")));
            Assert.Equal("SEQ0001,SEQ0002 LP0001,LP0002", _database.Run<string>(ReadLearningPath));
        }
    }
}
