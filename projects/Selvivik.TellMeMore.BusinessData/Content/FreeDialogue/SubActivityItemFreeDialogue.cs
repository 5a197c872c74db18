/*
 * Free-dialogue item that adds three lists to the index and links of SubActivityItem: the
 * computer's question as ActorReply values, the FreeDialoguePattern entries that each pair a
 * transcription with computer answers, and suggested answers as Sentence values.
 */
namespace Selvivik.TellMeMore.BusinessData.Content.FreeDialogue
{
    using System.Runtime.Serialization;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using Selvivik.TellMeMore.BusinessData.Content.Global;

    [DataContract]
    public class SubActivityItemFreeDialogue : SubActivityItem
    {

        /// <summary>
        /// A list, so the question may be made of several ActorReply values; it is empty by
        /// default.
        /// </summary>
        private Collection<ActorReply> _computerQuestion;

        private Collection<FreeDialoguePattern> _patterns;

        private Collection<Sentence> _suggestedAnswers;

        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        [DataMember]
        public Collection<ActorReply> ComputerQuestion
        {
            get { return _computerQuestion; }
            set { _computerQuestion = value; }
        }

        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        [DataMember]
        public Collection<FreeDialoguePattern> Patterns
        {
            get { return _patterns; }
            set { _patterns = value; }
        }

        [DataMember]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        public Collection<Sentence> SuggestedAnswers
        {
            get { return _suggestedAnswers; }
            set { _suggestedAnswers = value; }
        }

        /// <summary>
        /// The base constructor runs first and creates the Links list, and then these three lists
        /// start empty, so a new item has no null collections.
        /// </summary>
        public SubActivityItemFreeDialogue()
        {
            _computerQuestion = new Collection<ActorReply>();
            _patterns = new Collection<FreeDialoguePattern>();
            _suggestedAnswers = new Collection<Sentence>();
        }
    }
}
