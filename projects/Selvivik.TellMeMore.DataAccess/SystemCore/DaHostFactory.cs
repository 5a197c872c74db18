using System.Data.Common;

namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
    /// <summary>
    /// Static factory for IDaHost, so that callers depend on the interface rather than on DaHost;
    /// each overload selects one of the DaHost constructors.
    /// </summary>
    public static class DaHostFactory
    {
        /// <summary>
        /// Creates instance of IDaHost
        /// </summary>
        /// <returns>
        /// Instance of IDaHost
        /// </returns>
        public static IDaHost CreateFactory()
        {
            return new DaHost();
        }

        /// <summary>
        /// Creates instance of IDaHost
        /// </summary>
        /// <param name="needTransaction"></param>
        /// <returns>
        /// Instance of IDaHost
        /// </returns>
        public static IDaHost CreateFactory(bool needTransaction)
        {
            // A fresh instance is built on every call, and nothing is cached or shared between
            // callers.
            return new DaHost(needTransaction);
        }

        /// <summary>
        /// Creates instance of IDaHost
        /// </summary>
        /// <param name="reusableTransaction">transaction used by the factory</param>
        /// <returns>
        /// Instance of IDaHost
        /// </returns>
        public static IDaHost CreateFactory(DbTransaction reusableTransaction)
        {
            // The given transaction is handed to DaHost as it is, so its work takes part in the
            // caller's transaction.
            return new DaHost(reusableTransaction);
        }
    }
}
