namespace Selvivik.TellMeMore.BusinessData.Content.Patchwork
{
    using System.Runtime.Serialization;
    using Selvivik.TellMeMore.BusinessData.Content.Global;

    /// <summary>
    /// Represents an activity of Patchwork type.
    /// </summary>
    [DataContract]
    public class ActivityPatchwork : Activity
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
            // This property is a [DataMember], so the instruction is serialized along with the
            // members of the base Activity.
            get { return _instruction; }
            set { _instruction = value; }
        }

        #endregion
        
        #region Constructor / Destructor

        /// <summary>
        /// Initializes a new instance of the ActivityPatchwork class.
        /// </summary>
        public ActivityPatchwork()
            : base()
        {
            // Sets up the instruction for instances built in code only. Deserialization skips
            // constructors.
            _instruction = new Instruction();
        }

        #endregion
    }
}
