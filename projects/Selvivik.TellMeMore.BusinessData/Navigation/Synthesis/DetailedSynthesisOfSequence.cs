using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using Selvivik.Types;
using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.BusinessData.Navigation.Synthesis
{
    /// <summary>
    /// Detailed synthesis of a single sequence.
    /// </summary>
    [DataContract]
    public class DetailedSynthesisOfSequence
    {
        #region Fields
        
        /// <summary>
        /// Statistics for a single sequence, with its localized title and thumbnail.
        /// </summary>
        [DataMember]
        private ActivityItemsStatistics _items;
        /// <summary>
        /// Read-only reference created in the constructor; callers change its content rather than
        /// replacing it.
        /// </summary>
        [DataMember]
        private LocalizedTextDictionary _title;
        /// <summary>
        /// Null until assigned.
        /// </summary>
        [DataMember]
        private Medium _thumbnail;
        [DataMember]
        private long _elapsedTime;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets or sets the items.
        /// </summary>
        /// <value>The items.</value>
        public ActivityItemsStatistics Items
        {
            get { return _items; }
            set { _items = value; }
        }

        /// <summary>
        /// Gets the title.
        /// </summary>
        /// <value>The title.</value>
        public LocalizedTextDictionary Title
        {
            // There is no setter, so the dictionary created in the constructor is the only one.
            get { return _title; }
        }

        /// <summary>
        /// Gets or sets the thumbnail.
        /// </summary>
        /// <value>The thumbnail.</value>
        public Medium Thumbnail
        {
            get { return _thumbnail; }
            set { _thumbnail = value; }
        }
        
        /// <summary>
        /// Gets or sets the elapsed time.
        /// </summary>
        /// <value>The elapsed time.</value>
        public long ElapsedTime
        {
            get { return _elapsedTime; }
            set { _elapsedTime = value; }
        }
        
        #endregion Properties

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DetailedSynthesisOfSequence"/> class.
        /// </summary>
        public DetailedSynthesisOfSequence()
        {
            // The title must exist before use, since the property has no setter through which to
            // supply one.
            _title = new LocalizedTextDictionary();
            // Zeroed statistics avoid null for a sequence with no recorded activity.
            _items = new ActivityItemsStatistics(0, 0, 0);
        }
        
        #endregion Constructor
    }
}
