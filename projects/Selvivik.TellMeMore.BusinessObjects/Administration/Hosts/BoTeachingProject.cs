/*
 * Creates, reads, updates and deletes a teaching project that belongs to a tutor and refers to one
 * discipline. Deletion is guarded: it goes ahead only when every learning project attached to the
 * teaching project is inactive. Those attachments are detached before the row itself is deleted.
 */
using System;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.BusinessObjects.Administration.Types;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.TellMeMore.DataAccess.SystemCore;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessObjects.Administration.Hosts
{
    /// <summary>
    /// Business Object responsible for the CRUD operations of a Teaching Project
    /// </summary>
    public sealed class BoTeachingProject : BoCrud<TeachingProject>
    {
        #region Constructors

        /// <summary>
        /// Creates the project at once under the given tutor; the id starts empty and is taken from
        /// Data after the insert.
        /// </summary>
        public BoTeachingProject(SelvivikId tutorId, SelvivikId disciplineId)
        {
            Data = new TeachingProject(SelvivikId.Empty, disciplineId);
            ParentEntityDataId = tutorId;
            Create();
        }

        public BoTeachingProject(SelvivikId id) : base(id) { }

        public BoTeachingProject(TeachingProject teachingProject) : base(teachingProject) { }

        #endregion


        #region Public methods

        /// <summary>
        /// Only the discipline can be changed, and the new value is persisted immediately.
        /// </summary>
        public void Update(SelvivikId disciplineId)
        {
            Data.DisciplineId = disciplineId;
            Update();
        }

        #endregion


        #region Overriden methods from BoCrud

        /// <summary>
        /// Create the teaching project in database
        /// </summary>
        protected override void Create()
        {
            try
            {
                DaTeachingProjectFactory.CreateFactory().Add(Data, ParentEntityDataId);
                Id = Data.Id;
            }
            catch (BusinessException)
            {
                // Business exceptions pass through; other data-access errors become
                // DataSourceAccessException.
                throw;
            }
            catch (DataAccessException exc)
            {
                throw new DataSourceAccessException(null, exc);
            }
            catch (Exception exc)
            {
                throw new BusinessException(null, exc);
            }
        }


        /// <summary>
        /// Read a new teaching project from the database
        /// </summary>
        protected override void Read()
        {
            try
            {
                Data = DaTeachingProjectFactory.CreateFactory().LoadById(Id);
            }
            catch (DataAccessRecordNotFoundException exc)
            {
                throw new InvalidTeachingProjectIdException(Id, null, exc);
            }
            catch (DataAccessException exc)
            {
                // Unlike Create, data-access errors here are wrapped in a plain BusinessException
                // rather than DataSourceAccessException.
                throw new BusinessException(null, exc);
            }
            catch (Exception exc)
            {
                throw new BusinessException(null, exc);
            }
        }

        /// <summary>
        /// Update an existing teaching project
        /// </summary>
        protected override void Update()
        {
            try
            {
                DaTeachingProjectFactory.CreateFactory().Change(Data);
            }
            catch (DataAccessRecordNotFoundException exc)
            {
                throw new InvalidTeachingProjectIdException(Id, null, exc);
            }
            catch (DataAccessException exc)
            {
                throw new BusinessException(null, exc);
            }
            catch (Exception exc)
            {
                throw new BusinessException(null, exc);
            }
        }

        /// <summary>
        /// Delete an existing teaching project 
        /// </summary>
        public override void Delete()
        {
            // The check runs outside the try block, so TeachingProjectCannotBeDeletedException
            // reaches the caller as thrown rather than wrapped.
            if (!CanBeDeleted())
            {
                throw new TeachingProjectCannotBeDeletedException(Id);
            }
            try
            {
                // Links to learning projects are detached before the teaching project row is
                // deleted.
                new BoTeachingProjectLearningProject(Id).DetachAllItems();
                DaTeachingProjectFactory.CreateFactory().Delete(Id);
            }
            catch (DataAccessRecordNotFoundException exc)
            {
                throw new InvalidTeachingProjectIdException(Id, null, exc);
            }
            catch (DataAccessException exc)
            {
                throw new BusinessException(null, exc);
            }
            catch (Exception exc)
            {
                throw new BusinessException(null, exc);
            }
        }

        /// <summary>
        /// Checks if teaching project can be deleted due to resource constraints
        /// </summary>
        /// <returns>True if teaching project can be deleted</returns>
        public override bool CanBeDeleted()
        {
            // Returns true when no attached learning project is active, so a teaching project with
            // no learning projects attached can be deleted.
            BoTeachingProjectLearningProject boTeachingProjectLearningProject = new BoTeachingProjectLearningProject(Id);
            return boTeachingProjectLearningProject.AllLearningProjectAreInactive();
        }

        #endregion
    }
}
