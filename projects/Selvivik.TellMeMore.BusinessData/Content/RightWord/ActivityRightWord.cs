namespace Selvivik.TellMeMore.BusinessData.Content.RightWord
{
    using System.Runtime.Serialization;
    using Selvivik.TellMeMore.BusinessData.Content.Global;

    /// <summary>
    /// Represents an activity of RightWord type.
    /// </summary>
    [DataContract]
    public class ActivityRightWord : Activity
    {
        #region Fields

        /// <summary>
        /// Represents activity instruction.
        /// </summary>
        private Instruction _instruction;

        #endregion

        #region Accessors

        /// <summary>
        /// Gets or sets Instruction.
        /// </summary>
        [DataMember]
        public Instruction Instruction
        {
            get { return _instruction; }
            // Shared by the with-recognition and without-recognition variants through inheritance.
            set { _instruction = value; }
        }

        #endregion

        #region Constructor / Destructor
        
        /// <summary>
        /// Initializes a new instance of the ActivityRightWord class.
        /// </summary>
        public ActivityRightWord()
        {
            // Not run during deserialization, so a received instruction can be null.
            _instruction = new Instruction();
        }
        #endregion
    }
}
