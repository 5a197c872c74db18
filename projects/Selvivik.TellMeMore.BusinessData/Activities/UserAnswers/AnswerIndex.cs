namespace Selvivik.TellMeMore.BusinessData.Activities.UserAnswers
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Represents an answer for a simple index.
    /// </summary>
    [Serializable]
    [DataContract]
    public class AnswerIndex : Answer
    {
        #region Private Attributes

        private int _index;

        #endregion

        #region Accessors

        /// <summary>
        /// Gets or sets the index of the selected element.
        /// </summary>
        [DataMember]
        public int Index
        {
            get { return _index; }
            set { _index = value; }
        }

        #endregion

        #region Construction/Destruction

        /// <summary>
        /// Initializes a new instance of the Selvivik.TellMeMore.BusinessData.Activities.UserAnswers.AnswerIndex
        /// </summary>
        public AnswerIndex()
        {
            // Index keeps its default of 0 until set, and 0 is a valid selection, so an answer
            // that was never filled in looks like a choice of the first element.
            TypeOfAnswer = AnswerType.Index;
        }

        #endregion
    } // End of class AnswerIndex
}
