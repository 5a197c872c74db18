/*
 * Handles tutor administration through one shared BpTutors instance: it creates tutors for new or
 * existing user accounts, deletes them, manages their disciplines, extra hosts and pupil links,
 * and reads or updates their option sets. Most public methods follow one path: turn a user account
 * id into the tutor actor id, check the caller against the current thread principal, load business
 * objects such as BoTutor or BoHost, then call them. Permission checks build
 * BoUserAccountPermissions from the principal's identity name and turn any failure into
 * EntityAccessDeniedException. Other errors usually pass through when they are BusinessException
 * and are otherwise wrapped in one, while a few methods map data access errors to specific
 * business exceptions. The class holds no state beyond the lazily created instance.
 */
using System;
using System.Collections.ObjectModel;

namespace Selvivik.TellMeMore.BusinessProcesses.Administration.Hosts
{
#pragma warning disable 1591
#pragma warning disable 1571

    /// <summary>
    /// Sealed, and its constructor is private, so Instance is the only way to get an object. The
    /// methods read no instance fields: everything they need comes from their arguments, the thread
    /// principal and the business objects they build. Sharing one instance therefore carries no
    /// per-call state between callers.
    /// </summary>
    sealed public class BpTutors
    {
        #region Members

        /// <summary>
        /// Lock object used only by Instance, to guard the first creation of _instance. It is
        /// private and never handed out, so no outside code can take the same lock and block
        /// creation.
        /// </summary>
        static object _syncRoot = new object();

        /// <summary>
        /// Volatile so that a thread seeing a non-null value in the unlocked first check of
        /// Instance also sees a fully constructed object, not a reference published before the
        /// constructor's writes.
        /// </summary>
        static volatile BpTutors _instance = null;

        #endregion

        #region Constructors

        /// <summary>
        /// Private, so instances come only from Instance and at most one is created through it.
        /// </summary>
        BpTutors()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Lazily creates the single BpTutors on first access using double-checked locking, and
        /// returns that same object on every later call.
        /// </summary>
        public static BpTutors Instance
        {
            get
            {
                // Fast path: once the instance exists, readers return it without taking the lock.
                if (null == _instance)
                {
                    // Only threads that saw null in the first check get here, and the lock lets
                    // them in one at a time.
                    lock (_syncRoot)
                    {
                        // Checked again under the lock because another thread may have created the
                        // instance between the first check and getting the lock. Without this
                        // second check, two threads could each build an instance.
                        if (null == _instance)
                            _instance = new BpTutors();
                    }
                }
                // Every caller gets the same reference, whether it took the fast path or the
                // locked one.
                return _instance;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Creates a new user account plus a tutor on hostId for it, and returns the new account's
        /// id. The steps run in order: permission check on the host, input validation, host load,
        /// account creation, tutor creation. The first step that throws stops the rest. The role
        /// demand below requires the current principal to be in the HostAdministrator role before
        /// the body runs. The BoTutor created at the end is never stored in a variable, which is
        /// the ignored result the CA1806 suppression refers to.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", Justification = "Temporary implementation. CreatedOn 11/27/2008 by alex.martin")]
        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Role = "HostAdministrator")]
        public Selvivik.Types.SelvivikId CreateTutor(
            Selvivik.Types.SelvivikId hostId,
            string userAccountUserName, string userAccountPassword,
            string userAccountFirstName, string userAccountLastName,
            Selvivik.Types.SelvivikId userAccountTimeZoneId, string userAccountInterfaceLanguage,
            string userAccountEmailAddress, string userAccountPhoneNumber,
            string userAccountInstantMessagingId, string userAccountInstantMessagingApplication,
            bool tutorEnableServiceTrackingAccess, bool tutorAccessAllPupilAccounts,
            bool tutorCanBurnLicenses,
            string tutorDescription, bool tutorShowLegalInformation,
            bool tutorEnableAdditionalTasksAccess, bool tutorEnableContentAndPrintingParameters,
            bool tutorEnablePupilTrackingAccess, bool tutorEnableSystemEventsAccess,
            bool tutorShowHelpTools,
            Selvivik.TellMeMore.BusinessData.Administration.Types.TutorCreationMode tutorTutorCreationMode)
        {
            Selvivik.TellMeMore.BusinessObjects.Administration.UsersAndRoles.Permissions.BoUserAccountPermissions loUserAccountPersmissions;
            Selvivik.TellMeMore.BusinessObjects.Administration.UsersAndRoles.Permissions.BoHostAdministratorPermissions loHostAdministratorPersmissions;
            Selvivik.TellMeMore.BusinessObjects.Administration.Hosts.BoHost loHost;
            Selvivik.TellMeMore.BusinessObjects.Administration.UsersAndRoles.BoUserAccount loUserAccount;
            // Assigned only after the BoTutor constructor returns, so the method never returns an
            // account id for a call in which the tutor step threw.
            Selvivik.Types.SelvivikId loUserAccountId;

            #region Permission
            // Permission step. Any exception inside it, whether from parsing the identity name,
            // the cast or the check itself, becomes EntityAccessDeniedException for hostId.
            // Callers cannot tell which of these failed.
            try
            {
                // The current principal's identity name is turned into a SelvivikId. The name must
                // therefore hold the caller's user account id in a form SelvivikId accepts;
                // otherwise the catch reports access denied.
                loUserAccountPersmissions
                    = new BusinessObjects.Administration.UsersAndRoles.Permissions.
                            BoUserAccountPermissions(
                        new Selvivik.Types.SelvivikId(System.Threading.Thread.CurrentPrincipal.Identity.Name));

                // The cast to BoHostAdministratorPermissions throws InvalidCastException if
                // GetActorPermission returns a different permission type. The bare catch turns
                // that into access denied as well.
                loHostAdministratorPersmissions
                    = (BusinessObjects.Administration.UsersAndRoles.Permissions.BoHostAdministratorPermissions)
                        loUserAccountPersmissions.GetActorPermission(Selvivik.TellMeMore.Types.ActorType.HostAdministrator);

                // Throws when this host administrator may not manage hostId. The check runs before
                // any validation, so an unauthorised caller gets access denied even for invalid
                // input.
                loHostAdministratorPersmissions.CheckManageHost(hostId);
            }
            catch
            {
                // The original exception is dropped. Only hostId and the entity label "Host" reach
                // the caller.
                throw new TellMeMore.BusinessExceptions.EntityAccessDeniedException(
                    hostId, "Host");
            }
            #endregion
            #region Validation
            {
                // Checks run in a fixed order and the first failure throws: last name, first name,
                // email, description. For example, if both names are invalid, the exception names
                // userAccountLastName and the first name is never checked.
                if (!Selvivik.TellMeMore.BusinessProcesses.Administration.Types.TypeName.IsValid(userAccountLastName))
                {
                    throw new TellMeMore.BusinessExceptions.BadStringLengthException(
                        "userAccountLastName", userAccountLastName);
                }
                if (!Selvivik.TellMeMore.BusinessProcesses.Administration.Types.TypeName.IsValid(userAccountFirstName))
                {
                    throw new TellMeMore.BusinessExceptions.BadStringLengthException(
                        "userAccountFirstName", userAccountFirstName);
                }
                // A bad email is reported with MalformedEmailAddressException, a different type
                // from the string length exceptions used for the names and the description.
                if (!Selvivik.Types.TypeEmailAddress.IsValid(userAccountEmailAddress))
                {
                    throw new Selvivik.Types.MalformedEmailAddressException(userAccountEmailAddress);
                }

                // tutorDescription is checked by TypeDescription, a separate rule from the
                // TypeName rule applied to the names.
                if (!Selvivik.TellMeMore.BusinessProcesses.Administration.Types.TypeDescription.IsValid(tutorDescription))
                {
                    throw new TellMeMore.BusinessExceptions.BadStringLengthException(
                        "tutorDescription", tutorDescription);
                }
            }
            #endregion

            // Cleared before the creation regions. Each later region reads these only after the
            // region that assigns them has finished without throwing.
            loHost = null;
            loUserAccount = null;

            #region Create Host
            // The host is loaded before the account is built, so any failure here stops the method
            // before BoUserAccount is constructed.
            try
            {
                loHost = new TellMeMore.BusinessObjects.Administration.Hosts.BoHost(hostId);

            }
            catch (TellMeMore.BusinessExceptions.BusinessException)
            {
                // BusinessException and its subclasses pass through unchanged. This catch has to
                // come before catch (Exception), which the compiler requires and which would
                // otherwise wrap them.
                throw;
            }
            catch (Exception exception)
            {
                // Any other exception is wrapped with a null message and the original as the inner
                // exception, so this step only ever throws BusinessException types.
                throw new TellMeMore.BusinessExceptions.BusinessException(null, exception);

            }
            #endregion
            #region Create Actor UserAccount
            try
            {
                // Builds the user account from the supplied fields. Only names, email and
                // description are checked above; any further rules on user name, password, time
                // zone or language belong to BoUserAccount.
                loUserAccount = new TellMeMore.BusinessObjects.Administration.UsersAndRoles.
                    BoUserAccount(
                    userAccountUserName, userAccountPassword,
                    userAccountFirstName, userAccountLastName,
                    userAccountTimeZoneId, userAccountInterfaceLanguage,
                    userAccountEmailAddress, userAccountPhoneNumber,
                    userAccountInstantMessagingId, userAccountInstantMessagingApplication);
            }
            catch (TellMeMore.BusinessExceptions.BusinessException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new TellMeMore.BusinessExceptions.BusinessException(null, exception);
            }
            #endregion
            #region Create Tutor Host

            try
            {
                // Links the new account to the host as a tutor. It passes the host's id and the
                // TypeOfMarket read from loHost.Data, then all tutor flags, the description and
                // the creation mode. The object is not kept; only the constructor's work matters.
                new TellMeMore.BusinessObjects.Administration.Hosts.BoTutor(
                    loHost.Id, loHost.Data.TypeOfMarket, loUserAccount.Id,
                    tutorEnableServiceTrackingAccess, tutorAccessAllPupilAccounts,
                    tutorCanBurnLicenses,
                    tutorDescription, tutorShowLegalInformation,
                    tutorEnableAdditionalTasksAccess, tutorEnableContentAndPrintingParameters,
                    tutorEnablePupilTrackingAccess, tutorEnableSystemEventsAccess,
                    tutorShowHelpTools,
                    tutorTutorCreationMode);
                loUserAccountId = loUserAccount.Id;
            }
            catch (TellMeMore.BusinessExceptions.BusinessException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new TellMeMore.BusinessExceptions.BusinessException(null, exception);
            }
            #endregion

            // Returns the user account id, not the tutor actor id. Most other methods here take
            // this account id and resolve the tutor id themselves through GetActorId.
            return loUserAccountId;
        }

        /// <summary>
        /// Makes an existing user account a tutor on hostId. It uses the same host permission check
        /// as CreateTutor, then loads the host. The account is rejected with BadTypeOfUserException
        /// if it already holds the Tutor role; otherwise a BoTutor is created for it. Nothing is
        /// returned because the caller already holds the account id. Here tutorDescription goes
        /// straight to BoTutor without the TypeDescription check CreateTutor applies.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", Justification = "Temporary implementation. CreatedOn 11/27/2008 by alex.martin")]
        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Role = "HostAdministrator")]
        public void CreateTutorForExistingUserAccount(
            Selvivik.Types.SelvivikId hostId,
            Selvivik.Types.SelvivikId userAccountId,
            bool tutorEnableServiceTrackingAccess, bool tutorAccessAllPupilAccounts,
            bool tutorCanBurnLicenses,
            string tutorDescription, bool tutorShowLegalInformation,
            bool tutorEnableAdditionalTasksAccess, bool tutorEnableContentAndPrintingParameters,
            bool tutorEnablePupilTrackingAccess, bool tutorEnableSystemEventsAccess,
            bool tutorShowHelpTools,
            TellMeMore.BusinessData.Administration.Types.TutorCreationMode tutorTutorCreationMode)
        {
            Selvivik.TellMeMore.BusinessObjects.Administration.UsersAndRoles.Permissions.BoUserAccountPermissions loUserAccountPersmissions;
            Selvivik.TellMeMore.BusinessObjects.Administration.UsersAndRoles.Permissions.BoHostAdministratorPermissions loHostAdministratorPersmissions;
            Selvivik.TellMeMore.BusinessObjects.Administration.Hosts.BoHost loHost;
            Selvivik.TellMeMore.BusinessObjects.Administration.UsersAndRoles.BoUserAccountActor loUserAccountActor;

            #region Permission
            // Same permission region as in CreateTutor. Whichever inner call fails, the caller
            // sees access denied on the host.
            try
            {
                loUserAccountPersmissions
                    = new BusinessObjects.Administration.
                            UsersAndRoles.Permissions.BoUserAccountPermissions(
                        new Selvivik.Types.SelvivikId(System.Threading.Thread.CurrentPrincipal.Identity.Name));

                loHostAdministratorPersmissions
                    = (BusinessObjects.Administration.UsersAndRoles.Permissions.BoHostAdministratorPermissions)
                        loUserAccountPersmissions.GetActorPermission(Selvivik.TellMeMore.Types.ActorType.HostAdministrator);

                // Access is decided by the target host. The account being promoted plays no part
                // in this check.
                loHostAdministratorPersmissions.CheckManageHost(hostId);
            }
            catch
            {
                throw new TellMeMore.BusinessExceptions.EntityAccessDeniedException(
                    hostId, "Host");
            }
            #endregion

            loHost = null;

            #region Get Host
            try
            {
                // Loaded to supply Id and Data.TypeOfMarket to the BoTutor constructor below, the
                // same way CreateTutor does.
                loHost = new TellMeMore.BusinessObjects.Administration.Hosts.BoHost(hostId);

            }
            catch (TellMeMore.BusinessExceptions.BusinessException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new TellMeMore.BusinessExceptions.BusinessException(null, exception);

            }
            #endregion
            #region Retrieve Actor
            try
            {
                // Loads the actor view of the account so that its current roles can be inspected
                // before a tutor record is added.
                loUserAccountActor = new TellMeMore.BusinessObjects.Administration.UsersAndRoles.
                    BoUserAccountActor(userAccountId);

                // Duplicate guard: an account that already holds the Tutor role is refused, so
                // this path gives an account at most one tutor record.
                if (loUserAccountActor.UserIsActor(TellMeMore.Types.ActorType.Tutor))
                {
                    // Thrown inside the try, so it goes through the same catch filter as errors
                    // from the BoUserAccountActor constructor.
                    throw new TellMeMore.BusinessExceptions.BadTypeOfUserException(
                        userAccountId, Selvivik.TellMeMore.Types.ActorType.Tutor);
                }
            }
            catch (TellMeMore.BusinessExceptions.BusinessException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new TellMeMore.BusinessExceptions.BusinessException(null, exception);
            }
            #endregion
            #region Create Tutor Host

            try
            {
                // Same tutor construction as in CreateTutor, except that it uses the caller's
                // userAccountId instead of a newly created account.
                new TellMeMore.BusinessObjects.Administration.Hosts.BoTutor(
                    loHost.Id, loHost.Data.TypeOfMarket, userAccountId,
                    tutorEnableServiceTrackingAccess, tutorAccessAllPupilAccounts,
                    tutorCanBurnLicenses,
                    tutorDescription, tutorShowLegalInformation,
                    tutorEnableAdditionalTasksAccess, tutorEnableContentAndPrintingParameters,
                    tutorEnablePupilTrackingAccess, tutorEnableSystemEventsAccess,
                    tutorShowHelpTools,
                    tutorTutorCreationMode);
            }
            catch (TellMeMore.BusinessExceptions.BusinessException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new TellMeMore.BusinessExceptions.BusinessException(null, exception);
            }
            #endregion
        }

        /// <summary>
        /// Reports whether the tutor behind userAccountId may be deleted. The rule itself is
        /// BoTutor.CanBeDeleted; this method only maps the account to the tutor and changes no
        /// data. DeleteTutor runs the same CanBeDeleted test itself before deleting. Errors follow
        /// the usual pattern: BusinessException passes through and anything else is wrapped.
        /// </summary>
        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Role = "HostAdministrator")]
        public bool CanTutorBeDeleted(Selvivik.Types.SelvivikId userAccountId)
        {
            bool lbReturn;
            Selvivik.TellMeMore.BusinessObjects.Administration.UsersAndRoles.BoUserAccountActor loBoUserAccountActor;
            Selvivik.Types.SelvivikId lTutorId;

            try
            {
                loBoUserAccountActor = new Selvivik.TellMeMore.BusinessObjects.Administration.UsersAndRoles.BoUserAccountActor(userAccountId);
                // The instance overload of GetActorId on the loaded actor turns the account id
                // into the tutor actor id that BoTutor takes.
                lTutorId = loBoUserAccountActor.GetActorId(TellMeMore.Types.ActorType.Tutor);

                // BoTutor is keyed by tutor actor id. Passing the account id here instead would
                // load the wrong record or none.
                lbReturn = new TellMeMore.BusinessObjects.Administration.Hosts.BoTutor(lTutorId).CanBeDeleted();

                return lbReturn;
            }
            catch (TellMeMore.BusinessExceptions.BusinessException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new TellMeMore.BusinessExceptions.BusinessException(null, exception);
            }
        }

        /// <summary>
        /// Deletes the tutor behind userAccountId. The steps are: resolve the tutor id, because the
        /// permission check works on tutor ids; check that the caller may manage that tutor; check
        /// deletability; then call Delete. Only the permission step is inside a try, so exceptions
        /// from the other steps reach the caller unwrapped.
        /// </summary>
        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Role = "HostAdministrator")]
        public void DeleteTutor(Selvivik.Types.SelvivikId userAccountId)
        {
            Selvivik.Types.SelvivikId loTutorId;
            Selvivik.TellMeMore.BusinessObjects.Administration.UsersAndRoles.Permissions.BoUserAccountPermissions loUserAccountPersmissions;
            Selvivik.TellMeMore.BusinessObjects.Administration.UsersAndRoles.Permissions.BoHostAdministratorPermissions loHostAdministratorPersmissions;
            TellMeMore.BusinessObjects.Administration.Hosts.BoTutor loBoTutor;

            // The static GetActorId runs before and outside the permission try. A failure here
            // surfaces as its own exception, not as access denied.
            loTutorId = TellMeMore.BusinessObjects.Administration.UsersAndRoles.
                BoUserAccountActor.GetActorId(
                    userAccountId, Selvivik.TellMeMore.Types.ActorType.Tutor);

            #region Permission
            try
            {
                loUserAccountPersmissions
                    = new BusinessObjects.Administration.
                            UsersAndRoles.Permissions.BoUserAccountPermissions(
                        new Selvivik.Types.SelvivikId(System.Threading.Thread.CurrentPrincipal.Identity.Name));

                loHostAdministratorPersmissions
                    = (BusinessObjects.Administration.UsersAndRoles.Permissions.BoHostAdministratorPermissions)
                        loUserAccountPersmissions.GetActorPermission(Selvivik.TellMeMore.Types.ActorType.HostAdministrator);

                // Checks management of the tutor rather than of a host. A denial names the account
                // id with the entity label "UserAccount".
                loHostAdministratorPersmissions.CheckManageTutor(loTutorId);
            }
            catch
            {
                throw new TellMeMore.BusinessExceptions.EntityAccessDeniedException(
                    userAccountId, "UserAccount");
            }
            #endregion

            loBoTutor = new TellMeMore.BusinessObjects.Administration.Hosts.BoTutor(loTutorId);

            // Deletability is checked only after permission, so a caller without rights learns
            // nothing about whether the tutor could be deleted.
            if (!loBoTutor.CanBeDeleted())
            {
                throw new TellMeMore.BusinessExceptions.
                    TutorCannotBeDeletedException(loTutorId);
            }

            // Reached only when CanBeDeleted returned true; otherwise
            // TutorCannotBeDeletedException carrying the tutor id is thrown above.
            loBoTutor.Delete();
        }

        /// <summary>
        /// Creates a teaching project so that the tutor teaches disciplineId. The discipline must
        /// be offered by the tutor's main host, or InvalidDisciplineIdException is thrown. The
        /// tutor must not already teach it, or DisciplineIsAlreadyUsedByThisTutorException is
        /// thrown. No try wraps these steps, so errors from the business objects reach the caller
        /// as thrown. The BoTeachingProject created at the end is not stored.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", Justification = "Temporary implementation. CreatedOn 11/27/2008 by alex.martin")]
        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Role = "HostAdministrator")]
        public void AddDisciplineForTutor(
            Selvivik.Types.SelvivikId userAccountIdAsTutor, Selvivik.Types.SelvivikId disciplineId)
        {
            Selvivik.Types.SelvivikId loTutorId, loHostId;
            System.Collections.ObjectModel.Collection<Selvivik.Types.Discipline>
                loDisciplines;
            bool lbIsDisciplineAvailable;
            BusinessObjects.Administration.Hosts.BoTutorTeachingProject loBoTutorTeachingProject;

            loTutorId = TellMeMore.BusinessObjects.Administration.UsersAndRoles.
                BoUserAccountActor.GetActorId(
                    userAccountIdAsTutor, Selvivik.TellMeMore.Types.ActorType.Tutor);
            // The permission check comes after the tutor id lookup and before any host or
            // discipline data is read.
            CheckCanManageTutor(loTutorId, userAccountIdAsTutor);
            // Only the host returned by GetMainHostId is asked for available disciplines. Other
            // hosts linked to the tutor are not consulted.
            loHostId = BusinessObjects.Administration.Hosts.
                BoTutorHost.GetMainHostId(loTutorId);
            loDisciplines = new TellMeMore.BusinessObjects.Administration.Hosts.BoHost(loHostId).
                GetAvailableDisciplines();

            // Linear search by Id.Equals over the host's disciplines. For example, if the host
            // offers disciplines with ids A and B, a disciplineId of B sets the flag and breaks
            // the loop, while C leaves it false. An empty collection always leaves it false, so
            // the exception below is thrown.
            lbIsDisciplineAvailable = false;
            foreach (Selvivik.Types.Discipline loDiscipline in loDisciplines)
            {
                if (loDiscipline.Id.Equals(disciplineId))
                {
                    lbIsDisciplineAvailable = true;
                    break;
                }
            }

            if (!lbIsDisciplineAvailable)
            {
                // The message text describes the failure. The rejected disciplineId travels in the
                // exception, so callers can report which id was refused.
                throw new TellMeMore.BusinessExceptions.InvalidDisciplineIdException(
                    disciplineId,
                    "discipline not supported by the host of that tutor");
            }

            // Loads the tutor's current teaching projects to check for a duplicate before creating
            // one.
            loBoTutorTeachingProject = new TellMeMore.BusinessObjects.Administration.Hosts.
                BoTutorTeachingProject(loTutorId);

            // Duplicate guard: this method adds a discipline to a tutor only when the tutor does
            // not teach it yet.
            if (loBoTutorTeachingProject.TutorTeachesDiscipline(disciplineId))
            {
                throw new TellMeMore.BusinessExceptions.DisciplineIsAlreadyUsedByThisTutorException();
            }

            // The new BoTeachingProject is not kept. The constructor is called for its own work,
            // which is the ignored result the CA1806 suppression refers to.
            new TellMeMore.BusinessObjects.Administration.Hosts.
                BoTeachingProject(loTutorId, disciplineId);
        }

        /// <summary>
        /// Reports whether the tutor's teaching project for disciplineId may be deleted. The rule
        /// is BoTeachingProject.CanBeDeleted; this method only finds the project through the tutor
        /// and the discipline and changes nothing.
        /// </summary>
        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Role = "HostAdministrator")]
        public bool CanRemoveDisciplineOfTutor(
            Selvivik.Types.SelvivikId userAccountIdAsTutor, Selvivik.Types.SelvivikId disciplineId)
        {
            bool lbReturn;
            Selvivik.Types.SelvivikId loTutorId;
            Selvivik.TellMeMore.BusinessObjects.Administration.Hosts.BoTutorTeachingProject
                loBoTutorTeachingProject;
            Selvivik.TellMeMore.BusinessData.Administration.Hosts.TeachingProject
                loTeachingProject;

            loTutorId = TellMeMore.BusinessObjects.Administration.UsersAndRoles.
                BoUserAccountActor.GetActorId(
                    userAccountIdAsTutor, Selvivik.TellMeMore.Types.ActorType.Tutor);

            loBoTutorTeachingProject = new Selvivik.TellMeMore.BusinessObjects.Administration.Hosts.
                BoTutorTeachingProject(loTutorId);

            // Looks up the teaching project that ties this tutor to the discipline. What happens
            // when none exists is decided by GetTeachingProjectForDiscipline.
            loTeachingProject = loBoTutorTeachingProject.GetTeachingProjectForDiscipline(disciplineId);

            // BoTeachingProject is built from the loaded project data rather than from an id, so
            // no second lookup is needed.
            lbReturn = new Selvivik.TellMeMore.BusinessObjects.Administration.Hosts.BoTeachingProject(loTeachingProject).
                CanBeDeleted();

            return lbReturn;
        }

        /// <summary>
        /// Deletes the tutor's teaching project for disciplineId after checking that the caller
        /// manages the tutor. Delete is called directly; CanRemoveDisciplineOfTutor is the separate
        /// method that asks the CanBeDeleted question without deleting anything.
        /// </summary>
        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Role = "HostAdministrator")]
        public void RemoveDisciplineOfTutor(
            Selvivik.Types.SelvivikId userAccountAsTutorId, Selvivik.Types.SelvivikId disciplineId)
        {
            Selvivik.Types.SelvivikId loTutorId;
            Selvivik.TellMeMore.BusinessObjects.Administration.Hosts.BoTutorTeachingProject
                loBoTutorTeachingProject;
            Selvivik.TellMeMore.BusinessData.Administration.Hosts.TeachingProject
                loTeachingProject;

            loTutorId = TellMeMore.BusinessObjects.Administration.UsersAndRoles.
                BoUserAccountActor.GetActorId(
                    userAccountAsTutorId, Selvivik.TellMeMore.Types.ActorType.Tutor);
            // Permission is checked on the tutor id before the teaching project is looked up or
            // deleted.
            CheckCanManageTutor(loTutorId, userAccountAsTutorId);

            loBoTutorTeachingProject = new Selvivik.TellMeMore.BusinessObjects.Administration.Hosts.
                BoTutorTeachingProject(loTutorId);

            // The same lookup CanRemoveDisciplineOfTutor uses, so both methods act on the same
            // project for a given tutor and discipline.
            loTeachingProject = loBoTutorTeachingProject.GetTeachingProjectForDiscipline(disciplineId);

            new Selvivik.TellMeMore.BusinessObjects.Administration.Hosts.BoTeachingProject(loTeachingProject).
                Delete();
        }

        /// <summary>
        /// Attaches hostId as an extra host of the tutor behind userAccountId. The caller must
        /// manage both the tutor and the target host. The tutor check comes first and a denial
        /// there names the account; the host check comes later and a denial there names the host.
        /// </summary>
        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Role = "HostAdministrator")]
        public void AttachExtraHostToTutor(
            Selvivik.Types.SelvivikId userAccountId, Selvivik.Types.SelvivikId hostId)
        {
            Selvivik.Types.SelvivikId loTutorId;
            Selvivik.TellMeMore.BusinessObjects.Administration.UsersAndRoles.Permissions.BoUserAccountPermissions loUserAccountPersmissions;
            Selvivik.TellMeMore.BusinessObjects.Administration.UsersAndRoles.Permissions.BoHostAdministratorPermissions loHostAdministratorPersmissions;
            TellMeMore.BusinessObjects.Administration.Hosts.BoHost loBoHost;
            TellMeMore.BusinessObjects.Administration.Hosts.BoTutorHost loBoTutorHost;

            loTutorId = TellMeMore.BusinessObjects.Administration.UsersAndRoles.
                BoUserAccountActor.GetActorId(
                    userAccountId, Selvivik.TellMeMore.Types.ActorType.Tutor);

            #region Permission
            try
            {
                loUserAccountPersmissions
                    = new BusinessObjects.Administration.
                            UsersAndRoles.Permissions.BoUserAccountPermissions(
                        new Selvivik.Types.SelvivikId(System.Threading.Thread.CurrentPrincipal.Identity.Name));

                loHostAdministratorPersmissions
                    = (BusinessObjects.Administration.UsersAndRoles.Permissions.BoHostAdministratorPermissions)
                        loUserAccountPersmissions.GetActorPermission(Selvivik.TellMeMore.Types.ActorType.HostAdministrator);

                // A denial here names userAccountId with the label "UserAccount", whichever call
                // inside the region failed.
                loHostAdministratorPersmissions.CheckManageTutor(loTutorId);
            }
            catch
            {
                throw new TellMeMore.BusinessExceptions.EntityAccessDeniedException(
                    userAccountId, "UserAccount");
            }
            #endregion

            // The host and the tutor-host object are loaded before the host permission check. Any
            // failure while loading them is therefore reported before, and instead of, a host
            // access denial.
            try
            {
                loBoHost = new TellMeMore.BusinessObjects.Administration.Hosts.BoHost(
                    hostId);

                loBoTutorHost
                    = new Selvivik.TellMeMore.BusinessObjects.Administration.Hosts.
                        BoTutorHost(loTutorId);

                try
                {
                    // Reuses loHostAdministratorPersmissions from the permission region. It is
                    // definitely assigned there because that region's catch always throws.
                    loHostAdministratorPersmissions.CheckManageHost(hostId);
                }
                catch
                {
                    // Thrown inside the outer try. It passes through unchanged if it is a
                    // BusinessException and is wrapped otherwise.
                    throw new TellMeMore.BusinessExceptions.EntityAccessDeniedException(
                        hostId, "Host");
                }

                // Attaches the host's data object. DetachExtraHostFromTutor, by contrast, detaches
                // by id.
                loBoTutorHost.AttachItem(loBoHost.Data);
            }
            catch (TellMeMore.BusinessExceptions.BusinessException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new TellMeMore.BusinessExceptions.BusinessException(null, exception);
            }
        }

        /// <summary>
        /// Removes hostId from the tutor's extra hosts. Only management of the tutor is checked.
        /// The host is loaded so that DetachItem gets the Id read back from BoHost, and any load
        /// failure goes through the usual wrap-or-pass rule.
        /// </summary>
        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Role = "HostAdministrator")]
        public void DetachExtraHostFromTutor(
            Selvivik.Types.SelvivikId userAccountId, Selvivik.Types.SelvivikId hostId)
        {
            Selvivik.Types.SelvivikId loTutorId;
            Selvivik.TellMeMore.BusinessObjects.Administration.UsersAndRoles.Permissions.BoUserAccountPermissions loUserAccountPersmissions;
            Selvivik.TellMeMore.BusinessObjects.Administration.UsersAndRoles.Permissions.BoHostAdministratorPermissions loHostAdministratorPersmissions;
            TellMeMore.BusinessObjects.Administration.Hosts.BoHost loBoHost;
            TellMeMore.BusinessObjects.Administration.Hosts.BoTutorHost loBoTutorHost;

            loTutorId = TellMeMore.BusinessObjects.Administration.UsersAndRoles.
                BoUserAccountActor.GetActorId(
                    userAccountId, Selvivik.TellMeMore.Types.ActorType.Tutor);

            #region Permission
            try
            {
                loUserAccountPersmissions
                    = new BusinessObjects.Administration.
                            UsersAndRoles.Permissions.BoUserAccountPermissions(
                        new Selvivik.Types.SelvivikId(System.Threading.Thread.CurrentPrincipal.Identity.Name));

                loHostAdministratorPersmissions
                    = (BusinessObjects.Administration.UsersAndRoles.Permissions.BoHostAdministratorPermissions)
                        loUserAccountPersmissions.GetActorPermission(Selvivik.TellMeMore.Types.ActorType.HostAdministrator);

                loHostAdministratorPersmissions.CheckManageTutor(loTutorId);
            }
            catch
            {
                throw new TellMeMore.BusinessExceptions.EntityAccessDeniedException(
                    userAccountId, "UserAccount");
            }
            #endregion

            try
            {
                loBoHost = new TellMeMore.BusinessObjects.Administration.Hosts.BoHost(
                    hostId);

                loBoTutorHost
                    = new Selvivik.TellMeMore.BusinessObjects.Administration.Hosts.
                        BoTutorHost(loTutorId);

                // Detaches by host id from the tutor-host object built for this tutor.
                loBoTutorHost.DetachItem(loBoHost.Id);
            }
            catch (TellMeMore.BusinessExceptions.BusinessException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new TellMeMore.BusinessExceptions.BusinessException(null, exception);
            }
        }

        /// <summary>
        /// Links the pupil's learning project for disciplineId to the tutor's teaching project for
        /// the same discipline. Both lookups use the one disciplineId, so the link always joins
        /// projects of the same discipline. No try wraps these steps, so lookup and attach errors
        /// reach the caller as thrown.
        /// </summary>
        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Role = "HostAdministrator")]
        public void AttachPupilToTutor(
            Selvivik.Types.SelvivikId userAccountIdAsTutor,
            Selvivik.Types.SelvivikId userAccountIdAsPupil,
            Selvivik.Types.SelvivikId disciplineId)
        {
            Selvivik.Types.SelvivikId loTutorId;
            Selvivik.TellMeMore.BusinessObjects.Administration.Hosts.BoTutorTeachingProject
                loBoTutorTeachingProject;
            Selvivik.TellMeMore.BusinessData.Administration.Hosts.TeachingProject loTeachingProject;
            Selvivik.Types.SelvivikId loPupilId;
            Selvivik.TellMeMore.BusinessObjects.Administration.Hosts.
                BoPupilLearningProject loBoPupilLearningProject;
            Selvivik.TellMeMore.BusinessData.Administration.Hosts.LearningProject loLearningProject;

            // Tutor side first: the account id becomes the tutor actor id, then the tutor's
            // teaching project for the discipline is found.
            loTutorId = TellMeMore.BusinessObjects.Administration.UsersAndRoles.
                BoUserAccountActor.GetActorId(
                    userAccountIdAsTutor, Selvivik.TellMeMore.Types.ActorType.Tutor);
            loBoTutorTeachingProject = new Selvivik.TellMeMore.BusinessObjects.Administration.Hosts.
                BoTutorTeachingProject(loTutorId);
            loTeachingProject = loBoTutorTeachingProject.GetTeachingProjectForDiscipline(disciplineId);

            // The pupil account is resolved with ActorType.Pupil, not Tutor.
            loPupilId = TellMeMore.BusinessObjects.Administration.UsersAndRoles.
                BoUserAccountActor.GetActorId(
                    userAccountIdAsPupil, Selvivik.TellMeMore.Types.ActorType.Pupil);
            loBoPupilLearningProject = new Selvivik.TellMeMore.BusinessObjects.Administration.Hosts.
                BoPupilLearningProject(loPupilId);
            // Looked up with the same disciplineId as the teaching project above.
            loLearningProject
                = loBoPupilLearningProject.GetLearningProjectForDiscipline(disciplineId);

            // BoTeachingProjectLearningProject is built around the teaching project and receives
            // the whole learning project object.
            new TellMeMore.BusinessObjects.Administration.Hosts.
                BoTeachingProjectLearningProject(loTeachingProject).
                    AttachItem(loLearningProject);
        }

        /// <summary>
        /// Undoes AttachPupilToTutor for one discipline. It uses the same tutor and pupil lookups
        /// and detaches by learning project id.
        /// </summary>
        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Role = "HostAdministrator")]
        public void DetachPupilFromTutor(
            Selvivik.Types.SelvivikId userAccountIdAsTutor,
            Selvivik.Types.SelvivikId userAccountIdAsPupil,
            Selvivik.Types.SelvivikId disciplineId)
        {
            Selvivik.Types.SelvivikId loTutorId;
            Selvivik.TellMeMore.BusinessObjects.Administration.Hosts.BoTutorTeachingProject
                loBoTutorTeachingProject;
            Selvivik.TellMeMore.BusinessData.Administration.Hosts.TeachingProject loTeachingProject;
            Selvivik.Types.SelvivikId loPupilId;
            Selvivik.TellMeMore.BusinessObjects.Administration.Hosts.
                BoPupilLearningProject loBoPupilLearningProject;
            Selvivik.TellMeMore.BusinessData.Administration.Hosts.LearningProject loLearningProject;

            loTutorId = TellMeMore.BusinessObjects.Administration.UsersAndRoles.
                BoUserAccountActor.GetActorId(
                    userAccountIdAsTutor, Selvivik.TellMeMore.Types.ActorType.Tutor);
            loBoTutorTeachingProject = new Selvivik.TellMeMore.BusinessObjects.Administration.Hosts.
                BoTutorTeachingProject(loTutorId);
            loTeachingProject = loBoTutorTeachingProject.GetTeachingProjectForDiscipline(disciplineId);

            loPupilId = TellMeMore.BusinessObjects.Administration.UsersAndRoles.
                BoUserAccountActor.GetActorId(
                    userAccountIdAsPupil, Selvivik.TellMeMore.Types.ActorType.Pupil);
            loBoPupilLearningProject = new Selvivik.TellMeMore.BusinessObjects.Administration.Hosts.
                BoPupilLearningProject(loPupilId);
            loLearningProject
                = loBoPupilLearningProject.GetLearningProjectForDiscipline(disciplineId);

            // Detaches by Id, whereas the attach path passes the whole learning project.
            new TellMeMore.BusinessObjects.Administration.Hosts.
                BoTeachingProjectLearningProject(loTeachingProject).
                    DetachItem(loLearningProject.Id);
        }

        /// <summary>
        /// Returns the ids of the disciplines the tutor teaches. The two role demands are combined,
        /// so a caller in either the Tutor or the HostAdministrator role passes.
        /// </summary>
        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Role = "Tutor")]
        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Role = "HostAdministrator")]
        public Collection<Selvivik.Types.SelvivikId> GetTaughtDisciplinesOfTutor(
            Selvivik.Types.SelvivikId userAccountId)
        {
            Selvivik.TellMeMore.BusinessObjects.Administration.Hosts.BoTutorTeachingProject loTutorWithTeachingProject;

            Collection<Selvivik.Types.SelvivikId> loDisciplineIds;

            Selvivik.Types.SelvivikId loTutorId;

            loTutorId = Selvivik.TellMeMore.BusinessObjects.Administration.UsersAndRoles.
                BoUserAccountActor.GetActorId(
                    userAccountId, TellMeMore.Types.ActorType.Tutor);

            // Loaded by tutor actor id, which was resolved from the account just above.
            loTutorWithTeachingProject = new Selvivik.TellMeMore.BusinessObjects.Administration.Hosts.
                BoTutorTeachingProject(loTutorId);

            loDisciplineIds = loTutorWithTeachingProject.DisciplineIds;

            return loDisciplineIds;
        }

        /// <summary>
        /// Like GetTaughtDisciplinesOfTutor, but returns the Discipline objects built by
        /// BoTutorTeachingProject.GetTaughtDisciplineOfTutorWithName instead of bare ids.
        /// </summary>
        public Collection<Selvivik.Types.Discipline> GetTaughtDisciplineOfTutorWithName(
            Selvivik.Types.SelvivikId userAccountId)
        {
            Selvivik.TellMeMore.BusinessObjects.Administration.Hosts.BoTutorTeachingProject loTutorWithTeachingProject;

            Collection<Selvivik.Types.Discipline> loDisciplines;

            Selvivik.Types.SelvivikId loTutorId;

            loTutorId = Selvivik.TellMeMore.BusinessObjects.Administration.UsersAndRoles.
                BoUserAccountActor.GetActorId(
                    userAccountId, TellMeMore.Types.ActorType.Tutor);

            loTutorWithTeachingProject = new Selvivik.TellMeMore.BusinessObjects.Administration.Hosts.
                BoTutorTeachingProject(loTutorId);

            loDisciplines = loTutorWithTeachingProject.GetTaughtDisciplineOfTutorWithName();

            return loDisciplines;
        }

        /// <summary>
        /// Loads the tutor view for an account: the account's tutor actor id is resolved and passed
        /// to the view factory's LoadById. Errors follow the usual rule: BusinessException passes
        /// through and anything else is wrapped.
        /// </summary>
        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Role = "HostAdministrator")]
        public Selvivik.TellMeMore.BusinessData.Administration.Views.TutorUserAccountView GetTutor(
            Selvivik.Types.SelvivikId userAccountId)
        {
            TellMeMore.BusinessObjects.Administration.UsersAndRoles.BoUserAccountActor loBoUserAccountActor;
            Selvivik.TellMeMore.BusinessData.Administration.Views.TutorUserAccountView loTutor;

            try
            {
                loBoUserAccountActor = new TellMeMore.BusinessObjects.Administration.UsersAndRoles.
                    BoUserAccountActor(userAccountId);

                // A factory is obtained through CreateFactory on each call. The view is keyed by
                // tutor actor id, not by account id.
                loTutor = TellMeMore.DataAccess.Users.DaTutorUserAccountViewFactory.CreateFactory().
                    LoadById(loBoUserAccountActor.GetActorId(TellMeMore.Types.ActorType.Tutor));

                return loTutor;
            }
            catch (TellMeMore.BusinessExceptions.BusinessException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new TellMeMore.BusinessExceptions.BusinessException(null, exception);
            }
        }

        /// <summary>
        /// Returns the tutor's AdditionalTasksParameters. Either role passes the demand. The
        /// permission region then restricts only callers who are tutors but not host
        /// administrators, using the same test as CheckCanAccessTutorData written out inline. After
        /// that, the account must hold the Tutor role or BadTypeOfUserException is thrown.
        /// </summary>
        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Role = "Tutor")]
        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Role = "HostAdministrator")]
        public TellMeMore.BusinessData.Administration.Hosts.Parameters.AdditionalTasksParameters
            GetAdditionalTasksParameters(Selvivik.Types.SelvivikId userAccountId)
        {
            #region Permission
            try
            {
                TellMeMore.BusinessObjects.Administration.UsersAndRoles.Permissions.BoUserAccountPermissions
                    loUserAccountPersmissions;

                loUserAccountPersmissions
                    = new BusinessObjects.Administration.
                            UsersAndRoles.Permissions.BoUserAccountPermissions(
                        new Selvivik.Types.SelvivikId(System.Threading.Thread.CurrentPrincipal.Identity.Name));

                // Host administrators skip the inner check. For example, a caller holding both
                // roles skips it, while a caller holding only Tutor must pass
                // CheckCanAccessTutorData for the requested tutor.
                if (!loUserAccountPersmissions.UserIsActor(
                        TellMeMore.Types.ActorType.HostAdministrator) &&
                    loUserAccountPersmissions.UserIsActor(
                        TellMeMore.Types.ActorType.Tutor))
                {
                    TellMeMore.BusinessObjects.Administration.UsersAndRoles.Permissions.BoTutorPermissions
                        loTutorPersmissions;
                    Selvivik.Types.SelvivikId loTutorId;

                    // Permissions are built around the caller's own tutor actor id, and the
                    // requested tutor id is checked against them.
                    loTutorPersmissions= new TellMeMore.BusinessObjects.Administration.UsersAndRoles.Permissions.
                        BoTutorPermissions(
                            loUserAccountPersmissions.GetActorId(TellMeMore.Types.ActorType.Tutor));

                    // If the requested account has no tutor actor and this lookup throws, the
                    // catch reports access denied rather than BadTypeOfUserException.
                    loTutorId = TellMeMore.BusinessObjects.Administration.UsersAndRoles.BoUserAccountActor.
                        GetActorId(
                            userAccountId, Selvivik.TellMeMore.Types.ActorType.Tutor);

                    loTutorPersmissions.CheckCanAccessTutorData(loTutorId);
                }
            }
            catch
            {
                // Any failure in the region, from parsing the identity name to the final check, is
                // reported the same way.
                throw new TellMeMore.BusinessExceptions.EntityAccessDeniedException(
                    userAccountId, "UserAccount");
            }
            #endregion

            TellMeMore.BusinessObjects.Administration.UsersAndRoles.BoUserAccountActor loBoUserAccountActor;
            TellMeMore.BusinessObjects.Administration.Hosts.BoTutor loBoTutor;
            TellMeMore.BusinessData.Administration.Hosts.Parameters.AdditionalTasksParameters
                loAdditionalTasksParameters;

            try
            {
                loBoUserAccountActor = new TellMeMore.BusinessObjects.Administration.UsersAndRoles.
                    BoUserAccountActor(userAccountId);

                // Checked again for every caller, because host administrators skip the tutor
                // lookup in the permission region.
                if (!loBoUserAccountActor.UserIsActor(
                    TellMeMore.Types.ActorType.Tutor))
                {
                    throw new TellMeMore.BusinessExceptions.BadTypeOfUserException(
                        userAccountId, Selvivik.TellMeMore.Types.ActorType.Tutor);
                }

                // The tutor actor id is taken from the loaded actor, which has just been confirmed
                // to hold the Tutor role.
                loBoTutor = new TellMeMore.BusinessObjects.Administration.Hosts.BoTutor(
                    loBoUserAccountActor.GetActorId(TellMeMore.Types.ActorType.Tutor));

                loAdditionalTasksParameters = loBoTutor.AdditionalTasksParameters;

                return loAdditionalTasksParameters;
            }
            catch (TellMeMore.BusinessExceptions.BusinessException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new TellMeMore.BusinessExceptions.BusinessException(null, exception);
            }
        }

        /// <summary>
        /// A tutor who is not also a host administrator may only read his own tutor data.
        /// </summary>
        private static void CheckCanAccessTutorData(Selvivik.Types.SelvivikId userAccountId)
        {
            // Static because it reads only the thread principal and its argument.
            // GetModulesAccessOptions, GetLearningPathManagementOptions,
            // GetSpecificContentManagementOptions, GetContentAndPrintingParameters and
            // GetTutorPupilTrackingParameters call it before their own try, so its
            // EntityAccessDeniedException reaches their callers unchanged.
            try
            {
                TellMeMore.BusinessObjects.Administration.UsersAndRoles.Permissions.BoUserAccountPermissions
                    loUserAccountPersmissions;

                loUserAccountPersmissions
                    = new BusinessObjects.Administration.
                            UsersAndRoles.Permissions.BoUserAccountPermissions(
                        new Selvivik.Types.SelvivikId(System.Threading.Thread.CurrentPrincipal.Identity.Name));

                // Callers who are host administrators, or who are not tutors at all, return
                // without further checks.
                if (!loUserAccountPersmissions.UserIsActor(
                        TellMeMore.Types.ActorType.HostAdministrator) &&
                    loUserAccountPersmissions.UserIsActor(
                        TellMeMore.Types.ActorType.Tutor))
                {
                    TellMeMore.BusinessObjects.Administration.UsersAndRoles.Permissions.BoTutorPermissions
                        loTutorPersmissions;
                    Selvivik.Types.SelvivikId loTutorId;

                    loTutorPersmissions= new TellMeMore.BusinessObjects.Administration.UsersAndRoles.Permissions.
                        BoTutorPermissions(
                            loUserAccountPersmissions.GetActorId(TellMeMore.Types.ActorType.Tutor));

                    loTutorId = TellMeMore.BusinessObjects.Administration.UsersAndRoles.BoUserAccountActor.
                        GetActorId(
                            userAccountId, Selvivik.TellMeMore.Types.ActorType.Tutor);

                    // Throws when the caller's tutor permissions do not cover loTutorId. The catch
                    // turns that into access denied for userAccountId.
                    loTutorPersmissions.CheckCanAccessTutorData(loTutorId);
                }
            }
            catch
            {
                throw new TellMeMore.BusinessExceptions.EntityAccessDeniedException(
                    userAccountId, "UserAccount");
            }
        }

        /// <summary>
        /// Returns the tutor's ModulesAccessOptions after CheckCanAccessTutorData and a Tutor role
        /// check on the account. Errors after the access check follow the wrap-or-pass rule.
        /// </summary>
        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Role = "Tutor")]
        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Role = "HostAdministrator")]
        public TellMeMore.BusinessData.Administration.Hosts.Parameters.ModulesAccessOptions
            GetModulesAccessOptions(Selvivik.Types.SelvivikId userAccountId)
        {
            // Runs before the try, so an access denial is not wrapped again.
            CheckCanAccessTutorData(userAccountId);

            TellMeMore.BusinessObjects.Administration.UsersAndRoles.BoUserAccountActor loBoUserAccountActor;
            TellMeMore.BusinessObjects.Administration.Hosts.BoTutor loBoTutor;
            TellMeMore.BusinessData.Administration.Hosts.Parameters.ModulesAccessOptions
                loModulesAccessOptions;

            try
            {
                loBoUserAccountActor = new TellMeMore.BusinessObjects.Administration.UsersAndRoles.
                    BoUserAccountActor(userAccountId);

                // Needed for host administrator callers, who skip the tutor lookup inside
                // CheckCanAccessTutorData.
                if (!loBoUserAccountActor.UserIsActor(TellMeMore.Types.ActorType.Tutor))
                {
                    throw new TellMeMore.BusinessExceptions.BadTypeOfUserException(
                        userAccountId, Selvivik.TellMeMore.Types.ActorType.Tutor);
                }

                loBoTutor = new TellMeMore.BusinessObjects.Administration.Hosts.BoTutor(
                    loBoUserAccountActor.GetActorId(TellMeMore.Types.ActorType.Tutor));

                loModulesAccessOptions = loBoTutor.ModulesAccessOptions;

                return loModulesAccessOptions;
            }
            catch (TellMeMore.BusinessExceptions.BusinessException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new TellMeMore.BusinessExceptions.BusinessException(null, exception);
            }
        }

        /// <summary>
        /// Same steps as GetModulesAccessOptions: access check, Tutor role check, load BoTutor,
        /// then read LearningPathManagementOptions.
        /// </summary>
        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Role = "Tutor")]
        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Role = "HostAdministrator")]
        public TellMeMore.BusinessData.Administration.Hosts.Parameters.LearningPathManagementOptions
            GetLearningPathManagementOptions(Selvivik.Types.SelvivikId userAccountId)
        {
            CheckCanAccessTutorData(userAccountId);

            Selvivik.TellMeMore.BusinessObjects.Administration.UsersAndRoles.BoUserAccountActor loBoUserAccountActor;
            Selvivik.TellMeMore.BusinessObjects.Administration.Hosts.BoTutor loBoTutor;
            Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters.LearningPathManagementOptions
                loLearningPathManagementOptions;

            try
            {
                loBoUserAccountActor = new Selvivik.TellMeMore.BusinessObjects.Administration.UsersAndRoles.
                    BoUserAccountActor(userAccountId);

                if (!loBoUserAccountActor.UserIsActor(Selvivik.TellMeMore.Types.ActorType.Tutor))
                {
                    throw new Selvivik.TellMeMore.BusinessExceptions.BadTypeOfUserException(
                        userAccountId, Selvivik.TellMeMore.Types.ActorType.Tutor);
                }

                loBoTutor = new Selvivik.TellMeMore.BusinessObjects.Administration.Hosts.BoTutor(
                    loBoUserAccountActor.GetActorId(Selvivik.TellMeMore.Types.ActorType.Tutor));

                loLearningPathManagementOptions = loBoTutor.LearningPathManagementOptions;

                return loLearningPathManagementOptions;
            }
            catch (BusinessExceptions.BusinessException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new BusinessExceptions.BusinessException(null, exception);
            }
        }

        /// <summary>
        /// Same steps as GetModulesAccessOptions, reading SpecificContentManagementOptions from the
        /// tutor.
        /// </summary>
        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Role = "Tutor")]
        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Role = "HostAdministrator")]
        public Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters.SpecificContentManagementOptions
            GetSpecificContentManagementOptions(Selvivik.Types.SelvivikId userAccountId)
        {
            CheckCanAccessTutorData(userAccountId);

            Selvivik.TellMeMore.BusinessObjects.Administration.UsersAndRoles.BoUserAccountActor loBoUserAccountActor;
            Selvivik.TellMeMore.BusinessObjects.Administration.Hosts.BoTutor loBoTutor;
            Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters.SpecificContentManagementOptions
                loSpecificContentManagementOptions;

            try
            {
                loBoUserAccountActor = new Selvivik.TellMeMore.BusinessObjects.Administration.UsersAndRoles.
                    BoUserAccountActor(userAccountId);

                if (!loBoUserAccountActor.UserIsActor(
                    TellMeMore.Types.ActorType.Tutor))
                {
                    throw new TellMeMore.BusinessExceptions.BadTypeOfUserException(
                        userAccountId, Selvivik.TellMeMore.Types.ActorType.Tutor);
                }

                loBoTutor = new Selvivik.TellMeMore.BusinessObjects.Administration.Hosts.BoTutor(
                    loBoUserAccountActor.GetActorId(Selvivik.TellMeMore.Types.ActorType.Tutor));

                loSpecificContentManagementOptions = loBoTutor.SpecificContentManagementOptions;

                return loSpecificContentManagementOptions;
            }
            catch (TellMeMore.BusinessExceptions.BusinessException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new TellMeMore.BusinessExceptions.BusinessException(null, exception);
            }
        }

        /// <summary>
        /// Same steps as GetModulesAccessOptions, reading ContentAndPrintingParameters from the
        /// tutor.
        /// </summary>
        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Role = "Tutor")]
        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Role = "HostAdministrator")]
        public TellMeMore.BusinessData.Administration.Hosts.Parameters.ContentAndPrintingParameters
            GetContentAndPrintingParameters(Selvivik.Types.SelvivikId userAccountId)
        {
            CheckCanAccessTutorData(userAccountId);

            Selvivik.TellMeMore.BusinessObjects.Administration.UsersAndRoles.BoUserAccountActor loBoUserAccountActor;
            Selvivik.TellMeMore.BusinessObjects.Administration.Hosts.BoTutor loBoTutor;
            Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters.ContentAndPrintingParameters
                loContentAndPrintingParameters;

            try
            {
                loBoUserAccountActor = new Selvivik.TellMeMore.BusinessObjects.Administration.UsersAndRoles.
                    BoUserAccountActor(userAccountId);

                if (!loBoUserAccountActor.UserIsActor(
                    Selvivik.TellMeMore.Types.ActorType.Tutor))
                {
                    throw new TellMeMore.BusinessExceptions.BadTypeOfUserException(
                        userAccountId, Selvivik.TellMeMore.Types.ActorType.Tutor);
                }

                loBoTutor = new Selvivik.TellMeMore.BusinessObjects.Administration.Hosts.BoTutor(
                    loBoUserAccountActor.GetActorId(Selvivik.TellMeMore.Types.ActorType.Tutor));

                loContentAndPrintingParameters = loBoTutor.ContentAndPrintingParameters;

                return loContentAndPrintingParameters;
            }
            catch (TellMeMore.BusinessExceptions.BusinessException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new TellMeMore.BusinessExceptions.BusinessException(null, exception);
            }
        }

        /// <summary>
        /// Lists pupil views linked to the tutor for one discipline, read straight from
        /// DaPupilUserAccountViewFactory. The permission region matches the one in
        /// GetAdditionalTasksParameters. The data access call is not inside a try, so its
        /// exceptions reach the caller unwrapped.
        /// </summary>
        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Role = "Tutor")]
        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Role = "HostAdministrator")]
        public Collection<Selvivik.TellMeMore.BusinessData.Administration.Views.PupilUserAccountView>
            GetPupilListForTutorAndDiscipline(Selvivik.Types.SelvivikId userAccountId, Selvivik.Types.SelvivikId disciplineId)
        {
            Collection<Selvivik.TellMeMore.BusinessData.Administration.Views.PupilUserAccountView> loPupils;

            #region Permission
            try
            {
                TellMeMore.BusinessObjects.Administration.UsersAndRoles.Permissions.BoUserAccountPermissions
                    loUserAccountPersmissions;

                loUserAccountPersmissions
                    = new BusinessObjects.Administration.
                            UsersAndRoles.Permissions.BoUserAccountPermissions(
                        new Selvivik.Types.SelvivikId(System.Threading.Thread.CurrentPrincipal.Identity.Name));

                // Only tutor callers who are not host administrators go through the inner check;
                // everyone else falls straight through to the query.
                if (!loUserAccountPersmissions.UserIsActor(
                        TellMeMore.Types.ActorType.HostAdministrator) &&
                    loUserAccountPersmissions.UserIsActor(
                        TellMeMore.Types.ActorType.Tutor))
                {
                    TellMeMore.BusinessObjects.Administration.UsersAndRoles.Permissions.BoTutorPermissions
                        loTutorPersmissions;
                    Selvivik.Types.SelvivikId loTutorId;

                    loTutorPersmissions = new TellMeMore.BusinessObjects.Administration.UsersAndRoles.Permissions.
                        BoTutorPermissions(
                            loUserAccountPersmissions.GetActorId(TellMeMore.Types.ActorType.Tutor));

                    loTutorId = TellMeMore.BusinessObjects.Administration.UsersAndRoles.BoUserAccountActor.
                        GetActorId(
                            userAccountId, Selvivik.TellMeMore.Types.ActorType.Tutor);

                    loTutorPersmissions.CheckCanAccessTutorData(loTutorId);
                }
            }
            catch
            {
                throw new TellMeMore.BusinessExceptions.EntityAccessDeniedException(
                    userAccountId, "UserAccount");
            }
            #endregion

            // The tutor actor id is resolved again here, separately from the lookup inside the
            // permission region, which runs only for tutor callers.
            loPupils = TellMeMore.DataAccess.Users.DaPupilUserAccountViewFactory.CreateFactory().
                SelectByTutorAndDiscipline(
                    TellMeMore.BusinessObjects.Administration.UsersAndRoles.BoUserAccountActor.
                        GetActorId(userAccountId, Selvivik.TellMeMore.Types.ActorType.Tutor),
                    disciplineId);

            return loPupils;
        }

        /// <summary>
        /// Lists tutor views for a host. Unlike most methods here, it maps data access failures:
        /// connection and transaction errors become DataSourceAccessException, a missing record
        /// becomes InvalidHostIdException, and anything else becomes BusinessException.
        /// </summary>
        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Role = "HostAdministrator")]
        public Collection<Selvivik.TellMeMore.BusinessData.Administration.Views.TutorUserAccountView>
            GetTutorList(Selvivik.Types.SelvivikId hostId)
        {
            Collection<Selvivik.TellMeMore.BusinessData.Administration.Views.TutorUserAccountView> loTutors;

            try
            {
                loTutors = TellMeMore.DataAccess.Users.DaTutorUserAccountViewFactory.CreateFactory().
                    SelectAllByHost(hostId);
            }
            catch (TellMeMore.DataAccess.Core.Exceptions.DataAccessConnectionException exception)
            {
                // The specific data access catches have to stay before catch (Exception); the
                // compiler rejects a general catch placed ahead of them.
                throw new TellMeMore.BusinessExceptions.DataSourceAccessException(null, exception);
            }
            catch (TellMeMore.DataAccess.Core.Exceptions.DataAccessTransactionException exception)
            {
                throw new TellMeMore.BusinessExceptions.DataSourceAccessException(null, exception);
            }
            catch (TellMeMore.DataAccess.Core.Exceptions.DataAccessRecordNotFoundException exception)
            {
                // A missing record is reported against hostId, the only input, with the data
                // access exception kept as the inner exception.
                throw new TellMeMore.BusinessExceptions.InvalidHostIdException(
                    hostId, null, exception);
            }
            catch (Exception exception)
            {
                throw new TellMeMore.BusinessExceptions.BusinessException(null, exception);
            }

            return loTutors;
        }

        /// <summary>
        /// Same steps as the option getters: access check, Tutor role check, load BoTutor, then
        /// read PupilTrackingParameters.
        /// </summary>
        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Role = "Tutor")]
        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Role = "HostAdministrator")]
        public Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters.PupilTrackingParameters
            GetTutorPupilTrackingParameters(Selvivik.Types.SelvivikId userAccountId)
        {
            CheckCanAccessTutorData(userAccountId);

            TellMeMore.BusinessObjects.Administration.UsersAndRoles.BoUserAccountActor loBoUserAccountActor;
            TellMeMore.BusinessObjects.Administration.Hosts.BoTutor loBoTutor;
            Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters.PupilTrackingParameters
                loPupilTrackingParameters;

            try
            {
                loBoUserAccountActor = new TellMeMore.BusinessObjects.Administration.UsersAndRoles.
                    BoUserAccountActor(userAccountId);

                if (!loBoUserAccountActor.UserIsActor(
                    TellMeMore.Types.ActorType.Tutor))
                {
                    throw new TellMeMore.BusinessExceptions.BadTypeOfUserException(
                        userAccountId, Selvivik.TellMeMore.Types.ActorType.Tutor);
                }

                loBoTutor = new TellMeMore.BusinessObjects.Administration.Hosts.BoTutor(
                    loBoUserAccountActor.GetActorId(TellMeMore.Types.ActorType.Tutor));

                loPupilTrackingParameters = loBoTutor.PupilTrackingParameters;

                return loPupilTrackingParameters;
            }
            catch (TellMeMore.BusinessExceptions.BusinessException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new TellMeMore.BusinessExceptions.BusinessException(null, exception);
            }
        }

       /// <summary>
       /// Sets the two additional task flags on the tutor behind userAccountId. The order is: load
       /// the actor, require the Tutor role, load BoTutor, check that the caller manages it,
       /// update. Because the access check comes after loading, a non-tutor account gets
       /// BadTypeOfUserException even when the caller could not manage it.
       /// </summary>
       [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Role = "HostAdministrator")]
        public void UpdateAdditionalTasksParameters(
            Selvivik.Types.SelvivikId userAccountId,
            bool additionalTasksParametersEnablePupilOptionsAccess, bool additionalTasksParametersMessageTypesCreation)
        {
            TellMeMore.BusinessObjects.Administration.UsersAndRoles.
                BoUserAccountActor loBoUserAccountActor;
            TellMeMore.BusinessObjects.Administration.Hosts.BoTutor loBoTutor;

            try
            {
                loBoUserAccountActor = new TellMeMore.BusinessObjects.Administration.UsersAndRoles.
                    BoUserAccountActor(userAccountId);

                if (!loBoUserAccountActor.UserIsActor(
                        TellMeMore.Types.ActorType.Tutor))
                {
                    throw new TellMeMore.BusinessExceptions.BadTypeOfUserException(
                        userAccountId, Selvivik.TellMeMore.Types.ActorType.Tutor);
                }

                loBoTutor = new TellMeMore.BusinessObjects.Administration.Hosts.BoTutor(
                    loBoUserAccountActor.GetActorId(TellMeMore.Types.ActorType.Tutor));

                // CheckCanManageTutor throws EntityAccessDeniedException inside this try, so it
                // goes through the wrap-or-pass filter like any other error.
                CheckCanManageTutor(loBoTutor.Id, userAccountId);

                // Both flags are written in one call. Nothing is updated unless the role and
                // permission checks above passed.
                loBoTutor.UpdateAdditionalTasksParameters(
                    additionalTasksParametersEnablePupilOptionsAccess,
                    additionalTasksParametersMessageTypesCreation);
            }
            catch (TellMeMore.BusinessExceptions.BusinessException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new TellMeMore.BusinessExceptions.BusinessException(null, exception);
            }
        }

        /// <summary>
        /// Same order as UpdateAdditionalTasksParameters, updating the communication module access
        /// flag.
        /// </summary>
        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Role = "HostAdministrator")]
        public void UpdateModulesAccessOptions(
            Selvivik.Types.SelvivikId userAccountId,
            bool modulesAccessOptionsEnableCommunicationModuleAccess)
        {
            TellMeMore.BusinessObjects.Administration.UsersAndRoles.BoUserAccountActor loBoUserAccountActor;
            TellMeMore.BusinessObjects.Administration.Hosts.BoTutor loBoTutor;

            try
            {
                loBoUserAccountActor = new TellMeMore.BusinessObjects.Administration.UsersAndRoles.
                    BoUserAccountActor(userAccountId);

                if (!loBoUserAccountActor.UserIsActor(
                    TellMeMore.Types.ActorType.Tutor))
                {
                    throw new TellMeMore.BusinessExceptions.BadTypeOfUserException(
                        userAccountId, Selvivik.TellMeMore.Types.ActorType.Tutor);
                }

                loBoTutor = new TellMeMore.BusinessObjects.Administration.Hosts.BoTutor(
                    loBoUserAccountActor.GetActorId(TellMeMore.Types.ActorType.Tutor));

                CheckCanManageTutor(loBoTutor.Id, userAccountId);

                loBoTutor.UpdateModulesAccessOptions(
                    modulesAccessOptionsEnableCommunicationModuleAccess);
            }
            catch (TellMeMore.BusinessExceptions.BusinessException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new TellMeMore.BusinessExceptions.BusinessException(null, exception);
            }
        }

        /// <summary>
        /// Same order as UpdateAdditionalTasksParameters, updating the flag that lets the tutor
        /// send learning paths to pupils.
        /// </summary>
        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Role = "HostAdministrator")]
        public void UpdateLearningPathManagementOptions(
            Selvivik.Types.SelvivikId userAccountId, bool learningPathManagementOptionsEnableSendLearningPathToPupil)
        {
            Selvivik.TellMeMore.BusinessObjects.Administration.UsersAndRoles.BoUserAccountActor loBoUserAccountActor;
            Selvivik.TellMeMore.BusinessObjects.Administration.Hosts.BoTutor loBoTutor;

            try
            {
                loBoUserAccountActor = new Selvivik.TellMeMore.BusinessObjects.Administration.UsersAndRoles.
                    BoUserAccountActor(userAccountId);

                if (!loBoUserAccountActor.UserIsActor(Selvivik.TellMeMore.Types.ActorType.Tutor))
                {
                    throw new Selvivik.TellMeMore.BusinessExceptions.BadTypeOfUserException(
                        userAccountId, Selvivik.TellMeMore.Types.ActorType.Tutor);
                }

                loBoTutor = new Selvivik.TellMeMore.BusinessObjects.Administration.Hosts.BoTutor(
                    loBoUserAccountActor.GetActorId(Selvivik.TellMeMore.Types.ActorType.Tutor));

                CheckCanManageTutor(loBoTutor.Id, userAccountId);

                loBoTutor.UpdateLearningPathManagementOptions(
                    learningPathManagementOptionsEnableSendLearningPathToPupil);
            }
            catch (BusinessExceptions.BusinessException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new BusinessExceptions.BusinessException(null, exception);
            }
        }

        /// <summary>
        /// Same order as UpdateAdditionalTasksParameters, updating the specific content creation
        /// flag.
        /// </summary>
        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Role = "HostAdministrator")]
        public void UpdateSpecificContentManagementOptions(
            Selvivik.Types.SelvivikId userAccountId, bool specificContentManagementOptionsEnableSpecificContentCreation)
        {
            Selvivik.TellMeMore.BusinessObjects.Administration.UsersAndRoles. BoUserAccountActor loBoUserAccountActor;
            Selvivik.TellMeMore.BusinessObjects.Administration.Hosts.BoTutor loBoTutor;

            try
            {
                loBoUserAccountActor = new Selvivik.TellMeMore.BusinessObjects.Administration.UsersAndRoles.
                    BoUserAccountActor(userAccountId);

                if (!loBoUserAccountActor.UserIsActor(
                    Selvivik.TellMeMore.Types.ActorType.Tutor))
                {
                    throw new Selvivik.TellMeMore.BusinessExceptions.BadTypeOfUserException(
                        userAccountId, Selvivik.TellMeMore.Types.ActorType.Tutor);
                }

                loBoTutor = new Selvivik.TellMeMore.BusinessObjects.Administration.Hosts.BoTutor(
                    loBoUserAccountActor.GetActorId(Selvivik.TellMeMore.Types.ActorType.Tutor));

                CheckCanManageTutor(loBoTutor.Id, userAccountId);

                loBoTutor.UpdateSpecificContentManagementOptions(
                    specificContentManagementOptionsEnableSpecificContentCreation);
            }
            catch (TellMeMore.BusinessExceptions.BusinessException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new TellMeMore.BusinessExceptions.BusinessException(null, exception);
            }
        }

        /// <summary>
        /// Same order as UpdateAdditionalTasksParameters, updating the content design and printing
        /// flag.
        /// </summary>
        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Role = "HostAdministrator")]
        public void UpdateContentAndPrintingParameters(
            Selvivik.Types.SelvivikId userAccountId, bool contentAndPrintingParametersEnableContentDesignAndPrinting)
        {
            Selvivik.TellMeMore.BusinessObjects.Administration.UsersAndRoles.BoUserAccountActor loBoUserAccountActor;
            Selvivik.TellMeMore.BusinessObjects.Administration.Hosts.BoTutor loBoTutor;

            try
            {
                loBoUserAccountActor = new Selvivik.TellMeMore.BusinessObjects.Administration.UsersAndRoles.
                    BoUserAccountActor(userAccountId);

                if (!loBoUserAccountActor.UserIsActor(
                        Selvivik.TellMeMore.Types.ActorType.Tutor))
                {
                    throw new Selvivik.TellMeMore.BusinessExceptions.BadTypeOfUserException(
                        userAccountId, Selvivik.TellMeMore.Types.ActorType.Tutor);
                }

                loBoTutor = new Selvivik.TellMeMore.BusinessObjects.Administration.Hosts.BoTutor(
                    loBoUserAccountActor.GetActorId(Selvivik.TellMeMore.Types.ActorType.Tutor));

                CheckCanManageTutor(loBoTutor.Id, userAccountId);

                loBoTutor.UpdateContentAndPrintingParameters(
                    contentAndPrintingParametersEnableContentDesignAndPrinting);
            }
            catch (TellMeMore.BusinessExceptions.BusinessException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new TellMeMore.BusinessExceptions.BusinessException(null, exception);
            }
        }

        /// <summary>
        /// Updates both the user account fields and the tutor settings of the account. Unlike the
        /// single-flag updaters, it checks permission first. It then validates names, email and
        /// description with the same rules and order as CreateTutor, updates the account, and
        /// finally updates the tutor. In both update steps, data access failures are mapped to
        /// DataSourceAccessException or InvalidUserAccountIdException.
        /// </summary>
        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Role = "HostAdministrator")]
        public void UpdateTutor(
            Selvivik.Types.SelvivikId userAccountId,
            string userAccountUserName, string userAccountNewPassword,
            string userAccountFirstName, string userAccountLastName,
            Selvivik.Types.SelvivikId userAccountTimeZoneId, string userAccountInterfaceLanguage,
            string userAccountEmailAddress, string userAccountPhoneNumber,
            string userAccountInstantMessagingId, string userAccountInstantMessagingApplication,
            bool tutorActive,
            bool tutorEnableServiceTrackingAccess, bool tutorAccessAllPupilAccounts, bool tutorCanBurnLicenses,
            string tutorDescription, bool tutorShowLegalInformation,
            bool tutorEnableAdditionalTasksAccess, bool tutorEnableContentAndPrintingParameters,
            bool tutorEnablePupilTrackingAccess, bool tutorEnableSystemEventsAccess,
            bool tutorShowHelpTools)
        {
            Selvivik.TellMeMore.BusinessObjects.Administration.UsersAndRoles.Permissions.BoUserAccountPermissions loUserAccountPersmissions;
            Selvivik.TellMeMore.BusinessObjects.Administration.UsersAndRoles.Permissions.BoHostAdministratorPermissions loHostAdministratorPersmissions;

            #region Permission
            try
            {
                loUserAccountPersmissions
                    = new BusinessObjects.Administration.
                            UsersAndRoles.Permissions.BoUserAccountPermissions(
                        new Selvivik.Types.SelvivikId(System.Threading.Thread.CurrentPrincipal.Identity.Name));

                loHostAdministratorPersmissions
                    = (BusinessObjects.Administration.UsersAndRoles.Permissions.BoHostAdministratorPermissions)
                        loUserAccountPersmissions.GetActorPermission(Selvivik.TellMeMore.Types.ActorType.HostAdministrator);

                // The tutor id is resolved inside the try, so a failing lookup is also reported as
                // access denied on the account.
                loHostAdministratorPersmissions.CheckManageTutor(
                    TellMeMore.BusinessObjects.Administration.UsersAndRoles.
                        BoUserAccountActor.GetActorId(
                            userAccountId, Selvivik.TellMeMore.Types.ActorType.Tutor));
            }
            catch
            {
                throw new TellMeMore.BusinessExceptions.EntityAccessDeniedException(
                    userAccountId, "UserAccount");
            }
            #endregion
            #region Validation
            {
                // Same checks in the same order as CreateTutor; the first failure wins.
                if (!Selvivik.TellMeMore.BusinessProcesses.Administration.Types.TypeName.IsValid(userAccountLastName))
                {
                    throw new TellMeMore.BusinessExceptions.BadStringLengthException(
                        "userAccountLastName", userAccountLastName);
                }
                if (!Selvivik.TellMeMore.BusinessProcesses.Administration.Types.TypeName.IsValid(userAccountFirstName))
                {
                    throw new TellMeMore.BusinessExceptions.BadStringLengthException(
                        "userAccountFirstName", userAccountFirstName);
                }
                if (!Selvivik.Types.TypeEmailAddress.IsValid(userAccountEmailAddress))
                {
                    throw new Selvivik.Types.MalformedEmailAddressException(userAccountEmailAddress);
                }

                if (!Selvivik.TellMeMore.BusinessProcesses.Administration.Types.TypeDescription.IsValid(tutorDescription))
                {
                    throw new TellMeMore.BusinessExceptions.BadStringLengthException(
                        "tutorDescription", tutorDescription);
                }
            }
            #endregion
            // Declared outside the update regions because loBoUserAccount is assigned in the first
            // region and read in the second. Every catch in the first region throws, so it is
            // definitely assigned by then.
            TellMeMore.BusinessObjects.Administration.UsersAndRoles.BoUserAccount loBoUserAccount;
            BusinessObjects.Administration.UsersAndRoles.BoUserAccountActor loBoUserAccountActor;
            TellMeMore.BusinessObjects.Administration.Hosts.BoTutor loBoTutor;

            #region Update UserAccount
            try
            {
                loBoUserAccount = new TellMeMore.BusinessObjects.Administration.UsersAndRoles.
                    BoUserAccount(userAccountId);

                // Null fills the current password argument while userAccountNewPassword fills the
                // new one. How a null current password is treated is decided by
                // BoUserAccount.Update.
                loBoUserAccount.Update(
                    userAccountUserName, null/*actual password*/, userAccountNewPassword,
                    userAccountFirstName, userAccountLastName,
                    userAccountTimeZoneId, userAccountInterfaceLanguage,
                    userAccountEmailAddress, userAccountPhoneNumber,
                    userAccountInstantMessagingId, userAccountInstantMessagingApplication);
            }
            catch (TellMeMore.DataAccess.Core.Exceptions.DataAccessConnectionException exception)
            {
                throw new TellMeMore.BusinessExceptions.DataSourceAccessException(null, exception);
            }
            catch (TellMeMore.DataAccess.Core.Exceptions.DataAccessTransactionException exception)
            {
                throw new TellMeMore.BusinessExceptions.DataSourceAccessException(null, exception);
            }
            catch (TellMeMore.DataAccess.Core.Exceptions.DataAccessRecordNotFoundException exception)
            {
                // A missing record is reported against userAccountId, whichever record was not
                // found.
                throw new TellMeMore.BusinessExceptions.InvalidUserAccountIdException(
                    userAccountId, null, exception);
            }
            catch (Exception exception)
            {
                throw new TellMeMore.BusinessExceptions.BusinessException(null, exception);
            }
            #endregion
            #region Update Tutor
            try
            {
                // The actor is built from the data of the account just updated rather than
                // reloaded by id.
                loBoUserAccountActor = new BusinessObjects.Administration.UsersAndRoles.BoUserAccountActor(
                    loBoUserAccount.Data);

                loBoTutor = new TellMeMore.BusinessObjects.Administration.Hosts.BoTutor(
                    loBoUserAccountActor.GetActorId(TellMeMore.Types.ActorType.Tutor));

                // tutorActive can be set only here; CreateTutor and
                // CreateTutorForExistingUserAccount take no such parameter.
                loBoTutor.Update(
                    tutorActive,
                    tutorEnableServiceTrackingAccess, tutorAccessAllPupilAccounts, tutorCanBurnLicenses,
                    tutorDescription, tutorShowLegalInformation,
                    tutorEnableAdditionalTasksAccess, tutorEnableContentAndPrintingParameters,
                    tutorEnablePupilTrackingAccess, tutorEnableSystemEventsAccess,
                    tutorShowHelpTools);
            }
            catch (TellMeMore.DataAccess.Core.Exceptions.DataAccessConnectionException exception)
            {
                throw new TellMeMore.BusinessExceptions.DataSourceAccessException(null, exception);
            }
            catch (TellMeMore.DataAccess.Core.Exceptions.DataAccessTransactionException exception)
            {
                throw new TellMeMore.BusinessExceptions.DataSourceAccessException(null, exception);
            }
            catch (TellMeMore.DataAccess.Core.Exceptions.DataAccessRecordNotFoundException exception)
            {
                // Same mapping as in the account update step, so callers see the same exception
                // types from either step.
                throw new TellMeMore.BusinessExceptions.InvalidUserAccountIdException(
                    userAccountId, null, exception);
            }
            catch (Exception exception)
            {
                throw new TellMeMore.BusinessExceptions.BusinessException(null, exception);
            }
            #endregion
        }

        /// <summary>
        /// Same order as the single-flag updaters. The four flags are nullable and passed on
        /// unchanged; what a null means is decided by BoTutor.UpdatePupilTrackingParameters.
        /// </summary>
        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Role = "HostAdministrator")]
        public void UpdateTutorPupilTrackingParameters(
            Selvivik.Types.SelvivikId userAccountId,
            bool? pupilTrackingParametersEnableCompetenceWorking, bool? pupilTrackingParametersEnableDistanceTutoring,
            bool? pupilTrackingParametersEnableProductionActivities, bool? pupilTrackingParametersEnableSequenceAndTestWorking)
        {
            TellMeMore.BusinessObjects.Administration.UsersAndRoles.BoUserAccountActor loBoUserAccountActor;
            TellMeMore.BusinessObjects.Administration.Hosts.BoTutor loBoTutor;

            try
            {
                loBoUserAccountActor = new TellMeMore.BusinessObjects.Administration.UsersAndRoles.
                    BoUserAccountActor(userAccountId);

                if (!loBoUserAccountActor.UserIsActor(
                        TellMeMore.Types.ActorType.Tutor))
                {
                    throw new TellMeMore.BusinessExceptions.BadTypeOfUserException(
                        userAccountId, Selvivik.TellMeMore.Types.ActorType.Tutor);
                }

                loBoTutor = new TellMeMore.BusinessObjects.Administration.Hosts.BoTutor(
                    loBoUserAccountActor.GetActorId(TellMeMore.Types.ActorType.Tutor));

                // The access check follows the role check and the tutor load, as in the other
                // single-purpose updaters.
                CheckCanManageTutor(loBoTutor.Id, userAccountId);

                loBoTutor.UpdatePupilTrackingParameters(pupilTrackingParametersEnableCompetenceWorking, pupilTrackingParametersEnableDistanceTutoring, pupilTrackingParametersEnableProductionActivities, pupilTrackingParametersEnableSequenceAndTestWorking);
            }
            catch (TellMeMore.BusinessExceptions.BusinessException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new TellMeMore.BusinessExceptions.BusinessException(null, exception);
            }
        }

        /// <summary>
        /// Instance helper for the host administrator check on a tutor. It builds the caller's
        /// permissions from the thread principal, casts them to BoHostAdministratorPermissions and
        /// calls CheckManageTutor. Any failure, including an identity name that does not parse or a
        /// permission object of another type, becomes EntityAccessDeniedException. userAccountId is
        /// used only to name the account in that exception.
        /// </summary>
        void CheckCanManageTutor(Selvivik.Types.SelvivikId tutorId, Selvivik.Types.SelvivikId userAccountId)
        {
            try
            {
                ((BusinessObjects.Administration.UsersAndRoles.Permissions.BoHostAdministratorPermissions)
                    new BusinessObjects.Administration.UsersAndRoles.Permissions.BoUserAccountPermissions(
                        new Selvivik.Types.SelvivikId(System.Threading.Thread.CurrentPrincipal.Identity.Name)).
                        GetActorPermission(Selvivik.TellMeMore.Types.ActorType.HostAdministrator)).
                    CheckManageTutor(tutorId);
            }
            catch
            {
                // Every failure in the chain is reported the same way, with the label
                // "UserAccount".
                throw new TellMeMore.BusinessExceptions.EntityAccessDeniedException(
                    userAccountId, "UserAccount");
            }
        }

        #endregion
    }

#pragma warning restore 1571
#pragma warning restore 1591
}
