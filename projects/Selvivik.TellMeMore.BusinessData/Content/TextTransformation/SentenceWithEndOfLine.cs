namespace Selvivik.TellMeMore.BusinessData.Content.TextTransformation
{
    using System.Runtime.Serialization;
    using Selvivik.TellMeMore.BusinessData.Content.Global;

    /// <summary>
    /// Represents a data contract class defined to use in TextTransformation activity.
    /// </summary>
    [DataContract]
    public class SentenceWithEndOfLine
    {
        #region Fields

        /// <summary>
        /// Represents a sentence.
        /// </summary>
        private Sentence _Sentence;

        /// <summary>
        /// Represents the fact that the sentence is followed by an end-of-line.
        /// </summary>
        private bool _followedByEndOfLine;

        #endregion

        #region Accessors

        /// <summary>
        /// Gets or sets Sentence.
        /// </summary>
        [DataMember]
        public Sentence Sentence
        {
            get { return _Sentence; }
            set { _Sentence = value; }
        }

        /// <summary>
        /// Gets or sets FollowedByEndOfLine.
        /// </summary>
        [DataMember]
        public bool FollowedByEndOfLine
        {
            get { return _followedByEndOfLine; }
            // Defaults to false unless it is set.
            set { _followedByEndOfLine = value; }
        }
        #endregion

        #region Constructor / Destructor

        /// <summary>
        /// Initializes a new instance of the SentenceWithEndOfLine class.
        /// </summary>
        public SentenceWithEndOfLine()
        {
            // Only the sentence is initialised, and the flag stays false.
            _Sentence = new Sentence();
        }
        #endregion
    }
}
