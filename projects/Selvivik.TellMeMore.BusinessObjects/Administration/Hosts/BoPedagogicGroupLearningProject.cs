/*
 * Manages the learning projects attached to one pedagogic group as an attachment list. ReadList
 * loads them by group id through the learning project data access. AttachItem and DetachItem add
 * or remove a single link through the pedagogic group data access. Data access failures are turned
 * into business exceptions that name the group or the link. BoPedagogicGroup.CanBeDeleted builds
 * this list and allows deletion when its Count is zero.
 */
using System;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.BusinessObjects.Administration.Types;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.TellMeMore.DataAccess.SystemCore;
using Selvivik.TellMeMore.DataAccess.Users;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessObjects.Administration.Hosts
{
    /// <summary>
    /// BoPedagogicGroupLearningProject
    /// </summary>
    public class BoPedagogicGroupLearningProject : BoAttachmentsListFeature<PedagogicGroup, LearningProject>
    {
        #region Constructors

        public BoPedagogicGroupLearningProject(PedagogicGroup pedagogicGroupData)
            : base(pedagogicGroupData)
        { }

        public BoPedagogicGroupLearningProject(SelvivikId pedagogicGroupId)
            : base(pedagogicGroupId)
        { }

        #endregion Constructors

        #region Non Public Methods

        protected override PedagogicGroup ReadDataWithBoCrud()
        {
            // Supplies the group's own data by constructing BoPedagogicGroup from the id.
            return new BoPedagogicGroup(Id).Data;
        }

        #endregion Non Public Methods

        #region Public Methods

        public override void ReadList()
        {
            try
            {
                InitListOfData(DaLearningProjectFactory.CreateFactory().SelectAllByPedagogicGroupId(Id));
            }
            catch (DataAccessRecordNotFoundException dataAccessEx)
            {
                // A not-found error from the data layer is reported against the group id.
                throw new InvalidPedagogicGroupIdException(Id, null, dataAccessEx);
            }
            catch (DataAccessException dataAccessEx)
            {
                throw new DataSourceAccessException(null, dataAccessEx);
            }
            catch (BusinessException)
            {
                // A BusinessException raised in the try is rethrown unchanged, keeping its type
                // and stack trace; without this clause the final catch would wrap it in a new
                // BusinessException.
                throw;
            }
            catch (Exception ex)
            {
                throw new BusinessException(null, ex);
            }
        }

        #endregion Public Methods

        #region Protected Methods

        protected override void AttachItem(SelvivikId pedagogicGroupId, LearningProject learningProject)
        {
            try
            {
                // The data access call takes the learning project id first and the group id
                // second, the reverse of this method's parameters.
                DaPedagogicGroupFactory.CreateFactory().AttachLearningProject(learningProject.Id, pedagogicGroupId);
            }
            catch (DataAccessException dataAccessEx)
            {
                // Every data access failure here, whatever its cause, is reported as the project
                // being already attached.
                throw new LearningProjectAlreadyAttachedToPedagogicGroupException(learningProject.Id, pedagogicGroupId, null, dataAccessEx);
            }
            catch (Exception ex)
            {
                throw new BusinessException(null, ex);
            }
        }

        protected override void DetachItem(SelvivikId pedagogicGroupId, SelvivikId learningProjectId)
        {
            try
            {
                DaPedagogicGroupFactory.CreateFactory().DetachLearningProject(learningProjectId, pedagogicGroupId);
            }
            catch (DataAccessException dataAccessEx)
            {
                // Likewise, every data access failure on detach is reported as the link not
                // existing.
                throw new LearningProjectNotAttachedToPedagogicGroupException(learningProjectId, pedagogicGroupId, null, dataAccessEx);
            }
            catch (Exception ex)
            {
                throw new BusinessException(null, ex);
            }
        }

        #endregion Protected Methods
    }
}
