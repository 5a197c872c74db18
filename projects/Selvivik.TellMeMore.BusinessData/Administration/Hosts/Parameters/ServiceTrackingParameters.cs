namespace Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters
{
    #region Using Directives

using System;
using System.Runtime.Serialization;

    #endregion

    /// <summary>
    /// Represents the parameters for the services tracking.
    /// </summary>
    [DataContract]
    public class ServiceTrackingParameters
    {
        #region Data Members

        /// <summary>
        /// The retention durations and the inactivity delay are TimeSpans. The setters do not check
        /// them for range or ordering.
        /// </summary>
        private TimeSpan _syntheticTrackingRetentionDuration;
        private TimeSpan _detailedTrackingRetentionDuration;
        private TimeSpan _inactivatedDelayTracking;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ServiceTrackingParameters"/> class.
        /// </summary>
        public ServiceTrackingParameters()
        {
            // The default is 30 days, since the TimeSpan(days, hours, minutes, seconds) overload
            // is used.
            _syntheticTrackingRetentionDuration = new TimeSpan(30, 0, 0, 0);
            // The default is 20 days, so detailed tracking is kept for a shorter time than
            // synthetic tracking by default.
            _detailedTrackingRetentionDuration = new TimeSpan(20, 0, 0, 0);
            // The default is 3 minutes, from TimeSpan(0 days, 0 h, 3 min, 0 s).
            _inactivatedDelayTracking = new TimeSpan(0, 0, 3, 0);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the synthetic tracking retention duration.
        /// </summary>
        /// <value>The synthetic tracking retention duration.</value>
        [DataMember] 
        public TimeSpan SyntheticTrackingRetentionDuration
        {
            get { return _syntheticTrackingRetentionDuration; }
            set { _syntheticTrackingRetentionDuration = value; }
        }

        /// <summary>
        /// Gets or sets the detailed tracking retention duration.
        /// </summary>
        /// <value>The detailed tracking retention duration.</value>
        [DataMember]
        public TimeSpan DetailedTrackingRetentionDuration
        {
            get { return _detailedTrackingRetentionDuration; }
            set { _detailedTrackingRetentionDuration = value; }
        }

        /// <summary>
        /// Gets or sets the inactivated delay tracking.
        /// </summary>
        /// <value>The inactivated delay tracking.</value>
        [DataMember]
        public TimeSpan InactivatedDelayTracking
        {
            get { return _inactivatedDelayTracking; }
            set { _inactivatedDelayTracking = value; }
        }

        #endregion
    }
}
