using System.Data.Common;

namespace Selvivik.TellMeMore.DataAccess.Core
{
    /// <summary>
    /// Transaction contract
    /// The TransactionService will use objects implementing this contracts
    /// to commit/rollback actions.
    /// </summary>
    public interface IDaTransaction
    {
        /// <summary>
        /// Property to determine which type of database is in use
        /// </summary>
        DataType.SelvivikDatabaseType TypeOfDatabase { get; }
        /// <summary>
        /// Property to validate a transaction
        /// </summary>
        DbTransaction CurrentTransaction { get; set; }

        /// <summary>
        /// Property to validate if a transaction is required
        /// </summary>
        bool RequiresTransaction { get; set; }

        /// <summary>
        /// Rollback a DB action
        /// </summary>
        void RollbackTransaction();

        /// <summary>
        /// Commit a DB action
        /// </summary>
        void CommitTransaction();
    }
}
