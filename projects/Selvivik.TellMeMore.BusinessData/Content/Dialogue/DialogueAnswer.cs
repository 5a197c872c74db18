using System;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using Selvivik.TellMeMore.BusinessData.Content.Global;

namespace Selvivik.TellMeMore.BusinessData.Content.Dialogue
{
    /// <summary>
    /// <para>Represents a dialogue exchange: (optional) a user locution and a computer answer</para>
    /// </summary>
    [DataContract]
    public class DialogueAnswer
    {
        /// <summary>
        /// Locution by the user
        /// </summary>
        private Collection<Sentence> _locutions;

        /// <summary>
        /// Answer by the computer
        /// </summary>
        private Sentence _computerAnswer;

        /// <summary>
        /// Index of the next question
        /// </summary>
        private Int32 _nextQuestionIndex;

        /// <summary>
        /// Locutions list by the user
        /// </summary>
        [DataMember]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        public Collection<Sentence> Locutions
        {
            // Several locutions can be accepted for one exchange. An empty collection means the
            // exchange has only the computer's answer, which matches the optional user locution in
            // the class summary.
            get { return _locutions; }
            set { _locutions = value; }
        }

        /// <summary>
        /// Answer by the computer
        /// </summary>
        [DataMember]
        public Sentence ComputerAnswer
        {
            get { return _computerAnswer; }
            set { _computerAnswer = value; }
        }

        /// <summary>
        /// Index of the next question
        /// </summary>
        [DataMember]
        public Int32 NextQuestionIndex
        {
            // The index is 0 unless set, so an unset value points at the first question; no range
            // check is made here.
            get { return _nextQuestionIndex; }
            set { _nextQuestionIndex = value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public DialogueAnswer()
        {
            // Locutions and the computer answer start as empty objects, not null, for instances
            // built in code.
            _locutions = new Collection<Sentence>();
            _computerAnswer = new Sentence();
        }
    }
}
