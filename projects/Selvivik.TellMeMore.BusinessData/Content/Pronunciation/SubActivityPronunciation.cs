namespace Selvivik.TellMeMore.BusinessData.Content.Pronunciation
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Serialization;
    using Selvivik.TellMeMore.BusinessData.Content.Global;
    
    /// <summary>
    /// Represents a sub activity of Pronunciation type.
    /// </summary>
    [DataContract]
    public class SubActivityPronunciation : SubActivity
    {
        #region Fields

        /// <summary>
        /// Represents the audio graph.
        /// </summary>
        private AudioGraphData _audioGraph;
        
        /// <summary>
        /// Represents the sentence.
        /// </summary>
        private Sentence _sentence;

        #endregion

        #region Accessors

        /// <summary>
        /// Gets or sets audio graph.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        [DataMember]
        public AudioGraphData AudioGraph
        {
            get { return _audioGraph; }
            set { _audioGraph = value; }
        }

        /// <summary>
        /// Gets or sets sentence.
        /// </summary>
        [DataMember]
        public Sentence Sentence
        {
            get { return _sentence; }
            // Setting this replaces the Sentence created in the constructor. Null is accepted.
            set { _sentence = value; }
        }
        #endregion
        
        #region Constructor / Destructor

        /// <summary>
        /// Initializes a new instance of the SubActivityPronunciation class.
        /// </summary>
        public SubActivityPronunciation()
            : base()
        {
            _audioGraph = new AudioGraphData();
            // The derived Sentence and Word types rely on this constructor for their non-null
            // defaults.
            _sentence = new Sentence();
        }

        #endregion
    }
}
