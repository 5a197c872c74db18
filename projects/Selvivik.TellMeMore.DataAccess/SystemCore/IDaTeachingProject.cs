using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
    /// <summary>
    /// Interface used to manage the teaching project
    /// </summary>
    public interface IDaTeachingProject : IDaDataAccess<TeachingProject>, IDaDataReader<TeachingProject>, IDaTransaction
    {
        /// <summary>
        /// Adds a teaching project.
        /// </summary>
        /// <param name="teachingProject">The teaching project.</param>
        /// <param name="tutorId">The tutor identifier.</param>
        void Add(TeachingProject teachingProject, SelvivikId tutorId);

        /// <summary>
        /// Selects teaching projects by tutor identifier.
        /// </summary>
        /// <param name="tutorId">The tutor identifier.</param>
        /// <returns>A collection of teaching project</returns>
        Collection<TeachingProject> SelectByTutorId(SelvivikId tutorId);

        /// <summary>
        /// Gets the teaching project from learning project.
        /// </summary>
        /// <param name="learningProjectId">The learning project id.</param>
        /// <returns>TeachingProject</returns>
        TeachingProject GetTeachingProjectFromLearningProject(SelvivikId learningProjectId);

        /// <summary>
        /// Attaches the learning project to teaching project.
        /// </summary>
        /// <param name="learningProjectId">The learning project id.</param>
        /// <param name="teachingProjectId">The teaching project id.</param>
        void AttachLearningProject(SelvivikId learningProjectId, SelvivikId teachingProjectId);

        /// <summary>
        /// Detach the learning project from teaching project.
        /// </summary>
        /// <param name="teachingProjectId">The teaching project id.</param>
        /// <param name="learningProjectId">The learning project id.</param>
        void DetachLearningProject(SelvivikId learningProjectId, SelvivikId teachingProjectId);

        /// <summary>
        /// Teaching project exists.
        /// </summary>
        /// <param name="teachingProjectId">The teaching project id.</param>
        /// <returns>Return true if the teaching project exists</returns>
        bool TeachingProjectExists(SelvivikId teachingProjectId);
    }
}
