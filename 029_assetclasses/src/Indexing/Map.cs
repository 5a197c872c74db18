using System;
using Selvivik.EditorialContent.Exploitation;

#region Selvivik.EditorialContent.Exploitation.Indexing
namespace Selvivik.EditorialContent.Exploitation.Indexing
{
    /// <summary>
    /// Map of the library.
    /// </summary>
    [Serializable]
    public class Map
    {
        // Fields
        private string _activityId;
        private Sentence _title;

        /// <summary>
        /// Id of the map activity.
        /// </summary>
        public string ActivityId
        {
            get { return _activityId; }
            set { _activityId = value; }
        }

        /// <summary>
        /// Title.
        /// </summary>
        public Sentence Title
        {
            get { return _title; }
            set { _title = value; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public Map()
        {
            _activityId = string.Empty;
        }
    }
}
#endregion
