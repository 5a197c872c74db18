#region Using Directives


using Selvivik.TellMeMore.DataAccess.Core;
using System.Data.Common;
#endregion

namespace Selvivik.TellMeMore.DataAccess.Product
{
    /// <summary>
    /// Static factory so callers depend on IDaProduct rather than on the concrete data access
    /// class.
    /// </summary>
    public static class DaProductFactory
    {
        /// <summary>
        ///  Creation factory to get IDaProduct object
        /// </summary>
        public static IDaProduct CreateFactory()
        {
            return new DaProduct();
        }

        /// <summary>
        /// The caller decides whether the returned object works inside its own transaction.
        /// </summary>
        public static IDaProduct CreateFactory(bool needTransaction)
        {
            return new DaProduct(needTransaction);
        }

        /// <summary>
        /// Create a factory using an already open transaction
        ///   Caller is REQUIRED TO DISPOSE RESUSED TRANSACTION
        /// </summary>
        public static IDaProduct CreateFactory(DbTransaction reusableTransaction)
        {
            // The returned object enlists in the given transaction; committing and disposing it
            // stays with the caller.
            return new DaProduct(reusableTransaction);
        }
    }
}
