using System.Data.Common;
using Selvivik.TellMeMore.DataAccess.Core;


namespace Selvivik.TellMeMore.DataAccess.NavigationModes
{
	/// <summary>
	/// Provide Interface to the localized string data access layer (for all methods and properties)
	/// </summary>
	public static class DaLocalizedStringFactory
	{
		/// <summary>
		/// Each call returns a new instance that uses its own connection rather than a shared
		/// transaction.
		/// </summary>
		public static IDaLocalizedString CreateFactory()
		{
			return new DaLocalizedString();
		}

		/// <summary>
		/// The instance uses the supplied transaction, so its inserts commit or roll back along
		/// with the caller's other work.
		/// </summary>
		public static IDaLocalizedString CreateFactory(DbTransaction reusableTransaction)
		{
			return new DaLocalizedString(reusableTransaction);
		}
	}
}
