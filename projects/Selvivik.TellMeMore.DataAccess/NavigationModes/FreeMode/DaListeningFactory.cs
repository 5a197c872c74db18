using System.Data.Common;

namespace Selvivik.TellMeMore.DataAccess.NavigationModes.FreeMode
{
	/// <summary>
	/// Factory class to retrieve static new instances of the DaListening class
	/// </summary>
	public static class DaListeningFactory
	{
		/// <summary>
		/// Gets a new instance of the DaListening class
		/// </summary>
		/// <returns>A new instance of the DaListening class</returns>
		public static IDaListening CreateFactory()
		{
			// Each call returns a new instance, and no instance is shared between callers.
			return new DaListening();
		}

		/// <summary>
		/// Gets a new instance of the DaListening class
		/// </summary>
		/// <param name="needTransaction">Indicates if the underlying structure needs a transaction</param>
		/// <returns>A new instance of the DaListening class</returns>
		public static IDaListening CreateFactory(bool needTransaction)
		{
			// The flag is passed on to the base constructor, which decides how the transaction is
			// set up.
			return new DaListening(needTransaction);
		}

		/// <summary>
		/// Gets a new instance of the DaListening class
		/// </summary>
		/// <param name="reusableTransaction">Gets a reusable transaction</param>
		/// <returns>A new instance of the DaListening class</returns>
		public static IDaListening CreateFactory(DbTransaction reusableTransaction)
		{
			// The caller's transaction is handed on so this access runs inside it.
			return new DaListening(reusableTransaction);
		}
	}
}
