/*
 * Creates IDaCultural instances with a new DaCultural each call. The overloads choose no
 * transaction request, a flag for a transaction of its own, or an existing transaction to join.
 */
namespace Selvivik.TellMeMore.DataAccess.NavigationModes.FreeMode
{
    using System.Data.Common;

    public static class DaCulturalFactory
    {
        #region Public methods

        #region CreateFactory

        public static IDaCultural CreateFactory()
        {
            return new DaCultural();
        }

        public static IDaCultural CreateFactory(bool needTransaction)
        {
            return new DaCultural(needTransaction);
        }

        public static IDaCultural CreateFactory(DbTransaction reusableTransaction)
        {
            return new DaCultural(reusableTransaction);
        }
        #endregion
        #endregion
    }
}
