using System;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.BusinessObjects.Administration.Types;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.TellMeMore.DataAccess.SystemCore;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessObjects.Administration.Hosts
{
    /// <summary>
    /// Business Object responsible for the relationship of a Teaching Project with Learning Projects
    /// </summary>
    public class BoTeachingProjectLearningProject : BoAttachmentsListFeature<TeachingProject, LearningProject>
    {
        #region Constructors

        public BoTeachingProjectLearningProject(TeachingProject teachingProjectData) : base(teachingProjectData) { }

        public BoTeachingProjectLearningProject(SelvivikId teachingProjectId) : base(teachingProjectId) { }

        #endregion


        #region Overridden methods

        protected override TeachingProject ReadDataWithBoCrud()
        {
            return new BoTeachingProject(Id).Data;
        }

        /// <summary>
        /// Read a list of learning projects from database which are linked to the teaching project
        /// </summary>
        public override void ReadList()
        {
            try
            {
                InitListOfData(DaLearningProjectFactory.CreateFactory().GetLearningProjectListFromTeachingProject(Id));
            }
            catch(DataAccessRecordNotFoundException exc)
            {
                throw new InvalidTeachingProjectIdException(Id, null, exc);
            }
            catch (DataAccessException exc)
            {
                throw new DataSourceAccessException(null, exc);
            }
            catch(BusinessException)
            {
                throw ;
            }
            catch (Exception exc)
            {
                throw new BusinessException(null,exc);
            }
        }

        /// <summary>
        /// Link a learning project to a teaching project
        /// </summary>
        /// <param name="teachingProjectId">Teaching project id</param>
        /// <param name="learningProject">Learning project data</param>
        protected override void AttachItem(SelvivikId teachingProjectId, LearningProject learningProject)
        {
            try
            {
                // Any data access failure here is reported as "already attached", whatever its
                // real cause.
                DaTeachingProjectFactory.CreateFactory().AttachLearningProject(learningProject.Id, teachingProjectId);
            }
            catch (DataAccessException exc)
            {
                // If the learning project is already bound to the teaching project
                throw new LearningProjectAlreadyAttachedToTeachingProjectException(learningProject.Id, teachingProjectId, null, exc);
            }
            catch (Exception exc)
            {
                throw new BusinessException(null, exc);
            }
        }

        /// <summary>
        /// Delete link between a teaching project and a learning project
        /// </summary>
        /// <param name="teachingProjectId">teaching project id</param>
        /// <param name="learningProjectId">Learning project id</param>
        protected override void DetachItem(SelvivikId teachingProjectId, SelvivikId learningProjectId)
        {
            try
            {
                // Any data access failure here is reported as "not attached", whatever its real
                // cause.
                DaTeachingProjectFactory.CreateFactory().DetachLearningProject(learningProjectId, teachingProjectId);
            }
            catch (DataAccessException exc)
            {
                // If the learning project is not bound to the teaching project
                throw new LearningProjectNotAttachedToTeachingProjectException(learningProjectId, teachingProjectId, null, exc);
            }
            catch (Exception exc)
            {
                throw new BusinessException(null, exc);
            }
        }

        #endregion


        #region Public methods

        /// <summary>
        /// Check if all learning project attached to the current teaching project are inactive
        /// </summary>
        /// <returns>True if all learning project attached to the teaching project are inactive</returns>
        public bool AllLearningProjectAreInactive()
        {
            try
            {
                // Going through ListOfData may read the list from the database, so data errors can
                // come up here as BusinessException.
                foreach (LearningProject learningProject in ListOfData)
                {
                    if (learningProject.Active)
                    {
                        return false;
                    }
                }
                return true;
            }
            catch (Exception exc)
            {
                throw new BusinessException(null, exc);
            }
        }

        #endregion
    }
}
