using System.Data.Common;
using Selvivik.TellMeMore.DataAccess.SystemCore;

namespace Selvivik.TellMeMore.DataAccess.Users
{
    /// <summary>
    /// This class provides a Factory that will controls insert, update or delete operations
    /// </summary>
    public static class DaHostAdministratorFactory
    {
        /// <summary>
        /// This function returns an IDaHostAdministrator instance that corresponds to the storage.
        /// </summary>
        /// <returns>
        /// An IDaHostAdministrator interface.
        /// </returns>
        public static IDaHostAdministrator CreateFactory()
        {
            return new DaHostAdministrator();
        }

        /// <summary>
        /// This function returns an IDaHostAdministrator instance that corresponds to the storage.
        /// </summary>
        /// <param name="needTransaction">
        /// Indicates if all high level functions should create or not a transaction before operating.
        /// </param>
        /// <returns>
        /// An IDaHostAdministrator interface.
        /// </returns>
        public static IDaHostAdministrator CreateFactory(bool needTransaction)
        {
            return new DaHostAdministrator(needTransaction);
        }

        /// <summary>
        /// This function returns an IDaHostAdministrator instance that corresponds to the storage.
        /// </summary>
        /// <param name="reusableTransaction">
        /// A DbTransaction executed by another class that will define the scope of the transaction
        /// of this class; if this argument is null, all high level functions should create their
        /// own transaction before operating.
        /// </param>
        /// <returns>
        /// An IDaHostAdministrator interface.
        /// </returns>
        public static IDaHostAdministrator CreateFactory(DbTransaction reusableTransaction)
        {
            return new DaHostAdministrator(reusableTransaction);
        }
    }
}
