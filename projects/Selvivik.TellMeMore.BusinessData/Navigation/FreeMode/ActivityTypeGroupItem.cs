using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using System.Diagnostics.CodeAnalysis;
using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.BusinessData.Navigation.FreeMode
{
    /// <summary>
    /// ActivityTypeGroup Navigation item
    /// </summary>
    [DataContract]
    public class ActivityTypeGroupItem : Item
    {
        #region Fields

        /// <summary>
        /// Group of activity types with a display text and a child list of ActivityTypeItem.
        /// </summary>
        private ActivityTypeGroupType _typeOfActivityTypeGroup;
        private string _text;
        private Collection<ActivityTypeItem> _activityTypeItems;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets or sets the type of activity type group.
        /// </summary>
        /// <value>The type of activity type group.</value>
        [DataMember]
        public ActivityTypeGroupType TypeOfActivityTypeGroup
        {
            get { return _typeOfActivityTypeGroup; }
            set { _typeOfActivityTypeGroup = value; }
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
        /// Gets or sets the activity type items.
        /// </summary>
        /// <value>The activity type items.</value>
        [DataMember]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        public Collection<ActivityTypeItem> ActivityTypeItems
        {
            // The setter can replace this list, including with null, so callers should check
            // before enumerating.
            get { return _activityTypeItems; }
            set { _activityTypeItems = value; }
        }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ActivityTypeGroupItem"/> class.
        /// </summary>
        public ActivityTypeGroupItem()
        {
            // Undefined is the default group type for a newly built item.
            _typeOfActivityTypeGroup = ActivityTypeGroupType.Undefined;
            _text = string.Empty;
            // Starts empty when built in code. After deserialization it can be null if the member
            // was absent.
            _activityTypeItems = new Collection<ActivityTypeItem>();
        }
        
        #endregion Constructor
    }
}
