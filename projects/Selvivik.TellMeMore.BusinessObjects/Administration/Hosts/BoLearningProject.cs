using System;
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.BusinessObjects.Administration.Types;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.TellMeMore.DataAccess.NavigationModes.GuidedMode;
using Selvivik.TellMeMore.DataAccess.SystemCore;
using Selvivik.TellMeMore.DataAccess.Users;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessObjects.Administration.Hosts
{
    /// <summary>
    /// BoLearningProject
    /// </summary>
    public sealed class BoLearningProject : BoCrud<LearningProject>
    {

        #region Constructors

        /// <summary>
        /// For New objects, you need to give parentData in argument (here userId).
        /// </summary>
        /// <param name="pupilId">The Id of the User this LearningProject will belong to</param>
        /// <param name="disciplineId">The Id of the Discipline of the LearningProject</param>
        public BoLearningProject(SelvivikId pupilId, SelvivikId disciplineId)
        {
            // Every date is stamped with the same current UTC time, the new project starts active
            // with all flags false, and its Id stays empty until the data layer assigns one in
            // Create.
            Data = new LearningProject(SelvivikId.Empty, disciplineId, true, DateTime.UtcNow, DateTime.UtcNow, DateTime.UtcNow, DateTime.UtcNow, false, false, false, false, false, DateTime.UtcNow, DateTime.UtcNow, SelvivikId.Empty);
            // The parent id must be set before Create, because the data layer receives it as the
            // owning pupil of the new row.
            ParentEntityDataId = pupilId;

            // Creating from this constructor means each new instance writes a row at once;
            // building one just to hold values is not possible.
            Create();
        }

        /// <summary>
        /// For Existing objects read from Data Base, you just need to give the SelvivikId.
        /// </summary>
        /// <param name="id">The SelvivikId of the LearningProject to Read</param>
        public BoLearningProject(SelvivikId id)
            : base(id)
        {
        }

        /// <summary>
        /// If you already have the associated DATA, you don't need to Read them in Data Base.
        /// Instead, you can give the DATA directly to the Business Object.
        /// </summary>
        /// <param name="learningProject">The LearningProjectData to construct BoLearningProject with</param>
        public BoLearningProject(LearningProject learningProject)
            : base(learningProject)
        {
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Nullable flags left null keep their stored value, but the date arguments always
        /// overwrite, so callers must pass the current dates for anything they do not mean to
        /// change.
        /// </summary>
        public void Update(bool? active, DateTime registrationDate, DateTime dateStartFormation, DateTime dateEndFormation, DateTime dateNextReminder,
            bool? planningInterrupt, bool? activeWorkingReminder, bool? sendTestResultToPupil, bool? sendLearningPathTestResult, bool? sendDetailedReportToPupil,
            DateTime dateStartInterruption, DateTime dateEndInterruption, SelvivikId currentLevelId)
        {
            if (active.HasValue)
                Data.Active = active.Value;

            if (activeWorkingReminder.HasValue)
                Data.ActiveWorkingReminder = activeWorkingReminder.Value;

            Data.DateStartFormation = dateStartFormation;
            Data.DateEndFormation = dateEndFormation;

            if (planningInterrupt.HasValue)
                Data.PlanningInterrupt = planningInterrupt.Value;

            Data.DateStartInterruption = dateStartInterruption;
            Data.DateEndInterruption = dateEndInterruption;
            Data.DateNextReminder = dateNextReminder;
            Data.RegistrationDate = registrationDate;

            if (sendDetailedReportToPupil.HasValue)
                Data.SendDetailedReportToPupil = sendDetailedReportToPupil.Value;

            if (sendLearningPathTestResult.HasValue)
                Data.SendLearningPathTestResult = sendLearningPathTestResult.Value;

            if (sendTestResultToPupil.HasValue)
                Data.SendTestResultToPupil = sendTestResultToPupil.Value;

            // A null level id keeps the stored level; an empty id is not null and so replaces it.
            if (currentLevelId != null)
                Data.CurrentLevelId = currentLevelId;

            // The whole data object is written in one call after all fields are set, so a failure
            // leaves the stored row unchanged while this instance keeps the new values.
            Update();
        }

        #endregion Public Methods

        #region Non Public Methods

        protected override void Create()
        {
            try
            {
                DaLearningProjectFactory.CreateFactory().Add(Data, ParentEntityDataId);
                // The data layer fills Data.Id during Add; copying it here lets later Read, Update
                // and Delete calls find the new row.
                Id = Data.Id;
            }
            catch (DataAccessException dataAccessEx)
            {
                // Data-access failures during creation become DataSourceAccessException, while any
                // other failure becomes a generic BusinessException.
                throw new DataSourceAccessException(null, dataAccessEx);
            }
            catch (Exception ex)
            {
                throw new BusinessException(null, ex);
            }
        }

        protected override void Read()
        {
            try
            {
                Data = DaLearningProjectFactory.CreateFactory().LoadById(Id);
            }
            catch (DataAccessRecordNotFoundException dataAccessEx)
            {
                // A missing record is reported with the requested Id so callers can tell a bad id
                // apart from a storage failure.
                throw new InvalidLearningProjectIdException(Id, null, dataAccessEx);
            }
            catch (DataAccessException dataAccessEx)
            {
                throw new BusinessException(null, dataAccessEx);
            }
            catch (Exception ex)
            {
                throw new BusinessException(null, ex);
            }
        }

        protected override void Update()
        {
            try
            {
                DaLearningProjectFactory.CreateFactory().Change(Data);
            }
            catch (DataAccessRecordNotFoundException dataAccessEx)
            {
                throw new InvalidLearningProjectIdException(Id, null, dataAccessEx);
            }
            catch (DataAccessException dataAccessEx)
            {
                throw new BusinessException(null, dataAccessEx);
            }
            catch (Exception ex)
            {
                throw new BusinessException(null, ex);
            }
        }

        public override void Delete()
        {
            // CanBeDeleted always returns true here, so this guard only matters if an override
            // changes it.
            if (!CanBeDeleted())
                throw new LearningProjectCannotBeDeletedException(Id);

            try
            {
                // Links must be removed before the project row is deleted; the group link is the
                // one detached here.
                var learningProjectLinks = new BoLearningProjectBackwardLinks(Id);
                learningProjectLinks.RemoveAll();

                DaLearningProjectFactory.CreateFactory().Delete(Id);
            }
            catch (DataAccessRecordNotFoundException dataAccessEx)
            {
                throw new InvalidLearningProjectIdException(Id, null, dataAccessEx);
            }
            catch (DataAccessException dataAccessEx)
            {
                throw new BusinessException(null, dataAccessEx);
            }
            catch (Exception ex)
            {
                throw new BusinessException(null, ex);
            }

            // Data is cleared only after a successful delete, so a failed delete leaves the
            // instance usable.
            Data = null;
        }

        /// <summary>
        /// Always true
        /// A LearningProject can always be deleted, because if it's related to a PedagogicGroup or Class
        /// UNLINKED BEFORE CALLING THIS METHOD
        /// </summary>
        /// <returns>If the LearningProject can be deleted</returns>
        public override bool CanBeDeleted()
        {
            return true;
        }

        /// <summary>
        /// Static method to get the Pupil levels
        /// </summary>
        /// <param name="userId">The SelvivikId of the Pupil</param>
        /// <param name="disciplineId">The Discipline SelvivikId</param>
        /// <returns>List of pupil level ids</returns>
        public static Collection<SelvivikId> GetPupilLevelIds(SelvivikId userId, SelvivikId disciplineId)
        {
            // Unlike the other static methods, data-access errors are not wrapped here and reach
            // the caller as they are.
            return DaLearningProjectFactory.CreateFactory().GetPupilLevelIds(userId, disciplineId);
        }

        /// <summary>
        /// Returns the Learning project's current level's Id
        /// </summary>
        /// <param name="userAccountId">The Id of the User account</param>
        /// <param name="disciplineId">The SelvivikId of the corresponding discipline</param>
        public static SelvivikId GetPupilCurrentLevel(SelvivikId userAccountId, SelvivikId disciplineId)
        {
            try
            {
                var pupilCurrentLevelId = DaLearningProjectFactory.CreateFactory().GetPupilCurrentLevel(userAccountId, disciplineId);

                // A null level from the data layer becomes SelvivikId.Empty, so callers never
                // receive null.
                return pupilCurrentLevelId != null ? pupilCurrentLevelId : SelvivikId.Empty;
            }
            catch (DataAccessException dataAccessEx)
            {
                throw new DataSourceAccessException(null, dataAccessEx);
            }
            catch (Exception ex)
            {
                throw new BusinessException(null, ex);
            }
        }

        /// <summary>
        /// Changes the current level of a student for the next time he will enter the platform
        /// </summary>
        /// <param name="userAccountId">The Id of the User account</param>
        /// <param name="disciplineId">The SelvivikId of the corresponding discipline</param>
        /// <param name="newCurrentLevel">The SelvivikId of the new current level</param>
        public static void SetPupilCurrentLevel(SelvivikId userAccountId, SelvivikId disciplineId, SelvivikId newCurrentLevel)
        {
            try
            {
                // The data call takes discipline before user, the reverse of this method's own
                // parameter order.
                DaLearningProjectFactory.CreateFactory().DefineCurrentUserLevel(disciplineId, userAccountId, newCurrentLevel);
                // After a level change the saved position is reset to empty step and level ids
                // with a zero value, so the learner starts the new level from its beginning.
                DaLearningContentFactory.CreateFactory().SaveCurrentStepInCurrentLevel(userAccountId, disciplineId, SelvivikId.Empty, SelvivikId.Empty, 0);
            }
            catch (DataAccessException dataAccessEx)
            {
                throw new DataSourceAccessException(null, dataAccessEx);
            }
            catch (Exception ex)
            {
                throw new BusinessException(null, ex);
            }
        }

        #endregion Non Public Methods
    }
}
