/*
 * Exposes host-administration operations on pedagogic groups through a lazily created singleton:
 * attaching and detaching a pupil, reading a group, listing a host's groups and a group's active
 * pupils, checking whether a group can be deleted, and updating a group. Every public operation
 * first demands the HostAdministrator role on the current thread principal. The write operations
 * also load permissions from that principal's identity name and ask whether this administrator may
 * manage the given group. Attach and detach never link the pupil directly: they resolve the user
 * account to its pupil actor, find that pupil's learning project for the group's discipline, and
 * attach or detach that learning project on the group. Business objects are built fresh on every
 * call, so the shared instance carries no per-request state.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using System.Security.Permissions;

using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters;
using Selvivik.TellMeMore.BusinessData.Administration;
using Selvivik.TellMeMore.BusinessData.Administration.Types;
using Selvivik.TellMeMore.BusinessData.Administration.Views;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.BusinessObjects.Administration.Hosts;
using Selvivik.TellMeMore.BusinessObjects.Administration.UsersAndRoles;
using Selvivik.TellMeMore.BusinessObjects.Administration.UsersAndRoles.Permissions;
using Selvivik.TellMeMore.DataAccess.Users;
using Selvivik.Types;
using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.BusinessProcesses.Administration.Hosts
{
    /// <summary>
    /// Provides the pedagogic group business process.
    /// </summary>
    public sealed class BpPedagogicGroups
    {
        #region Construction

        // The synchronization root.
        private static object _syncRoot = new object();

        // The already built instance.
        private static volatile BpPedagogicGroups _instance = null;

        // Private constructor.
        private BpPedagogicGroups()
        {
        }

        /// <summary>
        /// Gets the singleton instance.
        /// </summary>
        public static BpPedagogicGroups Instance
        {
            get
            {
                // The first check runs without a lock, so once the instance exists every later
                // call skips locking. The field is volatile, so the reference published by one
                // thread is seen by the others.
                if (_instance == null)
                {
                    // Only one thread at a time gets past this point, so two threads cannot run
                    // the construction below together.
                    lock (_syncRoot)
                    {
                        // The second check is needed because another thread may have built the
                        // instance while this one waited for the lock. Without it, two instances
                        // could be created and one caller would receive a different object.
                        if (_instance == null)
                        {
                            _instance = new BpPedagogicGroups();
                        }
                    }
                }

                // All callers receive the same instance. The class has no instance fields, so
                // sharing it passes no state between calls.
                return _instance;
            }
        }

        #endregion

        #region Service implementation

        /// <summary>
        /// Attach pupil to pedagogic group
        /// </summary>
        /// <param name="pedagogicGroupId"> PedagogicGroup SelvivikId </param>
        /// <param name="userAccountId"> Pupil user account Id </param>
        [PrincipalPermission(SecurityAction.Demand, Role = "HostAdministrator")]
        public void AttachPupilToPedagogicGroup(SelvivikId pedagogicGroupId, SelvivikId userAccountId)
        {
            // Check permissions
            try
            {
                // The current principal's identity name is wrapped in a SelvivikId. The name is
                // therefore expected to hold the caller's user account id, and the permissions for
                // that account are loaded from it.
                BoUserAccountPermissions boUserAccountPermissions = new BoUserAccountPermissions(new SelvivikId(System.Threading.Thread.CurrentPrincipal.Identity.Name));
                // The cast expects the host-administrator actor permission to be a
                // BoHostAdministratorPermissions. A different type throws InvalidCastException,
                // and the catch below reports it as access denied.
                BoHostAdministratorPermissions hostAdministratorPermissions = (BoHostAdministratorPermissions)boUserAccountPermissions.GetActorPermission(ActorType.HostAdministrator);
                // This call throws when the administrator may not manage this group. Returning
                // normally lets the attach go ahead.
                hostAdministratorPermissions.CheckManagePedagogicGroup(pedagogicGroupId);
            }
            catch
            {
                // Any exception from the three permission steps, whatever its cause, is replaced
                // by an access-denied error that names only the group. The caller never sees the
                // original exception, and nothing is attached.
                throw new EntityAccessDeniedException(pedagogicGroupId, "PedagogicGroup");
            }

            // Get actorId associated with the user account. The user actor must be a pupil
            SelvivikId actorId = BoUserAccountActor.GetActorId(userAccountId, ActorType.Pupil);

            // Build a BoPupil instance on the specified pupil
            BoPupil pupil = new BoPupil(actorId);

            // Build a BoPedagogicGroup instance on the specified pedagogic group.
            BoPedagogicGroup pedagogicGroup = new BoPedagogicGroup(pedagogicGroupId);

            // Get the pupil's learning project corresponding to the pedagogic group's discipline
            LearningProject learningProject = new BoPupilLearningProject(pupil.Id).GetLearningProjectForDiscipline(pedagogicGroup.Data.DisciplineId);

            // Attach learning project to current pedagogic group
            new BoPedagogicGroupLearningProject(pedagogicGroupId).AttachItem(learningProject);
        }

        /// <summary>
        /// Detach pupil from pedagogic group
        /// </summary>
        /// <param name="pedagogicGroupId"> PedagogicGroup SelvivikId </param>
        /// <param name="userAccountId"> Pupil user account Id </param>
        [PrincipalPermission(SecurityAction.Demand, Role = "HostAdministrator")]
        public void DetachPupilFromPedagogicGroup(SelvivikId pedagogicGroupId, SelvivikId userAccountId)
        {
            // Check permissions
            try
            {
                // This is the same permission check as in AttachPupilToPedagogicGroup, built from
                // the thread principal's identity name.
                BoUserAccountPermissions boUserAccountPermissions = new BoUserAccountPermissions(new SelvivikId(System.Threading.Thread.CurrentPrincipal.Identity.Name));
                // A failed cast or lookup here is also reported as access denied by the catch
                // below.
                BoHostAdministratorPermissions hostAdministratorPermissions = (BoHostAdministratorPermissions)boUserAccountPermissions.GetActorPermission(ActorType.HostAdministrator);
                // The detach goes ahead only if this call returns without throwing.
                hostAdministratorPermissions.CheckManagePedagogicGroup(pedagogicGroupId);
            }
            catch
            {
                // Every failure of the check becomes an access-denied error for the group, before
                // any pupil, group or learning project is loaded.
                throw new EntityAccessDeniedException(pedagogicGroupId, "PedagogicGroup");
            }

            // Get actorId associated with the user account. The user actor must be a pupil
            SelvivikId actorId = BoUserAccountActor.GetActorId(userAccountId, ActorType.Pupil);

            // Build a BoPupil instance on the specified pupil
            BoPupil pupil = new BoPupil(actorId);

            // Build a BoPedagogicGroup instance on the specified pedagogic group.
            BoPedagogicGroup pedagogicGroup = new BoPedagogicGroup(pedagogicGroupId);

            // Get the pupil's learning project corresponding to the pedagogic group's discipline
            LearningProject learningProject = new BoPupilLearningProject(pupil.Id).GetLearningProjectForDiscipline(pedagogicGroup.Data.DisciplineId);

            // Detach learning project from current pedagogic group
            new BoPedagogicGroupLearningProject(pedagogicGroupId).DetachItem(learningProject.Id);
        }

        /// <summary>
        /// Gets a PedagogicGroup.
        /// </summary>
        /// <param name="pedagogicGroupId">PedagogicGroup SelvivikId</param>
        /// <returns> Business data of PedagogicGroup </returns>
        [PrincipalPermission(SecurityAction.Demand, Role = "HostAdministrator")]
        public PedagogicGroup GetPedagogicGroup(SelvivikId pedagogicGroupId)
        {
            // A business object is built for the group and its Data is returned. Only the role
            // demand guards this read; no per-group management check is made here.
            return new BoPedagogicGroup(pedagogicGroupId).Data;
        }

        /// <summary>
        /// Gets the list of pedagogic group of a pedagogic host.
        /// </summary>
        /// <param name="hostId"> Host SelvivikId </param>
        /// <returns> List of business data of PedagogicGroup </returns>
        [PrincipalPermission(SecurityAction.Demand, Role = "HostAdministrator")]
        public Collection<PedagogicGroup> GetPedagogicGroupList(SelvivikId hostId)
        {
            // The host's groups come straight from BoHostPedagogicGroups.ListOfData. They are not
            // filtered by what this administrator may manage.
            return new BoHostPedagogicGroups(hostId).ListOfData;
        }

        /// <summary>
        /// Gets the list of pupils (user accounts) of a pedagogic group.
        /// </summary>
        /// <param name="pedagogicGroupId"> PedagogicGroup SelvivikId </param>
        /// <returns> List of business data of PupilUserAccountView </returns>
        [PrincipalPermission(SecurityAction.Demand, Role = "HostAdministrator")]
        public Collection<PupilUserAccountView> GetPupilListOfPedagogicGroup(SelvivikId pedagogicGroupId)
        {
            // The group id sits in the fourth filter position and every other filter is null, so
            // only the group narrows the result. OnlyActiveObjects leaves inactive pupil accounts
            // out of the list.
            return DaPupilUserAccountViewFactory.CreateFactory().SelectByFilter(null, null, null, pedagogicGroupId, null, ActiveStateFilter.OnlyActiveObjects);
        }

        /// <summary>
        /// Indicates whether the specified PedagogicGroup can be deleted or not
        /// </summary>
        /// <param name="pedagogicGroupId">PedagogicGroup SelvivikId</param>
        /// <returns>
        /// <see langword="true"/> if the PedagogicGroup can be deleted; 
        /// <see langword="false"/> otherwise.
        /// </returns>
        [PrincipalPermission(SecurityAction.Demand, Role = "HostAdministrator")]
        public bool CanPedagogicGroupBeDeleted(SelvivikId pedagogicGroupId)
        {
            // Exceptions are normalised here, so callers of this method only ever see a
            // BusinessException.
            try
            {
                // The deletion rule is decided entirely by BoPedagogicGroup.CanBeDeleted; this
                // method adds no condition of its own.
                return new BoPedagogicGroup(pedagogicGroupId).CanBeDeleted();
            }
            catch (BusinessException)
            {
                // An existing BusinessException is rethrown with a bare throw, which keeps its
                // original stack trace.
                throw;
            }
            catch (Exception e)
            {
                // Any other exception, such as a data-access failure, becomes the inner exception
                // of a new BusinessException whose first argument is null.
                throw new BusinessException(null, e);
            }
        }

        /// <summary>
        /// Updates a PedagogicGroup.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Role = "HostAdministrator")]
        public void UpdatePedagogicGroup(SelvivikId pedagogicGroupId, bool pedagogicGroupActive, SelvivikId pedagogicGroupDisciplineId, string pedagogicGroupName, string pedagogicGroupDescription, string pedagogicGroupComment)
        {
            // Check permissions
            try
            {
                // Permissions are loaded for the account named by the thread principal, exactly as
                // in the attach and detach operations.
                BoUserAccountPermissions boUserAccountPermissions = new BoUserAccountPermissions(new SelvivikId(System.Threading.Thread.CurrentPrincipal.Identity.Name));
                // A failed cast to BoHostAdministratorPermissions is caught below and reported as
                // access denied.
                BoHostAdministratorPermissions hostAdministratorPermissions = (BoHostAdministratorPermissions)boUserAccountPermissions.GetActorPermission(ActorType.HostAdministrator);
                // The update goes ahead only if this administrator may manage the group.
                hostAdministratorPermissions.CheckManagePedagogicGroup(pedagogicGroupId);
            }
            catch
            {
                // Any failure of the permission check stops the update before the string lengths
                // are validated or anything is written.
                throw new EntityAccessDeniedException(pedagogicGroupId, "PedagogicGroup");
            }

            // Check string length
            if (!Selvivik.TellMeMore.BusinessProcesses.Administration.Types.TypeName.IsValid(pedagogicGroupName))
            {
                // A name that fails TypeName.IsValid is rejected before any write. The parameter
                // name and the rejected value are both carried in the exception.
                throw new BadStringLengthException("pedagogicGroupName", pedagogicGroupName);
            }
            // The description is checked the same way, against TypeDescription. The comment and
            // the discipline id get no length check here. BoPedagogicGroup.Update takes the name
            // and description before the discipline id, which is a different order from this
            // method's parameters, so keep the arguments aligned when editing the call.
            if (!Selvivik.TellMeMore.BusinessProcesses.Administration.Types.TypeDescription.IsValid(pedagogicGroupDescription))
            {
                throw new BadStringLengthException("pedagogicGroupDescription", pedagogicGroupDescription);
            }

            // Update
            new BoPedagogicGroup(pedagogicGroupId).Update(pedagogicGroupActive, pedagogicGroupName, pedagogicGroupDescription, pedagogicGroupDisciplineId, pedagogicGroupComment);
        }

        #endregion

        #region Service stubs

        /// <summary>
        /// Defines test access parameters for a PedagogicGroup.
        /// </summary>
        /// <param name="pedagogicGroupId">PedagogicGroup SelvivikId</param>
        /// <param name="testsAccessParametersTestType">TestsAccessParameters TestType</param>
        /// <param name="testsAccessParametersTestId">TestsAccessParameters TestId</param>
        /// <param name="testsAccessParametersMinimalWorkingTime">TestsAccessParameters MinimalWorkingTime</param>
        /// <param name="testsAccessParametersDelayAfterStartFormation">TestsAccessParameters DelayAfterStartFormation</param>
        /// <param name="testsAccessParametersDelayBeforeEndFormation">TestsAccessParameters DelayBeforeEndFormation</param>
        [PrincipalPermission(SecurityAction.Demand, Role = "HostAdministrator")]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", Justification = "Not yet implemented.")]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Not yet implemented.")]
        internal void DefineTestAccessParametersForPedagogicGroup ( SelvivikId pedagogicGroupId, TestType testsAccessParametersTestType, SelvivikId testsAccessParametersTestId, TimeSpan testsAccessParametersMinimalWorkingTime, TimeSpan testsAccessParametersDelayAfterStartFormation, TimeSpan testsAccessParametersDelayBeforeEndFormation )
        {
            throw new NotImplementedException ( "BpPedagogicGroups.DefineTestAccessParametersForPedagogicGroup()" );
        }

        /// <summary>
        /// Gets a TestsAccessParameters.
        /// </summary>
        /// <param name="pedagogicGroupId">PedagogicGroup SelvivikId</param>
        /// <param name="testsAccessParametersTestType">TestsAccessParameters TestType</param>
        /// <param name="testsAccessParametersTestNumber">TestsAccessParameters TestNumber</param>
        /// <returns> Business data of TestsAccessParameters </returns>
        [PrincipalPermission(SecurityAction.Demand, Role = "HostAdministrator")]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Not yet implemented.")]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", Justification = "Not yet implemented.")]
        internal TestsAccessParameters GetTestAccessParametersForPedagogicGroup(SelvivikId pedagogicGroupId, TestType testsAccessParametersTestType, uint testsAccessParametersTestNumber)
        {
            throw new NotImplementedException("BpPedagogicGroups.GetTestAccessParametersForPedagogicGroup()");
        }

        /// <summary>
        /// Gets the list of test parameters of a pedagogic group.
        /// </summary>
        /// <param name="pedagogicGroupId"> PedagogicGroup SelvivikId </param>
        /// <param name="testsAccessParametersTestType"> TestsAccessParameters TestType </param>
        /// <returns> List of business data of TestsAccessParameters </returns>
        [PrincipalPermission(SecurityAction.Demand, Role = "HostAdministrator")]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", Justification = "Not yet implemented.")]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Not yet implemented.")]
        internal Collection<TestsAccessParameters> GetTestAccessParametersListForPedagogicGroup(SelvivikId pedagogicGroupId, TestType testsAccessParametersTestType)
        {
            throw new NotImplementedException("BpPedagogicGroups.GetTestAccessParametersListForPedagogicGroup()");
        }

        #endregion
    }
}
