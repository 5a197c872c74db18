namespace Selvivik.TellMeMore.BusinessData.Content.Question
{
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Serialization;
    using Selvivik.TellMeMore.BusinessData.Content.Global;

    /// <summary>
    /// Represents a sub activity of Question type.
    /// </summary>
    [DataContract]
    public class SubActivityQuestion : SubActivity
    {
        #region Fields

        /// <summary>
        /// Represents the instruction.
        /// </summary>
        private Instruction _instruction;

        /// <summary>
        /// Represents a collection of answers.
        /// </summary>
        private Collection<Sentence> _answers;

        /// <summary>
        /// Represents a collection of indexes of correct answers.
        /// </summary>
        private Collection<int> _correctAnswerIndexes;

        /// <summary>
        /// Represents an enable multiple answer option.
        /// </summary>
        private bool _enableMultipleAnswers;

        /// <summary>
        /// Represents maximum number of correct answers.
        /// </summary>
        private int _maximumCorrectAnswers;

        /// <summary>
        /// Represents a question.
        /// </summary>
        private Sentence _question;

        /// <summary>
        /// Represents the optional Link to the reference video associated with the question.
        /// </summary>
        private Link _linkToReferenceVideo;

        #endregion

        #region Accessors

        /// <summary>
        /// Gets or sets Instruction.
        /// </summary>
        [DataMember]
        public Instruction Instruction
        {
            get { return _instruction; }
            set { _instruction = value; }
        }

        /// <summary>
        /// Gets or sets Answers.
        /// </summary>
        [DataMember]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        public Collection<Sentence> Answers
        {
            get { return _answers; }
            set { _answers = value; }
        }

        /// <summary>
        /// Gets or sets CorrectAnswerIndexes.
        /// </summary>
        [DataMember]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        public Collection<int> CorrectAnswerIndexes
        {
            // Holds positions in Answers. For example, with 4 answers and the second correct, this
            // holds 1, assuming zero-based positions. Nothing here checks that the indexes are in
            // range, unique, or consistent with EnableMultipleAnswers.
            get { return _correctAnswerIndexes; }
            set { _correctAnswerIndexes = value; }
        }

        /// <summary>
        /// Gets or sets EnableMultipleAnswers.
        /// </summary>
        [DataMember]
        public bool EnableMultipleAnswers
        {
            get { return _enableMultipleAnswers; }
            // Serialized as a plain bool, so it defaults to false when the message omits it.
            set { _enableMultipleAnswers = value; }
        }

        /// <summary>
        /// Gets or sets MaximumCorrectAnswers.
        /// </summary>
        public int MaximumCorrectAnswers
        {
            // This property has no [DataMember], so it is not serialized. The default of 1 set in
            // the constructor applies only to locally built instances, and a deserialized one
            // reads 0.
            get { return _maximumCorrectAnswers; }
            set { _maximumCorrectAnswers = value; }
        }

        /// <summary>
        /// Gets or sets Question.
        /// </summary>
        [DataMember]
        public Sentence Question
        {
            get { return _question; }
            set { _question = value; }
        }

        /// <summary>
        /// Gets or sets the optional Link to the reference video associated with the question.
        /// </summary>
        public Link LinkToReferenceVideo
        {
            // This property has no [DataMember] and is not sent. It is never initialised, so it
            // stays null until it is assigned.
            get { return _linkToReferenceVideo; }
            set { _linkToReferenceVideo = value; }
        }
        #endregion

        #region Constructor / Destructor

        /// <summary>
        /// Initializes a new instance of the SubActivityQuestion class.
        /// </summary>
        public SubActivityQuestion()
        {
            _instruction = new Instruction();
            _answers = new Collection<Sentence>();
            _correctAnswerIndexes = new Collection<int>();
            // This is the only non-default scalar. It is 1 here, while instances produced by
            // deserialization read 0.
            _maximumCorrectAnswers = 1;
            // All serialized reference members start non-null. LinkToReferenceVideo is
            // intentionally left out of this list.
            _question = new Sentence();
        }

        #endregion
    }
}
