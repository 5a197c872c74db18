// Stand-in for System.Data.SqlServerCe.SqlCeConnection, written from its callers
// (Selvivik.TellMeMore.DataAccess.Core DaTool, SqlCeConnectionPool;
// Selvivik.TellMeMore.DataAccess Update). It opens the file named by "Data Source" as a SQLite
// database through Mono.Data.Sqlite. Like SQL CE, it does not create a missing file. The SQL CE
// password (file encryption) and tuning keys are not handed on: the plain libsqlite3 has no
// encryption.
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeConnection : DbConnection
    {
        private string _connectionString = string.Empty;
        private SqliteConnection _inner;

        public SqlCeConnection()
        {
        }

        public SqlCeConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        /// <summary>The SQLite connection behind this one (null until opened).</summary>
        internal SqliteConnection Inner
        {
            get { return _inner; }
        }

        public override string ConnectionString
        {
            get { return _connectionString; }
            set { _connectionString = value ?? string.Empty; }
        }

        public override string Database
        {
            get { return string.Empty; }
        }

        public override string DataSource
        {
            get { return DataSourceOf(_connectionString); }
        }

        public override string ServerVersion
        {
            get { return _inner != null ? _inner.ServerVersion : string.Empty; }
        }

        public override ConnectionState State
        {
            get { return _inner != null ? _inner.State : ConnectionState.Closed; }
        }

        public override void Open()
        {
            if (State == ConnectionState.Open)
            {
                throw new InvalidOperationException("The connection is already open.");
            }

            string file = DataSourceOf(_connectionString);
            if (string.IsNullOrEmpty(file))
            {
                throw new ArgumentException("The connection string has no Data Source.");
            }

            try
            {
                _inner = new SqliteConnection(SqliteConnectionString(file));
                _inner.Open();
            }
            catch (SqliteException ex)
            {
                _inner = null;
                throw new SqlCeException("The database file cannot be opened: " + file + ". " + ex.Message, ex);
            }
        }

        public override void Close()
        {
            if (_inner != null)
            {
                _inner.Close();
            }
        }

        public override void ChangeDatabase(string databaseName)
        {
            throw new NotSupportedException("SQL Server Compact has one database per file.");
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            if (State != ConnectionState.Open)
            {
                throw new InvalidOperationException("The connection is not open.");
            }

            try
            {
                return new SqlCeTransaction(this, _inner.BeginTransaction());
            }
            catch (SqliteException ex)
            {
                throw new SqlCeException(ex.Message, ex);
            }
        }

        protected override DbCommand CreateDbCommand()
        {
            return new SqlCeCommand(null, this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _inner != null)
            {
                _inner.Dispose();
                _inner = null;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The file named by "Data Source" in a SQL CE connection string; quotes and spaces around
        /// it are dropped.
        /// </summary>
        internal static string DataSourceOf(string connectionString)
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder.ConnectionString = connectionString ?? string.Empty;

            object value;
            if (builder.TryGetValue("Data Source", out value) && value != null)
            {
                // The callers build Windows paths; off Windows the separators are turned into the
                // system's, since the native SQLite library opens the path as it is.
                string file = value.ToString().Trim().Trim('\'', '"').Trim();
                if (IO.Path.DirectorySeparatorChar != '\\')
                {
                    file = file.Replace('\\', IO.Path.DirectorySeparatorChar);
                }

                return file;
            }

            return string.Empty;
        }

        internal static string SqliteConnectionString(string file)
        {
            SqliteConnectionStringBuilder builder = new SqliteConnectionStringBuilder();
            builder.DataSource = file;
            builder.FailIfMissing = true;
            return builder.ConnectionString;
        }
    }
}
