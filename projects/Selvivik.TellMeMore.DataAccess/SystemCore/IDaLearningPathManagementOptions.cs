/*
 * Stores learning-path management options through two parallel paths, one for a host and one for a
 * tutor. Each path has matching add, load and delete calls.
 */
using Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
    public interface IDaLearningPathManagementOptions :
        IDaDataAccess<LearningPathManagementOptions>, IDaDataReader<LearningPathManagementOptions>, IDaTransaction
    {

        /// <summary>
        /// AddToHost, LoadByHostId and DeleteFromHost form the host path; the tutor methods mirror
        /// them, and the two sets take different kinds of owner id.
        /// </summary>
        void AddToHost(LearningPathManagementOptions learningPathManagementOptions, SelvivikId hostId);

        void AddToTutor(LearningPathManagementOptions learningPathManagementOptions,
            SelvivikId tutorId);

        /// <summary>
        /// Returns a single options object per host.
        /// </summary>
        LearningPathManagementOptions LoadByHostId(SelvivikId hostId);

        LearningPathManagementOptions LoadByTutorId(SelvivikId tutorId);

        void DeleteFromHost(SelvivikId hostId);

        void DeleteFromTutor(SelvivikId tutorId);
    }
}
