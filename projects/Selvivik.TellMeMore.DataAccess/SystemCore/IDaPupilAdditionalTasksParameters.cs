using Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
    /// <summary>
    /// Interface used to manage the general pupil parameters
    /// </summary>
    public interface IDaPupilAdditionalTasksParameters : IDaDataAccess<AdditionalTasksParameters>, IDaDataReader<AdditionalTasksParameters>, IDaTransaction
    {
        /// <summary>
        /// Adds the specified Pupil General ModuleParameters to the tutor
        /// </summary>
        /// <param name="additionalTasksParameters">The pupil parameter.</param>
        /// <param name="tutorId">The tutor identifier.</param>
        void Add(AdditionalTasksParameters additionalTasksParameters, SelvivikId tutorId);
    }
}
