namespace Selvivik.TellMeMore.BusinessData.Activities.UserAnswers
{
    using System;
    using System.Runtime.Serialization;
    using Selvivik.Types;

    /// <summary>
    /// Represents an answer in which the student is going to record a sound from the microphone.
    /// </summary>
    [Serializable]
    [DataContract]
    public class AnswerOralProduction : Answer
    {
        #region Private attributes

        private SelvivikId _soundDataId;

        #endregion

        #region Accessors

        /// <summary>
        /// Gets or sets the sound data id from the student's production.
        /// </summary>
        [DataMember]
        public SelvivikId SoundDataId
        {
            get { return _soundDataId; }
            set { _soundDataId = value; }
        }

        #endregion

        #region Construction/Destruction

        /// <summary>
        /// Initializes a new instance of the Selvivik.TellMeMore.BusinessData.Activities.UserAnswers.AnswerOralProduction class.
        /// </summary>
        public AnswerOralProduction()
        {
            // Sets the kind so the base type reports OralProduction.
            TypeOfAnswer = AnswerType.OralProduction;

            // Empty stands for no recording yet. A deserialized answer skips this constructor, so
            // its id is whatever was sent.
            _soundDataId = SelvivikId.Empty;
        }

        #endregion
    } // End of Class AnswerOralProduction
}
