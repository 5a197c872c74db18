/*
 * Lets code outside the assembly obtain the internal DaPupilPortalParameters, as a new
 * IDaPupilPortalParameters per call built from no argument, the needTransaction flag, or a
 * DbTransaction to reuse.
 */
using System.Data.Common;

namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
		public static class DaPupilPortalParametersFactory
		{
				public static IDaPupilPortalParameters CreateFactory()
				{
						return new DaPupilPortalParameters();
				}

				public static IDaPupilPortalParameters CreateFactory(bool needTransaction)
				{
						return new DaPupilPortalParameters(needTransaction);
				}

				public static IDaPupilPortalParameters CreateFactory(DbTransaction reusableTransaction)
				{
						return new DaPupilPortalParameters(reusableTransaction);
				}
		}
}
