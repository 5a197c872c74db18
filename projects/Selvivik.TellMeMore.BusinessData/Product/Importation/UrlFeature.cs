namespace Selvivik.TellMeMore.BusinessData.Product.Importation
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Xml.Serialization;
    /// <summary>
    /// Features that also have an attribute containing an URL
    /// </summary>
    [Serializable()]
    public class UrlFeature
    {
        #region Private fields
        string _url;
        UrlFeatureType _urlFeatureType;
        #endregion

        #region public properties

        /// <summary>
        /// Type of UrlFeature
        /// </summary>
        [XmlAttribute(AttributeName = "type")]
        public UrlFeatureType TypeOfUrlFeature
        {
            get
            {
                return _urlFeatureType;
            }
            set
            {
                _urlFeatureType = value;
            }
        }

        /// <summary>
        /// Url for the feature
        /// </summary>
        [XmlAttribute(AttributeName = "url")]
        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings",
            Justification = "Must be strings to be serialized")]
        public string Url
        {
            get
            {
                return _url;
            }
            set
            {
                _url = value;
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Default for Serialization
        /// </summary>
        UrlFeature()
        {
            // Private, so only the serializer uses it; the Url stays null.
            _urlFeatureType = UrlFeatureType.Undefined;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="typeOfUrlFeature">Url Feature Type</param>
        /// <param name="url">Url of the feature</param>
        [SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings",
            Justification = "Must be strings to be serialized")]
        public UrlFeature(UrlFeatureType typeOfUrlFeature, string url)
        {
            // The Url is stored as given and is not checked as a URI.
            this._url = url;
            this._urlFeatureType = typeOfUrlFeature;
        }
        #endregion
    }
}
