using System.Runtime.Serialization;

namespace Selvivik.TellMeMore.BusinessData.Navigation.GuidedMode
{
    /// <summary>
    /// Data to build a Mini-Dashboard in guided mode
    /// </summary>
    [DataContract]
    public class MiniDashboard
    {
        #region Fields

        /// <summary>
        /// Both values start at 0. Nothing here enforces that the index stays below the count.
        /// </summary>
        private int _activityIndexInSequence;
        private int _numberOfActivitiesInSequence;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets or sets the index of the activity in sequence.
        /// </summary>
        /// <value>The index of the activity in sequence.</value>
        [DataMember]
        public int ActivityIndexInSequence
        {
            // Whether this counts from 0 or 1 is up to the caller that fills it.
            get { return _activityIndexInSequence; }
            set { _activityIndexInSequence = value; }
        }

        /// <summary>
        /// Gets or sets the number of activities in sequence.
        /// </summary>
        /// <value>The number of activities in sequence.</value>
        [DataMember]
        public int NumberOfActivitiesInSequence
        {
            get { return _numberOfActivitiesInSequence; }
            set { _numberOfActivitiesInSequence = value; }
        }

        #endregion Properties
    }
}
