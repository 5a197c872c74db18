/*
 * Stores client parameters keyed by client id.
 */
using Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
    public interface IDaClientParameters : IDaDataAccess<ClientParameters>,
        IDaDataReader<ClientParameters>, IDaTransaction
    {
        void Add(ClientParameters clientParameters, SelvivikId clientId);
    }
}
