using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.BusinessData.Navigation.FreeMode
{
    /// <summary>
    /// Workshop Navigation item
    /// </summary>
    [DataContract]
    public class WorkshopItem : Item
    {
        #region Fields

        /// <summary>
        /// Workshop entry. WorkshopItems holds child workshops of the same type, so items form a
        /// tree.
        /// </summary>
        private WorkshopType _typeOfWorkshop;
        private string _title;
        private string _description;
        /// <summary>
        /// Nesting has no depth limit here, and a cycle in the graph would recurse when walked or
        /// serialized.
        /// </summary>
        private Collection<WorkshopItem> _workshopItems;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets or sets the type of workshop.
        /// </summary>
        /// <value>The type of workshop.</value>
        [DataMember]
        public WorkshopType TypeOfWorkshop
        {
            get { return _typeOfWorkshop; }
            set { _typeOfWorkshop = value; }
        }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>The title.</value>
        [DataMember]
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        [DataMember]
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        /// <summary>
        /// Gets or sets the workshop items.
        /// </summary>
        /// <value>The workshop items.</value>
        [DataMember]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        public Collection<WorkshopItem> WorkshopItems
        {
            get { return _workshopItems; }
            set { _workshopItems = value; }
        }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="WorkshopItem"/> class.
        /// </summary>
        public WorkshopItem()
        {
            // Undefined is the default, as in NavigationContextFree.
            _typeOfWorkshop = WorkshopType.Undefined;
            _title = string.Empty;
            _description = string.Empty;
            // Starts empty, so a leaf workshop has zero children rather than null, when built in
            // code.
            _workshopItems = new Collection<WorkshopItem>();
        }
        #endregion Constructor
    }
}
