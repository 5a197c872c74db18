namespace Selvivik.TellMeMore.BusinessData.Product.Importation
{
    using System;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Xml.Serialization;
    /// <summary>
    /// Feature that can have different values for each language set
    /// and that can have exceptions for specific languages
    /// </summary>
    // These features can have exceptions
    [Serializable()]
    public class LocalizedFeature
    {
        # region Private Fields
        /// <summary>
        /// Nested features can carry their own exclusions.
        /// </summary>
        LocalizedFeatureType _typeOfLocalizableFeature;
        bool _featureValue;
        Collection<string> _exclusions;
        #endregion
        
        #region Public Properties
        /// <summary>
        /// Type of feature
        /// </summary>
        [XmlAttribute(AttributeName = "type")]
        public LocalizedFeatureType TypeOfLocalizableFeature
        {
            get { return this._typeOfLocalizableFeature; }
            set { this._typeOfLocalizableFeature = value; }
        }
      
        /// <summary>
        /// Indicates if a feature is enabled for the specified language(s)
        /// </summary>
        [XmlAttribute(AttributeName = "enable")]
        public bool Enable
        {
            get { return this._featureValue; }
            set { this._featureValue = value; }
        }

        /// <summary>
        /// List of exclusion fields(by language id a.k.a. LanID)
        /// </summary>
        [XmlArray(ElementName = "exclusions")]
        [XmlArrayItem(ElementName = "exclusion")]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly",
            Justification = "Necessary for Serialization")]
        public Collection<string> Exclusions
        {
            get { return this._exclusions; }
            set { this._exclusions = value; }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        LocalizedFeature()
        {
            // Enable is not set here, so after deserialization a missing "enable" attribute reads
            // as false, not true.
            this._typeOfLocalizableFeature = LocalizedFeatureType.Undefined;
        }

        /// <summary>
        /// Enable is default to true
        /// </summary>
        /// <param name="typeOfLocalizableFeature">Type of localizable feature (as declared in Enumerations.LocalizableFeatureType)</param>
        public LocalizedFeature(LocalizedFeatureType typeOfLocalizableFeature)
        {
            this._typeOfLocalizableFeature = typeOfLocalizableFeature;
            // This defaults to true, unlike the parameterless constructor, which leaves it false.
            this._featureValue = true; // default
        }

        /// <summary>
        /// Specify exclusion(s)
        /// </summary>
        /// <param name="typeOfLocalizableFeature">Type of localizable feature (as declared in Enumerations.LocalizableFeatureType)</param>
        /// <param name="exclusions">List of exclusions for the specified feature</param>
        public LocalizedFeature(LocalizedFeatureType typeOfLocalizableFeature, Collection<string> exclusions)
        {
            this._typeOfLocalizableFeature = typeOfLocalizableFeature;
            this._featureValue = true; //default
            // The collection is stored by reference, so changes the caller makes later show up
            // here.
            this._exclusions = exclusions;
        }
        
        /// <summary>
        /// Specify the value of any localizable feature
        /// </summary>
        /// <param name="typeOfFeature">Type of feature (as declared in Enumerations.LocalizableFeatureType)</param>
        /// <param name="value">value of the feature (shoud be the same for all languages except exclusions)</param>
        public LocalizedFeature(LocalizedFeatureType typeOfFeature, bool value)
        {
            this._typeOfLocalizableFeature = typeOfFeature;
            // Exclusions stay null with this overload.
            this._featureValue = value;
        }
    
        #endregion
     }
}
