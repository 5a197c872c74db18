using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Security.Permissions;
using Selvivik.TellMeMore.BusinessData.Administration.Views;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.BusinessObjects.Administration.Hosts;
using Selvivik.TellMeMore.BusinessObjects.Administration.UsersAndRoles;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.TellMeMore.DataAccess.Users;
using Selvivik.TellMeMore.Types;
using Selvivik.Tracing;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessProcesses.Administration.Hosts
{
    /// <summary>
    /// Process-level entry point for solution administrators to manage host administrators. Every
    /// public method demands the SolutionAdministrator role before running and rethrows
    /// BusinessException subclasses unchanged, wrapping any other exception in a plain
    /// BusinessException so callers only ever see business errors.
    /// </summary>
    public sealed class BpHostAdministrators
    {
        #region singleton

        private static object _syncRoot = new object();
        /// <summary>
        /// Volatile so that a thread reading the field outside the lock in the getter never sees a
        /// reference to a partly constructed instance.
        /// </summary>
        private static volatile BpHostAdministrators _instance;

        // Note: constructor is 'private'
        private BpHostAdministrators()
        {
        }

        // Note: instance property is 'public'
        public static BpHostAdministrators Instance
        {
            get
            {
                // First check avoids taking the lock on every access once the instance exists.
                if (_instance == null)
                {
                    lock (_syncRoot)
                    {
                        // Second check inside the lock stops two threads that both passed the
                        // first check from each creating an instance.
                        if (_instance == null)
                        {
                            _instance = new BpHostAdministrators();
                        }
                    }
                }
                return _instance;
            }
        }

        #endregion
        /// <summary>
        /// Detaches a host administrator from a host.
        /// </summary>
        /// <param name="userAccountId">The Id of the userAccount associated with the host administrator.</param>
        /// <param name="hostId">The Id of the host to detach the host administrator from.</param>
        [PrincipalPermission(SecurityAction.Demand, Role = "SolutionAdministrator")]
        [MethodExecutionTrace()]
        public void DetachHostAdministratorFromHost(SelvivikId userAccountId, SelvivikId hostId)
        {
            try
            {
                // Callers pass the user account Id, but the host administrator link is keyed by
                // the actor Id, so the account must first be resolved to its HostAdministrator
                // actor.
                SelvivikId hostAdministratorActorId = BoUserAccountActor.GetActorId(userAccountId, ActorType.HostAdministrator);

                // Loading the host before detaching makes an unknown hostId fail here rather than
                // being passed through to DetachItem.
                BoHost host = new BoHost(hostId);
                BoHostAdministratorHosts hostAdministratorHosts = new BoHostAdministratorHosts(hostAdministratorActorId);

                hostAdministratorHosts.DetachItem(host.Id);
            }
            catch (BusinessException)
            {
                // Business exceptions already carry a meaningful type for the caller and are
                // passed on unwrapped.
                throw;
            }
            catch (Exception ex)
            {
                throw new BusinessException(null, ex);
            }
        }

        /// <summary>
        /// Determines whether a host administrator can be deleted.
        /// </summary>
        /// <param name="userAccountId">The Id of the host administrator userAccount.</param>
        /// <throws cref="BusinessException">Contains and rethrows any exception that occurs.</throws>
        [PrincipalPermission(SecurityAction.Demand, Role = "SolutionAdministrator")]
        [MethodExecutionTrace()]
        public bool CanHostAdministratorBeDeleted(SelvivikId userAccountId)
        {
            try
            {
                SelvivikId hostAdministratorActorId = BoUserAccountActor.GetActorId(userAccountId, ActorType.HostAdministrator);
                return (new BoHostAdministrator(hostAdministratorActorId)).CanBeDeleted();
            }
            catch (BusinessException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new BusinessException(null, ex);
            }
        }

        /// <summary>
        /// Create a user account and its associated host administrator in the database.
        /// </summary>
        /// <param name="userAccountUserName">The userAccount's user name.</param>
        /// <param name="userAccountPassword">The userAccount's password.</param>
        /// <param name="userAccountFirstName">The userAccount's first name.</param>
        /// <param name="userAccountLastName">The userAccount's last name.</param>
        /// <param name="userAccountTimeZoneId">The userAccount's time zone Id.</param>
        /// <param name="userAccountInterfaceLanguage">The userAccount's interface language.</param>
        /// <param name="userAccountEmailAddress">The userAccount's email address.</param>
        /// <param name="userAccountPhoneNumber">The userAccount's phone number.</param>
        /// <param name="userAccountInstantMessagingId">The userAccount's instant messaging Id.</param>
        /// <param name="userAccountInstantMessagingApplication">The userAccount's instant messaging application.</param>
        /// <returns>The userAccountId of the newly added record.</returns>
        /// <throws cref="BusinessException">Contains and rethrows any exception that occurs.</throws>
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", Justification = "Temporary implementation. CreatedOn 11/27/2008 by dev.user")]
        [PrincipalPermission(SecurityAction.Demand, Role = "SolutionAdministrator")]
        [MethodExecutionTrace()]
        public SelvivikId CreateHostAdministrator(
            string userAccountUserName,
            string userAccountPassword,
            string userAccountFirstName,
            string userAccountLastName,
            SelvivikId userAccountTimeZoneId,
            string userAccountInterfaceLanguage,
            string userAccountEmailAddress,
            string userAccountPhoneNumber,
            string userAccountInstantMessagingId,
            string userAccountInstantMessagingApplication)
        {
            // Declared outside the try so the second block can read the new account's Id after the
            // first block has finished.
            BoUserAccount userAccount = null;

            try
            {
                // The account is created in its own try block, so a failure here never reaches the
                // host administrator step.
                userAccount = new BoUserAccount(userAccountUserName,
                    userAccountPassword, userAccountFirstName, userAccountLastName,
                    userAccountTimeZoneId, userAccountInterfaceLanguage,
                    userAccountEmailAddress, userAccountPhoneNumber,
                    userAccountInstantMessagingId, userAccountInstantMessagingApplication);
            }
            catch (BusinessException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new BusinessException(null, ex);
            }

            try
            {
                // If this step fails, the user account created above is not removed, so an account
                // can exist without a host administrator. The constructed object is discarded;
                // only its side effect of creating the record is needed.
                new BoHostAdministrator(userAccount.Id, true);
                // The user account Id is returned, not the host administrator actor Id, matching
                // the Id every other method here takes.
                return userAccount.Id;
            }
            catch (BusinessException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new BusinessException(null, ex);
            }
        }

        /// <summary>
        /// Create a host administrator from existing user account/host obj
        /// </summary>
        /// <param name="userAccountId">The Id of the existing userAccount.</param>
        /// <throws cref="BusinessException">Contains and rethrows any exception that occurs.</throws>
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", Justification = "Temporary implementation. CreatedOn 11/27/2008 by dev.user")]
        [PrincipalPermission(SecurityAction.Demand, Role = "SolutionAdministrator")]
        [MethodExecutionTrace()]
        public void CreateHostAdministratorForExistingUserAccount(SelvivikId userAccountId)
        {
            try
            {
                // Takes the user account Id directly, unlike the other methods, which first
                // resolve it to an actor Id.
                new BoHostAdministrator(userAccountId, true);
            }
            catch (BusinessException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new BusinessException(null, ex);
            }
        }

        /// <summary>
        /// Deletes a host administrator record.
        /// </summary>
        /// <param name="userAccountId">The userAccountId of the host administrator to be deleted.</param>
        /// <throws cref="BusinessException">Contains and rethrows any exception that occurs.</throws>
        [PrincipalPermission(SecurityAction.Demand, Role = "SolutionAdministrator")]
        [MethodExecutionTrace()]
        public void DeleteHostAdministrator(SelvivikId userAccountId)
        {
            try
            {
                SelvivikId hostAdministratorActorId = BoUserAccountActor.GetActorId(userAccountId, ActorType.HostAdministrator);

                BoHostAdministrator hostAdministrator = new BoHostAdministrator(hostAdministratorActorId);

                // The deletability check runs before Delete, so a refused deletion surfaces as
                // HostAdministratorCannotBeDeletedException carrying the actor Id instead of a
                // wrapped data error.
                if (!hostAdministrator.CanBeDeleted())
                {
                    throw new HostAdministratorCannotBeDeletedException(hostAdministratorActorId);
                }

                hostAdministrator.Delete();
            }
            catch (BusinessException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new BusinessException(null, ex);
            }
        }

        /// <summary>
        /// Loads a host administrator record.
        /// </summary>
        /// <param name="userAccountId">The userAccountId of the host administrator.</param>
        /// <returns>The HostAdministratorUserAccountView loaded record.</returns>
        /// <throws cref="BusinessException">Contains and rethrows any exception that occurs.</throws>
        [PrincipalPermission(SecurityAction.Demand, Role = "SolutionAdministrator")]
        [MethodExecutionTrace()]
        public HostAdministratorUserAccountView GetHostAdministrator(SelvivikId userAccountId)
        {
            try
            {
                // Unlike the other methods, this resolves the actor through an instance of
                // BoUserAccountActor rather than the static GetActorId.
                BoUserAccountActor userAccount = new BoUserAccountActor(userAccountId);
                SelvivikId actorId = userAccount.GetActorId(ActorType.HostAdministrator);
                return DaHostAdministratorUserAccountViewFactory.CreateFactory().LoadById(actorId);
            }
            catch (BusinessException)
            {
                throw;
            }
            catch (DataAccessRecordNotFoundException ex)
            {
                throw new InvalidUserAccountIdException(userAccountId, null, ex);
            }
            catch (DataAccessException ex)
            {
                // Data access failures other than a missing record become
                // DataSourceAccessException. This catch must stay after the not-found catch, which
                // it would otherwise hide if that one derives from DataAccessException.
                throw new DataSourceAccessException(null, ex);
            }
            catch (Exception ex)
            {
                throw new BusinessException(null, ex);
            }
        }

        /// <summary>
        /// Gets a list of host administrators for a solution.
        /// </summary>
        /// <returns>The list of host administrators.</returns>
        /// <throws cref="BusinessException">Contains and rethrows any exception that occurs.</throws>
        [PrincipalPermission(SecurityAction.Demand, Role = "SolutionAdministrator")]
        [MethodExecutionTrace()]
        public Collection<HostAdministratorUserAccountView> GetHostAdministratorListForSolution()
        {
            try
            {
                return DaHostAdministratorUserAccountViewFactory.CreateFactory().SelectAll();
            }
            catch (DataAccessException ex)
            {
                throw new DataSourceAccessException(null, ex);
            }
            catch (Exception ex)
            {
                throw new BusinessException(null, ex);
            }
        }

        /// <summary>
        /// Gets a list of host administrators for a host.
        /// </summary>
        /// <param name="hostId">The Id of the host.</param>
        /// <returns>The list of host administrators.</returns>
        /// <throws cref="BusinessException">Contains and rethrows any exception that occurs.</throws>
        [PrincipalPermission(SecurityAction.Demand, Role = "SolutionAdministrator")]
        [MethodExecutionTrace()]
        public Collection<HostAdministratorUserAccountView> GetHostAdministratorListForHost(SelvivikId hostId)
        {
            try
            {
                return DaHostAdministratorUserAccountViewFactory.CreateFactory().SelectAllByHost(hostId);
            }
            catch (DataAccessException ex)
            {
                throw new DataSourceAccessException(null, ex);
            }
            catch (Exception ex)
            {
                throw new BusinessException(null, ex);
            }
        }

        /// <summary>
        /// Updates a user account record.
        /// </summary>
        /// <param name="userAccountId">The userAccountId of the userAccount to be updated.</param>
        /// <param name="userAccountUserName">The userAccount's user name.</param>
        /// <param name="userAccountNewPassword">The userAccount's new password.</param>
        /// <param name="userAccountFirstName">The userAccount's first name.</param>
        /// <param name="userAccountLastName">The userAccount's last name.</param>
        /// <param name="userAccountTimeZoneId">The userAccount's time zone Id.</param>
        /// <param name="userAccountInterfaceLanguage">The userAccount's interface language.</param>
        /// <param name="userAccountEmailAddress">The userAccount's email address.</param>
        /// <param name="userAccountPhoneNumber">The userAccount's phone number.</param>
        /// <param name="userAccountInstantMessagingId">The userAccount's instant messaging Id.</param>
        /// <param name="userAccountInstantMessagingApplication">The userAccount's instant messaging application.</param>
        /// <param name="active">A bool specifying whether the hostAdministrator is active.</param>
        /// <throws cref="BusinessException">Contains and rethrows any exception that occurs.</throws>
        [PrincipalPermission(SecurityAction.Demand, Role = "SolutionAdministrator")]
        [MethodExecutionTrace()]
        public void UpdateHostAdministrator(
            SelvivikId userAccountId,
            string userAccountUserName,
            string userAccountNewPassword,
            string userAccountFirstName,
            string userAccountLastName,
            SelvivikId userAccountTimeZoneId,
            string userAccountInterfaceLanguage,
            string userAccountEmailAddress,
            string userAccountPhoneNumber,
            string userAccountInstantMessagingId,
            string userAccountInstantMessagingApplication,
            Nullable<bool> active)
        {
            try
            {
                BoUserAccount userAccount = new BoUserAccount(userAccountId);
                // The null second argument is passed as-is; the account update runs before the
                // host administrator update. If the second step fails, the account changes already
                // applied remain.
                userAccount.Update(userAccountUserName, null, userAccountNewPassword,
                    userAccountFirstName, userAccountLastName,
                    userAccountTimeZoneId, userAccountInterfaceLanguage,
                    userAccountEmailAddress, userAccountPhoneNumber,
                    userAccountInstantMessagingId, userAccountInstantMessagingApplication);

                // The actor Id is looked up after the account update, so an account without a host
                // administrator actor will still have had its account fields changed when this
                // fails.
                SelvivikId hostAdministratorActorId = BoUserAccountActor.GetActorId(userAccountId, ActorType.HostAdministrator);

                BoHostAdministrator hostAdministrator = new BoHostAdministrator(hostAdministratorActorId);
                // A null active value is passed through unchanged to the host administrator
                // update.
                hostAdministrator.Update(active);
            }
            catch (BusinessException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new BusinessException(null, ex);
            }
        }

        /// <summary>
        /// Attach a host administrator to a host.
        /// </summary>
        /// <param name="userAccountId">The Id of the userAccount associated with the host administrator.</param>
        /// <param name="hostId">The Id of the host to attach the host administrator to.</param>
        [PrincipalPermission(SecurityAction.Demand, Role = "SolutionAdministrator")]
        [MethodExecutionTrace()]
        public void AttachHostAdministratorToHost(SelvivikId userAccountId, SelvivikId hostId)
        {
            try
            {
                SelvivikId hostAdministratorActorId = BoUserAccountActor.GetActorId(userAccountId, ActorType.HostAdministrator);

                BoHost host = new BoHost(hostId);
                BoHostAdministratorHosts hostAdministratorHosts = new BoHostAdministratorHosts(hostAdministratorActorId);

                // AttachItem takes the host's data object, whereas DetachItem takes only the host
                // Id.
                hostAdministratorHosts.AttachItem(host.Data);
            }
            catch (BusinessException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new BusinessException(null, ex);
            }
        }
    }
}
