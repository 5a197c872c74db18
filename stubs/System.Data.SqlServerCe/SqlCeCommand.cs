// Stand-in for System.Data.SqlServerCe.SqlCeCommand, written from its callers
// (Selvivik.TellMeMore.DataAccess.Core DaTool, Selvivik.TellMeMore.DataAccess Update). Each
// execution builds a SQLite command on the connection behind the SqlCeConnection, with the
// same text and with the parameters copied over; SQLite takes the "@name" parameters that
// DaTool writes for SQL CE as they are.
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeCommand : DbCommand
    {
        private readonly SqlCeParameterCollection _parameters = new SqlCeParameterCollection();
        private SqlCeConnection _connection;
        private SqlCeTransaction _transaction;
        private string _commandText;
        private CommandType _commandType = CommandType.Text;
        private int _commandTimeout = 30;

        public SqlCeCommand()
        {
        }

        public SqlCeCommand(string commandText, SqlCeConnection connection)
        {
            _commandText = commandText;
            _connection = connection;
        }

        public override string CommandText
        {
            get { return _commandText; }
            set { _commandText = value; }
        }

        public override int CommandTimeout
        {
            get { return _commandTimeout; }
            set { _commandTimeout = value; }
        }

        public override CommandType CommandType
        {
            get { return _commandType; }
            set { _commandType = value; }
        }

        public override bool DesignTimeVisible { get; set; }

        public override UpdateRowSource UpdatedRowSource { get; set; }

        protected override DbConnection DbConnection
        {
            get { return _connection; }
            set { _connection = (SqlCeConnection)value; }
        }

        protected override DbParameterCollection DbParameterCollection
        {
            get { return _parameters; }
        }

        protected override DbTransaction DbTransaction
        {
            get { return _transaction; }
            set { _transaction = (SqlCeTransaction)value; }
        }

        public override void Cancel()
        {
        }

        /// <summary>
        /// Prepare does nothing in this stub, unlike SQL Server Compact, which prepares the command
        /// on its open connection.
        /// </summary>
        public override void Prepare()
        {
        }

        protected override DbParameter CreateDbParameter()
        {
            return new SqlCeParameter();
        }

        public override int ExecuteNonQuery()
        {
            using (SqliteCommand cmd = BuildSqliteCommand())
            {
                try
                {
                    return cmd.ExecuteNonQuery();
                }
                catch (SqliteException ex)
                {
                    throw new SqlCeException(ex.Message, ex);
                }
            }
        }

        public override object ExecuteScalar()
        {
            using (SqliteCommand cmd = BuildSqliteCommand())
            {
                try
                {
                    return cmd.ExecuteScalar();
                }
                catch (SqliteException ex)
                {
                    throw new SqlCeException(ex.Message, ex);
                }
            }
        }

        /// <summary>
        /// The reader is the SQLite one, not the SqlCeDataReader that SQL Server Compact returns,
        /// so a caller casting the result to SqlCeDataReader fails.
        /// </summary>
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            // The SQLite command is not disposed here: the reader still reads through it.
            SqliteCommand cmd = BuildSqliteCommand();
            try
            {
                return cmd.ExecuteReader(behavior);
            }
            catch (SqliteException ex)
            {
                throw new SqlCeException(ex.Message, ex);
            }
        }

        private SqliteCommand BuildSqliteCommand()
        {
            if (_connection == null || _connection.State != ConnectionState.Open)
            {
                throw new InvalidOperationException("The command needs an open connection.");
            }

            // CommandType.TableDirect, which SQL Server Compact accepts as a table name to open,
            // throws here like any type but Text.
            if (_commandType != CommandType.Text)
            {
                throw new NotSupportedException("SQL Server Compact runs text commands only.");
            }

            SqliteCommand cmd = new SqliteCommand(_commandText, _connection.Inner);
            cmd.CommandTimeout = _commandTimeout;
            if (_transaction != null)
            {
                cmd.Transaction = _transaction.Inner;
            }

            foreach (SqlCeParameter parameter in _parameters)
            {
                SqliteParameter p = new SqliteParameter(parameter.ParameterName, parameter.DbType);
                p.Direction = parameter.Direction;
                p.Value = parameter.Value ?? DBNull.Value;
                cmd.Parameters.Add(p);
            }

            return cmd;
        }
    }
}
