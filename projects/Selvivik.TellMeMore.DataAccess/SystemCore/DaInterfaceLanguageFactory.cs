using System.Data.Common;

namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
	/// <summary>
	/// Static Factory that instantiate IDaInterfaceLanguage
	/// </summary>
	public static class DaInterfaceLanguageFactory
	{
		/// <summary>
		/// Creates instance of IDaInterfaceLanguage
		/// </summary>
		/// <returns>
		/// Instance of IDaInterfaceLanguage
		/// </returns>
		public static IDaInterfaceLanguage CreateFactory()
		{
			// A new instance is built on each call.
			return new DaInterfaceLanguage();
		}

		/// <summary>
		/// Creates instance of IDaInterfaceLanguage
		/// </summary>
		/// <returns>
		/// Instance of IDaInterfaceLanguage
		/// </returns>
		public static IDaInterfaceLanguage CreateFactory(bool needTransaction)
		{
			// With needTransaction set, the instance runs under its own transaction, as set up by
			// DaTool.
			return new DaInterfaceLanguage(needTransaction);
		}

		/// <summary>
		/// Creates instance of IDaInterfaceLanguage
		/// </summary>
		/// <param name="reusableTransaction">transaction used by the factory</param>
		/// <returns>
		/// Instance of IDaInterfaceLanguage
		/// </returns>
		public static IDaInterfaceLanguage CreateFactory(DbTransaction reusableTransaction)
		{
			// Work done through the returned instance joins the caller's transaction.
			return new DaInterfaceLanguage(reusableTransaction);
		}
	}
}
