using System.Diagnostics;
using System.Data.Common;
using Selvivik.TellMeMore.DataAccess.Core;

namespace Selvivik.TellMeMore.DataAccess.Product
{
    /// <summary>
    /// Static factory so callers depend on IDaLevelList rather than on the concrete class.
    /// </summary>
    public static class DaLevelListFactory
    {
        /// <summary>
        ///  Creation factory to get IDaLevelList object
        /// </summary>
        [DebuggerHidden]
        public static IDaLevelList CreateFactory()
        {
            // No transaction is requested here.
            return new DaLevelList();
        }

        /// <summary>
        ///   Creation factory to get IDaLevelList object
        ///   Caller is REQUIRED TO HANDLE TRANSACTION
        /// </summary>
        [DebuggerHidden]
        public static IDaLevelList CreateFactory(bool needTransaction)
        {
            // When needTransaction is true, the caller must commit or roll back through the
            // returned object.
            return new DaLevelList(needTransaction);
        }

        /// <summary>
        /// Create a factory using an already open transaction
        ///   Caller is REQUIRED TO DISPOSE RESUSED TRANSACTION
        /// </summary>
        public static IDaLevelList CreateFactory(DbTransaction reusableTransaction)
        {
            // The returned object uses the given transaction; the caller still has to dispose of
            // it.
            return new DaLevelList(reusableTransaction);
        }
    }
}
