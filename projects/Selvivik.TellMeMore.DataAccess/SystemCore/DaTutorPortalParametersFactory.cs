/*
 * Hands out DaTutorPortalParameters behind the IDaTutorPortalParameters interface, using the
 * default, a needTransaction flag or an existing DbTransaction, so callers never construct the
 * internal class themselves.
 */
using System.Data.Common;

namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
    public static class DaTutorPortalParametersFactory
    {
        public static IDaTutorPortalParameters CreateFactory()
        {
            return new DaTutorPortalParameters();
        }

        public static IDaTutorPortalParameters CreateFactory(bool needTransaction)
        {
            return new DaTutorPortalParameters(needTransaction);
        }

        public static IDaTutorPortalParameters CreateFactory(DbTransaction reusableTransaction)
        {
            return new DaTutorPortalParameters(reusableTransaction);
        }
    }
}
