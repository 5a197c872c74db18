namespace Selvivik.TellMeMore.BusinessData.Activities.UserAnswers
{
    using System.Collections.ObjectModel;
    using System;
    using System.Runtime.Serialization;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Used for free dialogue, when user answers for free in oral dialogue expressions.
    /// </summary>
    [Serializable]
    [DataContract]
    public class AnswerFreeDialogue : Answer
    {
        #region Private attributes

        private Collection<AnswerFreeDialogueItem> _items;

        #endregion

        #region Public attributes
        /// <summary>
        /// Gets or sets the collection of items returned.
        /// </summary>
        [DataMember]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        public Collection<AnswerFreeDialogueItem> Items
        {
            get { return _items; }

            set { _items = value; }
        }

        #endregion

        #region Construction/Destruction
        /// <summary>
        /// Initializes a new instance of AnswerFreeDialogue.
        /// </summary>
        public AnswerFreeDialogue()
        {
            // Marks the answer so readers of the base Answer can tell it holds free-dialogue items
            // without a type test.
            TypeOfAnswer = AnswerType.FreeDialogue;

            // Starts with no items rather than null. When received through the data contract
            // serializer this constructor does not run, so Items is null if the sender omitted it.
            _items = new Collection<AnswerFreeDialogueItem>();
        }

        #endregion
    } // End of Class AnswerFreeDialogue
}
