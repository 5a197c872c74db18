using System.Data.Common;
using Selvivik.TellMeMore.DataAccess.NavigationModes;


namespace Selvivik.TellMeMore.DataAccess.NavigationModes
{
    /// <summary>
    /// Static Data Access Factory for IDaPresentationBehavior Interface.
    /// </summary>
    public static class DaPresentationBehaviorFactory
    {
        /// <summary>
        /// Create a object litterally as a new DaBehavior();
        /// </summary>
        public static IDaPresentationBehavior CreateFactory()
        {
            return new DaBehavior();
        }

        /// <summary>
        /// Create a object litterally as a new DaBehavior(bool needTransaction);
        /// </summary>
        public static IDaPresentationBehavior CreateFactory(bool needTransaction)
        {
            return new DaBehavior(needTransaction);
        }

        /// <summary>
        /// Create a object litterally as a new DaBehavior(DbTransaction reusableTransaction);
        /// </summary>
        public static IDaPresentationBehavior CreateFactory(DbTransaction reusableTransaction)
        {
            return new DaBehavior(reusableTransaction);
        }
    }
}
