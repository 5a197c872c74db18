namespace Selvivik.TellMeMore.BusinessData.Activities.UserAnswers
{
    using System;
    using System.Collections.ObjectModel;
    using System.Runtime.Serialization;
    using Selvivik.Types;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Represents an answer item for the category group order game. This item contains category id and a
    /// collection of sentence ids.
    /// </summary>
    [Serializable]
    [DataContract]
    public class AnswerCategoryGroupItem
    {
        #region Private attributes

        private SelvivikId _categoryId;
        /// <summary>
        /// A sentence id may appear in this list with any category; nothing here stops duplicates
        /// or the same sentence in two boxes.
        /// </summary>
        private Collection<SelvivikId> _sentenceIds;

        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets the category Id of this answer item.
        /// </summary>
        [DataMember]
        public SelvivikId CategoryId
        {
            get { return _categoryId; }

            set { _categoryId = value; }
        }

        /// <summary>
        /// Gets or sets the collection of Sentence ids of this answer item.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        [DataMember]
        public Collection<SelvivikId> SentenceIds
        {
            get { return _sentenceIds; }

            set { _sentenceIds = value; }
        }
        #endregion

        #region Construction/Destruction

        /// <summary>
        /// Initializes a new instance of Selvivik.TellMeMore.BusinessData.Activities.UserAnswers.AnswerCategoryGroupItem.
        /// </summary>
        public AnswerCategoryGroupItem()
        {
            // The sentence list starts empty, so an item can receive sentence ids before any
            // category id is assigned. CategoryId is a struct-like identifier or a reference left
            // at its default until set, and no check ties a sentence to one box only.
            _sentenceIds = new Collection<SelvivikId>();
        }

        #endregion
    } // End of class AnswerCategoryGroupItem
}
