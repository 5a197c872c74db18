/*
 * Creates the shared free-mode data access used inside this assembly. DaBonus calls the overload
 * that takes a transaction and passes its CurrentTransaction, so the base query runs in the same
 * transaction as the bonus query.
 */
namespace Selvivik.TellMeMore.DataAccess.NavigationModes.FreeMode
{
    using System.Data.Common;

    internal static class DaFreeModeBaseFactory
    {
        #region Public methods

        #region CreateFactory

        public static IDaFreeModeBase CreateFactory()
        {
            return new DaFreeModeBase();
        }

        public static IDaFreeModeBase CreateFactory(bool needTransaction)
        {
            return new DaFreeModeBase(needTransaction);
        }

        public static IDaFreeModeBase CreateFactory(DbTransaction reusableTransaction)
        {
            return new DaFreeModeBase(reusableTransaction);
        }

        #endregion
        #endregion
    }
}
