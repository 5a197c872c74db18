namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
	using System.Data.Common;

	/// <summary>
	/// Factory for creating IDaServiceTrackingParameters objects.
	/// </summary>
	public static class DaServiceTrackingParametersFactory
	{
		/// <summary>
		/// Create a new IDaServiceTrackingParameters instance.
		/// </summary>
		public static IDaServiceTrackingParameters CreateFactory()
		{
			// Uses the default constructor, so the transaction behaviour is whatever the DaTool
			// default gives.
			return new DaServiceTrackingParameters();
		}

		/// <summary>
		/// Create a new IDaServiceTrackingParameters instance.
		/// </summary>
		/// <param name="needTransaction">Indicates if the instance need a transaction.</param>
		public static IDaServiceTrackingParameters CreateFactory(bool needTransaction)
		{
			// The flag is passed on to DaTool to decide whether the instance opens its own
			// transaction.
			return new DaServiceTrackingParameters(needTransaction);
		}

		/// <summary>
		/// Create a new IDaServiceTrackingParameters instance.
		/// </summary>
		/// <param name="reusableTransaction">The transaction to use.</param>
		public static IDaServiceTrackingParameters CreateFactory(DbTransaction reusableTransaction)
		{
			// The given transaction is passed on so that this access joins work already started by
			// the caller.
			return new DaServiceTrackingParameters(reusableTransaction);
		}
	}
}
