using System.Data.Common;

using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.TellMeMore.DataAccess.Resources;

namespace Selvivik.TellMeMore.DataAccess.Users
{
	/// <summary>
	/// A Factory class for DaELearningProjectManager
	/// </summary>
	public static class DaELearningProjectManagerFactory
    {
        /// <summary>
        /// Returns an instance of a DaELearningProjectManager 
        /// </summary>
        /// <returns>the instance. A new (and unique) instance will be created at the first call each time</returns>
        /// <exception cref="DataAccessException">The instance of DaELearningProjectManager cannot be initialized</exception>
        public static IDaELearningProjectManager CreateFactory()
        {
            // Each call builds a new instance; nothing is cached between calls.
            return new DaELearningProjectManager();
        }

        /// <summary>
        /// Returns an instance of a DaELearningProjectManager 
        /// </summary>
        /// <param name="needTransaction">need a transaction</param>
        /// <returns>the instance. A new (and unique) instance will be created at the first call each time</returns>
        /// <exception cref="DataAccessException">The instance of DaELearningProjectManager cannot be initialized</exception>
        public static IDaELearningProjectManager CreateFactory(bool needTransaction)
        {
            // Passes the flag through so the instance can start its own transaction when true.
            return new DaELearningProjectManager(needTransaction);
        }

        /// <summary>
        /// Returns an instance of a DaELearningProjectManager with transaction
        /// </summary>
        /// <param name="reusableTransaction">The transaction to use</param>
        /// <returns>the instance. A new (and unique) instance will be created at the first call each time</returns>
        /// <exception cref="DataAccessException">The instance of DaELearningProjectManager cannot be initialized</exception>
        public static IDaELearningProjectManager CreateFactory(DbTransaction reusableTransaction)
        {
            // The instance joins the caller's transaction, which also covers the account changes
            // it makes in Add, Change and Delete.
            return new DaELearningProjectManager(reusableTransaction);
        }
    
    }
}
