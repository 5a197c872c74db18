using System.Data.Common;

namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
	/// <summary>
	/// Static Factory that instantiate IDaLearningPathManagementOptions
	/// </summary>
	public static class DaLearningPathManagementOptionsFactory
	{
		/// <summary>
		/// Creates instance of IDaLearningPathManagementOptions
		/// </summary>
		/// <returns>
		/// Instance of IDaLearningPathManagementOptions
		/// </returns>
		public static IDaLearningPathManagementOptions CreateFactory()
		{
			// A new instance is built on each call.
			return new DaLearningPathManagementOptions();
		}

		/// <summary>
		/// Creates instance of IDaLearningPathManagementOptions
		/// </summary>
		/// <returns>
		/// Instance of IDaLearningPathManagementOptions
		/// </returns>
		public static IDaLearningPathManagementOptions CreateFactory(bool needTransaction)
		{
			// With needTransaction set, the instance runs under its own transaction, as set up by
			// DaTool.
			return new DaLearningPathManagementOptions(needTransaction);
		}

		/// <summary>
		/// Creates instance of IDaLearningPathManagementOptions
		/// </summary>
		/// <param name="reusableTransaction">transaction used by the factory</param>
		/// <returns>
		/// Instance of IDaLearningPathManagementOptions
		/// </returns>
		public static IDaLearningPathManagementOptions CreateFactory(DbTransaction reusableTransaction)
		{
			// The instance's statements run inside the caller's transaction. Note that the
			// existence checks use separate host and tutor instances.
			return new DaLearningPathManagementOptions(reusableTransaction);
		}
	}
}
