namespace Selvivik.TellMeMore.BusinessData.Activities.UserAnswers
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Base class for the answers given by a user to an activity.
    /// </summary>
    [Serializable]
    [DataContract]
    [KnownType(typeof(AnswerCategoryGroup))]
    [KnownType(typeof(AnswerFreeDialogue))]
    [KnownType(typeof(AnswerIndexes))]
    [KnownType(typeof(AnswerIndex))]
    [KnownType(typeof(AnswerOralProduction))]
    [KnownType(typeof(AnswerRecoScore))]
    [KnownType(typeof(AnswerReordering))]
    [KnownType(typeof(AnswerWrittenProduction))]
    public class Answer
    {
        #region Private attributes

        private AnswerType _typeOfAnswer;

        #endregion

        #region Accessors

        /// <summary>
        /// Gets or sets the type of this answer.
        /// </summary>
        [DataMember]
        public AnswerType TypeOfAnswer
        {
            // The data contract serializer does not run constructors, so a deserialized answer
            // keeps only the value that was sent, whichever subclass arrives.
            get { return _typeOfAnswer; }
            set { _typeOfAnswer = value; }
        }

        #endregion

        #region Construction/Destruction

        /// <summary>
        /// Initializes a new instance of the Selvivik.TellMeMore.BusinessData.Activities.UserAnswers.Answer class.
        /// </summary>
        public Answer()
        {
            // The type defaults to Undefined here, and each subclass constructor overwrites it
            // with its own kind, so a new subclass that skips that step reports Undefined.
            _typeOfAnswer = AnswerType.Undefined;
        }

        #endregion
    } // End of Class Answer
}
