namespace Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters
{
    #region Using Directives

    using Selvivik.Types;

    #endregion

    /// <summary>
    /// Represents the parameters of the access to the technical support.
    /// </summary>
    public class TechnicalSupportDetail
    {
        #region Data Members

        /// <summary>
        /// This class carries no DataContract attributes, and its fields are plain strings.
        /// </summary>
        private string _hoursOfAvailability;
        private string _phoneNumber;
        private string _instantMessagingId;
        private string _instantMessagingApplication;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TechnicalSupportDetail"/> class.
        /// </summary>
        public TechnicalSupportDetail()
        {
            // The strings start empty rather than null, but the setters accept null, so readers
            // cannot assume non-null.
            _hoursOfAvailability = string.Empty;
            _phoneNumber = string.Empty;
            _instantMessagingId = string.Empty;
            _instantMessagingApplication = string.Empty;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the hours of availability.
        /// </summary>
        public string HoursOfAvailability
        {
            get { return _hoursOfAvailability; }
            set { _hoursOfAvailability = value; }
        }

        /// <summary>
        /// Gets or sets the phone number.
        /// </summary>
        public string PhoneNumber
        {
            get { return _phoneNumber; }
            set { _phoneNumber = value; }
        }

        /// <summary>
        /// Gets or sets the instant messaging id.
        /// </summary>
        public string InstantMessagingId
        {
            get { return _instantMessagingId; }
            set { _instantMessagingId = value; }
        }

        /// <summary>
        /// Gets or sets instant messaging application identifier.
        /// </summary>
        public string InstantMessagingApplication
        {
            // This holds the application as a string, whereas the InstantMessagingApplication type
            // carries an Id and a Name.
            get { return _instantMessagingApplication; }
            set { _instantMessagingApplication = value; }
        }

        #endregion
    }
}
