namespace Selvivik.TellMeMore.BusinessData.Content.VideoSupport
{
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Serialization;
    using Selvivik.TellMeMore.BusinessData.Content.Global;
    
    /// <summary>
    /// Represents a sub activity of VideoSupport type.
    /// </summary>
    [DataContract]
    public class SubActivityVideoSupport : SubActivity
    {
        #region Fields

        /// <summary>
        /// Represents the time (milliseconds after video's beginning) when the video need to be paused.
        /// </summary>
        private int _startTime;

        /// <summary>
        /// Represents a sentence to be spoken before pausing the video.
        /// </summary>
        private Sentence _text;

        /// <summary>
        /// Represents an array of text synchronization data.
        /// </summary>
        private Collection<TextSynchronizationItem> _textSynchronization;

        #endregion

        #region Accessors

        /// <summary>
        /// Gets or sets the start time.
        /// </summary>
        [DataMember]
        public int StartTime
        {
            get { return _startTime; }
            // Measured in milliseconds from the start of the video. For example, 90000 pauses the
            // video at 1:30. It is an int, so values up to about 24.8 days fit. Nothing here
            // rejects negative values.
            set { _startTime = value; }
        }

        /// <summary>
        /// Gets or sets Sentence.
        /// </summary>
        [DataMember]
        public Sentence Text
        {
            get { return _text; }
            // The text that is spoken before the pause. TextSynchronization indexes into this
            // text.
            set { _text = value; }
        }

        /// <summary>
        /// Gets or sets the array of text synchronization data.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        [DataMember]
        public Collection<TextSynchronizationItem> TextSynchronization 
        {
            get { return _textSynchronization; }
            // Items are kept in insertion order. Nothing here sorts them by StartTime or checks
            // that their ranges fall within Text.
            set { _textSynchronization = value; }
        }

        #endregion

        #region Constructor / Destructor

        /// <summary>
        /// Initializes a new instance of the SubActivityVideoSupport class.
        /// </summary>
        public SubActivityVideoSupport()
            : base()
        {
            _text = new Sentence();
            // StartTime is not set here and defaults to 0, which is the very beginning of the
            // video.
            _textSynchronization = new Collection<TextSynchronizationItem>();
        }
        #endregion
    }
}
