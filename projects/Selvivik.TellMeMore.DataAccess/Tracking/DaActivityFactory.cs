using System.Data.Common;
using Selvivik.Log;
using Selvivik.TellMeMore.BusinessData.Activities.PresentationsData;
using Selvivik.TellMeMore.BusinessData.Tracking;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using T = System.Globalization;

namespace Selvivik.TellMeMore.DataAccess.Tracking
{
    /// <summary>
    /// Factory used to instantiate Activity database access objects.
    /// </summary>
    public static class DaActivityFactory
    {
        /// <summary>
        /// Create DaActivity object without using any transaction.
        /// </summary>
        /// <returns></returns>
        static public IDaActivity CreateFactory()
        {
            // Without a transaction, each operation runs on its own.
            return new DaActivity();
        }

        /// <summary>
        /// Create DaActivity object. 
        /// </summary>
        /// <param name="needTransaction">True if a transaction is to be used, False otherwise.</param>
        /// <returns></returns>
        static public IDaActivity CreateFactory(bool needTransaction)
        {
            // Passing true lets the object manage a transaction of its own instead of running
            // without one.
            return new DaActivity(needTransaction);
        }

        /// <summary>
        /// Create a DaActivity object using a transaction passed as parameter.
        /// </summary>
        /// <param name="reusableTransaction">The transaction to use.</param>
        /// <returns></returns>
        static public IDaActivity CreateFactory(DbTransaction reusableTransaction)
        {
            // The caller keeps ownership of the transaction passed in, so several objects can
            // share one unit of work.
            return new DaActivity(reusableTransaction);
        }
    }

}
