/*
 * Manages one host administrator record and the user account it belongs to, turning data-layer
 * failures into business exceptions. The private user account id is the shared state: the creating
 * constructor takes it from the caller, while both loading constructors look it up with
 * ActorType.HostAdministrator, and Create and Delete depend on it. Each persistence method builds
 * a fresh data-access object from its factory. A not-found error becomes an invalid-id exception,
 * any other DataAccessException becomes DataSourceAccessException, and anything else is wrapped in
 * BusinessException.
 */
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessObjects.Administration.Types;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
using Selvivik.TellMeMore.DataAccess.Users;
using Selvivik.TellMeMore.BusinessData.Administration.UsersAndRoles;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.TellMeMore.BusinessExceptions;
// @Category(BusinessObjects)
using Selvivik.TellMeMore.BusinessObjects.Administration.UsersAndRoles;
// @EndCategory
using System.Diagnostics.CodeAnalysis;

namespace Selvivik.TellMeMore.BusinessObjects.Administration.Hosts
{
    public sealed class BoHostAdministrator : BoCrud<HostAdministrator>
    {
        // @Category(SetUp)
        #region Privates

        SelvivikId _userAccountId;
        /// <summary>
        /// Account that owns this administrator actor; Create passes it to the data layer and
        /// Delete uses it to reach the account actor afterwards.
        /// </summary>
        SelvivikId UserAccountId
        {
            get { return _userAccountId; }
            set { _userAccountId = value; }
        }

        #endregion Privates
        // @EndCategory

        // @Category(SetUp)
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", Justification = "By design.")]
        public BoHostAdministrator(SelvivikId userId, bool unused)
        {
            // Data and UserAccountId must both be set before Create, which hands them to Add; the
            // bool parameter exists only so this signature differs from the single-SelvivikId
            // loading constructor.
            Data = new HostAdministrator(SelvivikId.Empty, true);
            UserAccountId = userId;

            Create();
        }

        public BoHostAdministrator(SelvivikId id)
            : base(id)
        {
            try
            {
                // Resolves the owning account from the administrator id; a not-found result is
                // reported as an invalid administrator id.
                UserAccountId = DaUserAccountFactory.CreateFactory().GetUserIdFromActor(id, ActorType.HostAdministrator);
            }
            catch (DataAccessRecordNotFoundException e)
            {
                throw new InvalidHostAdministratorIdException(Id, null, e);
            }
            catch (DataAccessException e)
            {
                throw new DataSourceAccessException(null, e);
            }
            catch (System.Exception e)
            {
                throw new BusinessException(null, e);
            }
        }

        public BoHostAdministrator(HostAdministrator hostAdministrator)
            : base(hostAdministrator)
        {
            try
            {
                UserAccountId = DaUserAccountFactory.CreateFactory().GetUserIdFromActor(hostAdministrator.Id, ActorType.HostAdministrator);
            }
            catch (DataAccessRecordNotFoundException e)
            {
                throw new InvalidHostIdException(ParentEntityDataId, null, e);
            }
            catch (DataAccessException e)
            {
                throw new DataSourceAccessException(null, e);
            }
            catch (System.Exception e)
            {
                throw new BusinessException(null, e);
            }
        }

        public void Update(bool? active)
        {
            // A null argument leaves Active as it is, but the record is still written:
            // Update(false) stores Active = false, while Update(null) rewrites the current values
            // unchanged.
            if (active != null)
                Data.Active = (bool)active;

            Update();
        }
        // @EndCategory

        // @Category(Persistence)
        protected override void Create()
        {
            try
            {
                IDaHostAdministrator daHostAdministrator = DaHostAdministratorFactory.CreateFactory();
                daHostAdministrator.Add(Data, UserAccountId);

                // Id is copied from Data only after Add returns, so it reflects whatever id Data
                // holds once the record is stored.
                Id = Data.Id;
            }
            catch (DataAccessRecordNotFoundException e)
            {
                // While adding, a not-found error is reported against the user account id rather
                // than the administrator id.
                throw new InvalidUserAccountIdException(UserAccountId, null, e);
            }
            catch (DataAccessException e)
            {
                throw new DataSourceAccessException(null, e);
            }
            catch (BusinessException)
            {
                // Business exceptions raised inside the try are passed on unchanged instead of
                // being wrapped by the general catch below.
                throw;
            }
            catch (System.Exception e)
            {
                throw new BusinessException(null, e);
            }
        }

        protected override void Read()
        {
            try
            {
                Data = DaHostAdministratorFactory.CreateFactory().LoadById(Id);
            }
            catch (DataAccessRecordNotFoundException e)
            {
                throw new InvalidHostAdministratorIdException(Id, null, e);
            }
            catch (DataAccessException e)
            {
                throw new DataSourceAccessException(null, e);
            }
            catch (System.Exception e)
            {
                throw new BusinessException(null, e);
            }
        }

        protected override void Update()
        {
            try
            {
                DaHostAdministratorFactory.CreateFactory().Change(Data);
            }
            catch (DataAccessRecordNotFoundException e)
            {
                throw new InvalidHostAdministratorIdException(Id, null, e);
            }
            catch (DataAccessException e)
            {
                throw new DataSourceAccessException(null, e);
            }
            catch (System.Exception e)
            {
                throw new BusinessException(null, e);
            }
        }

        public override void Delete()
        {
            try
            {
                DaHostAdministratorFactory.CreateFactory().Delete(Id);
                // After the administrator row is deleted, the owning account's actor object is
                // loaded and RemoveIfEmpty is called on it; this needs UserAccountId, so it must
                // run before the fields are cleared.
                BoUserAccountActor accountActor = new BoUserAccountActor(UserAccountId);
                accountActor.RemoveIfEmpty();

                // Id and Data are cleared last, so if either earlier call fails the catch blocks
                // still report the original Id and the object keeps its state.
                Id = SelvivikId.Empty;
                Data = null;
            }
            catch (DataAccessRecordNotFoundException e)
            {
                throw new InvalidHostAdministratorIdException(Id, null, e);
            }
            catch (DataAccessException e)
            {
                throw new DataSourceAccessException(null, e);
            }
            catch (System.Exception e)
            {
                throw new BusinessException(null, e);
            }
        }
        // @EndCategory

        // @Category(Business)
        public override bool CanBeDeleted()
        {
            return true;
        }

        public void SetDefaultHostId(SelvivikId hostId)
        {
            try
            {
                // Here a not-found error is reported against the host id argument, not this
                // administrator's Id.
                DaHostAdministratorFactory.CreateFactory().DefineDefaultHostForHostAdministrator(Id, hostId);
            }
            catch (DataAccessRecordNotFoundException e)
            {
                throw new InvalidHostIdException(hostId, null, e);
            }
            catch (DataAccessException e) 
            {
                throw new DataSourceAccessException(null, e);
            }
            catch (BusinessException)
            {
                throw;
            }
            catch (System.Exception e)
            {
                throw new BusinessException(null, e);
            }
        }
        // @EndCategory
    }

}
