/*
 * Stores detailed-tracking parameters keyed by client id.
 */
using Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
    public interface IDaClientDetailedTrackingParameters : IDaDataAccess<DetailedTrackingParameters>,
        IDaDataReader<DetailedTrackingParameters>, IDaTransaction
    {
       /// <summary>
       /// Mirrors the extended variant but takes the base DetailedTrackingParameters type.
       /// </summary>
       void Add(DetailedTrackingParameters detailedTrackingParameters, SelvivikId clientId);
    }
}
