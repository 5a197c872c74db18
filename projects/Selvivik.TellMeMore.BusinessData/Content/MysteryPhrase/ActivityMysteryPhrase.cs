namespace Selvivik.TellMeMore.BusinessData.Content.MysteryPhrase
{
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Serialization;
    using Selvivik.TellMeMore.BusinessData.Content.Global;
    
    /// <summary>
    /// Represents an activity of MysteryPhrase type.
    /// </summary>
    [DataContract]
    public class ActivityMysteryPhrase : Activity
    {
        #region Fields

        /// <summary>
        /// Represents activity instruction.
        /// </summary>
        private Instruction _instruction;
        
        /// <summary>
        /// Represents a collection of StandardKeyboardCharacters.
        /// </summary>
        private Collection<string> _standardKeyboardCharactersLayout;

        #endregion

        #region Accessors

        /// <summary>
        /// Gets or sets instruction.
        /// </summary>
        [DataMember]
        public Instruction Instruction
        {
            // This property is a [DataMember], so it is serialized and crosses the
            // service boundary. Receivers see the Instruction that was sent.
            get { return _instruction; }
            set { _instruction = value; }
        }

        /// <summary>
        /// Gets or sets Rows for Standard Keyboards.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        [DataMember]
        public Collection<string> StandardKeyboardRowsLayout
        {
            // The name says rows, while the backing field says characters. Each string is one
            // entry of the keyboard layout, and their order is kept on the wire.
            get { return _standardKeyboardCharactersLayout; }
            set { _standardKeyboardCharactersLayout = value; }
        }

        #endregion

        #region Constructor / Destructor

        /// <summary>
        /// Initializes a new instance of the ActivityMysteryPhrase class.
        /// </summary>
        public ActivityMysteryPhrase()
        {
            _instruction = new Instruction();
            // Both members start non-null for instances built in code. Both are
            // part of the data contract.
            _standardKeyboardCharactersLayout = new Collection<string>();
        }

        #endregion
    }
}
