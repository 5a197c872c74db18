#region Namespaces

using System.Data.Common;

using Selvivik.Log;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts;

#endregion

namespace Selvivik.TellMeMore.DataAccess.Users
{
    /// <summary>
    /// The class to instantiate an IDaTutor (IDaTutor, needTransaction, reusableTransaction).
    /// </summary>
    public static class DaTutorFactory
    {
        /// <summary>
        /// The factoryDA version of the creation of an IDaTutor
        /// </summary>
        /// <returns>a new instance of an IDaTutor</returns>
        public static IDaTutor CreateFactory()
        {
            // No transaction is created or looked up. Each call opens and closes its own
            // connection.
            return new DaTutor();
        }

        /// <summary>
        /// The factoryDA version of the creation of an IDaTutor
        /// </summary>
        /// <param name="needTransaction">boolean that indicates whether or not we need to create a transaction</param>
        /// <returns>a new instance of an IDaTutor</returns>
        public static IDaTutor CreateFactory(bool needTransaction)
        {
            // needTransaction is passed to DaTool, which creates a transaction when none exists
            // yet.
            return new DaTutor(needTransaction);
        }

        /// <summary>
        /// The factoryDA version of the creation of an IDaTutor
        /// </summary>
        /// <param name="reusableTransaction">the reusable transaction</param>
        /// <returns>a new instance of an IDaTutor</returns>
        public static IDaTutor CreateFactory(DbTransaction reusableTransaction)
        {
            // Reusing the caller's transaction lets tutor writes join other work, such as the user
            // account changes done in Add and Delete.
            return new DaTutor(reusableTransaction);
        }        
    }
}
