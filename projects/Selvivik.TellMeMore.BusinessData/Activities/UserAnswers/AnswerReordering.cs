namespace Selvivik.TellMeMore.BusinessData.Activities.UserAnswers
{
    using System;
    using System.Collections.ObjectModel;
    using System.Runtime.Serialization;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Answer based on a new order of elements.
    /// The answer is given by a new current order of elements, represented by an array of indexes with the old order.
    /// </summary>
    [Serializable]
    [DataContract]
    public class AnswerReordering : Answer
    {
        #region Private attributes

        private Collection<int> _order;

        #endregion

        #region Accessors

        /// <summary>
        /// Gets or sets the order the student has given the elements, in which the i element contains the old index.
        /// </summary>
        [DataMember]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        public Collection<int> Order
        {
            // Each position holds the element's former index. For example, Order of 2, 0, 1 means
            // the element first shown third now comes first, and the one first shown first now
            // comes second.
            get { return _order; }
            set { _order = value; }
        }

        #endregion

        #region Construction/Destruction

        /// <summary>
        /// Initializes a new instance of the Selvivik.TellMeMore.BusinessData.Activities.UserAnswers.AnswerReordering class. 
        /// </summary>
        public AnswerReordering()
        {
            TypeOfAnswer = AnswerType.Reordering;

            // Starts empty; nothing checks that the list is a true permutation, so repeated or
            // missing indexes are stored as given.
            _order = new Collection<int>();
        }

        #endregion
    } // End of Class AnswerReordering
}
