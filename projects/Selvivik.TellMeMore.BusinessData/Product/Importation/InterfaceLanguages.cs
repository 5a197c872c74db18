/*
 * Groups a product's interface languages with the id of its default language. These serialize as a
 * defaultLanguageId attribute followed by one language element per entry, with no wrapping
 * element. Both constructors start with an empty list, so Languages is null only if a caller
 * assigns null.
 */
namespace Selvivik.TellMeMore.BusinessData.Product.Importation
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Xml.Serialization;
    using System.Collections.ObjectModel;

    /// <summary>
    /// collection of interface language.
    /// </summary>
    [Serializable()]
    public class InterfaceLanguages
    {
        #region Private Fields;
        /// <summary>
        /// default interface Language
        /// </summary>
        string _defaultLanguageId;
        Collection<InterfaceLanguage> _languages;
        #endregion

        #region Public Properties

         /// <summary>
        /// Default language id for the product
        /// </summary>
        [XmlAttribute("defaultLanguageId")]
        public string DefaultLanguageId
        {
            get { return this._defaultLanguageId; }
            set { this._defaultLanguageId = value; }
        }

        /// <summary>
        /// List of interface languages
        /// </summary>
        [XmlElement("language")]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly",
             Justification = "Necessary for Serialization")]     
        public Collection<InterfaceLanguage> Languages
        {
            get { return this._languages; }
            set { this._languages = value; }
        }
        #endregion
        
        #region Constructors
        /// <summary>
        /// default constructor
        /// </summary>
        public InterfaceLanguages()
        {
            // The default language id stays null here. A missing defaultLanguageId attribute on
            // read also leaves it null, and a null id is left out when writing.
            this._languages = new Collection<InterfaceLanguage>();
        }
        
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="defaultLanguageId"></param>
        public InterfaceLanguages(string defaultLanguageId)
        {
            // Keeps the id as given, without checking that any entry later added to Languages has
            // that LanguageId.
            this._defaultLanguageId = defaultLanguageId;
            this._languages = new Collection<InterfaceLanguage>();
        }
        #endregion
       
    }
}
