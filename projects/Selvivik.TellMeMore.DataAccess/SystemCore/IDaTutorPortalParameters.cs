using Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
    /// <summary>
    /// Interface used to manage the tutor portal parameters
    /// </summary>
    public interface IDaTutorPortalParameters : IDaDataAccess<TutorPortalParameters>, IDaDataReader<TutorPortalParameters>, IDaTransaction
    {
        /// <summary>
        /// Adds the specified parameters.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        /// <param name="hostId">The host identifier.</param>
        void Add(TutorPortalParameters parameters, SelvivikId hostId);
    }
}
