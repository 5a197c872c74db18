/*
 * Exposes host-administrator operations on administrative groups through one shared instance. It
 * can move a pupil into or out of a non-default group, read one group or all of a client's groups,
 * list a group's active pupils, ask whether a group can be deleted, and update a group's texts,
 * personalization and logo. Each public method demands the HostAdministrator role before it runs,
 * then hands the work to business objects or data-access factories. The two pupil moves pair a
 * detach with an attach on the client's default group and undo the detach when the attach fails.
 * Several methods turn lower-level failures into business exceptions.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Security.Permissions;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters;
using Selvivik.TellMeMore.BusinessData.Administration.Types;
using Selvivik.TellMeMore.BusinessData.Administration.Views;
using Selvivik.TellMeMore.BusinessData.Export;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.BusinessObjects.Administration.Hosts;
using Selvivik.TellMeMore.BusinessObjects.Administration.UsersAndRoles;
using Selvivik.TellMeMore.BusinessObjects.Administration.UsersAndRoles.Permissions;
using Selvivik.TellMeMore.BusinessProcesses.Administration.Types;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.TellMeMore.DataAccess.SystemCore;
using Selvivik.TellMeMore.DataAccess.Users;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessProcesses.Administration.Hosts
{
    /// <summary>
    /// Sealed with a private constructor, so the Instance property is the only way to get an
    /// object; it keeps no per-call state, so the one instance is shared by every caller.
    /// </summary>
    public sealed class BpAdministrativeGroups
    {
        /// <summary>
        /// Lock object that guards the creation of _instance; it is private, so no outside code can
        /// take the same lock.
        /// </summary>
        private static          object                 _syncRoot = new object();
        /// <summary>
        /// Marked volatile so that a thread reading the field outside the lock sees a fully
        /// constructed instance once another thread has published it.
        /// </summary>
        private static volatile BpAdministrativeGroups _instance;

        private BpAdministrativeGroups()
        {
        }

        #region Instance management

        public static BpAdministrativeGroups Instance
        {
            get
            {
                // Fast path: once the instance exists, it is returned without taking the lock.
                if (_instance == null)
                {
                    lock (_syncRoot)
                    {
                        // Checked again inside the lock because another thread may have created
                        // the instance between the first check and acquiring the lock; without
                        // this check two instances could be built.
                        if (_instance == null)
                        {
                            _instance = new BpAdministrativeGroups();
                        }
                    }
                }
                return _instance;
            }
        }

        #endregion

        #region BpAdministrativeGroups members

        /// <summary>
        /// The demand checks Thread.CurrentPrincipal for the HostAdministrator role before the body
        /// runs and throws a SecurityException otherwise. The method only moves a pupil out of the
        /// client's default group. With default group D and target G, a pupil in D is detached from
        /// D and attached to G. A pupil already in another group G2 is not in D, so the first
        /// detach fails and the call reports the pupil as already attached.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Role="HostAdministrator")]
        public void                                 AttachPupilToAdministrativeGroup(SelvivikId userAccountId, SelvivikId administrativeGroupId)
        {
            try
            {
                Client             targetClient;
                BoUserAccountActor boUserAccountActor;
                SelvivikId          pupilId;
                
                // The client is looked up from the group so that its default group id is known,
                // both for the detach and for the compensating attach.
                targetClient = BoClientAdministrativeGroups.GetClientFromAdministrativeGroup(administrativeGroupId);
                
                // The target must differ from the default group, since the pupil is detached from
                // that very group below.
                if (administrativeGroupId.Equals(targetClient.DefaultAdministrativeGroupId))
                {
                    throw new InvalidAdministrativeGroupIdException(administrativeGroupId, "It is not possible to detach a pupil from the default administrative group");
                }
                
                boUserAccountActor = new BoUserAccountActor(userAccountId);
                // The user account is resolved to its pupil actor id, and the group calls below
                // work with this id rather than the account id.
                pupilId            = boUserAccountActor.GetActorId(ActorType.Pupil);
                
                try
                {
                    new BoAdministrativeGroupPupils(targetClient.DefaultAdministrativeGroupId).DetachItem(pupilId);
                }
                catch(PupilNotAttachedToAdministrativeGroupException)
                {
                    // A pupil missing from the default group is taken to be in some other group
                    // already, so the not-attached error is reported as already attached to the
                    // requested group.
                    throw new PupilAlreadyAttachedToAdministrativeGroupException(pupilId, administrativeGroupId);
                }

                // The attach runs after the detach. If it fails, the pupil is put back into the
                // default group before the error is passed on.
                try
                {
                    new BoAdministrativeGroupPupils(administrativeGroupId).AttachItem(new BoPupil(pupilId).Data);
                }
                catch
                {
                    new BoAdministrativeGroupPupils(targetClient.DefaultAdministrativeGroupId).AttachItem(new BoPupil(pupilId).Data);
                    // A bare throw keeps the original exception and its stack trace; if the
                    // re-attach itself throws, that exception is the one passed on instead.
                    throw;
                }
            }
            catch (BusinessException) {
                // Business exceptions raised here or by the business objects pass through
                // unchanged, so callers still see the specific type, such as the invalid-group or
                // already-attached error.
                throw;
            }
            catch (Exception exception)
            {
                // Any other failure is wrapped in a BusinessException with a null message and the
                // original as its inner exception.
                throw new BusinessException(null, exception);
            }
        }
        
        /// <summary>
        /// Same role demand as the attach; this is the reverse move. With default group D and group
        /// G, a pupil in G is detached from G and attached to D. Asking for D itself is refused,
        /// because the pupil would be detached from and attached to the same group.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Role="HostAdministrator")]
        public void                                 DetachPupilFromAdministrativeGroup(SelvivikId userAccountId, SelvivikId administrativeGroupId)
        {
            try
            {
                Client             targetClient;
                BoUserAccountActor boUserAccountActor;
                SelvivikId          pupilId;
                
                // The client is resolved from the named group to find the default group the pupil
                // is returned to.
                targetClient = BoClientAdministrativeGroups.GetClientFromAdministrativeGroup(administrativeGroupId);
                
                if (administrativeGroupId.Equals(targetClient.DefaultAdministrativeGroupId))
                {
                    throw new InvalidAdministrativeGroupIdException(administrativeGroupId, "It is not possible to detach a pupil from the default administrative group");
                }
                
                boUserAccountActor = new BoUserAccountActor(userAccountId);
                pupilId            = boUserAccountActor.GetActorId(ActorType.Pupil);
                // Detaching first means a pupil not in the named group fails here, before the
                // default group is touched.
                new BoAdministrativeGroupPupils(administrativeGroupId).DetachItem(pupilId);
                
                // The pupil goes back into the client's default group, so every pupil who leaves a
                // non-default group stays in exactly one group. If it fails, the pupil is put back
                // into the named group before the error is passed on.
                try
                {
                    new BoAdministrativeGroupPupils(targetClient.DefaultAdministrativeGroupId).AttachItem(new BoPupil(pupilId).Data);
                }
                catch
                {
                    new BoAdministrativeGroupPupils(administrativeGroupId).AttachItem(new BoPupil(pupilId).Data);
                    throw;
                }
            }
            catch (BusinessException) {
                throw;
            }
            catch (Exception exception)
            {
                throw new BusinessException(null, exception);
            }
        }

        /// <summary>
        /// No try block: exceptions raised while loading the group reach the caller as thrown,
        /// without the BusinessException wrapping used by the pupil moves.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Role="HostAdministrator")]
        public AdministrativeGroup                 GetAdministrativeGroup(SelvivikId administrativeGroupId)
        {
            return new BoAdministrativeGroup(administrativeGroupId).Data;
        }
        
        /// <summary>
        /// Takes a client id, not a group id, and returns the data of the groups
        /// BoClientAdministrativeGroups holds for that client.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Role="HostAdministrator")]
        public Collection<AdministrativeGroup>     GetAdministrativeGroupList(SelvivikId clientId)
        {
            return new BoClientAdministrativeGroups(clientId).ListOfData;
        }

        [PrincipalPermission(SecurityAction.Demand, Role="HostAdministrator")]
        public Collection<PupilUserAccountView>    GetPupilListOfAdministrativeGroup(SelvivikId administrativeGroupId)
        {
            try
            {
                // Passes only the group id and ActiveStateFilter.Active, leaving the other filter
                // arguments null, so the result is limited to active pupils of that group.
                return DaPupilUserAccountViewFactory.CreateFactory().SelectByFilter(null, null,
                                                                                    administrativeGroupId,
                                                                                    null, null, ActiveStateFilter.Active);
            }
            catch (DataAccessConnectionException exception)
            {
                // Connection and transaction failures both become DataSourceAccessException,
                // pointing the caller at the data source rather than at the id.
                throw new DataSourceAccessException(null, exception);
            }
            catch (DataAccessTransactionException exception)
            {
                throw new DataSourceAccessException(null, exception);
            }
            catch (DataAccessRecordNotFoundException exception)
            {
                // A missing record is reported against the requested group id as an invalid id,
                // with the data-access error kept as inner exception.
                throw new InvalidAdministrativeGroupIdException(administrativeGroupId, null, exception);
            }
            catch (Exception ex)
            {
                // Any other failure is wrapped in a new BusinessException with the original as its
                // inner exception.
                throw new BusinessException(null, ex);
            }
        }

        [PrincipalPermission(SecurityAction.Demand, Role="HostAdministrator")]
        public bool                                CanAdministrativeGroupBeDeleted(SelvivikId administrativeGroupId)
        {
            // Whether the group can be deleted is decided by BoAdministrativeGroup; this method
            // only forwards its answer.
            return new BoAdministrativeGroup(administrativeGroupId).CanBeDeleted();
        }

        /// <summary>
        /// Besides the role demand, the caller must pass a per-group permission check, and then the
        /// name and description must pass their validity checks, in that order, before the group is
        /// updated.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Role="HostAdministrator")]
        public void                                UpdateAdministrativeGroup(SelvivikId administrativeGroupId,
                                                                             string administrativeGroupName, string administrativeGroupDescription,
                                                                             string administrativeGroupPersonalization, SelvivikId administrativeGroupPersonalizedLogoId)
        {
            BoUserAccountPermissions  userAccountPermissions;
            BoHostAdministratorPermissions hostPermissions;

            try
            {
                // The current principal's identity name is turned into a SelvivikId and used as
                // the caller's user account id, so the principal's name must hold that id.
                userAccountPermissions = new BoUserAccountPermissions(new SelvivikId(System.Threading.Thread.CurrentPrincipal.Identity.Name));
                // The cast expects the HostAdministrator actor permission to be a
                // BoHostAdministratorPermissions; a failed cast lands in the catch below just like
                // a refused check.
                hostPermissions  = (BoHostAdministratorPermissions)userAccountPermissions.GetActorPermission(ActorType.HostAdministrator);
                hostPermissions.CheckManageAdministrativeGroup(administrativeGroupId);
            }
            catch
            {
                // The bare catch turns every failure of the three steps above into the same
                // EntityAccessDeniedException for this group, whether it was a bad principal name,
                // a failed cast or a refused group check.
                throw new EntityAccessDeniedException(administrativeGroupId, "AdministrativeGroup");
            }

            // Validation runs only after access is granted, so a caller without rights gets access
            // denied even when the name is also invalid.
            if (TypeName.IsValid(administrativeGroupName) == false)
            {
                throw new BadStringLengthException("administrativeGroupName", administrativeGroupName);
            }
            // The description is checked by TypeDescription, separately from the name, and a
            // failure names the description parameter in the exception.
            if (TypeDescription.IsValid(administrativeGroupDescription) == false)
            {
                throw new BadStringLengthException("administrativeGroupDescription", administrativeGroupDescription);
            }
            
            // Personalization and logo id go straight to Update; this call is outside any try
            // block, so its exceptions reach the caller as thrown.
            new BoAdministrativeGroup(administrativeGroupId).Update(administrativeGroupName, administrativeGroupDescription,
                                                                    administrativeGroupPersonalization, administrativeGroupPersonalizedLogoId);
        }

        #endregion

        #region To be defined

        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", Justification="Not yet implemented.")]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification="Not yet implemented.")]
        [PrincipalPermission(SecurityAction.Demand, Role="HostAdministrator")]
        internal void                          DefinePupilGroupParametersForAdministrativeGroup(SelvivikId administrativeGroupId,
                                                                                                SelvivikId pupilGroupParametersObjectiveGridId,
                                                                                                SelvivikId pupilGroupParametersTemplateLibraryId,
                                                                                                bool pupilGroupParametersenableFormationCertificate,
                                                                                                RecoMode pupilGroupParametersRecoMode,
                                                                                                bool pupilGroupParameterspositioningTestMandatory,
                                                                                                bool pupilGroupParametersenableObjectiveGrid,
                                                                                                bool pupilGroupParameterssendTestResultToPupil,
                                                                                                bool pupilGroupParameterssendLearningPathTestResultToPupil,
                                                                                                bool pupilGroupParameterssendDetailedReportToPupil,
                                                                                                bool pupilGroupParametersenableWorkingReminder,
                                                                                                TimeSpan pupilGroupParametersworkingReminderDelay)
        {
            throw new System.NotImplementedException("BpAdministrativeGroups.DefinePupilGroupParametersForAdministrativeGroup()");
        }
        
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", Justification="Not yet implemented.")]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification="Not yet implemented.")]
        [PrincipalPermission(SecurityAction.Demand, Role="HostAdministrator")]
        internal void                          DefinePupilPlanningAccessParametersForAdministrativeGroup(SelvivikId administrativeGroupId, PupilPlanningAccessParameters pupilPlanningAccessParameters)
        {
            throw new System.NotImplementedException("BpAdministrativeGroups.DefinePupilPlanningAccessParametersForAdministrativeGroup()");
        }
        
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", Justification="Not yet implemented.")]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification="Not yet implemented.")]
        [PrincipalPermission(SecurityAction.Demand, Role="HostAdministrator")]
        internal void                          DefinePupilPodiumAccessParametersForAdministrativeGroup(SelvivikId administrativeGroupId, PupilPodiumAccessParameters pupilPodiumAccessParameters)
        {
            throw new System.NotImplementedException("BpAdministrativeGroups.DefinePupilPodiumAccessParametersForAdministrativeGroup()");
        }

        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", Justification="Not yet implemented.")]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification="Not yet implemented.")]
        [PrincipalPermission(SecurityAction.Demand, Role="HostAdministrator")]
        internal void                          DefineTechnicalSupportDetailForAdministrativeGroup(SelvivikId administrativeGroupId,
                                                                                                  string technicalSupportDetailDisponibilityHours,
                                                                                                  string technicalSupportDetailPhoneNumber,
                                                                                                  string technicalSupportDetailInstantMessagingId,
                                                                                                  string technicalSupportDetailInstantMessagingApplication)
        {
            throw new System.NotImplementedException("BpAdministrativeGroups.DefineTechnicalSupportDetailForAdministrativeGroup()");
        }

        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", Justification="Not yet implemented.")]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification="Not yet implemented.")]
        [PrincipalPermission(SecurityAction.Demand, Role="HostAdministrator")]
        internal void                          DefineObjectiveDefinitionParametersForAdministrativeGroup(SelvivikId administrativeGroupId,
                                                                                                         bool objectiveDefinitionParametersEnableDefineLevelWithPositioningTest,
                                                                                                         bool objectiveDefinitionParametersEnableRedefineObjectives,
                                                                                                         bool objectiveDefinitionParametersLanguageTypeSelectionMode)
        {
            throw new System.NotImplementedException("BpAdministrativeGroups.DefineObjectiveDefinitionParametersForAdministrativeGroup()");
        }

        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", Justification="Not yet implemented.")]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification="Not yet implemented.")]
        [PrincipalPermission(SecurityAction.Demand, Role="HostAdministrator")]
        internal PupilPlanningAccessParameters GetPupilPlanningAccessParametersForAdministrativeGroup(SelvivikId administrativeGroupId)
        {
            throw new System.NotImplementedException("BpAdministrativeGroups.GetPupilPlanningAccessParametersForAdministrativeGroup()");
        }
        
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification="Not yet implemented.")]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", Justification="Not yet implemented.")]
        [PrincipalPermission(SecurityAction.Demand, Role="HostAdministrator")]
        internal PupilPodiumAccessParameters   GetPupilPodiumAccessParametersForAdministrativeGroup(SelvivikId administrativeGroupId)
        {
            throw new System.NotImplementedException("BpAdministrativeGroups.GetPupilPodiumAccessParametersForAdministrativeGroup()");
        }
        
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification="Not yet implemented.")]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", Justification="Not yet implemented.")]
        [PrincipalPermission(SecurityAction.Demand, Role="HostAdministrator")]
        internal TechnicalSupportDetail        GetTechnicalSupportDetailForAdministrativeGroup(SelvivikId administrativeGroupId)
        {
            throw new System.NotImplementedException("BpAdministrativeGroups.GetTechnicalSupportDetailForAdministrativeGroup()");
        }
        
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification="Not yet implemented.")]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", Justification="Not yet implemented.")]
        [PrincipalPermission(SecurityAction.Demand, Role="HostAdministrator")]
        internal ObjectiveDefinitionParameters  GetObjectiveDefinitionParametersForAdministrativeGroup(SelvivikId administrativeGroupId)
        {
            throw new System.NotImplementedException("BpAdministrativeGroups.GetObjectiveDefinitionParametersForAdministrativeGroup()");
        }
        
        /// <summary>
        /// Loads the pupil group parameters stored under the administrative group's id, through a
        /// data-access object created for this call by its factory.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification="Not yet implemented.")]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", Justification="Not yet implemented.")]
        [PrincipalPermission(SecurityAction.Demand, Role="HostAdministrator")]
        internal PupilGroupParameters          GetPupilGroupParametersForAdministrativeGroup(SelvivikId administrativeGroupId)
        {
            try
            {
                IDaPupilGroupParameters daPupilGroupParameters= DaPupilGroupParametersFactory.CreateFactory();

                return daPupilGroupParameters.LoadById(administrativeGroupId);

            }
            catch (DataAccessConnectionException exception)
            {
                // Connection and transaction failures become DataSourceAccessException, the same
                // mapping used for the pupil list.
                throw new DataSourceAccessException(null, exception);
            }
            catch (DataAccessTransactionException exception)
            {
                throw new DataSourceAccessException(null, exception);
            }
            catch (DataAccessException exception)
            {
                // Any data-access failure not caught by the clauses above is reported against the
                // group id as invalid, with the original kept as inner exception.
                throw new InvalidAdministrativeGroupIdException(administrativeGroupId, null, exception);
            }
            catch (Exception exception)
            {
                // Failures outside data access are wrapped in a BusinessException with the
                // original as its inner exception.
                throw new BusinessException(null, exception);
            }
        }
        #endregion
    }
}
