using System.Diagnostics;
using System.Data.Common;
using Selvivik.TellMeMore.DataAccess.Core;

namespace Selvivik.TellMeMore.DataAccess.Synthesis
{
    /// <summary>
    /// Static factory so callers depend on IDaFreeSynthesis rather than on the concrete class.
    /// </summary>
    public static class DaFreeSynthesisFactory
    {
        /// <summary>
        ///  Creation factory to get IDaFreeSynthesis object
        /// </summary>
        [DebuggerHidden]
        public static IDaFreeSynthesis CreateFactory()
        {
            return new DaFreeSynthesis();
        }

        /// <summary>
        ///   Creation factory to get IDaFreeSynthesis object
        ///   Caller is REQUIRED TO HANDLE TRANSACTION
        /// </summary>
        [DebuggerHidden]
        public static IDaFreeSynthesis CreateFactory(bool needTransaction)
        {
            // When needTransaction is true, the caller must commit or roll back through the
            // returned object.
            return new DaFreeSynthesis(needTransaction);
        }

        /// <summary>
        /// Create a factory using an already open transaction
        ///   Caller is REQUIRED TO DISPOSE RESUSED TRANSACTION
        /// </summary>
        public static IDaFreeSynthesis CreateFactory(DbTransaction reusableTransaction)
        {
            // The returned object runs inside the given transaction; the caller still owns and
            // disposes of it.
            return new DaFreeSynthesis(reusableTransaction);
        }
    }
}
