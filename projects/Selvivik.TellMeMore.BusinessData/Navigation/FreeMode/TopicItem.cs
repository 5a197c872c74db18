using Selvivik.Types;
using Selvivik.TellMeMore.Types;
using System.Runtime.Serialization;

namespace Selvivik.TellMeMore.BusinessData.Navigation.FreeMode
{
    /// <summary>
    /// Topic Item
    /// </summary>
    [DataContract]
    public class TopicItem : Item
    {
        #region Fields

        /// <summary>
        /// Topic entry. It may point straight at one activity instance through ActivityInstanceId
        /// and TypeOfActivity.
        /// </summary>
        private SelvivikId _id;
        private string _text;
        /// <summary>
        /// Not initialized by the constructor, so it is null until set.
        /// </summary>
        private Medium _icon;
        
        private ActivityType _typeOfActivity;
        private SelvivikId _activityInstanceId;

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
        /// Gets or sets the text.
        /// </summary>
        /// <value>The text.</value>
        [DataMember]
        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        /// <summary>
        /// Gets or sets the icon.
        /// </summary>
        /// <value>The icon.</value>
        [DataMember]
        public Medium Icon
        {
            get { return _icon; }
            set { _icon = value; }
        }

        /// <summary>
        /// Gets or sets the activity instance identifier.
        /// </summary>
        /// <value>The activity instance identifier.</value>
        [DataMember]
        public SelvivikId ActivityInstanceId
        {
            get { return _activityInstanceId; }
            set { _activityInstanceId = value; }
        }

        /// <summary>
        /// Gets or sets the type of activity.
        /// </summary>
        /// <value>The type of activity.</value>
        [DataMember]
        public ActivityType TypeOfActivity
        {
            get { return _typeOfActivity; }
            set { _typeOfActivity = value; }
        }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="TopicItem"/> class.
        /// </summary>
        public TopicItem()
        {
            // Empty ids and Undefined mean the topic is not yet linked to an activity instance.
            _id = SelvivikId.Empty;
            _text = string.Empty;
            _typeOfActivity = ActivityType.Undefined;
            _activityInstanceId = SelvivikId.Empty;
        }
        
        #endregion Constructor
    }
}
