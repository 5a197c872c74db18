// Stand-in for System.Data.SqlServerCe.SqlCeEngine, written from its callers
// (Selvivik.TellMeMore.DataAccess Update compacts the database into a new file). Compact
// writes a defragmented copy of the SQLite database to the file of the destination
// connection string (VACUUM INTO).
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeEngine : IDisposable
    {
        private readonly string _connectionString;

        public SqlCeEngine(string connectionString)
        {
            _connectionString = connectionString;
        }

        public void Compact(string destinationConnectionString)
        {
            string destination = SqlCeConnection.DataSourceOf(destinationConnectionString);
            if (string.IsNullOrEmpty(destination))
            {
                throw new ArgumentException("The destination connection string has no Data Source.");
            }

            using (SqlCeConnection source = new SqlCeConnection(_connectionString))
            {
                source.Open();
                using (SqliteCommand cmd = new SqliteCommand("VACUUM INTO @destination", source.Inner))
                {
                    cmd.Parameters.Add(new SqliteParameter("@destination", destination));
                    try
                    {
                        cmd.ExecuteNonQuery();
                    }
                    catch (SqliteException ex)
                    {
                        throw new SqlCeException("The database cannot be compacted into " + destination + ". " + ex.Message, ex);
                    }
                }
            }
        }

        public void Dispose()
        {
        }
    }
}
