/*
 * Stores extended detailed-tracking parameters keyed by client id.
 */
using Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
    public interface IDaClientDetailedTrackingExtendedParameters :
        IDaDataAccess<DetailedTrackingExtendedParameters>,
        IDaDataReader<DetailedTrackingExtendedParameters>, IDaTransaction
    {
        /// <summary>
        /// Takes the client id after the parameters, the same order as the other parameter stores.
        /// </summary>
        void Add(DetailedTrackingExtendedParameters detailedTrackingExtendedParameters, SelvivikId clientId);
    }
}
