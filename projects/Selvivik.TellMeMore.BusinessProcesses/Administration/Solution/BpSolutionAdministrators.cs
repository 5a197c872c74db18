/*
 * Provides one lazily created shared instance whose methods read, create, update and delete
 * solution administrators, and check whether one can be deleted. Each method requires the calling
 * principal to hold the SolutionAdministrator role. Callers pass a user account id, and the
 * methods map it to the id of that account's SolutionAdministrator actor before loading the
 * business object or view. Creation builds the user account first and then attaches the
 * administrator role to its Id. Most methods rethrow BusinessException unchanged and wrap any
 * other exception in a new BusinessException. Defining CODE_ANALYSIS keeps the SuppressMessage
 * attributes below, which are conditional on that symbol, in the compiled output.
 */
#define CODE_ANALYSIS

#region Selvivik.TellMeMore.BusinessProcesses.Administration.Solution

namespace Selvivik.TellMeMore.BusinessProcesses.Administration.Solution
{
    #region using

    using System;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Security.Permissions;
    using Selvivik.Tracing;
    using Selvivik.Types;

    using TellMeMore.BusinessData.Administration.UsersAndRoles;
    using TellMeMore.BusinessData.Administration.Views;
    using TellMeMore.BusinessExceptions;
    using TellMeMore.BusinessObjects.Administration.Solutions;
    using TellMeMore.BusinessObjects.Administration.UsersAndRoles;
    using TellMeMore.DataAccess.Core;
    using TellMeMore.DataAccess.Core.Exceptions;
    using TellMeMore.DataAccess.Users;

    using Selvivik.TellMeMore.BusinessProcesses.Administration.Types;

    #endregion using

    #region BpSolutionAdministrators

    /// <summary>
    /// represents a Singleton.
    /// </summary>
    /// <remarks>
    /// The singleton has a single instance. If the instance does not exist,
    /// it is automatically created before being availabe through the
    /// Instance property.
    /// The Singleton does not have a generic synchronization mechanism.
    /// This can be added thanks to the SyncRoot framework.
    /// </remarks>
    public sealed class BpSolutionAdministrators
    {
        #region Attributes

        /// <summary>
        /// Synchronisation Root.
        /// </summary>
        /// <remarks>
        /// All code that changes the instance of the Singleton
        /// must be performed through a lock over this object.
        /// </remarks>
        private static object _syncRoot = new object();

        /// <summary>
        /// Instance of the Singleton.
        /// </summary>
        private static volatile BpSolutionAdministrators _instance = null;

        #endregion Attributes

        #region Constructor

        /// <summary>
        /// Private Constructor.
        /// </summary>
        private BpSolutionAdministrators()
        { }

        #endregion Constructor

        #region Public Properties

        /// <summary>
        /// Instance of the Singleton.
        /// </summary>
        /// <remarks>
        /// Use the Instance property to access the single instance
        /// of the Singleton. When the instance doesn't exist, it is
        /// created before being passed to the caller. Therefore,
        /// the Instance property never returns null.
        /// </remarks>
        public static BpSolutionAdministrators Instance
        {
            // Uses double-checked locking: the instance is created at most once, and the lock is
            // only taken until then.
            get
            {
                // This first check, without the lock, lets every call after the first return
                // straight away without contending for _syncRoot.
                if (_instance == null)
                {
                    // Two threads can both see null here, so creation is serialized on _syncRoot.
                    lock (_syncRoot)
                    {
                        // The check is repeated inside the lock because another thread may have
                        // created the instance while this one waited, and a second construction
                        // would replace it.
                        if (_instance == null)
                            _instance = new BpSolutionAdministrators();
                    }
                }
                // The field is volatile, so a thread that skips the lock still reads the reference
                // that the creating thread published.
                return _instance;
            }
        }

        #endregion Public Properties

        #region Public Methods

        #region GetSolutionAdministrator

        /// <summary>
        /// Get a Solution Administrator.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Role = "SolutionAdministrator")]
        public SolutionAdministratorUserAccountView GetSolutionAdministrator(SelvivikId userAccountId)
        {
            // Maps the account id to its SolutionAdministrator actor id, then loads the view row
            // for that actor; exceptions from either call are not wrapped here and reach the
            // caller as thrown.
            return DaSolutionAdministratorUserAccountViewFactory.CreateFactory().LoadById(BoUserAccountActor.GetActorId(userAccountId, Selvivik.TellMeMore.Types.ActorType.SolutionAdministrator));
        }

        #endregion GetSolutionAdministrator

        #region CreateSolutionAdministrator

        /// <summary>
        /// Creates a Solution Administrator.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Role = "SolutionAdministrator")]
        [SuppressMessage(
            "Microsoft.Usage",
            "CA1806:DoNotIgnoreMethodResults",
            Justification = "Temporary implementation. CreatedOn 11/27/2008 by pat.sample")]
        public SelvivikId CreateSolutionAdministrator(string userAccountUserName, string userAccountPassword, string userAccountFirstName, string userAccountLastName, string userAccountEmailAddress, SelvivikId userAccountTimeZoneId, string userAccountPhoneNumber, string userAccountInstantMessagingId, string userAccountInstantMessagingApplication, string userAccountInterfaceLanguage)
        {
            // Input is checked before any account object is built; the last name is tested first,
            // so when both names are bad the exception names userAccountLastName.
            if (!TypeName.IsValid(userAccountLastName))
                throw new BadStringLengthException("userAccountLastName", userAccountLastName);

            if (!TypeName.IsValid(userAccountFirstName))
                throw new BadStringLengthException("userAccountFirstName", userAccountFirstName);

            // The email address is checked only after both names have passed.
            if (!TypeEmailAddress.IsValid(userAccountEmailAddress))
                throw new MalformedEmailAddressException(userAccountEmailAddress);

            // Declared outside the try so the second stage can read userAccount.Id after the first
            // block ends.
            BoUserAccount userAccount = null;

            // The first stage builds the user account from the supplied details; the constructor
            // takes them in a different order than this method's parameter list.
            try
            {
                // Create the user account that will be a solution administrator
                userAccount = new BoUserAccount(  userAccountUserName
                                                , userAccountPassword
                                                
                                                , userAccountFirstName
                                                , userAccountLastName
                                                , userAccountTimeZoneId
                                                , userAccountInterfaceLanguage
                                                , userAccountEmailAddress
                                                , userAccountPhoneNumber
                                                , userAccountInstantMessagingId
                                                , userAccountInstantMessagingApplication
                                                );
            }
            catch (BusinessException)
            {
                // Business exceptions pass through unchanged so callers keep their specific type
                // and data.
                throw;
            }
            catch(Exception ex)
            {
                // Any other failure is wrapped so that callers only have to handle
                // BusinessException.
                throw new BusinessException(null, ex);
            }

            // The second stage runs only if the account was built, because a failure above always
            // throws.
            try
            {
                // Make this user a solution administrator
                BoSolutionAdministrator solutionAdministrator = new BoSolutionAdministrator(userAccount.Id, true);
                // Returns the user account id, not the actor id; the other methods here accept
                // this value and map it to the actor id themselves.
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

        #endregion CreateSolutionAdministrator

        #region CreateSolutionAdministratorForExistingUserAccount

        /// <summary>
        /// Create a solution administrator for an existing user account
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Role = "SolutionAdministrator")]
        [SuppressMessage(
            "Microsoft.Usage",
            "CA1806:DoNotIgnoreMethodResults",
            Justification = "Temporary implementation. CreatedOn 11/27/2008 by pat.sample")]
        public void CreateSolutionAdministratorForExistingUserAccount(SelvivikId userAccountId)
        {
            // Performs the same role attachment as the second stage of
            // CreateSolutionAdministrator, passing the same true argument, for an account id the
            // caller supplies.
            try
            {
                // Make this user a solution administrator
                BoSolutionAdministrator Author = new BoSolutionAdministrator(userAccountId, true);
            }
            catch (BusinessException)
            {
                // Rethrown as is, matching the exception policy of the other methods.
                throw;
            }
            catch (Exception ex)
            {
                throw new BusinessException(null, ex);
            }
        }

        #endregion CreateSolutionAdministratorForExistingUserAccount

        #region UpdateSolutionAdministrator

        /// <summary>
        /// Update a Solution Administrator.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Role = "SolutionAdministrator")]
        public void UpdateSolutionAdministrator(SelvivikId userAccountId, string userAccountUserName, string userAccountNewPassword,  string userAccountFirstName, string userAccountLastName, string userAccountEmailAddress, SelvivikId userAccountTimeZoneId, string userAccountPhoneNumber, string userAccountInstantMessagingId, string userAccountInstantMessagingApplication, string userAccountInterfaceLanguage, bool solutionAdministratorActive)
        {
            // Uses the same validation order as creation: last name, first name, then email.
            if (!TypeName.IsValid(userAccountLastName))
                throw new BadStringLengthException("userAccountLastName", userAccountLastName);

            if (!TypeName.IsValid(userAccountFirstName))
                throw new BadStringLengthException("userAccountFirstName", userAccountFirstName);

            if (!TypeEmailAddress.IsValid(userAccountEmailAddress))
                throw new MalformedEmailAddressException(userAccountEmailAddress);

            // Update the user account
            try
            {
                // Loads the existing account by id and updates it before the administrator record;
                // if this block throws, the active flag below is never changed.
                BoUserAccount userAccount = new BoUserAccount(userAccountId);
                // The new password and the profile fields are passed in one call, with null in the
                // second position.
                userAccount.Update(userAccountUserName, null, userAccountNewPassword,
                                    userAccountFirstName, userAccountLastName, userAccountTimeZoneId,
                                    userAccountInterfaceLanguage, userAccountEmailAddress, userAccountPhoneNumber,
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

            // Update Solution Administrator
            try
            {
                // Gets the actor id through the data access factory rather than
                // BoUserAccountActor.GetActorId, as used elsewhere; both take the account id and
                // the SolutionAdministrator actor type.
                SelvivikId solutionAdministratorId = DaUserAccountFactory.CreateFactory().GetUserActorId(userAccountId, Selvivik.TellMeMore.Types.ActorType.SolutionAdministrator);
                Selvivik.TellMeMore.BusinessObjects.Administration.Solutions.BoSolutionAdministrator solutionAdministrator = new TellMeMore.BusinessObjects.Administration.Solutions.BoSolutionAdministrator(solutionAdministratorId);
                // Only the active flag is changed on the administrator record itself.
                solutionAdministrator.Update(solutionAdministratorActive);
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
        #endregion UpdateSolutionAdministrator

        #region DeleteSolutionAdministrator

        /// <summary>
        /// Delete a Solution Administrator.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Role = "SolutionAdministrator")]
        public void DeleteSolutionAdministrator(SelvivikId userAccountId)
        {
            try
            {
                // Resolves the administrator's actor id from the account id before building the
                // business object.
                SelvivikId solutionAdministratorId = DaUserAccountFactory.CreateFactory().GetUserActorId(userAccountId, Selvivik.TellMeMore.Types.ActorType.SolutionAdministrator);
                Selvivik.TellMeMore.BusinessObjects.Administration.Solutions.BoSolutionAdministrator solutionAdministrator = new TellMeMore.BusinessObjects.Administration.Solutions.BoSolutionAdministrator(solutionAdministratorId);

                // Deletion is guarded by the object's own CanBeDeleted check; the exception
                // carries the actor id, not the account id the caller passed.
                if (!solutionAdministrator.CanBeDeleted())
                    throw new SolutionAdministratorCannotBeDeletedException(solutionAdministratorId);

                solutionAdministrator.Delete();
            }
            catch (BusinessException)
            {
                // A SolutionAdministratorCannotBeDeletedException passes here unchanged only if it
                // derives from BusinessException; otherwise the final clause wraps it.
                throw;
            }
            catch (Exception ex)
            {
                throw new BusinessException(null, ex);
            }
        }
        #endregion DeleteSolutionAdministrator

        #region GetSolutionAdministratorList

        /// <summary>
        /// Get all list of Solution Administrators.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Role = "SolutionAdministrator")]
        public Collection<SolutionAdministratorUserAccountView> GetSolutionAdministratorList()
        {
            try
            {
                // The factory returns the view data access interface that is used for the query.
                IDaSolutionAdministratorUserAccountView solutionAdministratorDaoFactory = DaSolutionAdministratorUserAccountViewFactory.CreateFactory();

                return solutionAdministratorDaoFactory.SelectAll();
            }
            catch (DataAccessException dataAccessException)
            {
                // Data access failures are reported as DataSourceAccessException.
                throw new DataSourceAccessException(null, dataAccessException);
            }
            catch (Exception ex)
            {
                // This method has no clause that rethrows BusinessException unchanged, so every
                // exception other than DataAccessException is wrapped here.
                throw new BusinessException(null, ex);
            }
        }
        #endregion GetSolutionAdministratorList

        #region CanSolutionAdministratorBeDeleted

        /// <summary>
        /// Check if a given solution administrator can be deleted.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Role = "SolutionAdministrator")]
        public bool CanSolutionAdministratorBeDeleted(SelvivikId userAccountId)
        {
            try
            {
                // Uses the same account-to-actor mapping as GetSolutionAdministrator, then asks
                // the business object whether it can be deleted.
                SelvivikId solutionAdministratorId = BoUserAccountActor.GetActorId(userAccountId, Selvivik.TellMeMore.Types.ActorType.SolutionAdministrator);
                Selvivik.TellMeMore.BusinessObjects.Administration.Solutions.BoSolutionAdministrator solutionAdministrator = new TellMeMore.BusinessObjects.Administration.Solutions.BoSolutionAdministrator(solutionAdministratorId);
                return solutionAdministrator.CanBeDeleted();
            }
            catch (DataAccessConnectionException dataAccessConnectionException)
            {
                // Connection failures become DataSourceAccessException, the same as transaction
                // failures below.
                throw new DataSourceAccessException(null, dataAccessConnectionException);
            }
            catch (DataAccessTransactionException dataAccessTransactionException)
            {
                throw new DataSourceAccessException(null, dataAccessTransactionException);
            }
            catch (DataAccessRecordNotFoundException dataAccessRecordNotFoundException)
            {
                // A missing record is reported against the caller's account id, so the caller sees
                // which input was not found.
                throw new InvalidUserAccountIdException(userAccountId, null, dataAccessRecordNotFoundException);
            }
            catch (Exception ex)
            {
                // Anything not matched by the data access clauses above is wrapped in a generic
                // BusinessException.
                throw new BusinessException(null, ex);
            }
        }
        #endregion CanSolutionAdministratorBeDeleted

        #endregion Public Methods
    }

    #endregion BpSolutionAdministrators
}

#endregion Selvivik.TellMeMore.BusinessProcesses.Administration.Solution
