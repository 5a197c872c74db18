using System.Data.Common;

namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
    /// <summary>
    /// Factory for interface IDaClientDetailedTrackingParameters
    /// </summary>
    public static class DaClientDetailedTrackingParametersFactory
    {
        /// <summary>
        /// Return an instance of IDaClientDetailedTrackingParameters without specific transaction capability
        /// </summary>
        /// <returns>An instance of IDaClientDetailedTrackingParameters</returns>
        public static IDaClientDetailedTrackingParameters CreateFactory()
        {
            // Each call builds a new accessor without a transaction.
            return new DaClientDetailedTrackingParameters();
        }

        /// <summary>
        /// Return an instance of IDaClientDetailedTrackingParameters with a transaction capabilitie
        /// </summary>
        /// <returns>An instance of IDaClientDetailedTrackingParameters</returns>
        public static IDaClientDetailedTrackingParameters CreateFactory(bool needTransaction)
        {
            // The flag is handed straight to the accessor constructor, which decides whether a
            // transaction is used.
            return new DaClientDetailedTrackingParameters(needTransaction);
        }

        /// <summary>
        /// Return an instance of IDaClientDetailedTrackingParameters with a transaction capability bsed on a specific existing transaction
        /// </summary>
        /// <param name="reusableTransaction">The existing transaction to use</param>
        /// <returns>An instance of IDaClientDetailedTrackingParameters</returns>
        public static IDaClientDetailedTrackingParameters CreateFactory(DbTransaction reusableTransaction)
        {
            // The accessor runs its commands inside the caller's transaction, so commit and
            // rollback stay with the caller.
            return new DaClientDetailedTrackingParameters(reusableTransaction);
        }
    }
}
