using System.Data.Common;

using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.TellMeMore.DataAccess.Resources;

namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
	/// <summary>
	/// A Factory class for DaDiscipline
	/// </summary>
	public static class DaDisciplineFactory
	{
		/// <summary>
		/// Returns an instance of a DaDiscipline 
		/// </summary>
		/// <returns>the instance. A new (and unique) instance will be created at the first call each time</returns>
		/// <exception cref="DataAccessException">The instance of DaDiscipline cannot be initialized</exception>
		public static IDaDiscipline CreateFactory()
		{
			// Each call builds a new instance; nothing is cached between calls.
			return new DaDiscipline();
		}

		/// <summary>
		/// Returns an instance of a DaDiscipline 
		/// </summary>
		/// <param name="needTransaction">need a transaction</param>
		/// <returns>the instance. A new (and unique) instance will be created at the first call each time</returns>
		/// <exception cref="DataAccessException">The instance of DaDiscipline cannot be initialized</exception>
		public static IDaDiscipline CreateFactory(bool needTransaction)
		{
			// Passes the flag through so the instance can start its own transaction when true.
			return new DaDiscipline(needTransaction);
		}

		/// <summary>
		/// Returns an instance of a DaDiscipline with transaction
		/// </summary>
		/// <param name="reusableTransaction">The transaction to use</param>
		/// <returns>the instance. A new (and unique) instance will be created at the first call each time</returns>
		/// <exception cref="DataAccessException">The instance of DaDiscipline cannot be initialized</exception>
		public static IDaDiscipline CreateFactory(DbTransaction reusableTransaction)
		{
			// The instance joins the caller's transaction, letting its work commit or roll back
			// together with other data access objects.
			return new DaDiscipline(reusableTransaction);
		}

	}
}
