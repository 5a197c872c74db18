using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace Selvivik.TellMeMore.BusinessData.Content.FreeDialogue
{
    /// <summary>
    /// Stores a computer Answer
    /// A Computer answer contains a sentence synthesized and information about sublogic flow
    /// for multi SubActivityItem selection
    /// </summary>
    [DataContract]
    public class ComputerAnswer
    {
        /// <summary>
        /// A message corresponding to an Actor speech with a message type
        /// </summary>
        private Collection<ActorReply> _answer;

        /// <summary>
        /// Status of the Computer Answer : continue to next subactivityItem, Activity is finished, or is a transition
        /// </summary>
        private FreeDialogueAnswerStatus _answerStatus;

        /// <summary>
        /// If answer status is FreeDialogueAnswerStatus.TransitionToNextSub,
        /// index of next sub activity item
        /// </summary>
        private Int32 _nextSubActivityItemIndex;

        /// <summary>
        /// A message corresponding to an Actor speech with a message type
        /// </summary>
        [DataMember]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        public Collection<ActorReply> Answer
        {
            // One computer answer can hold several actor replies, for example two robots speaking
            // in turn.
            get { return _answer; }
            set { _answer = value; }
        }

        /// <summary>
        /// Status of the Computer Answer : continue to next subactivityItem, Activity is finished, or is a transition
        /// </summary>
        [DataMember]
        public FreeDialogueAnswerStatus AnswerStatus
        {
            // The status decides whether the dialogue moves on, finishes, or jumps to
            // NextSubActivityItemIndex.
            get { return _answerStatus; }
            set { _answerStatus = value; }
        }

        /// <summary>
        /// If answer status is FreeDialogueAnswerStatus.TransitionToNextSub,
        /// index of next subactivityItem
        /// </summary>
        [DataMember]
        public Int32 NextSubActivityItemIndex
        {
            // The index is read only for a transition status. It is 0 unless set, so an unset
            // index points at the first subactivity item.
            get { return _nextSubActivityItemIndex; }
            set { _nextSubActivityItemIndex = value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public ComputerAnswer()
        {
            _answer = new Collection<ActorReply>();
            // A new answer defaults to continuing to the next subactivity item.
            _answerStatus = FreeDialogueAnswerStatus.ContinueToNextSubActivityItem;
        }
    }
}
