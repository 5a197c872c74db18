/*
 * Exposes host administration operations: checking whether hosts can be deleted, creating and
 * deleting clients and pedagogic groups, reading and updating host settings, and listing hosts for
 * different actors. A single shared BpHosts instance serves all callers, and each public method
 * carries a declarative role demand that runs before its body. Most methods load a BoHost (or
 * BoClient or BoPedagogicGroup) by id, delegate the real work to it, and translate failures into
 * business exceptions. Create and delete operations first resolve the caller's host-administrator
 * permissions from the current thread principal and check them against the target entity.
 */
#region Using Directives

using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Security.Permissions;
using System.Threading;

using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts;
using Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters;
using Selvivik.TellMeMore.BusinessData.Administration.Views;
using Selvivik.TellMeMore.BusinessData.Export;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.BusinessObjects.Administration.Hosts;
using Selvivik.TellMeMore.BusinessObjects.Administration.UsersAndRoles;
using Selvivik.TellMeMore.BusinessObjects.Administration.UsersAndRoles.Permissions;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.BusinessProcesses.Administration.Types;

using Discipline = Selvivik.Types.Discipline;

#endregion

namespace Selvivik.TellMeMore.BusinessProcesses.Administration.Hosts
{
    /// <summary>
    /// Represents a process that is responsible for the menagement of host in Solution policy instance.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Bp", Justification = "BP is an acronym of Business Process")]
    public sealed class BpHosts
    {
        #region Fields (2)

        /// <summary>
        /// Lock object that serializes the first creation of the shared instance; it is static so
        /// every caller locks on the same object.
        /// </summary>
        private static object _syncRoot = new object();
        /// <summary>
        /// Holds the single BpHosts instance, null until Instance is first read. It is volatile so
        /// a thread reading it outside the lock sees either null or the fully built instance, never
        /// a stale cached value.
        /// </summary>
        private static volatile BpHosts _instance;

        #endregion Fields

        #region Constructor (1) 

        /// <summary>
        /// Initializes a new instance of the <see cref="BpHosts"/> class.
        /// </summary>
        private BpHosts()
        {
            //Intentionnaly empty.
        }

        #endregion Constructor

        #region Properties (1)

        /// <summary>
        /// Gets the only instance of this class.
        /// </summary>
        public static BpHosts Instance
        {
            // Uses double-checked locking: the unlocked null test keeps every read after the first
            // free of locking, and the lock is only taken while the instance may still be missing.
            get
            {
                // Fast path: once the instance exists, callers return without contention.
                if (_instance == null)
                {
                    // Two threads can both see null above. The lock lets only one of them continue
                    // at a time.
                    lock (_syncRoot)
                    {
                        // Repeated inside the lock because another thread may have created the
                        // instance while this one waited. Without this second test two instances
                        // could be built, and callers would hold different objects.
                        if (_instance == null)
                        {
                            // The constructor is private and empty, so this is the only place an
                            // instance is created.
                            _instance = new BpHosts();
                        }
                    }
                }
                // After the first successful read this always returns the same object.
                return _instance;
            }
        }
        #endregion Properties

        #region Methods (23) 

        #region Public Methods (23) 

        /// <summary>
        /// Determines whether the specified host can be deleted.
        /// </summary>
        /// <param name="hostId">The host identifier.</param>
        /// <returns>
        ///     <value>true</value>
        ///     <c>true</c> if host can be deleted; otherwise, <value>false</value> <c>false</c>.
        /// </returns>
        /// <exception cref="InvalidHostIdException">Host [<paramref name="hostId"/>] cannot be found (not in database).</exception>
        /// <exception cref="ArgumentNullException"><paramref name="hostId"/> is null.</exception>
        /// <exception cref="DataSourceAccessException">The permanent storage cannot be accessed.</exception>
        [PrincipalPermission(SecurityAction.Demand, Role = "SolutionAdministrator")]
        public bool CanHostBeDeleted(SelvivikId hostId)
        {
            // Errors raised by the business layer pass through unchanged; any other error is
            // wrapped, so callers only ever see BusinessException types from this method.
            try
            {
                // The decision is entirely BoHost.CanBeDeleted; loading the host by id is what
                // raises an error when the id is unknown.
                return new BoHost(hostId).CanBeDeleted();
            }
            catch (BusinessException)
            {
                // A bare throw keeps the original stack trace, and the exception is not wrapped a
                // second time by the general catch below.
                throw;
            }
            catch (Exception ex)
            {
                // Wraps unexpected failures with a null message and keeps the original as the
                // inner exception for diagnosis.
                throw new BusinessException(null, ex);
            }
        }

        /// <summary>
        /// Creates the client into host.
        /// </summary>
        /// <param name="hostId">The host identifier.</param>
        /// <returns>Client id generated.</returns>
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", Justification = "Temporary implementation. CreatedOn 11/27/2008 by dev.user")]
        [PrincipalPermission(SecurityAction.Demand, Role = "HostAdministrator")]
        public SelvivikId CreateClient(SelvivikId hostId, 
                                      bool clientActive, 
                                      string clientName,
                                      string clientDescription,
                                      string clientAdditionalInformation,
                                      string clientPersonalization, 
                                      SelvivikId clientPersonalizationLogoId)
        {
            // The current thread principal's identity name is used as the user account id, so this
            // method works only when the principal's name holds a SelvivikId value. These
            // permission lookups sit outside the try blocks, so their failures propagate
            // unwrapped.
            BoUserAccountPermissions userAccountPermissions = new BoUserAccountPermissions(new SelvivikId(Thread.CurrentPrincipal.Identity.Name));
            // The cast assumes GetActorPermission returns a BoHostAdministratorPermissions for the
            // HostAdministrator actor type. Any other type makes the cast throw before the
            // permission check runs.
            BoHostAdministratorPermissions currentHostActor = (BoHostAdministratorPermissions)userAccountPermissions.GetActorPermission(ActorType.HostAdministrator);

            // Any failure of the permission check, whatever its cause, is reported as an access
            // denial on the host. The original exception is not kept as the inner exception.
            try
            {
                // This check must succeed before any validation or creation, so a caller who may
                // not manage the host learns nothing about the validity of the other arguments.
                currentHostActor.CheckManageHost(hostId);
            }
            catch
            {
                // Reports the entity kind as "Host" together with the requested id.
                throw new EntityAccessDeniedException(hostId, "Host");
            }

            // Length validation runs before any data access. Its exceptions are thrown outside the
            // try below, so they reach the caller as BadStringLengthException without being
            // wrapped.
            if (!TypeName.IsValid(clientName))
            {
                throw new BadStringLengthException("clientName", clientName);
            }

            // The description uses the TypeDescription rule, which can differ from the one applied
            // to names.
            if (!TypeDescription.IsValid(clientDescription))
            {
                throw new BadStringLengthException("clientDescription", clientDescription);
            }

            // Only name, description and personalization are length-checked here; the additional
            // information and logo id are passed on as given.
            if (!TypePersonalization.IsValid(clientPersonalization))
            {
                throw new BadStringLengthException("clientPersonalization", clientPersonalization);
            }

            // Same translation as in CanHostBeDeleted: BusinessException passes through, and
            // anything else is wrapped.
            try
            {
                // The host is loaded so the new client can inherit its market type. An unknown
                // host id fails here before any client is constructed.
                BoHost currentHost = new BoHost(hostId);
                // The client's owner id comes from the loaded host object rather than directly
                // from the hostId argument, and its type of market always matches the host's.
                BoClient newClient = new BoClient(
                    clientName,
                    clientDescription,
                    clientAdditionalInformation,
                    clientPersonalization,
                    clientPersonalizationLogoId,
                    currentHost.Data.TypeOfMarket,
                    currentHost.Id
                    );
                // The generated id is read from the newly constructed client object.
                return newClient.Id;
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
        /// Creates the pedagogic group into host.
        /// </summary>
        /// <param name="hostId">The host identifier.</param>
        /// <param name="pedagogicGroupDisciplineId">The pedagogic group discipline identifier.</param>
        /// <param name="pedagogicGroupName">Name of the pedagogic group.</param>
        /// <param name="pedagogicGroupDescription">The pedagogic group description.</param>
        /// <param name="pedagogicGroupComment">The pedagogic group comment.</param>
        /// <returns>Pedagogic group id generated.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="hostId"/> is null.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="pedagogicGroupDisciplineId"/> is null.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="pedagogicGroupName"/> is null.</exception>
        /// <exception cref="InvalidHostIdException">Host [<paramref name="hostId"/>] cannot be found (not in database).</exception>
        /// <exception cref="BadStringLengthException">Bad lenght for host name.</exception>
        /// <exception cref="BadStringLengthException">Bad lenght for host description.</exception>
        /// <exception cref="DataSourceAccessException">The permanent storage cannot be accessed.</exception>
        [PrincipalPermission(SecurityAction.Demand, Role = "HostAdministrator")]
        public SelvivikId CreatePedagogicGroup(SelvivikId hostId,
                                              SelvivikId pedagogicGroupDisciplineId,
                                              string pedagogicGroupName,
                                              string pedagogicGroupDescription,
                                              string pedagogicGroupComment)
        {
            // Same permission resolution as in CreateClient: the current principal's name is taken
            // as the account id, and the host-administrator actor permissions are cast and checked
            // before anything else.
            BoUserAccountPermissions userAccountPermissions = new BoUserAccountPermissions(new SelvivikId(Thread.CurrentPrincipal.Identity.Name));
            BoHostAdministratorPermissions currentHostActor = (BoHostAdministratorPermissions)userAccountPermissions.GetActorPermission(ActorType.HostAdministrator);

            try
            {
                // Any exception raised here is turned into EntityAccessDeniedException for the
                // host, including failures that are not about rights.
                currentHostActor.CheckManageHost(hostId);
            }
            catch
            {
                throw new EntityAccessDeniedException(hostId, "Host");
            }

            // Only the name and description are length-checked. The discipline id and comment go
            // to BoPedagogicGroup as given.
            if (!TypeName.IsValid(pedagogicGroupName))
            {
                throw new BadStringLengthException("pedagogicGroupName", pedagogicGroupName);
            }

            if (!TypeDescription.IsValid(pedagogicGroupDescription))
            {
                throw new BadStringLengthException("pedagogicGroupDescription", pedagogicGroupDescription);
            }

            // Unlike the create-client path, this block has no pass-through clause for
            // BusinessException. A BusinessException raised while constructing the group reaches
            // the final catch and is wrapped in a new BusinessException.
            try
            {
                // The group is constructed directly from hostId, so a missing host shows up as a
                // record-not-found error from the data access layer rather than from a BoHost
                // load.
                BoPedagogicGroup newPedagogicGroup = new BoPedagogicGroup(hostId, pedagogicGroupName, pedagogicGroupDescription, pedagogicGroupDisciplineId, pedagogicGroupComment);
                return newPedagogicGroup.Id;
            }
            catch (DataAccessConnectionException daex)
            {
                // Connection failures and transaction failures (next clause) both become
                // DataSourceAccessException. Callers cannot tell them apart except through the
                // inner exception.
                throw new DataSourceAccessException(null, daex);
            }
            catch (DataAccessTransactionException daex)
            {
                throw new DataSourceAccessException(null, daex);
            }
            catch (DataAccessRecordNotFoundException daex)
            {
                // A missing record is blamed on the host id. The exception carries hostId even
                // when the missing record is the discipline.
                throw new InvalidHostIdException(hostId, null, daex);
            }
            catch (Exception ex)
            {
                // Every exception not matched above, including the validation-free path's business
                // errors, is wrapped with a null message.
                throw new BusinessException(null, ex);
            }
        }

        /// <summary>
        /// Deletes the client [<paramref name="clientId"/>].
        /// </summary>
        /// <param name="clientId">Id of the client to delete.</param>
        [PrincipalPermission(SecurityAction.Demand, Role = "HostAdministrator")]
        public void DeleteClient(SelvivikId clientId)
        {
            // Same caller-permission resolution as the create methods, here checked against the
            // client rather than a host.
            BoUserAccountPermissions userAccountPermissions = new BoUserAccountPermissions(new SelvivikId(Thread.CurrentPrincipal.Identity.Name));
            BoHostAdministratorPermissions currentHostActor = (BoHostAdministratorPermissions)userAccountPermissions.GetActorPermission(ActorType.HostAdministrator);
            try
            {
                // Access is checked on the client id itself, so the caller does not have to name
                // the host that owns the client.
                currentHostActor.CheckManageClient(clientId);
            }
            catch
            {
                // Any failure of the check becomes an access denial tagged "Client". The original
                // exception is dropped.
                throw new EntityAccessDeniedException(clientId, "Client");
            }

            // This method has no try block, so failures from loading, checking or deleting the
            // client reach the caller unwrapped.
            BoClient clientToDelete = new BoClient(clientId);
            // Deletion is refused before any change is made whenever the client reports it cannot
            // be deleted.
            if (!clientToDelete.CanBeDeleted())
            {
                throw new ClientCannotBeDeletedException(clientId);
            }
            // Runs only after both the permission check and CanBeDeleted have passed.
            clientToDelete.Delete();
        }

        /// <summary>
        /// Deletes the pedagogic group [<paramref name="pedagogicGroupId"/>].
        /// </summary>
        /// <param name="pedagogicGroupId">Id of the pedagogic group to delete.</param>
        [PrincipalPermission(SecurityAction.Demand, Role = "HostAdministrator")]
        public void DeletePedagogicGroup(SelvivikId pedagogicGroupId)
        {
            // Same caller-permission resolution as DeleteClient, applied to a pedagogic group.
            BoUserAccountPermissions userAccountPermissions = new BoUserAccountPermissions(new SelvivikId(Thread.CurrentPrincipal.Identity.Name));
            BoHostAdministratorPermissions currentHostActor = (BoHostAdministratorPermissions)userAccountPermissions.GetActorPermission(ActorType.HostAdministrator);
            try
            {
                // Access is decided by CheckManagePedagogicGroup on the group id alone.
                currentHostActor.CheckManagePedagogicGroup(pedagogicGroupId);
            }
            catch
            {
                // Any failure of the check becomes an access denial tagged "PedagogicGroup".
                throw new EntityAccessDeniedException(pedagogicGroupId, "PedagogicGroup");
            }

            // There is no exception translation in this method; data access errors propagate as
            // thrown by BoPedagogicGroup.
            BoPedagogicGroup pedagogicGroupToDelete = new BoPedagogicGroup(pedagogicGroupId);
            // The group decides its own deletability. A refusal raises a dedicated exception that
            // carries the group id.
            if (!pedagogicGroupToDelete.CanBeDeleted())
            {
                throw new PedagogicGroupCannotBeDeletedException(pedagogicGroupId);
            }
            // Reached only after the permission and deletability checks have both passed.
            pedagogicGroupToDelete.Delete();
        }

        /// <summary>
        /// Gets the host administrator portal parameters of host [<paramref name="hostId"/>].
        /// </summary>
        /// <param name="hostId">The host identifier.</param>
        /// <returns>The host [<paramref name="hostId"/>] administrator portal parameters.</returns>
        /// <exception cref="InvalidHostIdException">Host [<paramref name="hostId"/>] cannot be found (not in database).</exception>
        /// <exception cref="ArgumentNullException"><paramref name="hostId"/> is null.</exception>
        /// <exception cref="DataSourceAccessException">The permanent storage cannot be accessed.</exception>
        [PrincipalPermission(SecurityAction.Demand, Role = "SolutionAdministrator")]
        public AdministratorPortalParameters GetHostAdministratorPortalParameters(SelvivikId hostId)
        {
            // Uses an explicit mapping of data access errors rather than the BusinessException
            // pass-through used elsewhere. The same mapping appears in the other parameter getters
            // below.
            try
            {
                // Loads the host and returns its administrator portal parameters object as exposed
                // by BoHost.
                return new BoHost(hostId).AdministratorPortalParameters;
            }
            catch (DataAccessTransactionException daex)
            {
                // A failed transaction and, below, a failed connection are both reported as
                // DataSourceAccessException, with the original exception kept inside.
                throw new DataSourceAccessException(null, daex);
            }
            catch (DataAccessRecordNotFoundException daex)
            {
                // A missing host record becomes InvalidHostIdException carrying the requested id.
                throw new InvalidHostIdException(hostId, null, daex);
            }
            catch (DataAccessConnectionException daex)
            {
                throw new DataSourceAccessException(null, daex);
            }
            catch (Exception ex)
            {
                // Anything else, whatever its type, is wrapped in a new BusinessException with a
                // null message.
                throw new BusinessException(null, ex);
            }
        }

        /// <summary>
        /// Gets the available disciplines for host [<paramref name="hostId"/>].
        /// </summary>
        /// <param name="hostId">The host identifier.</param>
        /// <returns>Available disciplines list.</returns>
        /// <exception cref="InvalidHostIdException">Host [<paramref name="hostId"/>] cannot be found (not in database).</exception>
        /// <exception cref="ArgumentNullException"><paramref name="hostId"/> is null.</exception>
        /// <exception cref="DataSourceAccessException">The permanent storage cannot be accessed.</exception>
        [PrincipalPermission(SecurityAction.Demand, Role = "SolutionAdministrator")]
        public Collection<Discipline> GetAvailableDisciplines(SelvivikId hostId)
        {
            // Same pass-through-or-wrap handling as CanHostBeDeleted.
            try
            {
                // The list is whatever BoHost.GetAvailableDisciplines returns for the loaded host.
                return new BoHost(hostId).GetAvailableDisciplines();
            }
            catch (BusinessException)
            {
                // Keeps business exceptions, such as an invalid host id raised by the load, intact
                // for the caller.
                throw;
            }
            catch (Exception ex)
            {
                // Wraps every non-business failure so callers see a single exception family.
                throw new BusinessException(null, ex);
            }
        }

        /// <summary>
        /// Gets the host [<paramref name="hostId"/>].
        /// </summary>
        /// <param name="hostId">The id of the host in database.</param>
        /// <returns>The host [<paramref name="hostId"/>].</returns>
        /// <exception cref="InvalidHostIdException">Host [<paramref name="hostId"/>] cannot be found (not in database).</exception>
        /// <exception cref="ArgumentNullException"><paramref name="hostId"/> is null.</exception>
        /// <exception cref="DataSourceAccessException">The permanent storage cannot be accessed.</exception>
        [PrincipalPermission(SecurityAction.Demand, Role = "SolutionAdministrator")]
        public Host GetHost(SelvivikId hostId)
        {
            // Same pass-through-or-wrap handling as CanHostBeDeleted.
            try
            {
                // Returns the host's Data object rather than the BoHost wrapper, so callers get
                // the data type, not the business object.
                return new BoHost(hostId).Data;
            }
            catch (BusinessException)
            {
                // Business exceptions from the load pass through with their stack trace.
                throw;
            }
            catch (Exception ex)
            {
                // Every other failure is wrapped with a null message.
                throw new BusinessException(null, ex);
            }
        }

        /// <summary>
        /// Gets the hosts list associated with (and editable by) the solution administrator.
        /// </summary>
        /// <returns>List of hosts.</returns>
        [PrincipalPermission(SecurityAction.Demand, Role = "SolutionAdministrator")]
        public Collection<Host> GetHostList()
        {
            // There is no try block here, so any failure from BoHost.GetHostList reaches the
            // caller unwrapped. The list is computed without a caller-supplied id.
            return BoHost.GetHostList();
        }

        /// <summary>
        /// Gets the hosts list associated with (and editable by) the host administrator <paramref name="userAccountId"/>.
        /// Only to be used from authenticated client.
        /// </summary>
        /// <returns>List of hosts.</returns>
        [PrincipalPermission(SecurityAction.Demand, Role = "HostAdministrator")]
        [PrincipalPermission(SecurityAction.Demand, Role = "SolutionAdministrator")]
        public Collection<Host> GetHostListForHostAdministrator(SelvivikId userAccountId)
        {
            // Resolves the account to its actor and lists that actor's hosts; business errors pass
            // through and all others are wrapped.
            try
            {
                // The account id comes from the argument, not from the thread principal, and is
                // mapped to the id of its HostAdministrator actor.
                SelvivikId actorId = BoUserAccountActor.GetActorId(userAccountId, ActorType.HostAdministrator);
                // Returns the list of host data held by the administrator's host association.
                return new BoHostAdministratorHosts(actorId).ListOfData;
            }
            catch (BusinessException)
            {
                // Business exceptions from actor resolution or listing pass through unchanged.
                throw;
            }
            catch (Exception ex)
            {
                // Every other failure is wrapped with a null message.
                throw new BusinessException(null, ex);
            }
        }

        /// <summary>
        /// Gets the hosts list associated with (and editable by) the tutor <paramref name="userAccountId"/>.
        /// Only to be used from authenticated client.
        /// </summary>
        /// <returns>List of hosts.</returns>
        [PrincipalPermission(SecurityAction.Demand, Role = "HostAdministrator")]
        public Collection<Host> GetHostListForTutor(SelvivikId userAccountId)
        {
            // Same shape as GetHostListForHostAdministrator, but it resolves the Tutor actor of
            // the given account.
            try
            {
                // The role demand is HostAdministrator, while the actor looked up for the account
                // is its Tutor actor.
                SelvivikId actorId = BoUserAccountActor.GetActorId(userAccountId, ActorType.Tutor);
                // Returns the host data list from the tutor's host association.
                return new BoTutorHost(actorId).ListOfData;
            }
            catch (BusinessException)
            {
                // Business exceptions from actor resolution or listing pass through unchanged.
                throw;
            }
            catch (Exception ex)
            {
                // Every other failure is wrapped with a null message.
                throw new BusinessException(null, ex);
            }
        }

        /// <summary>
        /// Gets the host [<paramref name="hostId"/>] Pupil portal parameters.
        /// </summary>
        /// <param name="hostId">The host identifier.</param>
        /// <returns>The host [<paramref name="hostId"/>] pupil portal parameters.</returns>
        /// <exception cref="InvalidHostIdException">Host [<paramref name="hostId"/>] cannot be found (not in database).</exception>
        /// <exception cref="ArgumentNullException"><paramref name="hostId"/> is null.</exception>
        /// <exception cref="DataSourceAccessException">The permanent storage cannot be accessed.</exception>
        [PrincipalPermission(SecurityAction.Demand, Role = "SolutionAdministrator")]
        public PupilPortalParameters GetHostPupilPortalParameters(SelvivikId hostId)
        {
            // Uses the same data access error mapping as GetHostAdministratorPortalParameters.
            try
            {
                // Returns the pupil portal parameters object of the loaded host.
                return new BoHost(hostId).PupilPortalParameters;
            }
            catch (DataAccessTransactionException daex)
            {
                // Transaction and connection failures (below) both surface as
                // DataSourceAccessException.
                throw new DataSourceAccessException(null, daex);
            }
            catch (DataAccessRecordNotFoundException daex)
            {
                // A missing host record becomes InvalidHostIdException carrying the requested id.
                throw new InvalidHostIdException(hostId, null, daex);
            }
            catch (DataAccessConnectionException daex)
            {
                throw new DataSourceAccessException(null, daex);
            }
            catch (Exception ex)
            {
                // Everything else is wrapped in a new BusinessException with a null message.
                throw new BusinessException(null, ex);
            }
        }

        /// <summary>
        /// Gets the host [<paramref name="hostId"/>] service tracking parameters.
        /// </summary>
        /// <param name="hostId">The host identifier.</param>
        /// <returns>The host [<paramref name="hostId"/>] service tracking parameters.</returns>
        /// <exception cref="InvalidHostIdException">Host [<paramref name="hostId"/>] cannot be found (not in database).</exception>
        /// <exception cref="ArgumentNullException"><paramref name="hostId"/> is null.</exception>
        /// <exception cref="DataSourceAccessException">The permanent storage cannot be accessed.</exception>
        [PrincipalPermission(SecurityAction.Demand, Role = "SolutionAdministrator")]
        public ServiceTrackingParameters GetHostServiceTrackingParameters(SelvivikId hostId)
        {
            // Same data access error mapping as the other parameter getters.
            try
            {
                // Returns the service tracking parameters object of the loaded host.
                return new BoHost(hostId).ServiceTrackingParameters;
            }
            catch (DataAccessTransactionException daex)
            {
                throw new DataSourceAccessException(null, daex);
            }
            catch (DataAccessRecordNotFoundException daex)
            {
                throw new InvalidHostIdException(hostId, null, daex);
            }
            catch (DataAccessConnectionException daex)
            {
                throw new DataSourceAccessException(null, daex);
            }
            catch (Exception ex)
            {
                throw new BusinessException(null, ex);
            }
        }

        /// <summary>
        /// Gets the host [<paramref name="hostId"/>] tutor portal parameters.
        /// </summary>
        /// <param name="hostId">The host identifier.</param>
        /// <returns>The host [<paramref name="hostId"/>] tutor portal parameters.</returns>
        /// <exception cref="InvalidHostIdException">Host [<paramref name="hostId"/>] cannot be found (not in database).</exception>
        /// <exception cref="ArgumentNullException"><paramref name="hostId"/> is null.</exception>
        /// <exception cref="DataSourceAccessException">The permanent storage cannot be accessed.</exception>
        [PrincipalPermission(SecurityAction.Demand, Role = "Tutor")]
        [PrincipalPermission(SecurityAction.Demand, Role = "SolutionAdministrator")]
        public TutorPortalParameters GetHostTutorPortalParameters(SelvivikId hostId)
        {
            // Carries two role demands, Tutor and SolutionAdministrator, and uses the same error
            // mapping as the other parameter getters.
            try
            {
                // Returns the tutor portal parameters object of the loaded host.
                return new BoHost(hostId).TutorPortalParameters;
            }
            catch (DataAccessTransactionException daex)
            {
                throw new DataSourceAccessException(null, daex);
            }
            catch (DataAccessRecordNotFoundException daex)
            {
                throw new InvalidHostIdException(hostId, null, daex);
            }
            catch (DataAccessConnectionException daex)
            {
                throw new DataSourceAccessException(null, daex);
            }
            catch (Exception ex)
            {
                throw new BusinessException(null, ex);
            }
        }

        /// <summary>
        /// Gets the host [<paramref name="hostId"/>] learning path management options.
        /// </summary>
        /// <param name="hostId">The host identifier.</param>
        /// <returns>The host [<paramref name="hostId"/>] learning path management options.</returns>
        /// <exception cref="InvalidHostIdException">Host [<paramref name="hostId"/>] cannot be found (not in database).</exception>
        /// <exception cref="ArgumentNullException"><paramref name="hostId"/> is null.</exception>
        /// <exception cref="DataSourceAccessException">The permanent storage cannot be accessed.</exception>
        [PrincipalPermission(SecurityAction.Demand, Role = "SolutionAdministrator")]
        public LearningPathManagementOptions GetHostLearningPathManagementOptions(SelvivikId hostId)
        {
            // Same data access error mapping as the other parameter getters.
            try
            {
                // Returns the learning path management options object of the loaded host.
                return new BoHost(hostId).LearningPathManagementOptions;
            }
            catch (DataAccessTransactionException daex)
            {
                throw new DataSourceAccessException(null, daex);
            }
            catch (DataAccessRecordNotFoundException daex)
            {
                throw new InvalidHostIdException(hostId, null, daex);
            }
            catch (DataAccessConnectionException daex)
            {
                throw new DataSourceAccessException(null, daex);
            }
            catch (Exception ex)
            {
                throw new BusinessException(null, ex);
            }
        }

        /// <summary>
        /// Gets the host [<paramref name="hostId"/>] modules access options.
        /// </summary>
        /// <param name="hostId">The host identifier.</param>
        /// <returns>The host [<paramref name="hostId"/>] modules access options.</returns>
        /// <exception cref="InvalidHostIdException">Host [<paramref name="hostId"/>] cannot be found (not in database).</exception>
        /// <exception cref="ArgumentNullException"><paramref name="hostId"/> is null.</exception>
        /// <exception cref="DataSourceAccessException">The permanent storage cannot be accessed.</exception>
        [PrincipalPermission(SecurityAction.Demand, Role = "SolutionAdministrator")]
        public ModulesAccessOptions GetHostModulesAccessOptions(SelvivikId hostId)
        {
            // Same data access error mapping as the other parameter getters.
            try
            {
                // Returns the modules access options object of the loaded host.
                return new BoHost(hostId).ModulesAccessOptions;
            }
            catch (DataAccessTransactionException daex)
            {
                throw new DataSourceAccessException(null, daex);
            }
            catch (DataAccessRecordNotFoundException daex)
            {
                throw new InvalidHostIdException(hostId, null, daex);
            }
            catch (DataAccessConnectionException daex)
            {
                throw new DataSourceAccessException(null, daex);
            }
            catch (Exception ex)
            {
                throw new BusinessException(null, ex);
            }
        }

        /// <summary>
        /// Updates the host [<paramref name="hostId"/>].
        /// </summary>
        /// <param name="hostId">Id of the host to update.</param>
        /// <param name="hostActive">A value indicating whether [host active].</param>
        /// <param name="hostName">Name of the host.</param>
        /// <param name="hostDescription">The host description.</param>
        /// <param name="hostPersonalization">The host personalization.</param>
        /// <param name="hostPersonalizedLogoId">The host personalized logo id.</param>
        /// <param name="hostEstablishmentAutoRecordCode">The host establishment auto record code.</param>
        /// <exception cref="ArgumentNullException"><paramref name="hostId"/> is null.</exception>
        /// <exception cref="BadStringLengthException">Bad lenght for host name.</exception>
        /// <exception cref="InvalidHostIdException">Host [<paramref name="hostId"/>] cannot be found (not in database).</exception>
        /// <exception cref="BadStringLengthException">Bad lenght for host description.</exception>
        /// <exception cref="DataSourceAccessException">The permanent storage cannot be accessed.</exception>
        /// <exception cref="DuplicateNameException">A different host has the same name [<paramref name="hostName"/>] in the database.</exception>
        [PrincipalPermission(SecurityAction.Demand, Role = "SolutionAdministrator")]
        public void UpdateHost(SelvivikId hostId,
                               bool hostActive,
                               string hostName,
                               string hostDescription,
                               string hostPersonalization,
                               SelvivikId hostPersonalizedLogoId,
                               string hostEstablishmentAutoRecordCode)
        {
            // Validation happens before the host is loaded, so a bad name or description is
            // reported even when the host id is unknown, and these exceptions are not wrapped.
            if (!TypeName.IsValid(hostName))
            {
                throw new BadStringLengthException("hostName", hostName);
            }

            // Only name and description are length-checked here. Personalization and the auto
            // record code reach BoHost.Update as given.
            if (!TypeDescription.IsValid(hostDescription))
            {
                throw new BadStringLengthException("hostDescription", hostDescription);
            }

            // Business errors from the load or the update, such as a duplicate name or an unknown
            // id, pass through; everything else is wrapped.
            try
            {
                // The host is loaded and updated in one expression, so an unknown id fails before
                // any change is attempted.
                new BoHost(hostId).Update(hostActive, hostName, hostDescription, hostPersonalization, hostPersonalizedLogoId, hostEstablishmentAutoRecordCode);
            }
            catch (BusinessException)
            {
                // Bare rethrow keeps the original stack trace.
                throw;
            }
            catch (Exception ex)
            {
                // Non-business failures are wrapped with a null message.
                throw new BusinessException(null, ex);
            }
        }

        /// <summary>
        /// Updates the host [<paramref name="hostId"/>].
        /// </summary>
        /// <param name="hostId">Id of the host to update.</param>
        /// <param name="administratorPortalParametersEnableClientAccess">A value indicating whether to enable client access in host administartor portal.</param>
        /// <param name="administratorPortalParametersEnableTutorAccess">A value indicating whether to enable tutor access in host administartor portal.</param>
        /// <param name="administratorPortalParametersEnableServiceProviderAccess">A value indicating whether to enable service provider access in host administartor portal.</param>
        /// <param name="administratorPortalParametersEnableSupportTechnicianAccess">A value indicating whether to enable support technician access in host administartor portal.</param>
        /// <param name="administratorPortalParametersEnableTutorPoolAccess">A value indicating whether to enable tutor pool access in host administartor portal.</param>
        /// <param name="administratorPortalParametersEnableEnableELearningProjectManagerAccess">A value indicating whether to enable e-learning project manager access in host administartor portal.</param>
        /// <param name="administratorPortalParametersEnablePedagogicGroupAccess">A value indicating whether to enable pedagogic group access in host administartor portal.</param>
        /// <param name="administratorPortalParametersEnableTrackingServiceAccess">A value indicating whether to enable tracking service access in host administartor portal.</param>
        [PrincipalPermission(SecurityAction.Demand, Role = "SolutionAdministrator")]
        public void UpdateHostAdministratorPortalParameters(SelvivikId hostId,
                                                            bool? administratorPortalParametersEnableClientAccess,
                                                            bool? administratorPortalParametersEnableTutorAccess,
                                                            bool? administratorPortalParametersEnableServiceProviderAccess,
                                                            bool? administratorPortalParametersEnableSupportTechnicianAccess,
                                                            bool? administratorPortalParametersEnableTutorPoolAccess,
                                                            bool? administratorPortalParametersEnableEnableELearningProjectManagerAccess,
                                                            bool? administratorPortalParametersEnablePedagogicGroupAccess,
                                                            bool? administratorPortalParametersEnableTrackingServiceAccess)
        {
            // Business errors pass through, and anything else is wrapped in a new
            // BusinessException.
            try
            {
                // Each flag is nullable and is forwarded unchanged, in the same order. What a null
                // flag means is decided by UpdateAdministratorPortalParameters.
                new BoHost(hostId).UpdateAdministratorPortalParameters(
                    administratorPortalParametersEnableClientAccess,
                    administratorPortalParametersEnableTutorAccess,
                    administratorPortalParametersEnableServiceProviderAccess,
                    administratorPortalParametersEnableSupportTechnicianAccess,
                    administratorPortalParametersEnableTutorPoolAccess,
                    administratorPortalParametersEnableEnableELearningProjectManagerAccess,
                    administratorPortalParametersEnablePedagogicGroupAccess,
                    administratorPortalParametersEnableTrackingServiceAccess
                    );
            }
            catch (BusinessException)
            {
                // Business exceptions from loading or updating the host pass through unchanged.
                throw;
            }
            catch (Exception ex)
            {
                // Every other failure is wrapped with a null message.
                throw new BusinessException(null, ex);
            }
        }

        /// <summary>
        /// Updates the host pupil portal parameters.
        /// </summary>
        /// <param name="hostId">Id of the host to update.</param>
        /// <param name="pupilPortalParametersEnableResourcesCenter">A value indicating whether to enable resources center in tutor portal.</param>
        /// <param name="pupilPortalParametersBestPupilPodium">A value indicating whether to enable best pupil podium in tutor portal.</param>
        [PrincipalPermission(SecurityAction.Demand, Role = "SolutionAdministrator")]
        public void UpdateHostPupilPortalParameters(SelvivikId hostId,
                                                    bool? pupilPortalParametersEnableResourcesCenter,
                                                    bool? pupilPortalParametersBestPupilPodium)
        {
            // Same pass-through-or-wrap handling as the other update methods.
            try
            {
                // Both nullable flags go to BoHost unchanged, and it decides how null is handled.
                new BoHost(hostId).UpdatePupilPortalParameters(pupilPortalParametersEnableResourcesCenter, pupilPortalParametersBestPupilPodium); 
            }
            catch (BusinessException)
            {
                // Business exceptions pass through with their stack trace.
                throw;
            }
            catch (Exception ex)
            {
                // Every other failure is wrapped with a null message.
                throw new BusinessException(null, ex);
            }
        }

        /// <summary>
        /// Updates the host service tracking parameters.
        /// </summary>
        /// <param name="hostId">Id of the host to update.</param>
        /// <param name="serviceTrackingParametersSyntheticTrackingRetentionDuration">A value indicating the retention duration of
        /// synthetic tracking data.</param>
        /// <param name="serviceTrackingParametersDetailedTrackingRetentionDuration">A value indicating the retention duration of
        /// detailed tracking data.</param>
        /// <param name="serviceTrackingParametersInactivatedDelayTracking">A value indicating the delay to inactivate tracking data.</param>
        [PrincipalPermission(SecurityAction.Demand, Role = "SolutionAdministrator")]
        public void UpdateHostServiceTrackingParameters(SelvivikId hostId,
                                                        TimeSpan serviceTrackingParametersSyntheticTrackingRetentionDuration,
                                                        TimeSpan serviceTrackingParametersDetailedTrackingRetentionDuration,
                                                        TimeSpan serviceTrackingParametersInactivatedDelayTracking)
        {
            // Same pass-through-or-wrap handling as the other update methods.
            try
            { 
                // The three durations are forwarded as given. No range check, such as rejecting
                // negative TimeSpan values, is made at this level.
                new BoHost(hostId).UpdateServiceTrackingParameters(
                        serviceTrackingParametersSyntheticTrackingRetentionDuration,
                        serviceTrackingParametersDetailedTrackingRetentionDuration,
                        serviceTrackingParametersInactivatedDelayTracking
                        );
            }
            catch (BusinessException)
            {
                // Business exceptions pass through with their stack trace.
                throw;
            }
            catch (Exception ex)
            {
                // Every other failure is wrapped with a null message.
                throw new BusinessException(null, ex);
            }
        }

        /// <summary>
        /// Updates the host tutor portal parameters.
        /// </summary>
        /// <param name="hostId">Id of the host to update.</param>
        /// <param name="tutorPortalParametersEnableMessageTypesConsultation">A value indicating whether to enable message types consultation for tutors.</param>
        /// <param name="tutorPortalParametersEnableMessageTypesCreation">A value indicating whether to enable message types creation for tutors.</param>
        /// <param name="tutorPortalParametersEnableMessageTypesModification">A value indicating whether to enable message types modification for tutors.</param>
        [PrincipalPermission(SecurityAction.Demand, Role = "SolutionAdministrator")]
        public void UpdateHostTutorPortalParameters(SelvivikId hostId,
                                                    bool? tutorPortalParametersEnableMessageTypesConsultation,
                                                    bool? tutorPortalParametersEnableMessageTypesCreation,
                                                    bool? tutorPortalParametersEnableMessageTypesModification)
        {
            // Same pass-through-or-wrap handling as the other update methods.
            try
            {
                // The three nullable flags are forwarded unchanged, in consultation, creation,
                // modification order.
                new BoHost(hostId).UpdateTutorPortalParameters(
                        tutorPortalParametersEnableMessageTypesConsultation,
                        tutorPortalParametersEnableMessageTypesCreation,
                        tutorPortalParametersEnableMessageTypesModification
                        );
            }
            catch (BusinessException)
            {
                // Business exceptions pass through with their stack trace.
                throw;
            }
            catch (Exception ex)
            {
                // Every other failure is wrapped with a null message.
                throw new BusinessException(null, ex);
            }
        }

        /// <summary>
        /// Updates the host [<paramref name="hostId"/>] learning path management options.
        /// </summary>
        /// <param name="hostId">Id of the host to update.</param>
        /// <param name="learningPathManagementOptionsEnableSendLearningPathToPupil">A value indicating whether to enable learning path sending to pupil.</param>
        [PrincipalPermission(SecurityAction.Demand, Role = "SolutionAdministrator")]
        public void UpdateHostLearningPathManagementOptions(SelvivikId hostId,
                                                            bool? learningPathManagementOptionsEnableSendLearningPathToPupil)
        {
            // Same pass-through-or-wrap handling as the other update methods.
            try
            {
                // The single nullable flag is forwarded unchanged, and BoHost decides what null
                // means.
                new BoHost(hostId).UpdateLearningPathManagementOptions(learningPathManagementOptionsEnableSendLearningPathToPupil);
            }
            catch (BusinessException)
            {
                // Business exceptions pass through with their stack trace.
                throw;
            }
            catch (Exception ex)
            {
                // Every other failure is wrapped with a null message.
                throw new BusinessException(null, ex);
            }
        }

        /// <summary>
        /// Updates the host [<paramref name="hostId"/>] modules access options.
        /// </summary>
        /// <param name="hostId">Id of the host to update.</param>
        /// <param name="modulesAccessOptionsEnableCommunicationModuleAccess">A value indicating whether to enable communication module access.</param>
        [PrincipalPermission(SecurityAction.Demand, Role = "SolutionAdministrator")]
        public void UpdateHostModulesAccessOptions(SelvivikId hostId,
                                                   bool? modulesAccessOptionsEnableCommunicationModuleAccess)
        {
            // Same pass-through-or-wrap handling as the other update methods.
            try
            {
                // The single nullable flag is forwarded unchanged, and BoHost decides what null
                // means.
                new BoHost(hostId).UpdateModulesAccessOptions(modulesAccessOptionsEnableCommunicationModuleAccess);
            }
            catch (BusinessException)
            {
                // Business exceptions pass through with their stack trace.
                throw;
            }
            catch (Exception ex)
            {
                // Every other failure is wrapped with a null message, so all update methods expose
                // the same exception family.
                throw new BusinessException(null, ex);
            }
        }

        #endregion Public Methods

        #endregion Methods
    }
}
