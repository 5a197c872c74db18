namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
	using System.Data.Common;

	/// <summary>
	/// Factory for creating IDaSpecificContentManagementOptions objects.
	/// </summary>
	public static class DaSpecificContentManagementOptionsFactory
	{
		/// <summary>
		/// Create a new IDaSpecificContentManagementOptions instance.
		/// </summary>
		public static IDaSpecificContentManagementOptions CreateFactory()
		{
			// Uses the default constructor, so the transaction behaviour is whatever the DaTool
			// default gives.
			return new DaSpecificContentManagementOptions();
		}

		/// <summary>
		/// Create a new IDaSpecificContentManagementOptions instance.
		/// </summary>
		/// <param name="needTransaction">Indicates if the instance need a transaction.</param>
		public static IDaSpecificContentManagementOptions CreateFactory(bool needTransaction)
		{
			// The flag is passed on to DaTool to decide whether the instance opens its own
			// transaction.
			return new DaSpecificContentManagementOptions(needTransaction);
		}

		/// <summary>
		/// Create a new IDaSpecificContentManagementOptions instance.
		/// </summary>
		/// <param name="reusableTransaction">The transaction to use.</param>
		public static IDaSpecificContentManagementOptions CreateFactory(DbTransaction reusableTransaction)
		{
			// The given transaction is passed on so that this access joins work already started by
			// the caller.
			return new DaSpecificContentManagementOptions(reusableTransaction);
		}
	}
}
