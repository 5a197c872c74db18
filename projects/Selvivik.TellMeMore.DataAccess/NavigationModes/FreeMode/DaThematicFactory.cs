using System.Data.Common;

namespace Selvivik.TellMeMore.DataAccess.NavigationModes.FreeMode
{
	/// <summary>
	/// Factory class to retrieve static new instances of the DaThematic class
	/// </summary>
	public static class DaThematicFactory
	{
		/// <summary>
		/// Gets a new instance of the DaThematic class
		/// </summary>
		/// <returns>A new instance of the DaThematic class</returns>
		public static IDaThematic CreateFactory()
		{
			// A new instance on every call; nothing is cached.
			return new DaThematic();
		}

		/// <summary>
		/// Gets a new instance of the DaThematic class
		/// </summary>
		/// <param name="needTransaction">Indicates if the underlying structure needs a transaction</param>
		/// <returns>A new instance of the DaThematic class</returns>
		public static IDaThematic CreateFactory(bool needTransaction)
		{
			// The flag goes straight to the base constructor.
			return new DaThematic(needTransaction);
		}

		/// <summary>
		/// Gets a new instance of the DaThematic class
		/// </summary>
		/// <param name="reusableTransaction">Gets a reusable transaction</param>
		/// <returns>A new instance of the DaThematic class</returns>
		public static IDaThematic CreateFactory(DbTransaction reusableTransaction)
		{
			// The given transaction is reused so this access takes part in the caller's unit of
			// work.
			return new DaThematic(reusableTransaction);
		}
	}
}
