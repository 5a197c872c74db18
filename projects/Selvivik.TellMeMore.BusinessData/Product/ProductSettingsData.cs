namespace Selvivik.TellMeMore.BusinessData.Product
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    using Selvivik.Types;

    /// <summary>
    /// Gets or sets the settings related to the Product
    /// <summary>
    [Serializable]
    public class ProductSettingsData
    {
        #region Fields

        /// <summary>
        /// This class is read from XML by XmlSerializer. Properties marked XmlAttribute map to
        /// attributes. Other public read/write properties without XmlIgnore map to child elements
        /// named after the property. A missing attribute or element leaves the field at its
        /// default: false, zero or null.
        /// </summary>
        private string _courseName;
        private bool _freeModeIsAvailable;
        private bool _guidedModeIsAvailable;
        private int _maximumProficiencyTestAttempt;
        private bool _mustActivate;
        private string _productName;
        /// <summary>
        /// These four flags are kept per SelvivikId rather than as one boolean. They stay null
        /// until they are assigned or deserialized.
        /// </summary>
        private SerializableDictionary<SelvivikId, bool> _showEuroNews;
        private SerializableDictionary<SelvivikId, bool> _showLevelTest;
        private SerializableDictionary<SelvivikId, bool> _showProficiencyTest;
        private SerializableDictionary<SelvivikId, bool> _showProgressionTest;
        private bool _showSynthesis;
        private bool _showOnlineRegistration;
        /// <summary>
        /// The ServerUrl and ActivationServerUrl properties both read and write this one field, so
        /// setting either one changes the other.
        /// </summary>
        private Uri _serverUrl;
        private int _contentVersion;
        private bool _enableDiscoveryMode;
        private bool _showLiveSupport;
        private bool _showPdaExport;
        private bool _showAudioExport;
        private bool _showLibraryGrammar;
        private bool _showLibraryGlossary;
        private bool _showLibraryConjugatedVerbs;
        private bool _showLibraryCulture;
        private bool _showLibraryMaps;
        private bool _showOptions;
        private bool _showOnlineFaqs;
        /// <summary>
        /// The URLs are kept as strings here, unlike ProductSettings, and nothing checks that they
        /// are well formed.
        /// </summary>
        private string _onlineFaqsUrl;
        private bool _showInternetSite;
        private string _internetSiteUrl;
        private bool _showUpdateSite;
        private string _updateUrl;
        private bool _showOnlineStore;

        /// <summary>
        /// Gets or sets the ProductName
        /// <summary>
        [DataMember]
        [XmlAttribute(AttributeName = "code")]
        public string ProductName
        {
            // The value is read from the "code" attribute of the XML, not from an element called
            // productName.
            get { return _productName; }
            set { _productName = value; }
        }
        
        /// <summary>
        /// Gets or sets the ContentVersion
        /// <summary>
        [DataMember]
        [XmlAttribute(AttributeName = "contentVersion")]
        public int ContentVersion
        {
            // A missing contentVersion attribute reads as 0.
            get { return _contentVersion; }
            set { _contentVersion = value; }
        }

        /// <summary>
        /// Gets or sets the FreeModeIsAvailable
        /// <summary>
        [XmlAttribute(AttributeName = "freeModeAvailable")]
        [DataMember]
        public bool FreeModeIsAvailable
        {
            get { return _freeModeIsAvailable; }
            set { _freeModeIsAvailable = value; }
        }

        /// <summary>
        /// Gets or sets the GuidedModeIsAvailable
        /// <summary>
        [XmlAttribute(AttributeName = "guidedModeAvailable")]
        [DataMember]
        public bool GuidedModeIsAvailable
        {
            get { return _guidedModeIsAvailable; }
            set { _guidedModeIsAvailable = value; }
        }

        /// <summary>
        /// Gets or sets the MaximumProficiencyTestAttempt
        /// <summary>
        [DataMember]
        [XmlAttribute(AttributeName = "maximumProficiencyTestAttempt")]
        public int MaximumProficiencyTestAttempt
        {
            // A missing attribute reads as zero attempts.
            get { return _maximumProficiencyTestAttempt; }
            set { _maximumProficiencyTestAttempt = value; }
        }

        /// <summary>
        /// Gets or sets the MustActivate
        /// <summary>
        [DataMember]
        [XmlAttribute(AttributeName = "requiresActivation")]
        public bool MustActivate
        {
            // The XML attribute is named requiresActivation, which matches
            // FeatureType.RequiresActivation.
            get { return _mustActivate; }
            set { _mustActivate = value; }
        }

        /// <summary>
        /// Gets or sets the ShowEuroNews
        /// <summary>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Necessary for Serialization")]
        [DataMember]
        public SerializableDictionary<SelvivikId, bool> ShowEuroNews
        {
            // This has no XML attribute mapping, so XmlSerializer writes it as a child element,
            // and SerializableDictionary handles its own format.
            get { return _showEuroNews; }
            set { _showEuroNews = value; }
        }

        /// <summary>
        /// Gets or sets the ShowLevelTest
        /// <summary>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Necessary for Serialization")]
        [DataMember]
        public SerializableDictionary<SelvivikId, bool> ShowLevelTest
        {
            get { return _showLevelTest; }
            set { _showLevelTest = value; }
        }

        /// <summary>
        /// Gets or sets the ShowOnlineRegistration
        /// <summary>
        [XmlAttribute(AttributeName = "showOnlineRegistration")]
        [DataMember]
        public bool ShowOnlineRegistration
        {
            get { return _showOnlineRegistration; }
            set { _showOnlineRegistration = value; }
        }

        /// <summary>
        /// Gets or sets the ShowProficiencyTest
        /// <summary>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Necessary for Serialization")]
        [DataMember]
        public SerializableDictionary<SelvivikId, bool> ShowProficiencyTest
        {
            get { return _showProficiencyTest; }
            set { _showProficiencyTest = value; }
        }

        /// <summary>
        /// Gets or sets the ShowProgressionTest
        /// <summary>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Necessary for Serialization")]
        [DataMember]
        public SerializableDictionary<SelvivikId, bool> ShowProgressionTest
        {
            get { return _showProgressionTest; }
            set { _showProgressionTest = value; }
        }

        /// <summary>
        /// Gets or sets the ShowSynthesis
        /// <summary>
        [XmlAttribute(AttributeName = "showSynthesis")]
        [DataMember]
        public bool ShowSynthesis
        {
            get { return _showSynthesis; }
            set { _showSynthesis = value; }
        }

        /// <summary>
        /// Gets or sets the EnableDiscoveryMode
        /// <summary>
        [XmlAttribute(AttributeName = "enableDiscoveryMode")]
        [DataMember]
        public bool EnableDiscoveryMode
        {
            get { return _enableDiscoveryMode; }
            set { _enableDiscoveryMode = value; }
        }

        #region Internal

        /// <summary>
        /// Gets or sets the CourseName
        /// <summary>
        [XmlElement(ElementName = "productNames", IsNullable = false)]
        [DataMember]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        public string CourseName
        {
            // Despite the element name productNames, this holds a single string. The element is
            // never written out as xsi:nil when the value is null.
            get { return _courseName; }
            set { _courseName = value; }
        }
        
        /// <summary>
        /// Gets or sets the ServerUrl
        /// <summary>
        [XmlIgnore]
        public Uri ServerUrl
        {
            // XmlSerializer cannot build a Uri, because Uri has no parameterless constructor. This
            // property is therefore ignored, and ActivationServerUrl carries the value as a
            // string.
            get { return _serverUrl; }
            set { _serverUrl = value; }
        }

        /// <summary>
        /// Gets or sets the ActivationServerUrl
        /// <summary>
        [DataMember]
        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings", Justification = "Must be strings to be serialized")]
        [XmlElement(ElementName = "activationServerUrl")]
        public string ActivationServerUrl
        {
            // The getter returns null while the server URL is unset, including when the object
            // is serialized before it is set.
            get { return _serverUrl == null ? null : _serverUrl.AbsoluteUri; }
            // The Uri constructor throws on a null, relative or malformed string, so a bad
            // activationServerUrl element fails the whole deserialization.
            set { _serverUrl = new Uri(value); }
        }

        /// <summary>
        /// Gets or sets the ShowLiveSupport
        /// <summary>
        public bool ShowLiveSupport
        {
            // This and the properties below have no XML attribute, so each is read from a child
            // element with the same name as the property.
            get { return _showLiveSupport; }
            set { _showLiveSupport = value; }
        }

        /// <summary>
        /// Gets or sets the ShowPdaExport
        /// <summary>
        public bool ShowPdaExport
        {
            get { return _showPdaExport; }
            set { _showPdaExport = value; }
        }

        /// <summary>
        /// Gets or sets the ShowAudioExport
        /// <summary>
        public bool ShowAudioExport
        {
            get { return _showAudioExport; }
            set { _showAudioExport = value; }
        }

        /// <summary>
        /// Gets or sets the ShowLibraryGrammar
        /// <summary>
        public bool ShowLibraryGrammar
        {
            get { return _showLibraryGrammar; }
            set { _showLibraryGrammar = value; }
        }

        /// <summary>
        /// Gets or sets the ShowLibraryGlossary
        /// <summary>
        public bool ShowLibraryGlossary
        {
            get { return _showLibraryGlossary; }
            set { _showLibraryGlossary = value; }
        }

        /// <summary>
        /// Gets or sets the ShowLibraryConjugatedVerbs
        /// <summary>
        public bool ShowLibraryConjugatedVerbs
        {
            get { return _showLibraryConjugatedVerbs; }
            set { _showLibraryConjugatedVerbs = value; }
        }

        /// <summary>
        /// Gets or sets the ShowLibraryCulture
        /// <summary>
        public bool ShowLibraryCulture
        {
            get { return _showLibraryCulture; }
            set { _showLibraryCulture = value; }
        }

        /// <summary>
        /// Gets or sets the ShowLibraryMaps
        /// <summary>
        public bool ShowLibraryMaps
        {
            get { return _showLibraryMaps; }
            set { _showLibraryMaps = value; }
        }

        /// <summary>
        /// Gets or sets the ShowOptions
        /// <summary>
        public bool ShowOptions
        {
            get { return _showOptions; }
            set { _showOptions = value; }
        }

        /// <summary>
        /// Gets or sets the ShowOnlineFaqs
        /// <summary>
        public bool ShowOnlineFaqs
        {
            get { return _showOnlineFaqs; }
            set { _showOnlineFaqs = value; }
        }

        /// <summary>
        /// Gets or sets the OnlineFaqsUrl
        /// <summary>
        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings", Justification = "Must be strings to be serialized")]
        public string OnlineFaqsUrl
        {
            get { return _onlineFaqsUrl; }
            set { _onlineFaqsUrl = value; }
        }

        /// <summary>
        /// Gets or sets the ShowInternetSite
        /// <summary>
        public bool ShowInternetSite
        {
            get { return _showInternetSite; }
            set { _showInternetSite = value; }
        }

        /// <summary>
        /// Gets or sets the InternetSiteUrl
        /// <summary>
        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings", Justification = "Must be strings to be serialized")]
        public string InternetSiteUrl
        {
            get { return _internetSiteUrl; }
            set { _internetSiteUrl = value; }
        }

        /// <summary>
        /// Gets or sets the ShowUpdateSite
        /// <summary>
        public bool ShowUpdateSite
        {
            get { return _showUpdateSite; }
            set { _showUpdateSite = value; }
        }

        /// <summary>
        /// Gets or sets the UpdateUrl
        /// <summary>
        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings", Justification = "Must be strings to be serialized")]
        public string UpdateUrl
        {
            get { return _updateUrl; }
            set { _updateUrl = value; }
        }

        /// <summary>
        /// Gets or sets the ShowOnlineStore
        /// <summary>
        public bool ShowOnlineStore
        {
            get { return _showOnlineStore; }
            set { _showOnlineStore = value; }
        }

        #endregion
        #endregion
    }
}
