namespace Selvivik.TellMeMore.BusinessData.Content.TextTransformation
{
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Serialization;
    using Selvivik.TellMeMore.BusinessData.Content.Global;

    /// <summary>
    /// Represents a data contract class defined to use in TextTransformation activity.
    /// </summary>
    [DataContract]
    public class TextTransformationSentence
    {
        #region Fields

        /// <summary>
        /// Represents a sentence source.
        /// </summary>
        private Sentence _sourceSentence;

        /// <summary>
        /// Represents a sentence link to the source sentence.
        /// </summary>
        private Collection<Sentence> _solutionSentences;

        /// <summary>
        /// Represents the fact that the sentence is followed by an end-of-line.
        /// </summary>
        private bool _followedByEndOfLine;

        #endregion

        #region Accessors

        /// <summary>
        /// Gets or sets SourceSentence.
        /// </summary>
        [DataMember]
        public Sentence SourceSentence
        {
            // Each member of this class carries [DataMember], so its values are serialized
            // with the [DataContract].
            get { return _sourceSentence; }
            set { _sourceSentence = value; }
        }

        /// <summary>
        /// Gets or sets SolutionSentences.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        [DataMember]
        public Collection<Sentence> SolutionSentences
        {
            get { return _solutionSentences; }
            // This is a collection, so one source sentence can have several accepted solutions. It
            // starts empty, not null.
            set { _solutionSentences = value; }
        }

        /// <summary>
        /// Gets or sets FollowedByEndOfLine.
        /// </summary>
        [DataMember]
        public bool FollowedByEndOfLine
        {
            get { return _followedByEndOfLine; }
            // A plain bool that defaults to false.
            set { _followedByEndOfLine = value; }
        }

        #endregion

        #region Constructor / Destructor

        /// <summary>
        /// Initializes a new instance of the TextTransformationSentence class.
        /// </summary>
        public TextTransformationSentence()
        {
            _sourceSentence = new Sentence();
            // The flag is not set here and keeps its default of false.
            _solutionSentences = new Collection<Sentence>();
        }
        #endregion
    }
}
