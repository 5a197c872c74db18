using System;
using Selvivik.TellMeMore.BusinessData.Administration.Solutions;
using Selvivik.TellMeMore.BusinessData.Administration.UsersAndRoles;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.TellMeMore.BusinessObjects.Administration.Types;
using Selvivik.TellMeMore.BusinessObjects.Administration.UsersAndRoles;
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Tracking;
using Selvivik.TellMeMore.DataAccess.Users;
using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.BusinessObjects.Administration.Solutions {
    
    /// <summary>
    /// Handles the SolutionAdministrators, made of users and all the attributes and
    /// methods pertaining to a solution administrator.
    /// </summary>
    public sealed class BoSolutionAdministrator : BoCrud<SolutionAdministrator> {
        /// <summary>
        /// Used only by the creating constructor, to link the new administrator to its user
        /// account.
        /// </summary>
        SelvivikId _userAccountId = SelvivikId.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="T:BoSolutionAdministrator"/> class.
        /// </summary>
        /// <param name="userId">The newly created SolutionAdministrator's parent UserAccount id.</param>
        /// <param name="unused">Unused parameter to differentiate constructor.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", Justification = "By design.")]
        public BoSolutionAdministrator(SelvivikId userId, bool unused) {
            // Data and the user account id must be set before Create is called, because Create
            // persists both.
            Data = new SolutionAdministrator(SelvivikId.Empty, true);
            _userAccountId = userId;
            Create();
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="T:BoSolutionAdministrator"/> class.
        /// </summary>
        /// <param name="solutionAdministratorId">User id.</param>
        public BoSolutionAdministrator(SelvivikId solutionAdministratorId)
            : base(solutionAdministratorId) {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:BoSolutionAdministrator"/> class.
        /// </summary>
        /// <param name="solutionAdministratorDataToAttach">SolutionAdministrator data.</param>
        public BoSolutionAdministrator(SolutionAdministrator solutionAdministratorDataToAttach)
            : base(solutionAdministratorDataToAttach) {
        }

        /// <summary>
        /// Update an existing object in database.
        /// </summary>
        /// <param name="active">Used for freeze/unfreeze the solution administrator.</param>
        public void Update(bool active) {
            // The active flag is set in memory first; Update then writes the whole data record.
            Data.Active = active;
            Update();
        }

        /// <summary>
        /// Pushes a newly created SolutionAdministrator to persistency layer.
        /// </summary>
        protected override void Create() {
            try {
                // The data layer is expected to set Data.Id when it inserts the record; that id is
                // then copied below.
                DaSolutionAdministratorFactory.CreateFactory().Add(Data, _userAccountId);
            }
            catch (DataAccessException e) {
                throw new DataSourceAccessException(null, e);
            }
            catch (Exception e) {
                throw new BusinessException(null, e);
            }

            // Store Id in BusinessObject.
            Id = Data.Id;
        }

        /// <summary>
        /// Fills the SolutionAdministrator part of the BusinessData by requesting the persistency layer
        /// with the Id.
        /// </summary>
        protected override void Read() {
            try {
                Data = DaSolutionAdministratorFactory.CreateFactory().LoadById(Id);
            }
            catch (DataAccessRecordNotFoundException e) {
                throw new InvalidSolutionAdministratorIdException(Id, null, e);
            }
            catch (DataAccessException e) {
                throw new DataSourceAccessException(null, e);
            }
            catch (Exception e) {
                throw new BusinessException(null, e);
            }
        }

        /// <summary>
        /// Calls 
        /// <seealso cref="IDaSolutionAdministrator.Change(SolutionAdministrator)"/>
        /// with the current BusinessData.
        /// </summary>
        protected override void Update() {
            try {
                DaSolutionAdministratorFactory.CreateFactory().Change(Data);
            }
            catch (DataAccessRecordNotFoundException e) {
                throw new InvalidSolutionAdministratorIdException(Id, null, e);
            }
            catch (DataAccessException e) {
                throw new DataSourceAccessException(null, e);
            }
            catch (Exception e) {
                throw new BusinessException(null, e);
            }
        }

        /// <summary>
        /// Deletes the object from persistency layer.
        /// </summary>
        /// <exception cref="InvalidSolutionAdministratorIdException">
        /// Thrown if the SolutionAdministrator id is not valid.
        /// </exception>
        public override void Delete()
        {
            IDaUserAccount daUserAccount = DaUserAccountFactory.CreateFactory();
            // The user id is read before the administrator row is deleted, because the actor link
            // is needed to find it.
            SelvivikId userId = daUserAccount.GetUserIdFromActor(Id, ActorType.SolutionAdministrator);

            DaSolutionAdministratorFactory.CreateFactory().Delete(Id);

            BoUserAccountActor boUser = new BoUserAccountActor(userId);
            // The user account itself is removed only if it no longer holds any other actor role.
            boUser.RemoveIfEmpty();

            // After deletion the instance is left without an id or data.
            Id = SelvivikId.Empty;
            Data = null;
        }

        /// <summary>
        /// Analyzes if a SolutionAdministrator account can be deleted.
        /// </summary>
        /// <returns>
        /// <para>TRUE if the SolutionAdministrator account can be deleted.</para>
        /// <para>FALSE otherwise.</para>
        /// </returns>
        public override bool CanBeDeleted()
        {
            try
            {
                // Deletion is allowed only while more than one solution administrator exists, so
                // the last one is always kept.
                return (DaSolutionAdministratorFactory.CreateFactory().CountSolutionAdministrators() > 1);
            }
            catch (DataAccessException e)
            {
                throw new DataSourceAccessException("Could not get the count of SolutionAdministrator", e);
            }
        }
    }
}
