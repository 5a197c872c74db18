/*
 * Returns a new IDaPupilAdditionalTasksParameters on every call, backed by the internal
 * DaPupilAdditionalTasksParameters and built from no argument, the needTransaction flag, or an
 * existing DbTransaction to reuse.
 */
using System.Data.Common;

namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
		public static class DaPupilAdditionalTasksParametersFactory
		{
				public static IDaPupilAdditionalTasksParameters CreateFactory()
				{
						return new DaPupilAdditionalTasksParameters();
				}

				public static IDaPupilAdditionalTasksParameters CreateFactory(bool needTransaction)
				{
						return new DaPupilAdditionalTasksParameters(needTransaction);
				}

				public static IDaPupilAdditionalTasksParameters CreateFactory(DbTransaction reusableTransaction)
				{
						return new DaPupilAdditionalTasksParameters(reusableTransaction);
				}
		}
}
