namespace Selvivik.TellMeMore.BusinessData.Navigation.Synthesis
{
    /// <summary>
    /// Detailed synthesis over all sequences.
    /// </summary>
    public class DetailedSynthesisOfAllSequences
    {
        #region Fields

        /// <summary>
        /// Summary over all sequences. Nothing here carries serialization attributes.
        /// </summary>
        private ActivityItemsStatistics _items;
        /// <summary>
        /// A raw long; the unit is not fixed here and must match whoever fills it.
        /// </summary>
        private long _elapsedTime;
        /// <summary>
        /// Defaults to 0, and nothing here ties it to Items.
        /// </summary>
        private int _sequencesCount;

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
        /// Gets or sets the elapsed time.
        /// </summary>
        /// <value>The elapsed time.</value>
        public long ElapsedTime
        {
            get { return _elapsedTime; }
            set { _elapsedTime = value; }
        }
        
        /// <summary>
        /// Gets or sets the sequences count.
        /// </summary>
        /// <value>The sequences count.</value>
        public int SequencesCount
        {
            get { return _sequencesCount; }
            set { _sequencesCount = value; }
        }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DetailedSynthesisOfAllSequences"/> class.
        /// </summary>
        public DetailedSynthesisOfAllSequences()
        {
            // Starts with zeroed statistics, so readers get zeros instead of null.
            _items = new ActivityItemsStatistics(0, 0, 0);
        }

        #endregion Constructor
    }
}
