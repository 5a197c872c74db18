/*
 * Creates IDaBonus instances, so callers depend on the interface rather than on DaBonus. Each
 * overload creates a new DaBonus through the constructor with the same transaction setting.
 */
namespace Selvivik.TellMeMore.DataAccess.NavigationModes.FreeMode
{
    using System.Data.Common;

    public static class DaBonusFactory
    {
        #region Public methods

        #region CreateFactory

        public static IDaBonus CreateFactory()
        {
            return new DaBonus();
        }

        public static IDaBonus CreateFactory(bool needTransaction)
        {
            return new DaBonus(needTransaction);
        }

        public static IDaBonus CreateFactory(DbTransaction reusableTransaction)
        {
            return new DaBonus(reusableTransaction);
        }
        #endregion
        #endregion
    }
}
