using System.Data.Common;

// ReSharper disable CheckNamespace
namespace Selvivik.TellMeMore.DataAccess.NavigationModes
// ReSharper restore CheckNamespace
{
    /// <summary>
    /// Static Data Access Factory for IDaBusinessBehavior Interface.
    /// </summary>
    public static class DaBusinessBehaviorFactory
    {
        /// <summary>
        /// Create a object litterally as a new DaBehavior();
        /// </summary>
        public static IDaBusinessBehavior CreateFactory()
        {
            return new DaBehavior();
        }

        /// <summary>
        /// Create a object litterally as a new DaBehavior(bool needTransaction);
        /// </summary>
        public static IDaBusinessBehavior CreateFactory(bool needTransaction)
        {
            return new DaBehavior(needTransaction);
        }

        /// <summary>
        /// Create a object litterally as a new DaBehavior(DbTransaction reusableTransaction);
        /// </summary>
        public static IDaBusinessBehavior CreateFactory(DbTransaction reusableTransaction)
        {
            return new DaBehavior(reusableTransaction);
        }
    }
}
