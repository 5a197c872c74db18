/*
 * Exposes user-account operations as a singleton that checks input and hands the work to business
 * objects and the session manager. Most methods build a new BoUserAccount for the given id on each
 * call and read or write through it, so nothing is kept between calls. Update paths check string
 * lengths and the email format before any business object is built, so bad input throws before it
 * reaches the data layer. A caller starts a server-connection session and then sends heartbeats
 * with the returned id. Two members demand the "Pupil" role.
 */
namespace Selvivik.TellMeMore.BusinessProcesses.Administration.UsersAndRoles
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Security.Permissions;
    using Selvivik.Types;
    using TellMeMore.BusinessData.Administration.UsersAndRoles;
    using TellMeMore.BusinessData.Product;
    using TellMeMore.BusinessData.Tracking.Sessions;
    using TellMeMore.BusinessExceptions;
    using TellMeMore.BusinessObjects.Administration.UsersAndRoles;
    using TellMeMore.BusinessObjects.Product;
    using TellMeMore.BusinessObjects.Tracking.Sessions;
    using TellMeMore.BusinessProcesses.Administration.Types;
    using TellMeMore.DataAccess.Core.Exceptions;
    using TellMeMore.DataAccess.Users;
    using TellMeMore.Types;

    /// <summary>
    /// The private constructor stops code outside the class from creating instances, so callers use
    /// Instance, which is supplied by the generic Singleton helper.
    /// </summary>
    public sealed class BpUsers
    {
        private BpUsers()
        {
            // For code analysis purposes: Avoids strange "Type 'BpUsers' has no constructors" warnings.
        }

        public static BpUsers Instance
        {
            get
            {
                return Selvivik.Types.Singleton<BpUsers>.Instance;
            }
        }

        public UserAccount GetUserAccount(
            SelvivikId userAccountId)
        {
            // A fresh BoUserAccount is built from the id for each call, and its Data is returned.
            return new BoUserAccount(userAccountId).Data;
        }

        /// <summary>
        /// Sets the online registration status of the user.
        /// </summary>
        /// <param name="userAccountId">The user id</param>
        /// <param name="onlineRegistrationStatus">The new status</param>
        public void SetOnlineRegistrationStatus(
            SelvivikId userAccountId,
            RegistrationStatus onlineRegistrationStatus)
        {
            new BoUserAccount(userAccountId).SetOnlineRegistrationStatus(onlineRegistrationStatus);
        }

        /// <summary>
        /// Checks if the user has requested online registration
        /// </summary>
        /// <param name="userAccountId">The user id</param>
        /// <returns>True if the user has requested online registration, false otherwise</returns>
        public bool RegistrationRequestedForUser(SelvivikId userAccountId)
        {
            bool requested;
            // The switch is read from product settings fetched with a fixed "en-US" culture and
            // SelvivikId.Empty, so it depends on the product-wide setting, not on the user's own
            // language.
            ProductSettings productSettings = BoProduct.GetProductSettings("en-US", SelvivikId.Empty);
            // When online registration is turned off, the result is false without loading the user
            // account, even if that user once asked to register.
            if (productSettings.ShowOnlineRegistration)
            {
                requested = new BoUserAccount(userAccountId).RegistrationRequestedForUser();
            }
            else
            {
                requested = false;
            }

            return requested;
        }

        public Collection<UserAccount> GetUserAccountList()
        {
            return BoUserAccount.GetUserAccountList();
        }

        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", Justification = "Not fully implemented.")]
        public Collection<UserAccount> GetCompatibleUserAccountList(
            ActorType actorType)
        {
            try
            {
                // Returns every account from the data-access factory, not a list filtered by actor
                // type.
                return DaUserAccountFactory.CreateFactory().SelectAll();
            }
            catch (DataAccessException exception)
            {
                // The data-layer exception is wrapped as the inner exception of a business
                // exception, so callers of this layer catch DataSourceAccessException.
                throw new DataSourceAccessException(null, exception);
            }
        }

        public Dictionary<ActorType, SelvivikId> GetUserActors(
            SelvivikId userAccountId)
        {
            // Maps each actor type to the actor id that BoUserAccountActor holds for this user.
            return new BoUserAccountActor(userAccountId).ActorIds;
        }

        public void UpdateUserAccount(
            SelvivikId userAccountId,
            string userAccountUserName,
            string userAccountPasswordAsOld,
            string userAccountPasswordAsNew,
            string userAccountFirstName,
            string userAccountLastName,
            SelvivikId userAccountTimeZoneId,
            string userAccountInterfaceLanguage,
            string userAccountEmailAddress,
            string userAccountPhoneNumber,
            string userAccountInstantMessagingId,
            string userAccountInstantMessagingApplication)
        {
            // The checks run in a fixed order: user name, first name, last name, IM application,
            // IM id, then email. The first failure throws, so a bad user name together with a bad
            // email reports only the user name. Passwords, time zone, language and phone number
            // are not checked here.
            if (!TypeName.IsValid(userAccountUserName))
            {
                throw new BadStringLengthException("userAccountUserName", userAccountUserName);
            }

            if (!TypeName.IsValid(userAccountFirstName))
            {
                throw new BadStringLengthException("userAccountFirstName", userAccountFirstName);
            }

            if (!TypeName.IsValid(userAccountLastName))
            {
                throw new BadStringLengthException("userAccountLastName", userAccountLastName);
            }

            if (!TypeName.IsValid(userAccountInstantMessagingApplication))
            {
                throw new BadStringLengthException("userAccountInstantMessagingApplication", userAccountInstantMessagingApplication);
            }

            if (!TypeName.IsValid(userAccountInstantMessagingId))
            {
                throw new BadStringLengthException("userAccountInstantMessagingId", userAccountInstantMessagingId);
            }

            if (!TypeEmailAddress.IsValid(userAccountEmailAddress))
            {
                throw new MalformedEmailAddressException("userAccountEmailAddress", userAccountEmailAddress);
            }

            // Every field is passed on, both old and new passwords included. Any password check
            // and the storage itself are up to BoUserAccount.Update.
            new BoUserAccount(userAccountId).Update(
                userAccountUserName,
                userAccountPasswordAsOld,
                userAccountPasswordAsNew,
                userAccountFirstName,
                userAccountLastName,
                userAccountTimeZoneId,
                userAccountInterfaceLanguage,
                userAccountEmailAddress,
                userAccountPhoneNumber,
                userAccountInstantMessagingId,
                userAccountInstantMessagingApplication);
        }

        /// <summary>
        /// Retrieves user id for user using user name and password
        /// </summary>
        /// <param name="userAccountUserName">Provided user name</param>
        /// <param name="userAccountPassword">Provided user password</param>
        /// <returns>User id</returns>
        public SelvivikId GetUserAccountIdFromUserNameAndPassword(
            string userAccountUserName,
            string userAccountPassword)
        {
            // Only the user name is length-checked. The password goes unchanged to the
            // BoUserAccount name-and-password constructor, and the Id it resolves is returned.
            if (!TypeName.IsValid(userAccountUserName))
            {
                throw new BadStringLengthException("userAccountUserName", userAccountUserName);
            }

            return new BoUserAccount(userAccountUserName, userAccountPassword).Id;
        }

        public bool UserExists(string userName)
        {
            return BoUserAccount.UserExists(userName);
        }

        /// <summary>
        /// Starts a server connection session for the user
        /// </summary>
        /// <param name="userId">Connecting user ID</param>
        /// <returns>Connection ID</returns>
        public SelvivikId StartConnectionSession(SelvivikId userId)
        {
            // Creates a server-connection session for the user. The returned id is the
            // connectionId that Heartbeat expects.
            return SessionManager.StartNewSession(userId, SessionDataAccessFactory.CreateSessionDataAccess(SessionType.ServerConnection));
        }

        /// <summary>
        /// Heartbeat message, updates the connection session
        /// </summary>
        /// <param name="connectionId">Connection ID</param>
        public void Heartbeat(SelvivikId connectionId)
        {
            // Refreshes the session with the Fifteen sharing-time setting. It uses the same
            // ServerConnection session type as StartConnectionSession, so it acts on the session
            // store that created the id.
            SessionManager.UpdateSession(connectionId, ConcurrentSessionSharingTimeType.Fifteen, SessionDataAccessFactory.CreateSessionDataAccess(SessionType.ServerConnection));
        }

        /// <summary>
        /// The PrincipalPermission demand checks the current thread principal before the body runs.
        /// A caller not in the "Pupil" role gets a SecurityException.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
        public string GetUserName(
            SelvivikId userAccountId)
        {
            return new BoUserAccount(userAccountId).Data.UserName;
        }

        /// <summary>
        /// This carries the same "Pupil" role demand, so the role check happens before the user
        /// name is validated.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
        public void UpdateUserName(
            SelvivikId userAccountId,
            string userAccountUserName)
        {
            if (!TypeName.IsValid(userAccountUserName))
            {
                throw new BadStringLengthException("userAccountUserName", userAccountUserName);
            }

            // Only the user name is supplied. Every other field, both passwords included, is
            // passed as null, so the result depends on how BoUserAccount.Update handles null
            // values.
            new BoUserAccount(userAccountId).Update(
                userAccountUserName,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null);
        }
    }
}
