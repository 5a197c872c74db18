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
    /// BoPedagogicGroup
    /// </summary>
    public sealed class BoPedagogicGroup : BoCrud<PedagogicGroup>
    {
        #region Constructors

        /// <summary>
        /// For New objects, you need to give parentData in argument (here parentHostId).
        /// </summary>
        /// <param name="parentHostId">The Id of the Host this PedagogicGroup will belong to</param>
        public BoPedagogicGroup(SelvivikId parentHostId, string name, string description, SelvivikId disciplineId, string comment)
        {
            // A new group always starts active, with an empty Id until the data layer assigns one.
            Data = new PedagogicGroup(SelvivikId.Empty, true, disciplineId, name, description, comment);
            ParentEntityDataId = parentHostId;

            Create();
            // The Id is copied here, outside Create, because this class's Create does not set it.
            Id = Data.Id;
        }

        /// <summary>
        /// For Existing objects read from Data Base, you just need to give the SelvivikId.
        /// </summary>
        /// <param name="id">The SelvivikId of the PedagogicGroup to Read</param>
        public BoPedagogicGroup(SelvivikId id)
            : base(id)
        {
        }

        /// <summary>
        /// If you already have the associated DATA, you don't need to Read them in Data Base.
        /// Instead, you can give the DATA directly to the Business Object.
        /// </summary>
        /// <param name="pedagogicGroupData">The PedagogicGroupData to construct BoPedagogicGroup with</param>
        public BoPedagogicGroup(PedagogicGroup pedagogicGroupData)
            : base(pedagogicGroupData)
        {
        }

        #endregion Constructors

        #region Public Methods

        public void Update(bool? active, string name, string description, SelvivikId disciplineId, string comment)
        {
            // Each null argument keeps the stored value, so only the fields the caller passes are
            // changed.
            if (active != null)
                Data.Active = (bool)active;

            if (name != null)
                Data.Name = name;

            if (description != null)
                Data.Description = description;

            // An empty discipline id is not null and therefore overwrites the stored discipline.
            if (disciplineId != null)
                Data.DisciplineId = disciplineId;

            if (comment != null)
                Data.Comment = comment;

            Update();
        }

        #endregion Public Methods

        #region Non Public Methods

        protected override void Create()
        {
            try
            {
                DaPedagogicGroupFactory.CreateFactory().Add(Data, ParentEntityDataId);
            }
            catch (DataAccessConnectionException dataAccessEx)
            {
                throw new DataSourceAccessException(null, dataAccessEx);
            }
            catch (DataAccessTransactionException dataAccessEx)
            {
                throw new DataSourceAccessException(null, dataAccessEx);
            }
            catch (DataAccessException dataAccessEx)
            {
                // The connection and transaction catches must stay above this one; any other
                // data-access failure on create is blamed on the parent host id.
                throw new InvalidHostIdException(ParentEntityDataId, null, dataAccessEx);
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
                Data = DaPedagogicGroupFactory.CreateFactory().LoadById(Id);
            }
            catch (DataAccessConnectionException dataAccessEx)
            {
                throw new DataSourceAccessException(null, dataAccessEx);
            }
            catch (DataAccessTransactionException dataAccessEx)
            {
                throw new DataSourceAccessException(null, dataAccessEx);
            }
            catch (DataAccessException dataAccessEx)
            {
                // Failures that are not connection or transaction errors are reported as an
                // invalid group id.
                throw new InvalidPedagogicGroupIdException(Id, null, dataAccessEx);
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
                DaPedagogicGroupFactory.CreateFactory().Change(Data);
            }
            catch (DataAccessConnectionException dataAccessEx)
            {
                throw new DataSourceAccessException(null, dataAccessEx);
            }
            catch (DataAccessTransactionException dataAccessEx)
            {
                throw new DataSourceAccessException(null, dataAccessEx);
            }
            catch (DataAccessException dataAccessEx)
            {
                throw new InvalidPedagogicGroupIdException(Id, null, dataAccessEx);
            }
            catch (Exception ex)
            {
                throw new BusinessException(null, ex);
            }
        }

        public override void Delete()
        {
            try
            {
                // Delete does not call CanBeDeleted, so callers must check for attached learning
                // projects themselves.
                DaPedagogicGroupFactory.CreateFactory().Delete(Id);
            }
            catch (DataAccessConnectionException dataAccessEx)
            {
                throw new DataSourceAccessException(null, dataAccessEx);
            }
            catch (DataAccessTransactionException dataAccessEx)
            {
                throw new DataSourceAccessException(null, dataAccessEx);
            }
            catch (DataAccessException dataAccessEx)
            {
                throw new InvalidPedagogicGroupIdException(Id, null, dataAccessEx);
            }
            catch (Exception ex)
            {
                throw new BusinessException(null, ex);
            }
        }

        /// <summary>
        /// Tells if the PedagogicGroup can be deleted.
        /// A PedagogicGroup can be deleted if it doesn't have any LearningProject inside
        /// </summary>
        /// <returns>If the PedagogicGroup can be deleted</returns>
        public override bool CanBeDeleted()
        {
            var hostPedagogicGroup = new BoPedagogicGroupLearningProject(Id);
            // Counting reads the group's project list, so a missing group raises
            // InvalidPedagogicGroupIdException instead of returning false.
            return (hostPedagogicGroup.Count == 0);
        }

        #endregion Non Public Methods
    }
}
