namespace Selvivik.TellMeMore.BusinessData.Product.Importation
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Xml.Serialization;

    using Selvivik.Types;

    /// <summary>
    /// one level
    /// </summary>
    [Serializable]
    public class ProductLevel
    {
        #region private fields
        string _id;
        LocalizedTextDictionary _titles;
        string _description;
        #endregion

        #region Public Properties

        /// <summary>
        /// The id of the level
        /// </summary>
        [XmlAttribute("id")]
        public string Id
        {
            get
            {
                return this._id;
            }
            set
            {
                this._id = value;
            }
        }
      
        /// <summary>
        /// title in a user defined language
        /// is Englsih for the insallation setup
        /// </summary>
        [XmlAttribute("lanDescriptionKey")]
        public string Description
        {
            // The "lanDescriptionKey" attribute holds a key, despite the name Description.
            get
            {
                return this._description;
            }
            set
            {
                this._description = value;
            }
        }

        /// <summary>
        /// Each level can hold titles in several languages.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", 
            Justification = "Required for Serialization")]
        [XmlElement("titles")]
        public LocalizedTextDictionary Titles
        {
            get { return this._titles; }
            set { this._titles = value; }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Default empty constructo
        /// </summary>
        public ProductLevel()
        {
        }
        
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="id"></param>
        public ProductLevel(string id)
        {
            this._id = id;
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="id"></param>
        /// <param name="descriptionId"></param>
        public ProductLevel(string id, string descriptionId)
        {
            this._id = id;
            // The second argument goes into Description.
            this._description = descriptionId;
        }
        #endregion
    }
}
