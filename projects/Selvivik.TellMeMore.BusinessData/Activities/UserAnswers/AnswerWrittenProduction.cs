namespace Selvivik.TellMeMore.BusinessData.Activities.UserAnswers
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Represents an answer in which the sudent is going to type in a text box.
    /// </summary>
    [Serializable]
    [DataContract]
    public class AnswerWrittenProduction : Answer
    {
        #region Private attributes

        private string _writtenProduction;

        #endregion

        #region Accessors

        /// <summary>
        /// Gets or sets the text written by the student.
        /// </summary>
        [DataMember]
        public string WrittenProduction
        {
            // Left null until set, so an unanswered box gives null, while an empty string means
            // the student submitted nothing typed.
            get { return _writtenProduction; }
            set { _writtenProduction = value; }
        }

        #endregion

        #region Construction/Destruction

        /// <summary>
        /// Initializes a new instance of the Selvivik.TellMeMore.BusinessData.Activities.UserAnswers.AnswerWrittenProduction class.
        /// </summary>
        public AnswerWrittenProduction()
        {
            // Sets the kind so the base type reports WrittenProduction.
            TypeOfAnswer = AnswerType.WrittenProduction;
        }

        #endregion
    } // End of Class AnswerWrittenProduction
}
