namespace Selvivik.TellMeMore.BusinessData.Content.MediumWordAssociation
{
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Serialization;
    using Selvivik.TellMeMore.BusinessData.Content.Global;
    using Selvivik.TellMeMore.Types;
    
    /// <summary>
    /// Represents a sub activity of MediumWordAssociation type.
    /// </summary>
    [DataContract]
    public class SubActivityMediumWordAssociation : SubActivity
    {
        #region Fields

        /// <summary>
        /// Represents a medium.
        /// </summary>
        private Medium _medium;

        /// <summary>
        /// Represents an array of sentences.
        /// </summary>
        private Collection<Sentence> _words;

        #endregion

        #region Accessors

        /// <summary>
        /// Gets or sets medium.
        /// </summary>
        [DataMember]
        public Medium Medium
        {
            // Setting this property replaces the Medium created in the constructor. Nothing here
            // rejects null.
            get { return _medium; }
            set { _medium = value; }
        }

        /// <summary>
        /// Gets or sets Words.
        /// </summary>
        [DataMember]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        public Collection<Sentence> Words
        {
            // The whole collection can be swapped, so the setter is public and the contract can
            // assign it. A caller can assign null here, and the getter then returns null.
            get { return _words; }
            set { _words = value; }
        }

        #endregion

        #region Constructor / Destructor

        /// <summary>
        /// Initializes a new instance of the SubActivityMediumWordAssociation class.
        /// </summary>
        public SubActivityMediumWordAssociation()
            : base()
        {
            _medium = new Medium();
            // Starts empty rather than null, so locally built instances can call Add straight
            // away. Deserialized instances get whatever the message holds, because constructors
            // are skipped.
            _words = new Collection<Sentence>();
        }

        #endregion
    }
}
