namespace Selvivik.TellMeMore.BusinessData.Activities.UserAnswers
{
    using System;
    using System.Collections.ObjectModel;
    using System.Runtime.Serialization;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Used for category group order game, when user ordered the sentences.
    /// </summary>
    [Serializable]
    [DataContract]
    public class AnswerCategoryGroup : Answer
    {
        #region Private attributes

        private Collection<AnswerCategoryGroupItem> _boxes;

        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets the category boxes, each holding the sentences the student placed in it.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        [DataMember]
        public Collection<AnswerCategoryGroupItem> Boxes
        {
            get { return _boxes; }

            set { _boxes = value; }
        }

        #endregion

        #region Construction/Destruction

        /// <summary>
        /// Initializes a new instance of Selvivik.TellMeMore.BusinessData.Activities.UserAnswers.AnswerCategoryGroup.
        /// </summary>
        public AnswerCategoryGroup()
        {
            // The collection starts empty rather than null, so callers can add boxes straight
            // away. A deserialized instance skips this constructor, so Boxes may be null there.
            _boxes = new Collection<AnswerCategoryGroupItem>();

            // The type is set after the collection in the constructor; the order of these two
            // steps does not matter.
            TypeOfAnswer = AnswerType.CategoryGroup;
        }

        #endregion
    } // End of class AnswerCategoryGroup
}
