/*
 * Permission checks for actors acting on other parties. Each check class holds one actor's id and
 * verifies that a target entity falls within that actor's reach by walking up the ownership chain.
 * An administrative group resolves to its client, a client or pedagogic group to its host, and a
 * tutor to its main host; the walk ends at a host-membership check. Checks return nothing and
 * signal refusal only by throwing. BoUserAccountPermissions is the entry point that turns a user
 * account and an ActorType into the matching permission object.
 */
using Selvivik.Types;
using System;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.BusinessObjects.Administration.Hosts;

namespace Selvivik.TellMeMore.BusinessObjects.Administration.UsersAndRoles.Permissions
{
    /// <summary>
    /// Base class for all Business Objects having responsibilities over other actors or organizations
    /// </summary>
    public abstract class BoActorPermissions
    {
        private SelvivikId _Id;
        /// <summary>
        /// The Actor Id
        /// </summary>
        public SelvivikId Id
        {
            get { return _Id; }
        }

        /// <summary>
        /// Constructor with Id of the Actor on which we want to access business objects
        /// </summary>
        /// <param name="id">Id of the actor</param>
        protected BoActorPermissions(SelvivikId id)
        {
            // The id is fixed at construction and exposed read-only, so each permission object
            // always checks for a single actor.
            _Id = id;
        }
    }

    /// <summary>
    /// Controls Permissions of a Host Administrator.
    /// </summary>
    public class BoHostAdministratorPermissions : BoActorPermissions
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="hostAdministratorId">Host Administrator's Id</param>
        public BoHostAdministratorPermissions (SelvivikId hostAdministratorId)
            : base(hostAdministratorId)
        {
        }

        /// <summary>
        /// Checks if this actor really administrates the Host
        /// </summary>
        /// <param name="hostId">Id of the Host</param>
        /// <exception cref="EntityAccessDeniedException"></exception>
        public void CheckManageHost(SelvivikId hostId)
        {
            // The result of GetItemOfId is discarded; the check passes exactly when that lookup
            // returns without throwing.
            BoHostAdministratorHosts hosts = new BoHostAdministratorHosts(Id);
            hosts.GetItemOfId(hostId);
        }

        /// <summary>
        /// Checks if this actor really administrates the Client
        /// </summary>
        /// <param name="clientId">Id of the Client</param>
        /// <exception cref="EntityAccessDeniedException"></exception>
        public void CheckManageClient(SelvivikId clientId)
        {
            // A client passes only when its owning host passes CheckManageHost, so client rights
            // derive entirely from host rights.
            BusinessData.Administration.Hosts.Host host = BoHostClients.GetHostFromClient(clientId);
            CheckManageHost(host.Id);
        }

        /// <summary>
        /// Checks if this actor really administrates the Administrative Group
        /// </summary>
        /// <param name="administrativeGroupId">Id of the Administrative Group</param>
        /// <exception cref="EntityAccessDeniedException"></exception>
        public void CheckManageAdministrativeGroup(SelvivikId administrativeGroupId)
        {
            // Two hops are taken: first the group's client, then that client's host. Any exception
            // from either lookup propagates to the caller.
            BusinessData.Administration.Hosts.Client client = BoClientAdministrativeGroups.GetClientFromAdministrativeGroup(administrativeGroupId);
            CheckManageClient(client.Id);                
        }

        /// <summary>
        /// Checks if this actor really administrates the Pedagogical Group
        /// </summary>
        /// <param name="pedagogicalGroupId">Id of the Pedagogical group</param>
        /// <exception cref="EntityAccessDeniedException"></exception>
        public void CheckManagePedagogicGroup(SelvivikId pedagogicalGroupId)
        {
            BusinessData.Administration.Hosts.Host host = BoHostPedagogicGroups.GetHostFromPedagogicGroup(pedagogicalGroupId);
            CheckManageHost(host.Id);
        }

        /// <summary>
        /// Checks if this actor really manages the Tutor
        /// Check only Main host of the tutor
        /// </summary>
        /// <param name="tutorId">Id of the Tutor</param>
        /// <exception cref="EntityAccessDeniedException"></exception>
        public void CheckManageTutor(SelvivikId tutorId)
        {
            // Only the tutor's main host is considered; any other hosts the tutor may be attached
            // to play no part in the check.
            SelvivikId hostId = BoTutorHost.GetMainHostId(tutorId);
            CheckManageHost(hostId);
        }
    }

    /// <summary>
    /// Controls Tutor Permissions
    /// </summary>
    public class BoTutorPermissions : BoActorPermissions
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="tutorId">Tutor's Id</param>
        public BoTutorPermissions(SelvivikId tutorId)
            : base (tutorId)
        {
        }

        /// <summary>
        /// Checks if this actor is attached to the Host
        /// </summary>
        /// <param name="hostId">Id of the Host</param>
        /// <exception cref="EntityAccessDeniedException"></exception>
        public void CheckAttachedToHost(SelvivikId hostId)
        {
            // Follows the same pattern as CheckManageHost: the check passes when GetItemOfId
            // returns without throwing.
            BoTutorHost hosts = new BoTutorHost(Id);
            hosts.GetItemOfId(hostId);
        }

        /// <summary>
        /// Checks if this actor's Id is the same as specified one
        /// </summary>
        /// <param name="tutorId">Id of the Tutor</param>
        /// <exception cref="EntityAccessDeniedException"></exception>
        public void CheckCanAccessTutorData(SelvivikId tutorId)
        {
            // A tutor may only see its own data. The given id must equal this object's actor id,
            // or EntityAccessDeniedException names the requested tutor.
            if (!Id.Equals(tutorId))
            {
                throw new BusinessExceptions.EntityAccessDeniedException(
                    tutorId, 
                    "The identified user role is not authorized to access the Tutor data");
            }
        }
    }

    /// <summary>
    /// Controls business responsibilities of all kind of actors of a User.
    /// </summary>
    public class BoUserAccountPermissions : BoUserAccountActor
    {
        /// <summary>
        /// Constructor with the userAccount
        /// </summary>
        /// <param name="userAccountId">The user account Id.</param>
        public BoUserAccountPermissions (SelvivikId userAccountId)
            : base(userAccountId)
        {
        }

        /// <summary>
        /// Gets the business object to manage the specified actor type
        /// </summary>
        /// <param name="actorType">Type of actor</param>
        /// <returns>BO to manage the specified actor type</returns>
        /// <exception cref="NotImplementedException"></exception>
        public BoActorPermissions GetActorPermission(ActorType actorType)
        {
            // Checking UserIsActor first turns a missing role into EntityAccessDeniedException
            // instead of the BadTypeOfUserException that GetActorId would throw. Both read the
            // cached ActorIds, so the data layer is queried only on the first access.
            if (!UserIsActor(actorType))
            {
                throw new BusinessExceptions.EntityAccessDeniedException(
                    Id, actorType.ToString(), "The connected user has not this ActorType");
            }
            
            var actorId = GetActorId(actorType);

            // The permission object is built from the actor id, not from the user account id. Only
            // HostAdmin and Tutor map to a permission class.
            switch (actorType)
            {
                case ActorType.HostAdmin:
                    return new BoHostAdministratorPermissions(actorId);
                case ActorType.Tutor:
                    return new BoTutorPermissions(actorId);
                default:
                    throw new NotImplementedException();
            }
        }
    }
    
}
