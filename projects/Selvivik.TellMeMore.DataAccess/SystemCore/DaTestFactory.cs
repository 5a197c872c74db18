using System.Data.Common;

namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
    /// <summary>
    /// DaTest Factory.
    /// </summary>
    public static class DaTestFactory
    {
        /// <summary>
        /// Factory default method (without any transaction - inside a globalscope).
        /// </summary>
        /// <returns>IDaTest without transaction.</returns>
        public static IDaTest CreateFactory()
        {
            // Used for calls inside an ambient scope, where the accessor opens no transaction of
            // its own.
            return new DaTest();
        }

        /// <overloads>
        /// Factory methods by type of transaction.
        /// </overloads>
        /// <summary>
        /// Factory with explicit transaction parameter.
        /// </summary>
        /// <param name="needTransaction">If true, open a transaction. If false, doesn't open a transaction.</param>
        /// <returns>IDaTest.</returns>
        public static IDaTest CreateFactory(bool needTransaction)
        {
            // With true the accessor opens its own transaction; with false it works without one.
            return new DaTest(needTransaction);
        }

        /// <summary>
        /// Factory with a reusable transaction.
        /// </summary>
        /// <param name="reusableTransaction">The reusable transaction.</param>
        /// <returns>IDaTest.</returns>
        public static IDaTest CreateFactory(DbTransaction reusableTransaction)
        {
            // Shares the caller's transaction, so commit and rollback stay with the caller.
            return new DaTest(reusableTransaction);
        }
    }
}
