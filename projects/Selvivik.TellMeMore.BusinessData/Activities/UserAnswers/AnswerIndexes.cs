namespace Selvivik.TellMeMore.BusinessData.Activities.UserAnswers
{
    using System;
    using System.Collections.ObjectModel;
    using System.Runtime.Serialization;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Represents an answer based on one or more indexes in a collection of objects.
    /// </summary>
    [Serializable]
    [DataContract]
    public class AnswerIndexes : Answer
    {
        #region Private attributes

        private Collection<int> _indexes;

        #endregion

        #region Accessors

        /// <summary>
        /// Gets or sets the indexes that make up the student's answer.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        [DataMember]
        public Collection<int> Indexes
        {
            get { return _indexes; }
            set { _indexes = value; }
        }

        #endregion

        #region Construction/Destruction

        /// <summary>
        /// Initializes a new instance of the Selvivik.TellMeMore.BusinessData.Activities.UserAnswers.AnswerIndexes class.
        /// </summary>
        public AnswerIndexes()
        {
            // Sets the kind so the base type reports Indexes.
            TypeOfAnswer = AnswerType.Indexes;
            // Starts empty, so an answer with no selection has zero indexes rather than null.
            // Nothing here prevents duplicate or out-of-range indexes.
            _indexes = new Collection<int>();
        }

        #endregion
    } // End of Class AnswerIndexes
}
