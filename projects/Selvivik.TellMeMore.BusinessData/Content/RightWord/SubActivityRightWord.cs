namespace Selvivik.TellMeMore.BusinessData.Content.RightWord
{
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Serialization;
    using Selvivik.TellMeMore.BusinessData.Content.Global;
    
    /// <summary>
    /// Represents a sub activity of RightWord type.
    /// </summary>
    [DataContract]
    public class SubActivityRightWord : SubActivity
    {
        #region Fields

        /// <summary>
        /// Represents the words.
        /// </summary>
        private Collection<Sentence> _words;

        /// <summary>
        /// Represents the left part of the sentence.
        /// </summary>
        private Sentence _leftPart;

        /// <summary>
        /// Represents the right part of the sentence.
        /// </summary>
        private Sentence _rightPart;

        #endregion

        #region Accessors

        /// <summary>
        /// Gets or sets the Words.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        [DataMember]
        public Collection<Sentence> Words
        {
            get { return _words; }
            // This is the list of candidate words. Nothing here marks which one is correct or
            // limits how many there are.
            set { _words = value; }
        }

        /// <summary>
        /// Gets or sets the left part of the sentence.
        /// </summary>
        [DataMember]
        public Sentence LeftPart 
        {
            get { return _leftPart; }
            // LeftPart and RightPart surround the word to be placed. Either one can be an empty
            // Sentence.
            set { _leftPart = value; }
        }

        /// <summary>
        /// Gets or sets the right part of the sentence.
        /// </summary>
        [DataMember]
        public Sentence RightPart 
        {
            get { return _rightPart; }
            set { _rightPart = value; }
        }

        #endregion

        #region Constructor / Destructor

        /// <summary>
        /// Initializes a new instance of the SubActivityRightWord class.
        /// </summary>
        public SubActivityRightWord()
            : base()
        {
            _words = new Collection<Sentence>();
            _leftPart = new Sentence();
            // All three members start non-null for instances built in code.
            _rightPart = new Sentence();
        }
        #endregion
    }
}
