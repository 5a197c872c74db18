using System.Data.Common;

namespace Selvivik.TellMeMore.DataAccess.Users
{
	/// <summary>
	/// Factory class of IDaHRManager
	/// </summary>
	public static class DaHRManagerFactory
	{
		/// <summary>
		/// Creates an instance that neither opens nor joins a transaction.
		/// </summary>
		public static IDaHRManager CreateFactory()
		{
			return new DaHRManager();
		}

		/// <param name="needTransaction">True if the component has to be used like transaction</param>
		public static IDaHRManager CreateFactory(bool needTransaction)
		{
			return new DaHRManager(needTransaction);
		}

		/// <param name="reusableTransaction">The transaction to reuse</param>
		public static IDaHRManager CreateFactory(DbTransaction reusableTransaction)
		{
			// Binds the new instance to an existing transaction, so its writes commit or roll back
			// with the caller's other work.
			return new DaHRManager(reusableTransaction);
		}
	}
}
