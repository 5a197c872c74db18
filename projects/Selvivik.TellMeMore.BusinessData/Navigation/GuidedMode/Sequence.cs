using Selvivik.Types;
using Selvivik.TellMeMore.Types;
using System.Runtime.Serialization;

namespace Selvivik.TellMeMore.BusinessData.Navigation.GuidedMode
{
    /// <summary>
    /// Sequence operations
    /// </summary>
    [DataContract]
    public class Sequence
    {
        #region Fields

        /// <summary>
        /// Only _image gets a value in the constructor; every other field stays null or false until
        /// set.
        /// </summary>
        private SelvivikId _id;
        private SelvivikId _learningPathId;
        private string _title;
        private SequenceTags _tags;
        /// <summary>
        /// Null until assigned, since no default TimeSpanView is created.
        /// </summary>
        private TimeSpanView _estimatedRemainingDuration;
        /// <summary>
        /// Unlike ActivityTypeItem, the percentages are not pre-created, so they can be null.
        /// </summary>
        private PercentView _percentDone;
        private PercentView _percentCorrect;
        private Medium _image;
        /// <summary>
        /// Both export flags default to false.
        /// </summary>
        private bool _audioExport;
        private bool _pdaExport;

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
        /// Gets or sets the learning path id.
        /// </summary>
        /// <value>The learning path id.</value>
        [DataMember]
        public SelvivikId LearningPathId
        {
            get { return _learningPathId; }
            set { _learningPathId = value; }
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
        /// Gets or sets the tags.
        /// </summary>
        /// <value>The tags.</value>
        [DataMember]
        public SequenceTags Tags
        {
            get { return _tags; }
            set { _tags = value; }
        }

        /// <summary>
        /// Gets or sets the estimated remaining duration.
        /// </summary>
        /// <value>The estimated remaining duration.</value>
        [DataMember]
        public TimeSpanView EstimatedRemainingDuration
        {
            get { return _estimatedRemainingDuration; }
            set { _estimatedRemainingDuration = value; }
        }
        
        /// <summary>
        /// Gets or sets the percent done.
        /// </summary>
        /// <value>The percent done.</value>
        [DataMember]
        public PercentView PercentDone
        {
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

        /// <summary>
        /// Gets or sets the image.
        /// </summary>
        /// <value>The image.</value>
        [DataMember]
        public Medium Image
        {
            get { return _image; }
            set { _image = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is audio exported.
        /// </summary>
        /// <value><c>true</c> if this instance is audio exported; otherwise, <c>false</c>.</value>
        [DataMember]
        public bool AudioExport
        {
            get { return _audioExport; }
            set { _audioExport = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is PDA exported.
        /// </summary>
        /// <value><c>true</c> if this instance is PDA exported; otherwise, <c>false</c>.</value>
        [DataMember]
        public bool PdaExport
        {
            get { return _pdaExport; }
            set { _pdaExport = value; }
        }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="Sequence"/> class.
        /// </summary>
        public Sequence()
        {
            // The image is created up front so code building a Sequence can fill it in without a
            // null check. Deserialized instances skip this.
            _image = new Medium();
        }

        #endregion Constructor
    }
}
