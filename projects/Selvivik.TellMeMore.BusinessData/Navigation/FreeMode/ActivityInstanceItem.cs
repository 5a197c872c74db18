using Selvivik.Types;
using Selvivik.TellMeMore.Types;
using System.Runtime.Serialization;

namespace Selvivik.TellMeMore.BusinessData.Navigation.FreeMode
{
    /// <summary>
    /// ActivityInstance Navigation item
    /// </summary>
    [DataContract]
    public class ActivityInstanceItem
    {
        #region Fields

        /// <summary>
        /// Data contract for one activity instance in free-mode lists. Only the members marked
        /// DataMember go over the wire.
        /// </summary>
        private SelvivikId _activityInstanceId;
        /// <summary>
        /// Not set by the constructor, so it is 0 unless a caller sets it.
        /// </summary>
        private int _orderNumber;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets or sets the activity instance id.
        /// </summary>
        /// <value>The activity instance id.</value>
        [DataMember]
        public SelvivikId ActivityInstanceId
        {
            get { return _activityInstanceId; }
            set { _activityInstanceId = value; }
        }

        /// <summary>
        /// Gets or sets the order number.
        /// </summary>
        /// <value>The order number.</value>
        [DataMember]
        public int OrderNumber
        {
            get { return _orderNumber; }
            set { _orderNumber = value; }
        }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ActivityInstanceItem"/> class.
        /// </summary>
        public ActivityInstanceItem()
        {
            // DataContractSerializer does not run constructors, so a deserialized item missing
            // this member is left at its type default, not Empty.
            _activityInstanceId = SelvivikId.Empty;
        }

        #endregion Constructor
    }
}
