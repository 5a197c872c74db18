using System;
using System.Data.Common;
using System.Diagnostics.CodeAnalysis;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;

namespace Selvivik.TellMeMore.DataAccess.Core
{
    /// <summary>
    /// This Class inherited DaTools by design to initialize the Data Access Core.
    /// When creating an instance of the DaTransaction; the constructor should throw a Data Access Exception if it failed
    /// to open the transaction.
    /// </summary>
    public sealed class DaTransaction : DaTool, IDaTransaction
    {
        #region IDaTransaction members

        /// <summary>
        /// Returns the database type held by DaTool, so every transaction reports the process-wide
        /// setting.
        /// </summary>
        DataType.SelvivikDatabaseType IDaTransaction.TypeOfDatabase
        {
            get { return DatabaseType; }
        }

        DbTransaction IDaTransaction.CurrentTransaction
        {
            get { return CurrentTransaction; }
            set { CurrentTransaction = value; }
        }

        /// <summary>
        /// The getter always returns true and the setter ignores its value: an instance of this
        /// class always requires a transaction.
        /// </summary>
        bool IDaTransaction.RequiresTransaction
        {
            get { return true; }
            set { RequiresTransaction = true; }
        }

        void IDaTransaction.CommitTransaction()
        {
#pragma warning disable 0612
            CommitTransaction();
#pragma warning restore 0612
        }

        void IDaTransaction.RollbackTransaction()
        {
#pragma warning disable 0612
            RollbackTransaction();
#pragma warning restore 0612
        }

        #endregion

        /// <summary>
        /// This constructor will start a Transaction on the Database using ADO.NET.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", Justification = "cnx is necessary to crate the Transaction")]
        public DaTransaction()
        {
            // RequiresTransaction is set before SelectAndOpenConnection, so the flag is already in
            // place when the connection is selected and opened.
            try
            {
                RequiresTransaction = true;
                SelectAndOpenConnection();
            }
            catch (DataAccessTransactionException) { throw; }
            catch (DataAccessConnectionException) { throw; }
            catch (DataAccessException) { throw; }
            catch (Exception ex)
            {
                // Any failure that is not already a data access exception is wrapped, so callers
                // only ever see DataAccessTransactionException or another DataAccessException.
                throw new DataAccessTransactionException("Unexpected error while creating the SQL Transaction.", ex);
            }
        }
    }
}
