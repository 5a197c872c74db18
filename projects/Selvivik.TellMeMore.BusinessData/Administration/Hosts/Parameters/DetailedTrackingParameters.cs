namespace Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters
{
    #region Using Directives

using System.Runtime.Serialization;

    #endregion

    /// <summary>
    /// Represents the parameters of the detailed tracking.
    /// </summary>
    [DataContract]
    public class DetailedTrackingParameters
    {
        #region Data Members

        /// <summary>
        /// These fields are reached only through the [DataMember] properties. Those properties, not
        /// the fields, make up the serialized contract.
        /// </summary>
        private bool _enableGlobalInformation;
        private bool _enableWorkingSessions;
        private bool _enableWorkingAdvancement;
        private bool _enableTestResults;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DetailedTrackingParameters"/> class.
        /// </summary>
        public DetailedTrackingParameters()
        {
            // All four tracking areas are on by default. These defaults apply only to instances
            // built with new, not to deserialized ones, because DataContractSerializer skips the
            // constructor.
            _enableGlobalInformation = true;
            _enableWorkingSessions = true;
            _enableWorkingAdvancement = true;
            _enableTestResults = true;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether the global information of the Pupils tracking should be active.
        /// </summary>
        [DataMember]
        public bool EnableGlobalInformation
        {
            // A deserialized message that omits this member leaves it false, which differs from
            // the constructor default of true.
            get { return _enableGlobalInformation; }
            set { _enableGlobalInformation = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the Pupils working sessions should be tracked.
        /// </summary>
        [DataMember]
        public bool EnableWorkingSessions
        {
            get { return _enableWorkingSessions; }
            set { _enableWorkingSessions = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether Pupils working advancement should be tracked.
        /// </summary>
        [DataMember]
        public bool EnableWorkingAdvancement
        {
            get { return _enableWorkingAdvancement; }
            set { _enableWorkingAdvancement = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether Pupils tests results should be tracked.
        /// </summary>
        [DataMember]
        public bool EnableTestResults
        {
            get { return _enableTestResults; }
            set { _enableTestResults = value; }
        }

        #endregion
    }
}
