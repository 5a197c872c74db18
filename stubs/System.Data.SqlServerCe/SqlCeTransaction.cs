// Stand-in for System.Data.SqlServerCe.SqlCeTransaction, written from its callers
// (Selvivik.TellMeMore.DataAccess.Core DaTool): a SQLite transaction on the connection behind
// the SqlCeConnection.
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// Wraps the SQLite transaction that SqlCeConnection begins, passing Commit and Rollback
    /// through and rethrowing SQLite errors as SqlCeException. Disposing it disposes only that
    /// transaction, not the connection.
    /// </summary>
    public sealed class SqlCeTransaction : DbTransaction
    {
        private readonly SqlCeConnection _connection;
        private readonly SqliteTransaction _inner;

        internal SqlCeTransaction(SqlCeConnection connection, SqliteTransaction inner)
        {
            _connection = connection;
            _inner = inner;
        }

        internal SqliteTransaction Inner
        {
            get { return _inner; }
        }

        public override IsolationLevel IsolationLevel
        {
            get { return _inner.IsolationLevel; }
        }

        protected override DbConnection DbConnection
        {
            get { return _connection; }
        }

        public override void Commit()
        {
            try
            {
                _inner.Commit();
            }
            catch (SqliteException ex)
            {
                throw new SqlCeException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Commits; SQLite has no deferred flush, so every mode commits the same way.
        /// </summary>
        public void Commit(CommitMode mode)
        {
            Commit();
        }

        public override void Rollback()
        {
            try
            {
                _inner.Rollback();
            }
            catch (SqliteException ex)
            {
                throw new SqlCeException(ex.Message, ex);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _inner.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
