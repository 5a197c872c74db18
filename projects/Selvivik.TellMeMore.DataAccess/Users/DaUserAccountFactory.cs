/*
 * Builds IDaUserAccount objects as DaUserAccount, picking the constructor by argument: none, a
 * transaction flag, or an existing DbTransaction.
 */
using System.Data.Common;


namespace Selvivik.TellMeMore.DataAccess.Users
{
    public static class DaUserAccountFactory
    {
        public static IDaUserAccount CreateFactory()
        {
            return new DaUserAccount();
        }

        public static IDaUserAccount CreateFactory(bool needTransaction)
        {
            return new DaUserAccount(needTransaction);
        }

        /// <summary>
        /// The caller's transaction is passed straight through; nothing here commits or disposes
        /// it.
        /// </summary>
        public static IDaUserAccount CreateFactory(DbTransaction reusableTransaction)
        {
            return new DaUserAccount(reusableTransaction);
        }
    }
}
