/*
 * Creates IDaClient instances backed by DaClient: a default one, one given a needTransaction flag,
 * or one built around a DbTransaction the caller already holds.
 */
using System.Data.Common;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;


namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
    public static class DaClientFactory
    {
        public static IDaClient CreateFactory()
        {
            return new DaClient();
        }

        public static IDaClient CreateFactory(bool needTransaction)
        {
            return new DaClient(needTransaction);
        }

        public static IDaClient CreateFactory(DbTransaction reusableTransaction)
        {
            return new DaClient(reusableTransaction);
        }
    }
}
