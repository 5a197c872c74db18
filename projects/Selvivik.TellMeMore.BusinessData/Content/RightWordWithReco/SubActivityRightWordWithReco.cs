namespace Selvivik.TellMeMore.BusinessData.Content.RightWordWithReco
{
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Serialization;
    using Selvivik.TellMeMore.BusinessData.Content.RightWord;
    
    /// <summary>
    /// Represents a sub activity of RightWordWithReco type.
    /// </summary>
    [DataContract]
    public class SubActivityRightWordWithReco : SubActivityRightWord
    {
        #region Fields

        /// <summary>
        /// Represents an array of transcriptions.
        /// </summary>
        private Collection<string> _transcriptions;

        #endregion

        #region Constructor / Destructor

        /// <summary>
        /// Initializes a new instance of the SubActivityRightWordWithReco class.
        /// </summary>
        public SubActivityRightWordWithReco()
            : base()
        {
            // The base constructor runs first, so Words, LeftPart and RightPart exist before this
            // collection is created.
            _transcriptions = new Collection<string>();
        }
        #endregion

        #region Accessors

        /// <summary>
        /// Gets or sets the transcriptions.
        /// </summary>
        [DataMember]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        public Collection<string> Transcriptions
        {
            // Serialized as a string list. Its entries are not linked by count or order to Words.
            get { return _transcriptions; }
            set { _transcriptions = value; }
        }

        #endregion
    }
}
