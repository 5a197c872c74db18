using System.Data.Common;

namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
    /// <summary>
    /// Factory for interface IDaClientDetailedTrackingExtendedParameters
    /// </summary>
    public static class DaClientDetailedTrackingExtendedParametersFactory
    {
        /// <summary>
        /// Return an instance of IDaClientDetailedTrackingExtendedParameters without transaction capabilities
        /// </summary>
        /// <returns>An instance of IDaClientDetailedTrackingExtendedParameters</returns>
        public static IDaClientDetailedTrackingExtendedParameters CreateFactory()
        {
            // Each call builds a new accessor without a transaction.
            return new DaClientDetailedTrackingExtendedParameters();
        }

        /// <summary>
        /// Return an instance of IDaClientDetailedTrackingExtendedParameters with a specific transaction capabilitiy
        /// </summary>
        /// <returns>An instance of IDaClientDetailedTrackingExtendedParameters</returns>
        public static IDaClientDetailedTrackingExtendedParameters CreateFactory(bool needTransaction)
        {
            // The flag is handed straight to the accessor constructor, which decides whether a
            // transaction is used.
            return new DaClientDetailedTrackingExtendedParameters(needTransaction);
        }

        /// <summary>
        /// Return an instance of IDaClientDetailedTrackingExtendedParameters with a specific transaction capabilities based on a specific existing transaction
        /// </summary>
        /// <param name="reusableTransaction">The existing transaction to use</param>
        /// <returns>An instance of IDaClientDetailedTrackingExtendedParameters</returns>
        public static IDaClientDetailedTrackingExtendedParameters CreateFactory(DbTransaction reusableTransaction)
        {
            // The accessor runs its commands inside the caller's transaction, so commit and
            // rollback stay with the caller.
            return new DaClientDetailedTrackingExtendedParameters(reusableTransaction);
        }
    }
}
