namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
    using Selvivik.TellMeMore.BusinessData.Administration;
    using Selvivik.TellMeMore.DataAccess.Core;
    using System.Data.Common;
    using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
    using Selvivik.TellMeMore.BusinessData.Export;

    /// <summary>
    /// Factory pattern for interface IDaAdministrativeGroup
    /// </summary>
    public static class DaAdministrativeGroupFactory
    {
        /// <summary>
        /// Return an instance of IDaAdministrativeGroup (without transaction capability)
        /// </summary>
        /// <returns>An instance of IDaAdministrativeGroup</returns>
        public static IDaAdministrativeGroup CreateFactory()
        {
            // Each call builds a new accessor, so callers never share state between instances.
            return new DaAdministrativeGroup();
        }

        /// <summary>
        /// Return an instance of IDaAdministrativeGroup with a specific transaction capability
        /// </summary>
        /// <returns>An instance of IDaAdministrativeGroup</returns>
        public static IDaAdministrativeGroup CreateFactory(bool needTransaction)
        {
            // The flag is handed straight to the accessor constructor, which decides whether a
            // transaction is used.
            return new DaAdministrativeGroup(needTransaction);
        }

        /// <summary>
        /// Return an instance of IDaAdministrativeGroup with a transaction capability based on a specific existing transaction
        /// </summary>
        /// <param name="reusableTransaction">The existing transaction to use</param>
        /// <returns>An instance of IDaAdministrativeGroup</returns>
        public static IDaAdministrativeGroup CreateFactory(DbTransaction reusableTransaction)
        {
            // The accessor runs its commands inside the caller's transaction, so commit and
            // rollback stay with the caller.
            return new DaAdministrativeGroup(reusableTransaction);
        }
    }
}
