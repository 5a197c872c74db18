namespace Selvivik.TellMeMore.BusinessData.Administration.Views
{
    #region Using Directives

using System;
using System.Runtime.Serialization;
using Selvivik.Types;

    #endregion

    /// <summary>
    /// Represents the user account view.
    /// </summary>
    [Serializable]
    [DataContract]
    public class UserAccountView
    {
        #region Data Members

        /// <summary>
        /// The class is marked both [Serializable] and [DataContract]. Field-based serializers see
        /// the private fields, while DataContractSerializer sees only the DataMember properties.
        /// </summary>
        private SelvivikId _userAccountId;
        private string _userAccountUserName;
        private string _userAccountFirstName;
        private string _userAccountLastName;
        private DateTime _userAccountCreationDate;
        private SelvivikId _userAccountTimeZoneId;
        private SelvivikId _userAccountInterfaceLanguageId;
        private string _userAccountEmailAddress;
        private string _userAccountPhoneNumber;
        private string _userAccountInstantMessagingId;
        private string _userAccountInstantMessagingApplication;
        private bool _userAccountPasswordModified;
        private bool _userAccountConnectionParametersSent;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="UserAccountView"/> class.
        /// </summary>
        public UserAccountView()
        {
            // A new view assumes the connection parameters are sent and the password is modified,
            // because both start as true.
            _userAccountConnectionParametersSent = true;
            // The strings start empty, but the phone number and the instant messaging id and
            // application are left null.
            _userAccountEmailAddress = String.Empty;
            _userAccountFirstName = String.Empty;
            // SelvivikId.Empty marks a view not yet bound to an account.
            _userAccountId = SelvivikId.Empty;
            _userAccountLastName = String.Empty;
            _userAccountUserName = String.Empty;
            _userAccountPasswordModified = true;
            // The interface language id is left at its default value rather than SelvivikId.Empty.
            _userAccountTimeZoneId = SelvivikId.Empty;
            // DateTime.MinValue serves as "creation date not set".
            _userAccountCreationDate = DateTime.MinValue;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the user account id.
        /// </summary>
        [DataMember]
        public SelvivikId UserAccountId
        {
            get { return _userAccountId; }
            set { _userAccountId = value; }
        }

        /// <summary>
        /// Gets or sets the user name of the user account.
        /// </summary>
        [DataMember]
        public string UserAccountUserName
        {
            get { return _userAccountUserName; }
            set { _userAccountUserName = value; }
        }

        /// <summary>
        /// Gets or sets the first name of the user account.
        /// </summary>
        [DataMember]
        public string UserAccountFirstName
        {
            get { return _userAccountFirstName; }
            set { _userAccountFirstName = value; }
        }

        /// <summary>
        /// Gets or sets the last name of the user account.
        /// </summary>
        [DataMember]
        public string UserAccountLastName
        {
            get { return _userAccountLastName; }
            set { _userAccountLastName = value; }
        }

        /// <summary>
        /// Gets or sets the creation date of the user account.
        /// </summary>
        [DataMember]
        public DateTime UserAccountCreationDate
        {
            // DataContractSerializer writes DateTime with its Kind. MinValue is Unspecified unless
            // it is replaced.
            get { return _userAccountCreationDate; }
            set { _userAccountCreationDate = value; }
        }

        /// <summary>
        /// Gets or sets the storage time zone of the user account.
        /// </summary>
        [DataMember]
        public SelvivikId UserAccountTimeZoneId
        {
            // This holds only the time zone id. The offset lives in TimeZoneData.
            get { return _userAccountTimeZoneId; }
            set { _userAccountTimeZoneId = value; }
        }

        /// <summary>
        /// Gets or sets the interface language of the user account.
        /// </summary>
        [DataMember]
        public SelvivikId UserAccountInterfaceLanguageId
        {
            get { return _userAccountInterfaceLanguageId; }
            set { _userAccountInterfaceLanguageId = value; }
        }

        /// <summary>
        /// Gets or sets the e-mail address of the user account.
        /// </summary>
        [DataMember]
        public string UserAccountEmailAddress
        {
            get { return _userAccountEmailAddress; }
            set { _userAccountEmailAddress = value; }
        }

        /// <summary>
        /// Gets or sets the phone number of the user account.
        /// </summary>
        [DataMember]
        public string UserAccountPhoneNumber
        {
            get { return _userAccountPhoneNumber; }
            set { _userAccountPhoneNumber = value; }
        }

        /// <summary>
        /// Gets or sets the instant messaging id of the user account.
        /// </summary>
        [DataMember]
        public string UserAccountInstantMessagingId
        {
            get { return _userAccountInstantMessagingId; }
            set { _userAccountInstantMessagingId = value; }
        }

        /// <summary>
        /// Gets or sets the instant messaging application of the user account.
        /// </summary>
        [DataMember]
        public string UserAccountInstantMessagingApplication
        {
            get { return _userAccountInstantMessagingApplication; }
            set { _userAccountInstantMessagingApplication = value; }
        }

        /// <summary>
        ///  Gets or sets a value indicating whether the password of the user account has been modified.
        /// </summary>
        [DataMember]
        public bool UserAccountPasswordModified
        {
            // This defaults to true in the constructor, but a deserialized message missing it
            // yields false.
            get { return _userAccountPasswordModified; }
            set { _userAccountPasswordModified = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the connexion parameters have been sent to the user account.
        /// </summary>
        [DataMember]
        public bool UserAccountConnectionParametersSent
        {
            get { return _userAccountConnectionParametersSent; }
            set { _userAccountConnectionParametersSent = value; }
        }
        #endregion
    }
}
