using Selvivik.Types;
using System.Runtime.Serialization;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;

namespace Selvivik.TellMeMore.BusinessData.Navigation.GuidedMode
{
    /// <summary>
    /// Activity of cell operations
    /// </summary>
    [DataContract]
    public class ActivityOfCell
    {
        #region Fields

        /// <summary>
        /// Links one activity to the sub-activity positions used inside a cell.
        /// </summary>
        private SelvivikId _activityId;
        /// <summary>
        /// Plain ints, with no range or uniqueness check; an empty list is allowed.
        /// </summary>
        private Collection<int> _subActivityIndexes;
        /// <summary>
        /// Number of items of the activity counted in the cell.
        /// </summary>
        private int _numberOfItems;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets or sets the activity id.
        /// </summary>
        /// <value>The activity id.</value>
        [DataMember]
        public SelvivikId ActivityId
        {
            get { return _activityId; }
            set { _activityId = value; }
        }

        /// <summary>
        /// Gets or sets the sub activity indexes.
        /// </summary>
        /// <value>The sub activity indexes.</value>
        [DataMember]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        public Collection<int> SubActivityIndexes
        {
            get { return _subActivityIndexes; }
            set { _subActivityIndexes = value; }
        }
        
        /// <summary>
        /// Gets or sets the number of items.
        /// </summary>
        /// <value>The number of items.</value>
        [DataMember]
        public int NumberOfItems
        {
            get { return _numberOfItems; }
            set { _numberOfItems = value; }
        }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ActivityOfCell"/> class.
        /// </summary>
        public ActivityOfCell()
        {
            // Created so callers can add items directly; after deserialization the member can be
            // null if absent.
            _subActivityIndexes = new Collection<int>();
            _activityId = SelvivikId.Empty;
        }
        
        #endregion Constructor
    }
}
