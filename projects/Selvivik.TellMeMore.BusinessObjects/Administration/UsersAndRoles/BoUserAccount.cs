/*
 * Manages user accounts by pairing an in-memory UserAccount (Data) with the user data-access
 * layer, obtained through DaUserAccountFactory.CreateFactory() at each call. Constructors register
 * a new account, load one by id, wrap existing data, or authenticate by user name and password.
 * Update merges only the non-null arguments into Data before persisting. CanBeDeleted asks
 * BoUserAccountActor whether any actor role still resolves for the account. Data-access failures
 * are translated into business exceptions: record-not-found becomes InvalidUserAccountIdException,
 * other DataAccessException becomes DataSourceAccessException, and anything else is wrapped in
 * BusinessException.
 */
using System;
using System.Collections.ObjectModel;
using Selvivik.Types;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.TellMeMore.DataAccess.Users;
using Selvivik.TellMeMore.BusinessData.Administration.UsersAndRoles;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.BusinessObjects.Administration.Types;

namespace Selvivik.TellMeMore.BusinessObjects.Administration.UsersAndRoles {

    /// <summary>
    /// A business object for a user account.\n
    /// </summary>
    public sealed class BoUserAccount : BoCrud<UserAccount> {
        #region Constructors

        /// <summary>
        /// Constructs a new instance with the specified parameters and creates it in the system.
        /// </summary>
        /// <param name="userAccountUserName">Name of the user account user.</param>
        /// <param name="userAccountPassword">The user account password.</param>
        /// <param name="userAccountFirstName">First name of the user account.</param>
        /// <param name="userAccountLastName">Last name of the user account.</param>
        /// <param name="userAccountTimeZoneId">The user account time zone id.</param>
        /// <param name="userAccountInterfaceLanguage">The user account interface language.</param>
        /// <param name="userAccountEmailAddress">The user account email address.</param>
        /// <param name="userAccountPhoneNumber">The user account phone number.</param>
        /// <param name="userAccountInstantMessagingId">The user account instant messaging id.</param>
        /// <param name="userAccountInstantMessagingApplication">The user account instant messaging application.</param>
        public BoUserAccount(string userAccountUserName, string userAccountPassword, string userAccountFirstName,
                             string userAccountLastName, SelvivikId userAccountTimeZoneId,
                             string userAccountInterfaceLanguage, string userAccountEmailAddress,
                             string userAccountPhoneNumber, string userAccountInstantMessagingId,
                             string userAccountInstantMessagingApplication) {
            // The new account starts with an empty id, a creation time from the current UTC clock,
            // both boolean flags false and status RegistrationStatusAsked. Create must follow,
            // because it stores the record and copies Data.Id into Id; without it this object
            // refers to nothing in the system.
            Data = new UserAccount(SelvivikId.Empty, userAccountUserName, userAccountPassword, userAccountFirstName,
                userAccountLastName, DateTime.UtcNow, userAccountTimeZoneId, userAccountInterfaceLanguage,
                userAccountEmailAddress, userAccountPhoneNumber, userAccountInstantMessagingId,
                userAccountInstantMessagingApplication, false, false, RegistrationStatus.RegistrationStatusAsked);
            Create();
        }

        /// <summary>
        /// Constructs the object with the the specified user account Id read it on server.
        /// </summary>
        /// <param name="userAccountId">The user account identifier.</param>
        public BoUserAccount(SelvivikId userAccountId)
            : base(userAccountId) {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BoUserAccount"/> class.
        /// with the specified userAccount Data.
        /// </summary>
        /// <param name="userAccount">The User account.</param>
        public BoUserAccount(UserAccount userAccount)
            : base(userAccount) {
        }

        /// <summary>
        /// Builds a BoUserAccount. This ctor is useful for login process.
        /// </summary>
        /// <param name="userName">Name of the user.</param>
        /// <param name="password">The password.</param>
        /// <exception cref="InvalidConnectionInformationException"/>
        public BoUserAccount(string userName, string password) {
            try {
                // The data layer checks the credentials itself. A DataAccessException from GetUser
                // is reported as bad identification, and any other failure as an unexpected
                // BusinessException. On success Id mirrors the loaded account, so later Update or
                // Delete calls target it.
                Data = DaUserAccountFactory.CreateFactory().GetUser(userName, password);
                Id = Data.Id;
            }
            catch (DataAccessException daException) {
                throw new InvalidConnectionInformationException("Bad identification", daException);
            }
            catch (Exception exception) {
                throw new BusinessException("Unexpected exception while checking connection parameters", exception);
            }
        }
        #endregion

        #region Interface - internal methods

        /// <summary>
        /// Updates the user account from parameters.
        /// </summary>
        /// <param name="userAccountUserName">Name of the user account user.</param>
        /// <param name="userAccountOldPassword">The user account old password.</param>
        /// <param name="userAccountNewPassword">The user account new password.</param>
        /// <param name="userAccountFirstName">First name of the user account.</param>
        /// <param name="userAccountLastName">Last name of the user account.</param>
        /// <param name="userAccountTimeZoneId">The user account time zone id.</param>
        /// <param name="userAccountInterfaceLanguage">The user account interface language.</param>
        /// <param name="userAccountEmailAddress">The user account email address.</param>
        /// <param name="userAccountPhoneNumber">The user account phone number.</param>
        /// <param name="userAccountInstantMessagingId">The user account instant messaging id.</param>
        /// <param name="userAccountInstantMessagingApplication">The user account instant messaging application.</param>
        /// <exception cref="UserNameAlreadyExistsException"/>
        /// <exception cref="InvalidOldPasswordException"/>
        public void Update(string userAccountUserName, string userAccountOldPassword, string userAccountNewPassword,
                                            string userAccountFirstName, string userAccountLastName, SelvivikId userAccountTimeZoneId,
                                            string userAccountInterfaceLanguage, string userAccountEmailAddress, string userAccountPhoneNumber,
                                            string userAccountInstantMessagingId, string userAccountInstantMessagingApplication) {
            // A null argument means leave that field unchanged, so callers send only what changed.
            // The uniqueness lookup runs only when the name differs from the current one;
            // resubmitting the same name skips it and cannot raise UserNameAlreadyExistsException.
            if ((userAccountUserName != null) && (userAccountUserName != Data.UserName)) {
                if (UserExists(userAccountUserName)) {
                    throw new UserNameAlreadyExistsException(userAccountUserName);
                }
                Data.UserName = userAccountUserName;
            }
            // The old password is compared ordinally, so every character, including case, must
            // match: "Secret" against a stored "secret" throws InvalidOldPasswordException. When
            // no old password is given, the new one is accepted without comparison and
            // PasswordModified is raised with it.
            if (userAccountNewPassword != null) {
                if ((userAccountOldPassword != null) && (String.Compare(userAccountOldPassword, Data.Password, StringComparison.Ordinal) != 0)) {
                    throw new InvalidOldPasswordException();
                }
                Data.Password = userAccountNewPassword;
                Data.PasswordModified = true;
            }
            if (userAccountFirstName != null) {
                Data.FirstName = userAccountFirstName;
            }
            if (userAccountLastName != null) {
                Data.LastName = userAccountLastName;
            }
            if (userAccountTimeZoneId != null) {
                Data.TimeZoneId = userAccountTimeZoneId;
            }
            if (userAccountInterfaceLanguage != null) {
                Data.InterfaceLanguageId = userAccountInterfaceLanguage;
            }
            if (userAccountEmailAddress != null) {
                Data.EmailAddress = userAccountEmailAddress;
            }
            if (userAccountPhoneNumber != null) {
                Data.PhoneNumber = userAccountPhoneNumber;
            }
            if (userAccountInstantMessagingId != null) {
                Data.InstantMessagingId = userAccountInstantMessagingId;
            }
            if (userAccountInstantMessagingApplication != null) {
                Data.InstantMessagingApplication = userAccountInstantMessagingApplication;
            }
            // All fields are assigned to Data before persisting, so if Update throws, the
            // in-memory object already holds the new values.
            Update();

        }

        /// <summary>
        /// Sets the online registration status for a user.
        /// </summary>
        /// <param name="onlineRegistrationStatus">The online registration status.</param>
        /// <exception cref="BusinessException"/>
        /// <exception cref="DataSourceAccessException"/>
        public void SetOnlineRegistrationStatus(RegistrationStatus onlineRegistrationStatus) {
            // The status is written to Data before Update, so a failed save leaves the new status
            // in memory. Data-access failures surface as DataSourceAccessException and anything
            // else as BusinessException, both without a message of their own.
            try {
                Data.OnlineRegistrationStatus = onlineRegistrationStatus;
                Update();
            }
            catch (DataAccessException dataAccessException) {
                throw new DataSourceAccessException(null, dataAccessException);
            }
            catch (Exception exception) {
                throw new BusinessException(null, exception);
            }
        }

        /// <summary>
        /// Checks if a register request has been registered for a User.
        /// </summary>
        /// <returns>True if a register request is pending</returns>
        /// <exception cref="BusinessException"/>
        /// <exception cref="DataSourceAccessException"/>
        public bool RegistrationRequestedForUser() {
            try {
                // Asked and Shared count as pending requests; MainAccount and UserUpdated do not.
                // A value outside these four raises a BusinessException naming it.
                switch (Data.OnlineRegistrationStatus) {
                    case RegistrationStatus.RegistrationStatusAsked:
                        return true;
                    case RegistrationStatus.RegistrationStatusMainAccount:
                        return false;
                    case RegistrationStatus.RegistrationStatusShared:
                        return true;
                    case RegistrationStatus.RegistrationStatusUserUpdated:
                        return false;
                    default:
                        throw new BusinessException("Bad user registration status value :" +
                                                    Data.OnlineRegistrationStatus);
                }
            }
            catch (DataAccessException dataAccessException) {
                throw new DataSourceAccessException(null, dataAccessException);
            }
            catch (Exception exception) {
                throw new BusinessException(null, exception);
            }
        }

        /// <summary>
        /// Checks whether a user with the specified name exists.
        /// </summary>
        /// <param name="userName">Name of the user.</param>
        /// <returns>True if the user exists</returns>
        /// <exception cref="DataSourceAccessException"/>
        public static bool UserExists(string userName) {
            try {
                // Only DataAccessException is translated here; any other exception from the
                // factory or the lookup passes through unchanged.
                return DaUserAccountFactory.CreateFactory().UserNameExists(userName);
            }
            catch (DataAccessException daException) {
                throw new DataSourceAccessException("Testing existence of user", daException);
            }
        }
        #endregion

        #region Support for BoCrud<UserAccount>

        /// <summary>
        /// Creates the user in the system, with current Data values.
        /// </summary>
        /// <exception cref="UserNameAlreadyExistsException"/>
        /// <exception cref="DataSourceAccessException"/>
        protected override void Create() {
            try {
                // Uniqueness is checked by a separate lookup just before Add. Id is then copied
                // from Data.Id once Add returns, so this object points at the stored record.
                if (UserExists(Data.UserName)) {
                    throw new UserNameAlreadyExistsException(Data.UserName);
                } else {
                    DaUserAccountFactory.CreateFactory().Add(Data);
                    Id = Data.Id;
                }
            }
            catch (DataAccessException daException) {
                throw new DataSourceAccessException(null, daException);
            }
            catch (Exception exception) {
                throw new BusinessException(null, exception);
            }
        }

        /// <summary>
        /// Reads the element state into the system, based on the Id.
        /// </summary>
        /// <exception cref="InvalidUserAccountIdException"/>
        protected override void Read() {
            try {
                // Replaces Data wholesale with the record loaded for Id. A missing record is
                // reported as InvalidUserAccountIdException carrying that Id.
                Data = DaUserAccountFactory.CreateFactory().LoadById(Id);
            }
            catch (DataAccessRecordNotFoundException daRecordNotFoundException) {
                throw new InvalidUserAccountIdException(Id, null, daRecordNotFoundException);
            }
            catch (DataAccessException daException) {
                throw new DataSourceAccessException(null, daException);
            }
            catch (Exception exception) {
                throw new BusinessException(null, exception);
            }
        }

        /// <summary>
        /// Updates the current Data into the system.
        /// </summary>
        /// <exception cref="InvalidUserAccountIdException"/>
        /// <exception cref="DataSourceAccessException"/>
        protected override void Update() {
            try {
                // Change writes the whole current Data. A record-not-found from the data layer
                // means Id no longer exists, and it becomes InvalidUserAccountIdException.
                DaUserAccountFactory.CreateFactory().Change(Data);
            }
            catch (DataAccessRecordNotFoundException daRecordNotFoundException) {
                throw new InvalidUserAccountIdException(Id, null, daRecordNotFoundException);
            }
            catch (DataAccessException daException) {
                throw new DataSourceAccessException(null, daException);
            }
            catch (Exception exception) {
                throw new BusinessException(null, exception);
            }
        }

        /// <summary>
        /// Removes the user account from the system.
        /// </summary>
        /// <exception cref="InvalidUserAccountIdException"/>
        /// <exception cref="DataSourceAccessException"/>
        public override void Delete() {
            try {
                // Deletes by Id alone, so Data need not be loaded. Delete itself does not consult
                // CanBeDeleted; callers wanting that guard must call it first.
                DaUserAccountFactory.CreateFactory().Delete(Id);
            }
            catch (DataAccessRecordNotFoundException daRecordNotFoundException) {
                throw new InvalidUserAccountIdException(Id, null, daRecordNotFoundException);
            }
            catch (DataAccessException daException) {
                throw new DataSourceAccessException(null, daException);
            }
            catch (Exception exception) {
                throw new BusinessException(null, exception);
            }
        }

        /// <summary>
        /// Determines whether this instance can be deleted.
        /// </summary>
        /// <returns></returns>
        public override bool CanBeDeleted() {
            // True only when the ActorIds dictionary built by BoUserAccountActor is empty, meaning
            // no actor role resolves for this account. Building it queries every ActorType and may
            // throw DataSourceAccessException.
            return ( new BoUserAccountActor(Id).ActorIds.Count == 0 );
        }
        #endregion

        #region Static methods

        /// <summary>
        /// Get the list of all the users in the System.
        /// </summary>
        /// <returns></returns>
        /// <exception cref="DataSourceAccessException"/>
        public static Collection<UserAccount> GetUserAccountList() {
            try {
                // Returns the collection from SelectAll as is; only DataAccessException is
                // translated.
                return DaUserAccountFactory.CreateFactory().SelectAll();
            }
            catch (DataAccessException daException) {
                throw new DataSourceAccessException(null, daException);
            }
        }
        #endregion
    }
}
