/*
 * Returns a new IDaPedagogicGroup on each call, choosing the DaPedagogicGroup constructor that
 * matches the argument: none, the needTransaction flag, or a DbTransaction to reuse.
 */
using System.Data.Common;

namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
	public static class DaPedagogicGroupFactory
	{
		public static IDaPedagogicGroup CreateFactory()
		{
			return new DaPedagogicGroup();
		}

		public static IDaPedagogicGroup CreateFactory(bool needTransaction)
		{
			return new DaPedagogicGroup(needTransaction);
		}

		public static IDaPedagogicGroup CreateFactory(DbTransaction reusableTransaction)
		{
			return new DaPedagogicGroup(reusableTransaction);
		}
	}
}
