using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
    /// <summary>
    /// Interface used to manage the pedagogic group data
    /// </summary>
    public interface IDaPedagogicGroup : IDaDataAccess<PedagogicGroup>, IDaDataReader<PedagogicGroup>, IDaTransaction
    {
        /// <summary>
        /// Adds the specified pedagogic group.
        /// </summary>
        /// <param name="group">The group.</param>
        /// <param name="hostId">The host identifier.</param>
        void Add(PedagogicGroup group, SelvivikId hostId);

        /// <summary>
        /// Selects all pedagogic groups by host identifier.
        /// </summary>
        /// <param name="hostId">The host identifier.</param>
        /// <returns>Returns a PedagogicGroup collection.</returns>
        Collection<PedagogicGroup> SelectAllByHostId(SelvivikId hostId);

        /// <summary>
        /// Counts the associations from pedagogic group.
        /// </summary>
        /// <param name="pedagogicGroupId">The pedagogic group id.</param>
        /// <returns></returns>
        int CountLearningProjectsInPedagogicGroup(SelvivikId pedagogicGroupId);

        /// <summary>
        /// Counts the associations from classroom.
        /// </summary>
        /// <param name="classroomId">The classroom id.</param>
        /// <returns></returns>
        int CountLearningProjectsInClassroom(SelvivikId classroomId);

        /// <summary>
        /// Groups the is a correct pedagogic group.
        /// </summary>
        /// <param name="pedagogicGroupId">The pedagogic group id.</param>
        /// <returns>Returns a boolean that tells if the group is correct. </returns>
        bool GroupIsACorrectPedagogicGroup(SelvivikId pedagogicGroupId);

        /// <summary>
        /// Gets the pedagogic group from learning project.
        /// </summary>
        /// <param name="learningProjectId">The learning project id.</param>
        /// <returns>Returns a PedagogicGroup.</returns>
        PedagogicGroup GetPedagogicGroupFromLearningProject(SelvivikId learningProjectId);

        /// <summary>
        /// Attaches the learning project to pedagogic group or classe
        /// </summary>
        /// <param name="learningProjectId">The learning project id.</param>
        /// <param name="pedagogicGroupId">The pedagogic group id.</param>
        void AttachLearningProject(SelvivikId learningProjectId, SelvivikId pedagogicGroupId);

        /// <summary>
        /// Detach the learning project to pedagogic group
        /// </summary>
        /// <param name="pedagogicGroupId">The pedagogic group id.</param>
        /// <param name="learningProjectId">The learning project id.</param>
        void DetachLearningProject(SelvivikId learningProjectId, SelvivikId pedagogicGroupId);

        /// <summary>
        /// Pedagogic group exists.
        /// </summary>
        /// <param name="pedagogicGroupId">The pedagogic group id.</param>
        /// <returns></returns>
        bool PedagogicGroupExists(SelvivikId pedagogicGroupId);
    }
}
