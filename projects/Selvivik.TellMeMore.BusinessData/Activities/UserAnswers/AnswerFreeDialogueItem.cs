namespace Selvivik.TellMeMore.BusinessData.Activities.UserAnswers
{
    using System;
    using System.Runtime.Serialization;
    using Selvivik.Types;
    using Selvivik.TellMeMore.Types;

    /// <summary>
    /// This class represents one element of the recognition results given
    /// by the speech recognition server.
    /// </summary>
    [Serializable]
    [DataContract]
    public class AnswerFreeDialogueItem
    {
        #region Private attributes
        /// <summary>
        /// ItemIndex and PatternIndex default to 0, which is also a valid first position, so an
        /// unset item cannot be told apart from a match on the first entry.
        /// </summary>
        private int _itemIndex;
        private int _patternIndex;
        private SelvivikId _soundDataId;
        private RecoThreshold _threshold;
        private int _score;
        #endregion

        #region Accessors

        /// <summary>
        /// Gets or sets the index of the succesful item in the collection displayed.
        /// </summary>
        [DataMember]
        public int ItemIndex
        {
            get { return _itemIndex; }
            set { _itemIndex = value; }
        }

        /// <summary>
        /// Gets or sets the index of the pattern that was recognised leathing to this item being the item.
        /// </summary>
        [DataMember]
        public int PatternIndex
        {
            get { return _patternIndex; }
            set { _patternIndex = value; }
        }

        /// <summary>
        /// Gets or sets the sound data id of the student's recording.
        /// </summary>
        [DataMember]
        public SelvivikId SoundDataId
        {
            get { return _soundDataId; }
            set { _soundDataId = value; }
        }

        /// <summary>
        /// Gets or sets the threshold of the answer received by the server.
        /// </summary>
        [DataMember]
        public RecoThreshold Threshold
        {
            get { return _threshold; }
            set { _threshold = value; }
        }

        /// <summary>
        /// Gets or sets the score bewteen 0 and 100 of the answer received by the server.
        /// </summary>
        [DataMember]
        public int Score
        {
            // Nothing here clamps the value; a score outside 0 to 100 is stored as given.
            get { return _score; }
            set { _score = value; }
        }

        #endregion

        #region Construction/Destruction

        /// <summary>
        /// Initializes a new instance of the Selvivik.TellMeMore.BusinessData.Activities.UserAnswers.AnswerFreeDialogueItem class.
        /// </summary>
        public AnswerFreeDialogueItem()
        {
            // LowestScore (outside the Easy..VeryHard range) is the default until the server gives a threshold, so an item that was
            // never scored is not read as a pass or a fail.
            _threshold = RecoThreshold.LowestScore;
            // Empty marks that no recording is linked yet. Deserialization skips this constructor,
            // so a received item keeps whatever id was sent.
            _soundDataId  = SelvivikId.Empty;
        }

        #endregion
    } // End of Class AnswerFreeDialogueItem
}
