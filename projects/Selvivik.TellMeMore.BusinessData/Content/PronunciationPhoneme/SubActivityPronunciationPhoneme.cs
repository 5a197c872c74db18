namespace Selvivik.TellMeMore.BusinessData.Content.PronunciationPhoneme
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Serialization;
    using Selvivik.TellMeMore.BusinessData.Content.Global;
    using Selvivik.TellMeMore.Types;
    
    /// <summary>
    /// Represents a sub activity of PronunciationPhoneme type.
    /// </summary>
    [DataContract]
    public class SubActivityPronunciationPhoneme : SubActivity
    {
        #region Fields

        /// <summary>
        /// Represents the sentence phoneme.
        /// </summary>
        private Sentence _phoneticWord;

        /// <summary>
        /// Represents the audio graph.
        /// </summary>
        private AudioGraphData _audioGraph;

        #endregion

        #region Accessors

        /// <summary>
        /// Gets or sets sentence.
        /// </summary>
        [DataMember]
        public Sentence PhoneticWord
        {
            get { return _phoneticWord; }
            set { _phoneticWord = value; }
        }

        /// <summary>
        /// Gets or sets audio graph.
        /// </summary>
        [DataMember]
        public AudioGraphData AudioGraph
        {
            get { return _audioGraph; }
            set { _audioGraph = value; }
        }

        #endregion

        #region Constructor / Destructor
        
        /// <summary>
        /// Initializes a new instance of the SubActivityPronunciationPhoneme class.
        /// </summary>
        public SubActivityPronunciationPhoneme()
            : base()
        {
            _phoneticWord = new Sentence();
            // Creates the audio graph for instances built in code only.
            _audioGraph = new AudioGraphData();
        }
        
        #endregion
    }
}
