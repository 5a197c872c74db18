namespace Selvivik.TellMeMore.BusinessData.Content.PronunciationPhoneme
{
    using System.Runtime.Serialization;
    using Selvivik.TellMeMore.BusinessData.Content.Global;
    using Selvivik.TellMeMore.Types;
    
    /// <summary>
    /// Represents an activity of PronunciationPhoneme type.
    /// </summary>
    [DataContract]
    public class ActivityPronunciationPhoneme : Activity
    {
        #region Fields

        /// <summary>
        /// Represents the step 1 activity instruction.
        /// </summary>
        private Instruction _instructionStep1;

        /// <summary>
        /// Represents the step 2 activity instruction.
        /// </summary>
        private Instruction _instructionStep2;

        /// <summary>
        /// Represents the sentence phoneme.
        /// </summary>
        private Sentence _title;

        /// <summary>
        /// Represents the IPA character of the phoneme.
        /// </summary>
        private string _IPAChar;

        /// <summary>
        /// Represents the medium phoneme.
        /// </summary>
        private Medium _phoneticAnimation;

        /// <summary>
        /// Represents the explanation phoneme.
        /// </summary>
        private string _phoneticExplanation;

        #endregion

        #region Accessors

        /// <summary>
        /// Gets or sets Step 1 instruction.
        /// </summary>
        [DataMember]
        public Instruction InstructionStep1
        {
            // There are two separate instructions, one per step, and both are serialized
            // independently.
            get { return _instructionStep1; }
            set { _instructionStep1 = value; }
        }

        /// <summary>
        /// Gets or sets Step 2 instruction.
        /// </summary>
        [DataMember]
        public Instruction InstructionStep2
        {
            get { return _instructionStep2; }
            set { _instructionStep2 = value; }
        }

        /// <summary>
        /// Gets or sets sentence.
        /// </summary>
        [DataMember]
        public Sentence Title
        {
            get { return _title; }
            set { _title = value; }
        }

        /// <summary>
        /// Gets or sets the IPA character.
        /// </summary>
        [DataMember]
        public string IPAChar
        {
            // The value is carried as a string and is not limited to one character. Its length is
            // not checked.
            get { return _IPAChar; }
            set { _IPAChar = value; }
        }

        /// <summary>
        /// Gets or sets medium.
        /// </summary>
        [DataMember]
        public Medium PhoneticAnimation
        {
            // Setting this property replaces the Medium created in the constructor. Null is
            // accepted.
            get { return _phoneticAnimation; }
            set { _phoneticAnimation = value; }
        }

        /// <summary>
        /// Gets or sets explanation.
        /// </summary>
        [DataMember]
        public string PhoneticExplanation
        {
            get { return _phoneticExplanation; }
            set { _phoneticExplanation = value; }
        }

        #endregion

        #region Constructor / Destructor
        
        /// <summary>
        /// Initializes a new instance of the ActivityPronunciationPhoneme class.
        /// </summary>
        public ActivityPronunciationPhoneme()
        {
            _instructionStep1 = new Instruction();
            _instructionStep2 = new Instruction();
            _title = new Sentence();
            // The two string members start as empty strings rather than null for instances built
            // in code. A deserialized instance whose message omitted them holds null.
            _IPAChar = string.Empty;
            _phoneticAnimation = new Medium();
            // Every reference member is initialised here, so freshly built instances can be used
            // without null checks.
            _phoneticExplanation = string.Empty;
        }
        
        #endregion
    }
}
