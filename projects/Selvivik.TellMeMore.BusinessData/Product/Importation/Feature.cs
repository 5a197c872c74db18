namespace Selvivik.TellMeMore.BusinessData.Product.Importation
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// The feature class defines
    /// a feature
    /// </summary>
    [Serializable()]
    public class Feature
    {
        #region Private fields
        FeatureType _typeOfFeature;
        #endregion

        #region Public properties

        /// <summary>
        /// Type of feature
        /// </summary>
        [XmlAttribute("type")]
        public FeatureType TypeOfFeature
        {
            get
            {
                return this._typeOfFeature;
            }
            set
            {
                this._typeOfFeature = value;
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Default for Serialization
        /// </summary>
        Feature()
        {
            // The serializer calls this private constructor, which gives Undefined when "type" is
            // missing.
            this._typeOfFeature = FeatureType.Undefined;
        }
       
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="typeOfFeature"></param>
        public Feature(FeatureType typeOfFeature)
        {
            // This goes through the property setter, which does nothing beyond storing the value.
            TypeOfFeature = typeOfFeature;
        }

        #endregion
    }
}
