using System.Data.Common;

namespace Selvivik.TellMeMore.DataAccess.NavigationModes.FreeMode
{
	/// <summary>
	/// Factory class to retrieve static new instances of the DaSpeaking class
	/// </summary>
	public static class DaSpeakingFactory
	{
		/// <summary>
		/// Gets a new instance of the DaSpeaking class
		/// </summary>
		/// <returns>A new instance of the DaSpeaking class</returns>
		public static IDaSpeaking CreateFactory()
		{
			// A new instance on every call; nothing is cached.
			return new DaSpeaking();
		}

		/// <summary>
		/// Gets a new instance of the DaSpeaking class
		/// </summary>
		/// <param name="needTransaction">Indicates if the underlying structure needs a transaction</param>
		/// <returns>A new instance of the DaSpeaking class</returns>
		public static IDaSpeaking CreateFactory(bool needTransaction)
		{
			// The flag goes straight to the base constructor.
			return new DaSpeaking(needTransaction);
		}

		/// <summary>
		/// Gets a new instance of the DaSpeaking class
		/// </summary>
		/// <param name="reusableTransaction">Gets a reusable transaction</param>
		/// <returns>A new instance of the DaSpeaking class</returns>
		public static IDaSpeaking CreateFactory(DbTransaction reusableTransaction)
		{
			// The given transaction is reused so this access takes part in the caller's unit of
			// work.
			return new DaSpeaking(reusableTransaction);
		}
	}
}
