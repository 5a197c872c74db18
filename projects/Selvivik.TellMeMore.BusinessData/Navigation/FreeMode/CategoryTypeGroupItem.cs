using Selvivik.Types;
using System.Runtime.Serialization;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;

namespace Selvivik.TellMeMore.BusinessData.Navigation.FreeMode
{
    /// <summary>
    /// Category Item - A category is an aggregation of ActivityTypes.
    /// </summary>
    [DataContract]
    public class CategoryTypeGroupItem : CategoryItem
    {
        #region Fields

        /// <summary>
        /// Adds the activity types of the category to the id and text inherited from CategoryItem.
        /// </summary>
        private Collection<ActivityTypeItem> _activityTypeItems;
        
        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets or sets the activity type items.
        /// </summary>
        /// <value>The activity type items.</value>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        [DataMember]
        public Collection<ActivityTypeItem> ActivityTypeItems
        {
            get { return _activityTypeItems; }
            set { _activityTypeItems = value; }
        }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CategoryTypeGroupItem"/> class.
        /// </summary>
        public CategoryTypeGroupItem()
        {
            // Only this list is created here; the base constructor has already set the id and
            // text.
            _activityTypeItems = new Collection<ActivityTypeItem>();
        }
       
        #endregion Constructor
    }
}
