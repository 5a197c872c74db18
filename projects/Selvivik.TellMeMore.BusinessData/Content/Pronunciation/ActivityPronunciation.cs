namespace Selvivik.TellMeMore.BusinessData.Content.Pronunciation
{
    using System.Runtime.Serialization;
    using Selvivik.TellMeMore.BusinessData.Content.Global;

    /// <summary>
    /// Represents an activity of Pronunciation type.
    /// </summary>
    [DataContract]
    public class ActivityPronunciation : Activity
    {
        #region Fields

        /// <summary>
        /// Represents the activity instruction.
        /// </summary>
        private Instruction _instruction;
        
        #endregion

        #region Accessors

        /// <summary>
        /// Gets or sets activity instruction.
        /// </summary>
        [DataMember]
        public Instruction Instruction
        {
            // The sentence and word variants inherit this instruction and add no members of their
            // own.
            get { return _instruction; }
            set { _instruction = value; }
        }

        #endregion

        #region Constructor / Destructor
        
        /// <summary>
        /// Initializes a new instance of the ActivityPronunciation class.
        /// </summary>
        public ActivityPronunciation()
        {
            // Not run during deserialization, so a received instruction can be null if it was
            // absent from the message.
            _instruction = new Instruction();
        }

        #endregion
    }
}
