namespace Selvivik.TellMeMore.BusinessData.Administration.Hosts
{
    #region Using Directives

using System.Runtime.Serialization;
using Selvivik.TellMeMore.BusinessData.Administration.UsersAndRoles;
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Administration.Types;

    #endregion
    /// <summary>
    /// Class <see cref="Tutor"/> models a Tutor.
    /// </summary>
    [DataContract]
    public class Tutor : Actor
    {
        #region Data Members

        /// <summary>
        /// The rights and display flags below are set only by the public constructor or the
        /// setters.
        /// </summary>
        private bool _enableServiceTrackingAccess;
        private bool _accessAllPupilAccounts;
        private bool _canBurnLicenses;
        private string _description;
        private bool _enableAdditionalTasksAccess;
        private bool _enableContentAndPrintingParameters;
        private bool _enablePupilTrackingAccess;
        private bool _enableSystemEventsAccess;
        private bool _showHelpTools;
        private TutorCreationMode _tutorCreationMode;

        #endregion

        #region Attributes

        /// <summary>
        /// This initializer runs before either constructor body, so the private constructor yields
        /// true. DataContractSerializer skips initializers as well, so a message lacking this
        /// member deserializes it as false.
        /// </summary>
        private bool _showLegalInformation = true;
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Tutor"/> class.
        /// </summary>
        private Tutor()
            : base()
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Tutor"/> class.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="active">if set to <c>true</c> [active].</param>
        /// <param name="enableServiceTrackingAccess">if set to <c>true</c> [enable service tracking access].</param>
        /// <param name="accessAllPupilAccounts">if set to <c>true</c> [access all pupil accounts].</param>
        /// <param name="canBurnLicenses">if set to <c>true</c> [can burn licenses].</param>
        /// <param name="description">The description.</param>
        /// <param name="showLegalInformation">if set to <c>true</c> [show legal information].</param>
        /// <param name="enableAdditionalTasksAccess">if set to <c>true</c> [enable additional tasks access].</param>
        /// <param name="enableContentAndPrintingParameters">if set to <c>true</c> [enable content and printing parameters].</param>
        /// <param name="enablePupilTrackingAccess">if set to <c>true</c> [enable pupil tracking access].</param>
        /// <param name="enableSystemEventsAccess">if set to <c>true</c> [enable system events access].</param>
        /// <param name="showHelpTools">if set to <c>true</c> [show help tools].</param>
        /// <param name="tutorCreationMode">The tutor creation mode.</param>
        public Tutor(SelvivikId id, bool active, bool enableServiceTrackingAccess, bool accessAllPupilAccounts, bool canBurnLicenses, string description
            , bool showLegalInformation, bool enableAdditionalTasksAccess, bool enableContentAndPrintingParameters, bool enablePupilTrackingAccess
            , bool enableSystemEventsAccess, bool showHelpTools, TutorCreationMode tutorCreationMode)
            : base(id, active)
        {
            // The fields are assigned in a different order from the declarations. Each parameter
            // maps to the field of the same name, so keep the argument order in line with the
            // signature when calling.
            _enableServiceTrackingAccess = enableServiceTrackingAccess;
            _accessAllPupilAccounts = accessAllPupilAccounts;
            _canBurnLicenses = canBurnLicenses;
            // The description is stored as given and may be null.
            _description = description;
            // This overwrites the true set by the field initializer with the caller's value.
            _showLegalInformation = showLegalInformation;
            _enableAdditionalTasksAccess = enableAdditionalTasksAccess;
            _enableContentAndPrintingParameters = enableContentAndPrintingParameters;
            _enablePupilTrackingAccess = enablePupilTrackingAccess;
            _enableSystemEventsAccess = enableSystemEventsAccess;
            _showHelpTools = showHelpTools;
            _tutorCreationMode = tutorCreationMode;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether [enable service tracking access].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [enable service tracking access]; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool EnableServiceTrackingAccess
        {
            get { return _enableServiceTrackingAccess; }
            set { _enableServiceTrackingAccess = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [access all pupil accounts].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [access all pupil accounts]; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool AccessAllPupilAccounts
        {
            get { return _accessAllPupilAccounts; }
            set { _accessAllPupilAccounts = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance can burn licenses.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance can burn licenses; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool CanBurnLicenses
        {
            // This is a plain flag with no link to the other access rights.
            get { return _canBurnLicenses; }
            set { _canBurnLicenses = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show legal information].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [show legal information]; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool ShowLegalInformation
        {
            get { return _showLegalInformation; }
            set { _showLegalInformation = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [enable additional tasks access].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [enable additional tasks access]; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool EnableAdditionalTasksAccess
        {
            get { return _enableAdditionalTasksAccess; }
            set { _enableAdditionalTasksAccess = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [enable content and printing parameters].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [enable content and printing parameters]; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool EnableContentAndPrintingParameters
        {
            get { return _enableContentAndPrintingParameters; }
            set { _enableContentAndPrintingParameters = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [enable pupil tracking access].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [enable pupil tracking access]; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool EnablePupilTrackingAccess
        {
            get { return _enablePupilTrackingAccess; }
            set { _enablePupilTrackingAccess = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [enable system events access].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [enable system events access]; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool EnableSystemEventsAccess
        {
            get { return _enableSystemEventsAccess; }
            set { _enableSystemEventsAccess = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show help tools].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [show help tools]; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool ShowHelpTools
        {
            get { return _showHelpTools; }
            set { _showHelpTools = value; }
        }

        /// <summary>
        /// Gets or sets the tutor creation mode.
        /// </summary>
        /// <value>The tutor creation mode.</value>
        [DataMember]
        public TutorCreationMode TutorCreationMode
        {
            get { return _tutorCreationMode; }
            set { _tutorCreationMode = value; }
        }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        [DataMember]
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        #endregion
    }
}
