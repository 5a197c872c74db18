/*
 * Describes one interface language of a product: its id, a LanPath, an optional custom LanPath, a
 * fallback language id and an active flag, each mapped to an XML attribute. The class has no
 * Serializable attribute, but XmlSerializer only needs the public parameterless constructor and
 * the public properties. The constructors differ in what they default. The empty one sets all
 * strings to empty and active to false, the four-argument one sets active to false, and only the
 * five-argument one takes active from the caller.
 */
namespace Selvivik.TellMeMore.BusinessData.Product.Importation
{
    using System.Xml.Serialization;

    /// <summary>
    /// Interface Languages
    /// </summary>
    public class InterfaceLanguage
    {
        #region private fields
        private string _languageId;
        private string _lanPath;
        private string _customLanPath;
        private string _fallbackLanguage;
        public bool _active;	
        #endregion
      
        #region public Properties

        /// <summary>
        /// Language Id
        /// </summary>
        [XmlAttribute( AttributeName = "languageId" )]    
        public string LanguageId 
        {
            get{return this._languageId;}
            set{this._languageId = value;}							
        }
      
       /// <summary>
        /// Path to the Lan files for the language
        /// </summary>
        [XmlAttribute( AttributeName = "lanPath" )]    
        public string LanPath 
        {
            get{return this._lanPath;}
            set{this._lanPath = value;}							
        }
      
        /// <summary>
        /// Custimized Lang Path
        /// </summary>
        [XmlAttribute("customLanPath")]
        public string CustomLanPath
        {
            get { return this._customLanPath; }
            set { this._customLanPath = value; }
        }

        /// <summary>
        /// Fall back language
        /// </summary>
        [XmlAttribute( AttributeName = "fallbackLanguage" )]    
        public string FallbackLanguage 
        {
            get{return this._fallbackLanguage;}
            set{this._fallbackLanguage = value;}							
        }

        /// <summary>
        /// Written as active="true" or active="false". When the attribute is missing on read, the
        /// value stays false, as the parameterless constructor set it.
        /// </summary>
        [XmlAttribute(AttributeName = "active")]
        public bool Active
        {
            get { return this._active; }
            set { this._active = value; }
        }
	          
        #endregion
       
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public InterfaceLanguage()
        {
            // Strings start empty rather than null. XmlSerializer leaves out a null string
            // attribute, so an object built here writes all four attributes, each with an empty
            // value.
            this._languageId = string.Empty;
            this._customLanPath = string.Empty;
            this._lanPath = string.Empty;
            this._fallbackLanguage = string.Empty;
            this._active = false;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public InterfaceLanguage(string languageId,
                                 string lanPath,
                                 string customLanPath,
            string fallbackLanguage)
        {
            // Arguments are stored without checks, so a null argument drops that attribute from
            // the serialized output. Active starts false.
            _languageId = languageId;
            _customLanPath = customLanPath;
            _lanPath = lanPath;
            _fallbackLanguage = fallbackLanguage;
            this._active = false;
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="languageId"></param>
        /// <param name="lanPath"></param>
        /// <param name="customLanPath"></param>
        /// <param name="fallbackLanguage"></param>
        /// <param name="active"></param>
        public InterfaceLanguage(string languageId,
                                 string lanPath,
                                 string customLanPath,
                                 string fallbackLanguage,
                                 bool active)
        {
            // Same as the four-argument form, but the active flag comes from the caller.
            _languageId = languageId;
            _customLanPath = customLanPath;
            _lanPath = lanPath;
            _fallbackLanguage = fallbackLanguage;
            this._active = active;
        }
        #endregion
    }
}
