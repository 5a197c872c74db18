namespace Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters
{
    #region Using Directives

using System;
using System.Runtime.Serialization;
using Selvivik.Types;

    #endregion

    /// <summary>
    /// Represents the parameters to give access to a Pupil to a specific placement test configuration.
    /// </summary>
    [DataContract]
    public class TestsAccessParameters
    {
        #region Data Members

        /// <summary>
        /// Id identifies the placement test configuration. SelvivikId.Empty means none is chosen.
        /// </summary>
        private SelvivikId _id;
        private TimeSpan _minimalWorkingTime;
        private TimeSpan _delayAfterStartFormation;
        private TimeSpan _delayBeforeEndFormation;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TestsAccessParameters"/> class.
        /// </summary>
        public TestsAccessParameters()
        {
            _id = SelvivikId.Empty;
            // The default is 40 hours. The three-argument TimeSpan overload is (hours, minutes,
            // seconds), so this is 40 hours rather than 40 days.
            _minimalWorkingTime = new TimeSpan(40, 0, 0);
            // The default is 15 days. The four-argument overload starts with days.
            _delayAfterStartFormation = new TimeSpan(15, 0, 0, 0);
            // The default is also 15 days before the end of the formation. No check ties this
            // value to the other delays.
            _delayBeforeEndFormation = new TimeSpan(15, 0, 0, 0);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the identifier of the placement test configuration.
        /// </summary>
        [DataMember]
        public SelvivikId Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Gets or sets the minimal working time expected for the placement test configuration.
        /// </summary>
        [DataMember]
        public TimeSpan MinimalWorkingTime
        {
            get { return _minimalWorkingTime; }
            set { _minimalWorkingTime = value; }
        }

        /// <summary>
        /// Gets or sets the delay after the starting of the formation.
        /// </summary>
        [DataMember]
        public TimeSpan DelayAfterStartFormation
        {
            get { return _delayAfterStartFormation; }
            set { _delayAfterStartFormation = value; }
        }

        /// <summary>
        /// Gets or sets the delay before the end of the formation.
        /// </summary>
        [DataMember]
        public TimeSpan DelayBeforeEndFormation
        {
            get { return _delayBeforeEndFormation; }
            set { _delayBeforeEndFormation = value; }
        }

        #endregion
    }
}
