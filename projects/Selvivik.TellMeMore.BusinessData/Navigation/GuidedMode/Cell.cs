using Selvivik.Types;
using Selvivik.TellMeMore.Types;
using System.Runtime.Serialization;

namespace Selvivik.TellMeMore.BusinessData.Navigation.GuidedMode
{
    /// <summary>
    /// Cell operations
    /// </summary>
    [DataContract]
    public class Cell
    {
        #region Fields

        /// <summary>
        /// With no constructor, every field starts at its default: null ids and references, 0
        /// activities, and false for IsSupport.
        /// </summary>
        private SelvivikId _id;
        /// <summary>
        /// A string, unlike the ActivityType enum used by other items, so no value check happens
        /// here.
        /// </summary>
        private string _activityType;
        private int _numberOfActivities;
        private bool _isSupport;
        private PercentView _percentDone;
        private PercentView _percentCorrect;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        [DataMember]
        public SelvivikId Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Gets or sets the type of the activity.
        /// </summary>
        /// <value>The type of the activity.</value>
        [DataMember]
        public string ActivityType
        {
            // Holds the string form; values are compared as text, not as enum members.
            get { return _activityType; }
            set { _activityType = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is support.
        /// </summary>
        /// <value><c>true</c> if this instance is support; otherwise, <c>false</c>.</value>
        [DataMember]
        public bool IsSupport
        {
            get { return _isSupport; }
            set { _isSupport = value; }
        }
        
        /// <summary>
        /// Gets or sets the number of activities.
        /// </summary>
        /// <value>The number of activities.</value>
        [DataMember]
        public int NumberOfActivities
        {
            get { return _numberOfActivities; }
            set { _numberOfActivities = value; }
        }

        /// <summary>
        /// Gets or sets the percent done.
        /// </summary>
        /// <value>The percent done.</value>
        [DataMember]
        public PercentView PercentDone
        {
            get { return _percentDone; }
            set { _percentDone = value; }
        }
        
        /// <summary>
        /// Gets or sets the percent correct.
        /// </summary>
        /// <value>The percent correct.</value>
        [DataMember]
        public PercentView PercentCorrect
        {
            get { return _percentCorrect; }
            set { _percentCorrect = value; }
        }
        #endregion Properties
    }
}
