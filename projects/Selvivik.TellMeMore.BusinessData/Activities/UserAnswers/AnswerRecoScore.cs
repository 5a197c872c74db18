namespace Selvivik.TellMeMore.BusinessData.Activities.UserAnswers
{
    using System;
    using System.Runtime.Serialization;
    using Selvivik.TellMeMore.Types;

    /// <summary>
    /// Represents a score and a threshold.
    /// </summary>
    [Serializable]
    [DataContract]
    public class AnswerRecoScore : Answer
    {
        #region Attributes

        private int _score;
        private RecoThreshold _threshold;

        #endregion

        #region Accessors

        /// <summary>
        /// Gets or sets the given score.
        /// </summary>
        [DataMember]
        public int Score
        {
            get { return _score; }
            set { _score = value; }
        }

        /// <summary>
        /// Gets or sets the given threshold.
        /// </summary>
        [DataMember]
        public RecoThreshold Threshold
        {
            get { return _threshold; }
            set { _threshold = value; }
        }

        #endregion

        #region Construction/Destruction

        /// <summary>
        /// Initializes a new instance of the Selvivik.TellMeMore.BusinessData.Activities.UserAnswers.AnswerRecoScore class.
        /// </summary>
        public AnswerRecoScore()
        {
            // Sets the kind so the base type reports RecoScore.
            TypeOfAnswer = AnswerType.RecoScore;

            // LowestScore (outside the Easy..VeryHard range) until the server rates the answer. Score is left at 0, which is
            // indistinguishable from a real zero score, so Threshold is the field that shows
            // whether rating happened.
            _threshold = RecoThreshold.LowestScore;
        }

        #endregion
    } // End of Class AnswerRecoScore
}
