namespace Selvivik.TellMeMore.BusinessData.Content.MediumWordAssociationWithReco
{
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Serialization;
    using Selvivik.TellMeMore.BusinessData.Content.Global;
    using Selvivik.TellMeMore.BusinessData.Content.MediumWordAssociation;

    /// <summary>
    /// Represents a sub activity of MediumWordAssociationWithReco type.
    /// </summary>
    [DataContract]
    public class SubActivityMediumWordAssociationWithReco : SubActivityMediumWordAssociation
    {
        #region Fields

        /// <summary>
        /// Represents a collection of sentences with article.
        /// </summary>
        private Collection<Sentence> _wordsWithArticle;

        #endregion

        #region Constructor / Destructor

        /// <summary>
        /// Initializes a new instance of the SubActivityMediumWordAssociationWithReco class.
        /// </summary>
        public SubActivityMediumWordAssociationWithReco()
            : base()
        {
            // The base constructor runs first, so Medium and Words already exist when this
            // collection is created. Like them, it is not recreated on deserialization.
            _wordsWithArticle = new Collection<Sentence>();
        }
        #endregion
        
        #region Accessors

        /// <summary>
        /// Gets or sets WordsWithArticle.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        [DataMember]
        public Collection<Sentence> WordsWithArticle
        {
            // Serialized alongside the inherited Words. Nothing here ties the two collections to
            // the same count or order.
            get { return _wordsWithArticle; }
            set { _wordsWithArticle = value; }
        }

        #endregion
    }
}
