using Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
    /// <summary>
    /// Interface used to manage the service tracking parameters
    /// </summary>
    public interface IDaServiceTrackingParameters : IDaDataAccess<ServiceTrackingParameters>, IDaDataReader<ServiceTrackingParameters>, IDaTransaction
    {
        /// <summary>
        /// Adds the specified parameters.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        /// <param name="hostId">The host identifier.</param>
        void Add(ServiceTrackingParameters parameters, SelvivikId hostId);

        /// <summary>
        /// Changes the specified parameters for a specified host identifier.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        /// <param name="hostId">The host identifier.</param>
        void Change(ServiceTrackingParameters parameters, SelvivikId hostId);
    }
}
