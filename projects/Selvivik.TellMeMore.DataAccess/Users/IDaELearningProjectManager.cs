using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.DataAccess.Users
{
    /// <summary>
    /// Interface used to manage the manager.
    /// </summary>
    public interface IDaELearningProjectManager : IDaDataAccess<ELearningProjectManager>, IDaDataReader<ELearningProjectManager>, IDaTransaction
    {
        /// <summary>
        /// Adds the specified manager.
        /// </summary>
        /// <param name="manager">The manager.</param>
        /// <param name="userId">The user id.</param>
        /// <param name="hostId">The host id.</param>
        void Add(ELearningProjectManager manager, SelvivikId userId, SelvivikId hostId);
    }
}
