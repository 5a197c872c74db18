namespace Selvivik.TellMeMore.BusinessData.Product.Importation
{
    using System;
    using System.Xml;
    using System.Xml.Serialization;

    using Selvivik.Types;

    /// <summary>
    /// Product Information
    /// </summary>
    [Serializable]
    public class ProductInformation
    {
        #region Private Fields
        /// <summary>
        /// These are kept and serialized as plain XML attributes.
        /// </summary>
        private string _activationKey;
        private string _licenseKey;
        private string _name;
        private SetUp _setup;
        private string _activationServer;
        /// <summary>
        /// A missing attribute reads as false.
        /// </summary>
        private bool _requiresGuarantee;
        #endregion

        #region Public Properties
        /// <summary>
        /// Activation Key
        /// </summary>
        [XmlAttribute(AttributeName = "activationKey")]
        public string ActivationKey
        {
            get { return this._activationKey; }
            set { this._activationKey = value; }
        }

        /// <summary>
        /// License Key
        /// </summary>
        [XmlAttribute(AttributeName = "licenseKey")]
        public string LicenseKey
        {
            get { return this._licenseKey; }
            set { this._licenseKey = value; }
        }
        
        /// <summary>
        /// Activation Server
        /// </summary>
        [XmlAttribute(AttributeName = "activationServer")]
        public string ActivationServer
        {
            get { return this._activationServer; }
            set { this._activationServer = value; }
        }

        /// <summary>
        /// Product Name
        /// </summary>
        [XmlAttribute(AttributeName = "name")]
        public string Name
        {
            get { return this._name; }
            set { this._name = value; }
        }

        /// <summary>
        ///  Setup Information
        /// </summary>
        [XmlElement(ElementName = "setup", IsNullable = false)]
        public SetUp SetUpInformation
        {
            get { return this._setup;}
            set { this._setup = value;} 
        }

        /// <summary>
        /// Requires Guarantee
        /// </summary>
        [XmlAttribute(AttributeName = "requiresGuarantee")]
        public bool RequiresGuarantee
        {
            get { return this._requiresGuarantee; }
            set { this._requiresGuarantee = value; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// empty constructor
        /// </summary>
        public ProductInformation() { }
      
        /// <summary>
        /// Constructor that initializes the name and
        /// create a new sub-class.
        /// </summary>
        /// <param name="name">Name of the product</param>
        public ProductInformation(string name)
        {
            this._name = name;
            // A SetUp built with the parameterless constructor has Undefined as its default mode
            // and skips the check the full constructor makes.
            this._setup = new SetUp();
        }
        
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name">Product Name</param>
        /// <param name="setup">Setup values</param>
        public ProductInformation(string name, SetUp setup)
        {
            this._name = name;
            // Setup may be null here; the "setup" element is then left out.
            this._setup = setup;
        }
        #endregion

    }
}
