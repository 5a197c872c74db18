/*
 * Holds one user account's login, identity, contact, locale and status data as a data contract on
 * top of BusinessDataWithId. The public constructor takes every value in one call and stores each
 * unchanged, and afterwards each property is a plain get/set over its own field with no checks or
 * side effects. Only DataMember properties join the contract, and all fourteen declared here are
 * marked, Password included.
 */
#region Using

using System;
using System.Runtime.Serialization;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

#endregion

namespace Selvivik.TellMeMore.BusinessData.Administration.UsersAndRoles
{
    #region UserAccount

    /// <summary>
    /// [Service] Admin
    /// A UserAccount is a person having access to a Tell Me More solution. His account
    /// can have several Roles.</summary>
    [DataContract]
    public class UserAccount : BusinessDataWithId
    {
        #region Attributes

        /// <summary>
        /// One field per property below, in constructor order; the constructor and the setters are
        /// the only code here that writes them.
        /// </summary>
        private String 
            _userName;
        private String 
            _password;
        private String 
            _firstName;
        private String 
            _lastName;
        private DateTime 
            _creationDate;
        private SelvivikId 
            _timeZoneId;
        private String 
            _interfaceLanguageId;
        private String 
            _emailAddress;
        private String 
            _phoneNumber;
        private String 
            _instantMessagingId;
        private String 
            _instantMessagingApplication;
        private Boolean 
            _passwordModified;
        private Boolean 
            _connectionParametersSent;
        private RegistrationStatus 
            _onlineRegistrationStatus;

        #endregion

        #region Constructors

        /// <summary>
        /// Private, so outside code must use the full constructor; it leaves every field declared
        /// here at its default.
        /// </summary>
        private UserAccount()
            : base()
        { }

        /// <summary>
        /// Takes the id for the base type plus all fourteen values in field order; nulls and empty
        /// strings are stored as given, with no trimming or validation.
        /// </summary>
        public UserAccount(SelvivikId id, String userName, String password, String firstName, String lastName,
                           DateTime creationDate, SelvivikId timeZoneId, String interfaceLanguageId, String emailAddress,
                           String phoneNumber, String instantMessagingId, String instantMessagingApplication,
                           Boolean passwordModified, Boolean connectionParametersSent, 
                           RegistrationStatus onlineRegistrationStatus)
            : base(id)
        {
			_userName = userName;
			_password = password;
			_firstName = firstName;
			_lastName = lastName;
			// Stored as given, Kind included; nothing here converts it to or from the zone in
			// TimeZoneId.
			_creationDate = creationDate;
			_timeZoneId = timeZoneId;
			_interfaceLanguageId = interfaceLanguageId;
			_emailAddress = emailAddress;
			_phoneNumber = phoneNumber;
			_instantMessagingId = instantMessagingId;
			_instantMessagingApplication = instantMessagingApplication;
			_passwordModified = passwordModified;
			_connectionParametersSent = connectionParametersSent;
            _onlineRegistrationStatus = onlineRegistrationStatus;
        }
 
        #endregion

        #region Property accessors
        /// <summary>
        /// Gets the user name
        /// </summary>
        [DataMember]
        public String UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }

        /// <summary>
        /// Gets the password
        /// </summary>
        [DataMember]
        public String Password
        {
            get { return _password; }
            // Replaces the stored value as given and leaves PasswordModified untouched, so that
            // flag changes only when it is set directly.
            set { _password = value; }
        }

        [DataMember]
        public String FirstName
        {
            get { return _firstName; }
            set { _firstName = value; }
        }

        [DataMember]
        public String LastName
        {
            get { return _lastName; }
            set { _lastName = value; }
        }

        [DataMember]
        public DateTime CreationDate
        {
            get { return _creationDate; }
            set { _creationDate = value; }
        }

        [DataMember]
        public SelvivikId TimeZoneId
        {
            get { return _timeZoneId; }
            set { _timeZoneId = value; }
        }

        [DataMember]
        public String InterfaceLanguageId
        {
            get { return _interfaceLanguageId; }
            set { _interfaceLanguageId = value; }
        }

        [DataMember]
        public String EmailAddress
        {
            get { return _emailAddress; }
            set { _emailAddress = value; }
        }

        [DataMember]
        public String PhoneNumber
        {
            get { return _phoneNumber; }
            set { _phoneNumber = value; }
        }

        [DataMember]
        public String InstantMessagingId
        {
            get { return _instantMessagingId; }
            set { _instantMessagingId = value; }
        }

        [DataMember]
        public String InstantMessagingApplication
        {
            get { return _instantMessagingApplication; }
            set { _instantMessagingApplication = value; }
        }

        [DataMember]
        public Boolean PasswordModified
        {
            // Plain flag; no code in this class sets it apart from the constructor and this
            // setter.
            get { return _passwordModified; }
            set { _passwordModified = value; }
        }

        [DataMember]
        public Boolean ConnectionParametersSent
        {
            // Plain flag, set only through the constructor or this setter.
            get { return _connectionParametersSent; }
            set { _connectionParametersSent = value; }
        }

        [DataMember]
        public RegistrationStatus OnlineRegistrationStatus
        {
            // Several RegistrationStatus names share a value (Registered, Registred and Rejected
            // all equal RegistrationStatusUserUpdated, Local equals RegistrationStatusAsked), so
            // the value read back cannot tell those names apart.
            get { return _onlineRegistrationStatus; }
            set { _onlineRegistrationStatus = value; }
        }

        #endregion
    }

    #endregion
}
