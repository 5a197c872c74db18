namespace Selvivik.TellMeMore.BusinessData.Content.MediumWordAssociation
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Serialization;
    using Selvivik.TellMeMore.BusinessData.Content.Global;
    using Selvivik.TellMeMore.Types;
    
    /// <summary>
    /// Represents an activity of MediumWordAssociation type.
    /// </summary>
    [DataContract]
    public class ActivityMediumWordAssociation : Activity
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
            get { return _instruction; }
            set { _instruction = value; }
        }

        #endregion

        #region Constructor / Destructor
        
        /// <summary>
        /// Initializes a new instance of the ActivityMediumWordAssociation class.
        /// </summary>
        public ActivityMediumWordAssociation()
        {
            // DataContractSerializer does not run this constructor when it deserializes, so a
            // received instance keeps whatever Instruction the message carried, which may be null
            // if the member was absent.
            _instruction = new Instruction();
        }

        #endregion
    }
}
