using Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
    /// <summary>
    /// Interface used to manage the pupil's groups parameters
    /// </summary>
    public interface IDaPupilGroupParameters : IDaDataAccess<PupilGroupParameters>, IDaDataReader<PupilGroupParameters>, IDaTransaction
    {
        /// <summary>
        /// Adds the specified pupil Group ModuleParameters to a specified Classroom.
        /// </summary>
        /// <param name="pupilGroupParameter">The pupil Group parameters.</param>
        /// <param name="classroomId">The classroom identifier.</param>
        void AddToClassroom(PupilGroupParameters pupilGroupParameter, SelvivikId classroomId);
        /// <summary>
        /// Adds the specified pupil Group parameters to an administrative group.
        /// </summary>
        /// <param name="pupilGroupParameter">The pupil Group parameters.</param>
        /// <param name="administrativeGroupId">The administrative group identifier.</param>
        void AddToAdministrativeGroup(PupilGroupParameters pupilGroupParameter, SelvivikId administrativeGroupId);
        /// <summary>
        /// Changes the pupil Group parameters for a specified classroom.
        /// </summary>
        /// <param name="pupilGroupParameter">The pupil Group parameters.</param>
        /// <param name="classroomId">The classroom identifier.</param>
        void ChangeParametersForClassroom(PupilGroupParameters pupilGroupParameter, SelvivikId classroomId);
        /// <summary>
        /// Changes the pupil Group parameters for a specified administrative group.
        /// </summary>
        /// <param name="pupilGroupParameter">The pupil Group parameters.</param>
        /// <param name="administrativeGroupId">The administrative group identifier.</param>
        void ChangeParametersForAdministrativeGroup(PupilGroupParameters pupilGroupParameter, SelvivikId administrativeGroupId);
        /// <summary>
        /// Deletes the pupil Group parameters for a specified classroom.
        /// </summary>
        /// <param name="pupilGroupParameter">The pupil Group parameters.</param>
        /// <param name="classroomId">The classroom identifier.</param>
        void DeleteParametersForClassroom(PupilGroupParameters pupilGroupParameter, SelvivikId classroomId);
        /// <summary>
        /// Deletes the pupil Group parameters for a specified administrative group.
        /// </summary>
        /// <param name="pupilGroupParameter">The pupil Group parameters.</param>
        /// <param name="administrativeGroupId">The administrative group identifier.</param>
        void DeleteParametersForAdministrativeGroup(PupilGroupParameters pupilGroupParameter, SelvivikId administrativeGroupId);
        /// <summary>
        /// Loads a pupilgroupparameters by the classroom id.
        /// </summary>
        /// <param name="classroomId">The classroom identifier.</param>
        /// <returns>Returns a PupilGroupParameters</returns>
        PupilGroupParameters LoadByClassroom(SelvivikId classroomId);
        /// <summary>
        /// Loads a pupilgroupparameters by the administrative group id.
        /// </summary>
        /// <param name="administrativeGroupId">The administrative group identifier.</param>
        /// <returns>Returns a PupilGroupParameter</returns>
        PupilGroupParameters LoadByAdministrativeGroup(SelvivikId administrativeGroupId);

        /// <summary>
        /// Groups the is a administrative group.
        /// </summary>
        /// <param name="administrativeGroupId">The administrative group id.</param>
        /// <returns>Return a boolean if the group is an administrative group</returns>
        bool GroupIsAnAdministrativeGroup(SelvivikId administrativeGroupId);

        /// <summary>
        /// LLs the is a classroom.
        /// </summary>
        /// <param name="classroomId">The classroom id.</param>
        /// <returns>Returns a boolean if the group is a classroom</returns>
        bool GroupIsAClassroom(SelvivikId classroomId);
    }
}
