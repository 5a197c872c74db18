using System;
using Selvivik.EditorialContent.Exploitation.Enumerations;

#region Selvivik.EditorialContent.Exploitation
namespace Selvivik.EditorialContent.Exploitation
{
    /// <summary>
    /// Link from a part of a sentence to another activity.
    /// </summary>
    [Serializable]
    public class Link : Slice
    {
        // Fields
        private string _activityId;
        private ActivityType _activityType;
        private int _subActivityItemId;

        /// <summary>
        /// Id of the linked activity.
        /// </summary>
        public string ActivityId
        {
            get { return _activityId; }
            set { _activityId = value; }
        }

        /// <summary>
        /// Type of the linked activity.
        /// </summary>
        public ActivityType ActivityType
        {
            get { return _activityType; }
            set { _activityType = value; }
        }

        /// <summary>
        /// Index of the linked item, negative when none.
        /// </summary>
        public int SubActivityItemId
        {
            get { return _subActivityItemId; }
            set { _subActivityItemId = value; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public Link()
            : base()
        {
            _activityId = string.Empty;
        }
    }
}
#endregion
