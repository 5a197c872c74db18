namespace Selvivik.TellMeMore.BusinessData.Content.Riddle
{
    using System.Runtime.Serialization;
    using Selvivik.TellMeMore.BusinessData.Content.Global;

    /// <summary>
    /// Represents an activity of Riddle type.
    /// </summary>
    [DataContract]
    public class ActivityRiddle : Activity
    {
        #region Fields

        /// <summary>
        /// Represents an activity instruction.
        /// </summary>
        private Instruction _instruction;

        #endregion
        
        #region Accessors

        /// <summary>
        /// Gets or sets instruction.
        /// </summary>
        [DataMember]
        public Instruction Instruction
        {
            get { return _instruction; }
            // Setting this replaces the Instruction created in the constructor. Null is accepted.
            set { _instruction = value; }
        }
        #endregion

        #region Constructor / Destructor

        /// <summary>
        /// Initializes a new instance of the ActivityRiddle class.
        /// </summary>
        public ActivityRiddle()
            : base()
        {
            // Runs for instances built in code only.
            _instruction = new Instruction();
        }
        #endregion
    }
}
