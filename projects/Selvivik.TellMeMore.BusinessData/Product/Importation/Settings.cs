/*
 * Holds the whole configuration of one product generation as the settings element under
 * productGeneration. Target and content version are attributes; directories, files, product
 * information, the proficiency test limit, three feature lists, interface languages and discipline
 * descriptions are child elements. No constructor creates the child objects or lists, so each
 * stays null until deserialization or a caller fills it. The three constructors differ only in how
 * target and content version start.
 */
namespace Selvivik.TellMeMore.BusinessData.Product.Importation
{
    using System;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Xml.Serialization;
    /// <summary>
    /// Settings of the genearation
    /// </summary>
    [Serializable]    
    public class Settings
    {
        #region private fields
        /// <summary>
        /// Nested objects whose elements are marked IsNullable false, so a null value is left out
        /// of the XML rather than written as nil.
        /// </summary>
        Directories _directories;
        Files _files;
        ProductInformation _productInformation; 
        /// <summary>
        /// Serialized as an element rather than an attribute. It is zero when the element is
        /// missing, since no constructor sets it.
        /// </summary>
        int _maximumProficiencyTestAttempt;                
        ProductTarget _productTarget;
        int _contentVersion;
        /// <summary>
        /// The three feature lists use the default nullability of XmlArray. A null list is omitted,
        /// while an empty list is written as an empty wrapper element.
        /// </summary>
        Collection<Feature> _features;
        Collection<UrlFeature> _urlFeatures;
        Collection<LocalizedFeature> _localizedFeatures;
        /// <summary>
        /// Serialized under the interfaceLanguages element, which carries its default language id
        /// and its language entries.
        /// </summary>
        InterfaceLanguages _languages;
        /// <summary>
        /// Holds DisciplineDescription entries, written inside disciplinesDescriptions as one
        /// disciplineDescription element each. A null list is left out because of IsNullable false.
        /// </summary>
        Collection<DisciplineDescription> _disciplines;        
        #endregion

        #region public properties

        /// <summary>
        /// Product Target
        /// </summary>
        [XmlAttribute("target")]
        public ProductTarget ProductTarget
        {
                // Read and written as the target attribute using the ProductTarget member names.
                // An attribute value that matches no member makes deserialization fail.
                get{ return this._productTarget; }
                set { this._productTarget = value; }                
        }

       /// <summary>
       /// Content Version
       /// </summary> 
        [XmlAttribute("contentVersion")]
        public int ContentVersion
        {              
            // Zero unless it comes from the two-argument constructor, the setter or the
            // contentVersion attribute. Nothing in this class ties it to
            // ProductPackage.ContentVersion.
            get { return this._contentVersion; }
            set { this._contentVersion = value; }                
        }

        /// <summary>
        ///  Definition of the directories
        /// </summary>
         [XmlElement(ElementName="directories", IsNullable=false)]
        public Directories Directories
        {
            get
            {
                return this._directories;
            }
            set
            {
                this._directories = value;
            }
        }
    
        /// <summary>
        /// Definition of the Files
        /// </summary>
         [XmlElement(ElementName = "files", IsNullable = false)]   
        public Files Files
        {
            get
            {
                return this._files;
            }
            set
            {
                this._files = value;
            }
        }
     
        /// <summary>
        /// Product Information
        /// </summary>
         [XmlElement(ElementName = "productInformation", IsNullable =false)]
        public ProductInformation ProductInformation
        {
            get
            {
                return this._productInformation;
            }
            set
            {
                this._productInformation = value;
            }
        }
      
        /// <summary>
        /// Maximum number of attempt at the proficiency test.
        /// </summary>
        [XmlElement(ElementName = "maximumProficiencyTestAttempt", IsNullable = false)]
        public int MaximumProficiencyTestAttempt
        {
            // No range check: zero or negative values are stored and written as given.
            get { return this._maximumProficiencyTestAttempt; }
            set { this._maximumProficiencyTestAttempt = value; }
        }
       
        /// <summary>
        /// List of features for this product
        /// </summary>
        [XmlArray(ElementName = "features")]
        [XmlArrayItem(ElementName = "feature")]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly",
            Justification = "Necessary for Serialization")]
        public Collection<Feature> Features
        {
            get
            {
                // Returns the stored list itself, so a caller that adds to it changes these
                // settings directly.
                return this._features;
            }
            set
            {
                this._features = value;
            }            
        }

        /// <summary>
        /// List of URL feature for this product
        /// </summary>
        [XmlArray(ElementName = "urlFeatures")]
        [XmlArrayItem(ElementName = "urlFeature")]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly",
            Justification = "Necessary for Serialization")]
        public Collection<UrlFeature> UrlFeatures
        {
            get
            {
                return this._urlFeatures;
            }
            set
            {
                this._urlFeatures = value;
            }
        }

        /// <summary>
        /// List of localizable features and exclusion
        /// </summary>
        [XmlArray(ElementName = "localizedFeatures")]
        [XmlArrayItem(ElementName = "localizedFeature")]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly",
            Justification = "Necessary for Serialization")]
        public Collection<LocalizedFeature> LocalizedFeatures
        {
            get
            {
                return this._localizedFeatures;
            }
            set
            {
                this._localizedFeatures = value;
            }
        }
       
        /// <summary>
        /// Interface languages of the product
        /// </summary>
        [XmlElement("interfaceLanguages", IsNullable=false)]
        public InterfaceLanguages InterfaceLanguages
        {
            get
            {
                return this._languages;
            }
            set
            {
                this._languages = value;
            }
        }

        /// <summary>
        /// List of description of disciplines
        /// </summary>
        [XmlArray(ElementName="disciplinesDescriptions", IsNullable=false)]
        [XmlArrayItem(ElementName="disciplineDescription")]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly",
            Justification = "Necessary for Serialization")]
        public Collection<DisciplineDescription> DisciplinesDescriptions
        {
            get
            {
                return this._disciplines;
            }
            set
            {
                this._disciplines = value;
            }
        }
        #endregion

        #region constructors

        /// <summary>
        /// Default empty constructor
        /// </summary>
        private Settings()
        {
            // Starts at Undefined and zero. When this object is filled from XML and the target or
            // contentVersion attribute is missing, these starting values remain.
            this._productTarget = ProductTarget.Undefined;
            this._contentVersion = 0;
        }
      
        /// <summary>
        /// Constructor that initializes the product target and content version
        /// </summary>
        /// <param name="target">Target of the setting</param>
        public Settings(ProductTarget target)
        {
            // Takes the target only. Content version starts at zero and every child object and
            // list stays null.
            this._productTarget = target;
            this._contentVersion = 0;
        }
        
        /// <summary>
        /// Constructor that initializes the product target and content version
        /// </summary>
        /// <param name="target">Target of the setting</param>
        /// <param name="contentVersion">content version of the product</param>
        public Settings(ProductTarget target,
                        int contentVersion)
        {
            // Neither argument is checked, so an Undefined target or a negative version is stored
            // as given.
            this._productTarget = target;
            this._contentVersion = contentVersion;
        }
       
        #endregion
     
    }
}
