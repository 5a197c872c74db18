using System.Collections.Generic;
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
using Selvivik.TellMeMore.BusinessData.Administration.Types;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using Selvivik.Log;

namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
    /// <summary>
    /// Interface used to manage the project concerning the learning
    /// </summary>
    public interface IDaLearningProject : IDaDataAccess<LearningProject>, IDaDataReader<LearningProject>, IDaTransaction
    {
        /// <summary>
        /// Loads the learning project by the user id and the discipline id.
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <param name="disciplineId">The discipline identifier.</param>
        /// <returns>Return a LearningProject.</returns>
        LearningProject LoadById(SelvivikId userId, SelvivikId disciplineId);

        /// <summary>
        /// Adds the specified learning project.
        /// </summary>
        /// <param name="learningProject">The learningProject.</param>
        /// <param name="pupilId">The pupil id.</param>
        void Add(LearningProject learningProject, SelvivikId pupilId);

        /// <summary>
        /// Gets the classroom from the learning project.
        /// </summary>
        /// <param name="learningProjectId">The learning project id.</param>
        /// <returns>Returns a Classroom.</returns>
        Classroom GetClassroomFromLearningProject(SelvivikId learningProjectId);

        /// <summary>
        /// Gets the pedagogic group from the learning project.
        /// </summary>
        /// <param name="learningProjectId">The learning project id.</param>
        /// <returns>Returns a PedagogicGroup.</returns>
        PedagogicGroup GetPedagogicGroupFromLearningProject(SelvivikId learningProjectId);

        /// <summary>
        /// Gets the teaching project from the learning project.
        /// </summary>
        /// <param name="learningProjectId">The learning project id.</param>
        /// <returns>Returns a TeachingProject.</returns>
        TeachingProject GetTeachingProjectFromLearningProject(SelvivikId learningProjectId);

        /// <summary>
        /// Gets the pupil from the learning project.
        /// </summary>
        /// <param name="learningProjectId">The learning project id.</param>
        /// <returns>Returns a Pupil.</returns>
        Pupil GetPupilFromLearningProject(SelvivikId learningProjectId);

        /// <summary>
        /// Gets the user id from learning project.
        /// </summary>
        /// <param name="learningProjectId">The learning project id.</param>
        /// <returns>Returns the user associted to the learning project </returns>
        SelvivikId GetUserIdFromLearningProject(SelvivikId learningProjectId);

        /// <summary>
        /// Gets the administrative group from the learning project.
        /// </summary>
        /// <param name="pupilId">The learning project id.</param>
        /// <returns>Returns a AdministrativeGroup.</returns>
        AdministrativeGroup GetAdministrativeGroupFromPupil(SelvivikId pupilId);

        /// <summary>
        /// Gets the client from the learning project.
        /// </summary>
        /// <param name="pupilId">The learning project id.</param>
        /// <returns>Returns a Client.</returns>
        Client GetClientFromPupil(SelvivikId pupilId);

        #region Interruptions
        /// <summary>
        /// Adds an interruption period
        /// </summary>
        /// <param name="interruption"> the period object</param>
        /// <param name="learningProjectId">The id of the learning project that has a interruption</param>
        void AddInterruption(Period interruption, SelvivikId learningProjectId);

        /// <summary>
        /// Get a period object with all informations needed 
        /// </summary>
        /// <param name="interruptionId"> the id of the interruption</param>
        /// <returns> a Period object with all informations about the interruption period</returns>
        Period GetInterruption(SelvivikId interruptionId);

        /// <summary>
        /// Get the interruption of the learning project with an id
        /// </summary>
        /// <param name="learningProjectId">The id of learning project</param>
        /// <returns>the period of the interruption</returns>
        PeriodCollection GetInterruptions(SelvivikId learningProjectId);

        /// <summary>
        /// The to change the dates of the interruption
        /// </summary>
        /// <param name="interruption">an period object with new informations</param>
        void ChangeInterruption(Period interruption);

        /// <summary>
        /// Delete a interruption period.
        /// </summary>
        /// <param name="interruptionId"> the id of the interruption</param>
        void DeleteInterruption(SelvivikId interruptionId);

        /// <summary>
        /// Delete all interruptions in a learning project.
        /// </summary>
        /// <param name="learningProjectId"> the id of the learning project</param>
        void DeleteInterruptions(SelvivikId learningProjectId);
        #endregion Interruptions

        /// <summary>
        /// Select all learning projects by pedagogic group identifier.
        /// </summary>
        /// <param name="groupId">The group identifier.</param>
        /// <returns>A learningproject collection</returns>
        Collection<LearningProject> SelectAllByPedagogicGroupId(SelvivikId groupId);

        /// <summary>
        /// Selects all learning projects by pupil identifier.
        /// </summary>
        /// <param name="pupilId">The pupil identifier.</param>
        /// <returns>A LearningProject Collection</returns>
        Collection<LearningProject> SelectAllByPupilId(SelvivikId pupilId);

        /// <summary>
        /// Gets the learning project list from teaching project.
        /// </summary>
        /// <param name="teachingProjectId">The teaching project identifier.</param>
        /// <returns>A LearningProject Collection</returns>
        Collection<LearningProject> GetLearningProjectListFromTeachingProject(SelvivikId teachingProjectId);

        /// <summary>
        /// Gets the identifier of the learning project from pupil.
        /// </summary>
        /// <param name="userId">The unique user identifier.</param>
        /// <param name="disciplineId">The discipline identifier.</param>
        /// <returns>The identifier of the learning project associated with the pupil identifier and the discipline identifier</returns>
        SelvivikId GetLearningProjectIdFromPupil(SelvivikId userId, SelvivikId disciplineId);

        /// <summary>
        /// Get the discipline id from the learning project id
        /// </summary>
        /// <param name="learningProjectId">The learning project id.</param>
        /// <returns>Returns the discipline id</returns>
        SelvivikId GetDisciplineFromLearningProject(SelvivikId learningProjectId);

        /// <summary>
        /// Gets the learning project list by discipline.
        /// </summary>
        /// <param name="disciplineId">The discipline id.</param>
        /// <returns>Returns a LearningProject Collection</returns>
        Collection<SelvivikId> GetLearningProjectsByDiscipline(SelvivikId disciplineId);

        /// <summary>
        /// Adds the levels to a pupil learning project
        /// </summary>
        /// <param name="userId">The unique user identifier.</param>
        /// <param name="disciplineId">The discipline identifier.</param>
        /// <param name="learningLevels">The learning levels.</param>
        void AddLevelsToPupilLearningProject(SelvivikId userId, SelvivikId disciplineId, Collection<SelvivikId> learningLevels);

        /// <summary>
        /// Gets the pupil levels.
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <param name="disciplineId">The discipline identifier.</param>
        /// <param name="requiredLanguages">The required languages.</param>
        /// <returns>Returns the localized texts of each level, by level identifier</returns>
        Dictionary<SelvivikId, Collection<LocalizedTextDictionary>> GetPupilLevels(SelvivikId userId, SelvivikId disciplineId, Collection<string> requiredLanguages);

        /// <summary>
        /// Gets the current pupil level.
        /// </summary>
        /// <param name="userId">The unique user identifier.</param>
        /// <param name="disciplineId">The discipline identifier.</param>
        /// <returns>Returns the id of the current level</returns>
        SelvivikId GetPupilCurrentLevel(SelvivikId userId, SelvivikId disciplineId);

        /// <summary>
        /// Get a collection of levels from a user and a discipline
        /// </summary>
        /// <param name="disciplineId">The discipline identifier.</param>
        /// <param name="userId">The user identifier.</param>
        /// <returns>a list of all levels for the user within the discipline (ordered on current level + the 2 next levels)</returns>
        Collection<SelvivikId> GetPupilLevelIds(SelvivikId userId, SelvivikId disciplineId);

        /// <summary>
        /// Defines the current user level.
        /// </summary>
        /// <param name="disciplineId">The discipline identifier.</param>
        /// <param name="userId">The user identifier.</param>
        /// <param name="levelId"></param>
        void DefineCurrentUserLevel(SelvivikId disciplineId, SelvivikId userId, SelvivikId levelId);

        /// <summary>
        /// Defines the current pupil level.
        /// </summary>
        /// <param name="disciplineId">The discipline identifier.</param>
        /// <param name="pupilId">The pupil identifier.</param>
        /// <param name="levelId">The level identifier.</param>
        void DefineCurrentPupilLevel(SelvivikId disciplineId, SelvivikId pupilId, SelvivikId levelId);

        /// <summary>
        /// Gets the next pupil level.
        /// </summary>
        /// <param name="userId">The unique user identifier.</param>
        /// <param name="disciplineId">The discipline identifier.</param>
        /// <param name="learningLevelId">The learning level identifier.</param>
        /// <returns>Return Theid of the next level</returns>
        SelvivikId GetNextPupilLevel(SelvivikId userId, SelvivikId disciplineId, SelvivikId learningLevelId);
    }
}
