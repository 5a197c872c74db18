using Selvivik.Types;
using Selvivik.TellMeMore.Types;
using System.Runtime.Serialization;

namespace Selvivik.TellMeMore.BusinessData.Navigation.FreeMode
{
    /// <summary>
    /// ActivityType Navigation item
    /// </summary>
    [DataContract]
    public class ActivityTypeItem : Item
    {
        #region Fields

        /// <summary>
        /// Free-mode menu entry for one activity type, with its count and progress percentages.
        /// </summary>
        private ActivityType _typeOfActivity;
        private string _text;
        private int _count;
        private PercentView _percentDone;
        private PercentView _percentCorrect;

        #endregion Fields

        #region Properties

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
        /// Gets or sets the count.
        /// </summary>
        /// <value>The count.</value>
        [DataMember]
        public int Count
        {
            // Defaults to 0. No link to any collection size is enforced here.
            get { return _count; }
            set { _count = value; }
        }
        
        /// <summary>
        /// Gets or sets the percent done.
        /// </summary>
        /// <value>The percent done.</value>
        [DataMember]
        public PercentView PercentDone
        {
            // A fresh PercentView is created in the constructor so callers built in code never see
            // null. Deserialized instances depend on the payload instead.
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

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ActivityTypeItem"/> class.
        /// </summary>
        public ActivityTypeItem()
        {
            // Undefined marks an item with no activity type assigned yet.
            _typeOfActivity = ActivityType.Undefined;
            _text = string.Empty;
            _percentDone = new PercentView();
            _percentCorrect = new PercentView();
        }

        #endregion Constructor
    }
}
