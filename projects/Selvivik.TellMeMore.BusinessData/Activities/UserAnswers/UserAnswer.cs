namespace Selvivik.TellMeMore.BusinessData.Activities.UserAnswers
{
    using System;
    using System.Runtime.Serialization;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Represents one of the answers a user can make to place his/her selection in the program.
    /// </summary>
    [Serializable]
    [DataContract]
    public class UserAnswer
    {
        #region Private attributes
        private DateTime _date;
        private AnswerCollection _answers;
        #endregion

        #region Accessors
        /// <summary>
        /// Gets or sets the time the answer was given by the student.
        /// </summary>
        [DataMember]
        public DateTime Date
        {
            get { return _date; }
            set { _date = value; }
        }

        /// <summary>
        /// Gets or sets the answers the student has given for the current item.
        /// </summary>
        [DataMember]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        public AnswerCollection Answers
        {
            get { return _answers; }
            set { _answers = value; }
        }
        #endregion

        #region Contructor/Destructor
        /// <summary>
        /// Initializes a new instance of the Selvivik.TellMeMore.BusinessData.Activities.UserAnswers.UserAnswer class.
        /// </summary>
        public UserAnswer()
        {
            // Stamped with local time when the object is built, not when it is sent.
            // Deserialization skips this constructor, so a received answer keeps the sender's
            // date.
            _date = DateTime.Now;
            // Starts empty so answers can be added at once. The collection can hold several
            // answers of different kinds for one item.
            _answers = new AnswerCollection();
        }
        #endregion
    } // End of Class UserAnswer
}
