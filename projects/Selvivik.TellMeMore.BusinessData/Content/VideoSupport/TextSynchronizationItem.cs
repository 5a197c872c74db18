namespace Selvivik.TellMeMore.BusinessData.Content.VideoSupport
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Represents a text synchronization item.
    /// </summary>
    [DataContract]
    public class TextSynchronizationItem
    {
        #region Fields

        /// <summary>
        /// Represents the item start index into de sentence.
        /// </summary>
        private int _beginIndex;

        /// <summary>
        /// Represents the item end index into de sentence.
        /// </summary>
        private int _endIndex;

        /// <summary>
        /// Represents the time (milliseconds after video's beginning) when when data needs to be send.
        /// </summary>
        private int _startTime;
        #endregion

        #region Accessors

        /// <summary>
        /// Gets or sets the item start index into the sentence.
        /// </summary>
        [DataMember]
        public int BeginIndex
        {
            get { return _beginIndex; }
            // This is a position in the sentence text. Nothing here checks that it is non-negative
            // or no greater than EndIndex.
            set { _beginIndex = value; }
        }

        /// <summary>
        /// Gets or sets the item end index into the sentence.
        /// </summary>
        [DataMember]
        public int EndIndex
        {
            get { return _endIndex; }
            // The doc comments do not say whether this position is inclusive or exclusive, so
            // check the consumer before relying on it.
            set { _endIndex = value; }
        }

        /// <summary>
        /// Gets or sets the time (milliseconds after video's beginning) when data need to be sent.
        /// </summary>
        [DataMember]
        public int StartTime
        {
            get { return _startTime; }
            // Uses the same millisecond timeline as SubActivityVideoSupport.StartTime. For
            // example, 2500 means 2.5 seconds into the video.
            set { _startTime = value; }
        }
        #endregion
    }
}
