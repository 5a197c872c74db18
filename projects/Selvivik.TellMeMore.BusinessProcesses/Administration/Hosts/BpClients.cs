/*
 * Exposes host-administrator operations on clients: reading a client, its parameters and its
 * detailed tracking settings, listing a host's clients, updating all of these, and creating or
 * deleting a client's administrative groups. Every public method first passes a declarative demand
 * for the HostAdministrator role. The create, delete and client-update methods then also check the
 * caller's host-administrator permissions for the specific entity before validating string
 * lengths. Each call builds a fresh business object from the given id, so the singleton holds no
 * per-client state between calls. Failures reach callers as BusinessException or one of its
 * subtypes.
 */
using System;
using System.Collections.ObjectModel;
using System.Security.Permissions;

using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters;
using Selvivik.TellMeMore.BusinessObjects.Administration.Hosts;
using Selvivik.TellMeMore.BusinessObjects.Administration.UsersAndRoles.Permissions;
using Selvivik.TellMeMore.BusinessProcesses.Administration.Types;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.Types;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;

namespace Selvivik.TellMeMore.BusinessProcesses.Administration.Hosts
{
    /// <summary>
    /// Sealed singleton with a private constructor, so every caller shares the one instance
    /// returned by Instance.
    /// </summary>
    public sealed class BpClients
    {
        /// <summary>
        /// Lock target used only while the singleton is first created.
        /// </summary>
        private static Object _syncRoot = new Object();
        /// <summary>
        /// Volatile so a thread that reads the field without taking the lock never sees a reference
        /// to a half-built instance.
        /// </summary>
        private static volatile BpClients _instance = null;

        private BpClients() { }
        public static BpClients Instance
        {
            get
            {
                // Double-checked locking. The outer test skips the lock once the instance exists.
                // The inner test stops a second thread that was waiting on the lock from creating
                // another instance.
                if (_instance == null)
                {
                    lock (_syncRoot)
                    {
                        if (_instance == null)
                        {
                            _instance = new BpClients();
                        }
                    }
                }
                return _instance;
            }
        }

        /// <summary>
        /// The role demand runs against Thread.CurrentPrincipal before the body executes. A caller
        /// without the role gets a SecurityException, which is never wrapped by the catch blocks
        /// below.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Role = "HostAdministrator")]
        public bool CanClientBeDeleted(SelvivikId clientId)
        {
            try
            {
                // The answer comes entirely from the client business object loaded by id.
                return new BoClient(clientId).CanBeDeleted();
            }
            catch (BusinessException) { throw; }
            catch (Exception ex)
            {
                // Business exceptions are rethrown unchanged by the clause above. Anything else is
                // wrapped with a null message and the original kept as the inner exception.
                throw new BusinessException(null, ex);
            }
        }

        [PrincipalPermission(SecurityAction.Demand, Role = "HostAdministrator")]
        public SelvivikId CreateAdministrativeGroup(SelvivikId clientId, string administrativeGroupName, string administrativeGroupDescription, string administrativeGroupPersonalization, SelvivikId administrativeGroupPersonalizedLogoId)
        {
            #region Permission management

            try
            {
                // The current principal's identity name is turned into a SelvivikId, so the
                // logged-in name must be a user account id.
                BoUserAccountPermissions userAccountPermissions = new BoUserAccountPermissions(new SelvivikId(System.Threading.Thread.CurrentPrincipal.Identity.Name));
                // The cast assumes the host-administrator actor permission is a
                // BoHostAdministratorPermissions. A failed cast falls into the catch below.
                BoHostAdministratorPermissions hostAdministratorPermissions = (BoHostAdministratorPermissions)userAccountPermissions.GetActorPermission(ActorType.HostAdministrator);
                // The check succeeds silently when the caller may manage this client. A refusal
                // surfaces as an exception.
                hostAdministratorPermissions.CheckManageClient(clientId);
            }
            catch
            {
                // The bare catch turns any failure here, whether a bad identity, a failed lookup
                // or cast, or a refused check, into the same access-denied error for the client.
                // Callers cannot tell these cases apart.
                throw new EntityAccessDeniedException(clientId, "Client");
            }
            #endregion

            // Validation of transmitted arguments
            if (!TypeName.IsValid(administrativeGroupName))
            {
                // Argument validation runs only after the permission block passes, so an
                // unauthorised caller gets access denied even when the strings are also invalid.
                throw new BadStringLengthException("administrativeGroupName", administrativeGroupName);
            }
            if (!TypeDescription.IsValid(administrativeGroupDescription))
            {
                throw new BadStringLengthException("administrativeGroupDescription", administrativeGroupDescription);
            }
            if (!TypePersonalization.IsValid(administrativeGroupPersonalization))
            {
                throw new BadStringLengthException("administrativeGroupPersonalization", administrativeGroupPersonalization);
            }
            
            try
            {
                // The constructor that takes field values creates the group under the client. Its
                // Id is the new group's identifier returned to the caller.
                return new BoAdministrativeGroup(administrativeGroupName, administrativeGroupDescription, administrativeGroupPersonalization, administrativeGroupPersonalizedLogoId, clientId).Id;
            }
            catch (BusinessException) { throw; }
            catch (Exception ex)
            {
                throw new BusinessException(null, ex);
            }
        }

        [PrincipalPermission(SecurityAction.Demand, Role = "HostAdministrator")]
        public void DeleteAdministrativeGroup(SelvivikId administrativeGroupId)
        {
            #region Permission management
 
            try
            {
                BoUserAccountPermissions userAccountPermissions = new BoUserAccountPermissions(new SelvivikId(System.Threading.Thread.CurrentPrincipal.Identity.Name));
                BoHostAdministratorPermissions hostAdministratorPermissions = (BoHostAdministratorPermissions)userAccountPermissions.GetActorPermission(ActorType.HostAdministrator);
                // Permission is checked against the administrative group itself, not against its
                // client.
                hostAdministratorPermissions.CheckManageAdministrativeGroup(administrativeGroupId);
            }
            catch
            {
                throw new EntityAccessDeniedException(administrativeGroupId, "AdministrativeGroup");
            }
            #endregion

            try
            {
                // Loads the existing group by id.
                BoAdministrativeGroup boAdministrativeGroup = new BoAdministrativeGroup(administrativeGroupId);
                // Deletion is refused, with a dedicated exception carrying the group id, whenever
                // the group reports it cannot be deleted.
                if (!boAdministrativeGroup.CanBeDeleted())
                {
                    throw new AdministrativeGroupCannotBeDeletedException(administrativeGroupId);
                }
                // Reached only after CanBeDeleted returned true.
                boAdministrativeGroup.Delete();
            }
            catch (BusinessException) { throw; }
            catch (Exception ex)
            {
                throw new BusinessException(null, ex);
            }
        }

        [PrincipalPermission(SecurityAction.Demand, Role = "HostAdministrator")]
        public Client GetClient(SelvivikId clientId)
        {
            try
            {
                // Returns the client's data record as loaded by the business object.
                return new BoClient(clientId).Data;
            }
            catch (BusinessException) { throw; }
            catch (Exception ex)
            {
                throw new BusinessException(null, ex);
            }
        }
    
        [PrincipalPermission(SecurityAction.Demand, Role = "HostAdministrator")]
        public DetailedTrackingExtendedParameters GetClientDetailedTrackingExtendedParameters(SelvivikId clientId)
        {
            try
            {
                // This method maps data-access errors itself instead of passing business
                // exceptions through.
                return new BoClient(clientId).DetailedTrackingExtendedParameters;
            }
            catch (DataAccessConnectionException ex)
            {
                // Catch clauses are tried in order. Connection failures are therefore reported as
                // a data source problem before the general DataAccessException clause can treat
                // them as a bad id.
                throw new DataSourceAccessException(null, ex);
            }
            catch (DataAccessTransactionException ex)
            {
                throw new DataSourceAccessException(null, ex);
            }
            catch (DataAccessException ex)
            {
                // Any other data-access failure while loading is reported as an invalid client id,
                // with the original exception kept as inner.
                throw new InvalidClientIdException(clientId, null, ex);
            }
            catch (Exception ex)
            {
                // There is no BusinessException pass-through clause in this method, so a business
                // exception raised during the load is wrapped in a new BusinessException.
                throw new BusinessException(null, ex);
            }
        }

        [PrincipalPermission(SecurityAction.Demand, Role = "HostAdministrator")]
        public DetailedTrackingParameters GetClientDetailedTrackingParameters(SelvivikId clientId)
        {
            try
            {
                // Same error mapping as the extended parameters getter, applied to the standard
                // detailed tracking parameters.
                return new BoClient(clientId).DetailedTrackingParameters;
            }
            catch (DataAccessConnectionException ex)
            {
                throw new DataSourceAccessException(null, ex);
            }
            catch (DataAccessTransactionException ex)
            {
                throw new DataSourceAccessException(null, ex);
            }
            catch (DataAccessException ex)
            {
                throw new InvalidClientIdException(clientId, null, ex);
            }
            catch (Exception ex)
            {
                throw new BusinessException(null, ex);
            }
        }

        [PrincipalPermission(SecurityAction.Demand, Role = "HostAdministrator")]
        public Collection<Client> GetClientList(SelvivikId hostId)
        {
            try
            {
                // Lists every client of the host as data records.
                return new BoHostClients(hostId).ListOfData;
            }
            catch (DataAccessConnectionException ex)
            {
                throw new DataSourceAccessException(null, ex);
            }
            catch (DataAccessTransactionException ex)
            {
                throw new DataSourceAccessException(null, ex);
            }
            catch (DataAccessException ex)
            {
                // Here an unexplained data-access failure is blamed on the host id rather than a
                // client id.
                throw new InvalidHostIdException(hostId, null, ex);
            }
            catch (Exception ex)
            {
                throw new BusinessException(null, ex);
            }
        }

        [PrincipalPermission(SecurityAction.Demand, Role = "HostAdministrator")]
        public ClientParameters GetClientParameters(SelvivikId clientId)
        {
            try
            {
                // Same error mapping as the other parameter getters.
                return new BoClient(clientId).ClientParameters;
            }
            catch (DataAccessConnectionException ex)
            {
                throw new DataSourceAccessException(null, ex);
            }
            catch (DataAccessTransactionException ex)
            {
                throw new DataSourceAccessException(null, ex);
            }
            catch (DataAccessException ex)
            {
                throw new InvalidClientIdException(clientId, null, ex);
            }
            catch (Exception ex)
            {
                throw new BusinessException(null, ex);
            }
        }

        [PrincipalPermission(SecurityAction.Demand, Role = "HostAdministrator")]
        public void UpdateClient(SelvivikId clientId, bool? clientActive, string clientName, string clientDescription, string clientPersonalization, SelvivikId clientPersonalizedLogoId, string clientAdditionalClientInformation)
        {
            #region Permission management

            try
            {
                // Same permission lookup as in CreateAdministrativeGroup: the current identity
                // name becomes the account id.
                BoUserAccountPermissions userAccountPermissions = new BoUserAccountPermissions(new SelvivikId(System.Threading.Thread.CurrentPrincipal.Identity.Name));
                BoHostAdministratorPermissions hostAdministratorPermissions = (BoHostAdministratorPermissions)userAccountPermissions.GetActorPermission(ActorType.HostAdministrator);
                hostAdministratorPermissions.CheckManageClient(clientId);
            }
            catch
            {
                // Any failure in the permission block becomes an access-denied error for the
                // client.
                throw new EntityAccessDeniedException(clientId, "Client");
            }
            #endregion

            // Validation of transmitted arguments
            if (!TypeName.IsValid(clientName))
            {
                // Name, description and personalization are checked in that order, so only the
                // first invalid one is reported.
                throw new BadStringLengthException("clientName", clientName);
            }
            if (!TypeDescription.IsValid(clientDescription))
            {
                throw new BadStringLengthException("clientDescription", clientDescription);
            }
            if (!TypePersonalization.IsValid(clientPersonalization))
            {
                throw new BadStringLengthException("clientPersonalization", clientPersonalization);
            }
            
            try
            {
                // A fresh client object is loaded by id and updated in place. The nullable flag
                // and strings are passed through unchanged.
                new BoClient(clientId).Update(clientActive, clientName, clientDescription, clientPersonalization, clientPersonalizedLogoId, clientAdditionalClientInformation);
            }
            catch (BusinessException) { throw; }
            catch (Exception ex)
            {
                throw new BusinessException(null, ex);
            }
        }

        [PrincipalPermission(SecurityAction.Demand, Role = "HostAdministrator")]
        public void UpdateClientDetailedTrackingExtendedParameters(SelvivikId clientId, bool? detailedTrackingExtendedParametersEnableInitialLevel, bool? detailedTrackingExtendedParametersEnablePlanningEvents, bool? detailedTrackingExtendedParametersEnableServicesTracking)
        {
            try
            {
                // This method and the two below rely only on the role demand. No per-client
                // permission check runs before the update.
                new BoClient(clientId).UpdateDetailedTrackingExtendedParameters(detailedTrackingExtendedParametersEnableInitialLevel, detailedTrackingExtendedParametersEnablePlanningEvents, detailedTrackingExtendedParametersEnableServicesTracking);
            }
            catch (BusinessException) { throw; }
            catch (Exception ex)
            {
                throw new BusinessException(null, ex);
            }
        }

        [PrincipalPermission(SecurityAction.Demand, Role = "HostAdministrator")]
        public void UpdateClientDetailedTrackingParameters(SelvivikId clientId, bool? detailedTrackingParametersEnableGlobalInformation, bool? detailedTrackingParametersEnableTestResults, bool? detailedTrackingParametersEnableWorkingAdvancement, bool? detailedTrackingParametersEnableWorkingSessions)
        {
            try
            {
                // The four nullable flags are forwarded in the same order as the parameters.
                new BoClient(clientId).UpdateDetailedTrackingParameters(detailedTrackingParametersEnableGlobalInformation, detailedTrackingParametersEnableTestResults, detailedTrackingParametersEnableWorkingAdvancement, detailedTrackingParametersEnableWorkingSessions);
            }
            catch (BusinessException) { throw; }
            catch (Exception ex)
            {
                throw new BusinessException(null, ex);
            }
        }

        [PrincipalPermission(SecurityAction.Demand, Role = "HostAdministrator")]
        public void UpdateClientParameters(SelvivikId clientId, bool? clientParametersEnableLearningLanguagesModuleAccess, bool? clientParametersEnableFormationTypesModuleAccess, bool? clientParametersEnableDetailedTrackingModuleAccess)
        {
            try
            {
                // The three module access flags are forwarded unchanged. Non-business failures are
                // wrapped like everywhere else.
                new BoClient(clientId).UpdateClientParameters(clientParametersEnableLearningLanguagesModuleAccess, clientParametersEnableFormationTypesModuleAccess, clientParametersEnableDetailedTrackingModuleAccess);
            }
            catch (BusinessException) { throw; }
            catch (Exception ex)
            {
                throw new BusinessException(null, ex);
            }
        }
    }
}
