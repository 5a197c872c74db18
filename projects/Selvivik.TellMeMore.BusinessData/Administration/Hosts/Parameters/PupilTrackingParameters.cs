namespace Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters
{
    #region Using Directives

using System.Runtime.Serialization;

    #endregion

    /// <summary>
    /// Represents the tracking parameters of the Pupils.
    /// </summary>
    [DataContract]
    public class PupilTrackingParameters
    {
        #region Data Members

        /// <summary>
        /// All four tracking kinds start enabled. Only DataMember properties travel on the wire,
        /// and a member absent from a message deserializes as false.
        /// </summary>
        private bool _enableCompetenceWorking;
        private bool _enableSequenceAndTestWorking;
        private bool _enableDistanceTutoring;
        private bool _enableProductionActivities;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PupilTrackingParameters"/> class.
        /// </summary>
        public PupilTrackingParameters()
        {
            // The defaults turn on tracking for competences, sequences and tests, distance
            // tutoring and production activities.
            _enableCompetenceWorking = true;
            _enableSequenceAndTestWorking = true;
            _enableDistanceTutoring = true;
            _enableProductionActivities = true;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether the competence workings are tracked for the Pupils.
        /// </summary>
        [DataMember]
        public bool EnableCompetenceWorking
        {
            // Each property is a plain pass-through. No flag depends on another, so any
            // combination can be set.
            get { return _enableCompetenceWorking; }
            set { _enableCompetenceWorking = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the Sequence and test workings are tracked for the Pupils.
        /// </summary>
        [DataMember]
        public bool EnableSequenceAndTestWorking
        {
            get { return _enableSequenceAndTestWorking; }
            set { _enableSequenceAndTestWorking = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the distance tutoring activities are tracked for the Pupils.
        /// </summary>
        [DataMember]
        public bool EnableDistanceTutoring
        {
            get { return _enableDistanceTutoring; }
            set { _enableDistanceTutoring = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the production activities are tracked for the Pupils.
        /// </summary>
        [DataMember]
        public bool EnableProductionActivities
        {
            get { return _enableProductionActivities; }
            set { _enableProductionActivities = value; }
        }

        #endregion
    }
}
