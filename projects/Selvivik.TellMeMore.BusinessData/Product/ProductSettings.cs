namespace Selvivik.TellMeMore.BusinessData.Product
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Gets or sets the settings related to the Product
    /// </summary>
    public class ProductSettings
    {
        #region Fields

        /// <summary>
        /// This class has [DataMember] properties but no [DataContract] on the class.
        /// DataContractSerializer therefore treats it as a plain type and serializes every public
        /// read/write property, whether or not it is marked. The flags here are single booleans,
        /// where ProductSettingsData keys four of them by SelvivikId.
        /// </summary>
        private string _courseName;
        private bool _freeModeIsAvailable;
        private bool _guidedModeIsAvailable;
        /// <summary>
        /// The default of zero is kept as is; nothing here limits the range or rejects a negative
        /// count.
        /// </summary>
        private int _maximumProficiencyTestAttempt;
        private bool _mustActivate;
        private string _productName;
        private bool _showEuroNews;
        private bool _showLevelTest;
        private bool _showProficiencyTest;
        private bool _showProgressionTest;
        private bool _showSynthesis;
        private bool _showOnlineRegistration;
        /// <summary>
        /// The URLs here are held as Uri, while ProductSettingsData holds the same values as
        /// strings. Converting between the two must build a Uri, which throws on a malformed
        /// string.
        /// </summary>
        private Uri _serverUrl;
        /// <summary>
        /// The default of zero is used when no version is set.
        /// </summary>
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
        /// This URL may be null even when ShowOnlineFaqs is true, because the two are set
        /// independently.
        /// </summary>
        private Uri _onlineFaqsUrl;
        private bool _showOnlineStore;
        private bool _showInternetSite;
        /// <summary>
        /// This URL may be null even when ShowInternetSite is true, because nothing here ties the
        /// two together.
        /// </summary>
        private Uri _internetSiteUrl;
        private bool _showUpdateSite;
        /// <summary>
        /// This URL may be null even when ShowUpdateSite is true, because the two are set
        /// independently.
        /// </summary>
        private Uri _updateUrl;

        /// <summary>
        /// Gets or sets the CourseName
        /// <summary>
        [DataMember]
        public string CourseName
        {
            get { return _courseName; }
            set { _courseName = value; }
        }

        /// <summary>
        /// Gets or sets the FreeModeIsAvailable
        /// <summary>
        [DataMember]
        public bool FreeModeIsAvailable
        {
            get { return _freeModeIsAvailable; }
            set { _freeModeIsAvailable = value; }
        }

        /// <summary>
        /// Gets or sets the GuidedMode
        /// <summary>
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
        public int MaximumProficiencyTestAttempt
        {
            get { return _maximumProficiencyTestAttempt; }
            set { _maximumProficiencyTestAttempt = value; }
        }

        /// <summary>
        /// Gets or sets the MustActivate
        /// <summary>
        [DataMember]
        public bool MustActivate
        {
            get { return _mustActivate; }
            set { _mustActivate = value; }
        }

        /// <summary>
        /// Gets or sets the ProductName
        /// <summary>
        [DataMember]
        public string ProductName
        {
            get { return _productName; }
            set { _productName = value; }
        }

        /// <summary>
        /// Gets or sets the ShowEuroNews
        /// <summary>
        [DataMember]
        public bool ShowEuroNews
        {
            get { return _showEuroNews; }
            set { _showEuroNews = value; }
        }

        /// <summary>
        /// Gets or sets the ShowLevelTest
        /// <summary>
        [DataMember]
        public bool ShowLevelTest
        {
            get { return _showLevelTest; }
            set { _showLevelTest = value; }
        }

        /// <summary>
        /// Gets or sets the ShowOnlineRegistration
        /// <summary>
        [DataMember]
        public bool ShowOnlineRegistration
        {
            get { return _showOnlineRegistration; }
            set { _showOnlineRegistration = value; }
        }

        /// <summary>
        /// Gets or sets the ShowProficiencyTest
        /// <summary>
        [DataMember]
        public bool ShowProficiencyTest
        {
            get { return _showProficiencyTest; }
            set { _showProficiencyTest = value; }
        }

        /// <summary>
        /// Gets or sets the ShowProgressionTest
        /// <summary>
        [DataMember]
        public bool ShowProgressionTest
        {
            get { return _showProgressionTest; }
            set { _showProgressionTest = value; }
        }

        /// <summary>
        /// Gets or sets the ShowSynthesis
        /// <summary>
        [DataMember]
        public bool ShowSynthesis
        {
            get { return _showSynthesis; }
            set { _showSynthesis = value; }
        }

        /// <summary>
        /// Gets or sets the ServerUrl
        /// <summary>
        [DataMember]
        public Uri ServerUrl
        {
            get { return _serverUrl; }
            set { _serverUrl = value; }
        }

        /// <summary>
        /// Gets or sets the ContentVersion
        /// <summary>
        [DataMember]
        public int ContentVersion
        {
            get { return _contentVersion; }
            set { _contentVersion = value; }
        }

        /// <summary>
        /// Gets or sets the EnableDiscoveryMode
        /// <summary>
        [DataMember]
        public bool EnableDiscoveryMode
        {
            get { return _enableDiscoveryMode; }
            set { _enableDiscoveryMode = value; }
        }

        /// <summary>
        /// Gets or sets the ShowLiveSupport
        /// <summary>
        [DataMember]
        public bool ShowLiveSupport
        {
            get { return _showLiveSupport; }
            set { _showLiveSupport = value; }
        }

        /// <summary>
        /// Gets or sets the ShowPdaExport
        /// <summary>
        [DataMember]
        public bool ShowPdaExport
        {
            get { return _showPdaExport; }
            set { _showPdaExport = value; }
        }

        /// <summary>
        /// Gets or sets the ShowAudioExport
        /// <summary>
        [DataMember]
        public bool ShowAudioExport
        {
            get { return _showAudioExport; }
            set { _showAudioExport = value; }
        }

        /// <summary>
        /// Gets or sets the ShowLibraryGrammar
        /// <summary>
        [DataMember]
        public bool ShowLibraryGrammar
        {
            get { return _showLibraryGrammar; }
            set { _showLibraryGrammar = value; }
        }

        /// <summary>
        /// Gets or sets the ShowLibraryGlossary
        /// <summary>
        [DataMember]
        public bool ShowLibraryGlossary
        {
            get { return _showLibraryGlossary; }
            set { _showLibraryGlossary = value; }
        }

        /// <summary>
        /// Gets or sets the ShowLibraryConjugatedVerbs
        /// <summary>
        [DataMember]
        public bool ShowLibraryConjugatedVerbs
        {
            get { return _showLibraryConjugatedVerbs; }
            set { _showLibraryConjugatedVerbs = value; }
        }

        /// <summary>
        /// Gets or sets the ShowLibraryCulture
        /// <summary>
        [DataMember]
        public bool ShowLibraryCulture
        {
            get { return _showLibraryCulture; }
            set { _showLibraryCulture = value; }
        }

        /// <summary>
        /// Gets or sets the ShowLibraryMaps
        /// <summary>
        [DataMember]
        public bool ShowLibraryMaps
        {
            get { return _showLibraryMaps; }
            set { _showLibraryMaps = value; }
        }

        /// <summary>
        /// Gets or sets the ShowOptions
        /// <summary>
        [DataMember]
        public bool ShowOptions
        {
            get { return _showOptions; }
            set { _showOptions = value; }
        }

        /// <summary>
        /// Gets or sets the ShowOnlineFaqs
        /// <summary>
        [DataMember]
        public bool ShowOnlineFaqs
        {
            get { return _showOnlineFaqs; }
            set { _showOnlineFaqs = value; }
        }

        /// <summary>
        /// Gets or sets the OnlineFaqsUrl
        /// <summary>
        [DataMember]
        public Uri OnlineFaqsUrl
        {
            get { return _onlineFaqsUrl; }
            set { _onlineFaqsUrl = value; }
        }

        /// <summary>
        /// Gets or sets the ShowInternetSite
        /// <summary>
        [DataMember]
        public bool ShowInternetSite
        {
            get { return _showInternetSite; }
            set { _showInternetSite = value; }
        }

        /// <summary>
        /// Gets or sets the InternetSiteUrl
        /// <summary>
        [DataMember]
        public Uri InternetSiteUrl
        {
            get { return _internetSiteUrl; }
            set { _internetSiteUrl = value; }
        }

        /// <summary>
        /// Gets or sets the ShowOnlineStore
        /// <summary>
        [DataMember]
        public bool ShowOnlineStore
        {
            get { return _showOnlineStore; }
            set { _showOnlineStore = value; }
        }

        /// <summary>
        /// Gets or sets the ShowUpdateSite
        /// <summary>
        [DataMember]
        public bool ShowUpdateSite
        {
            get { return _showUpdateSite; }
            set { _showUpdateSite = value; }
        }

        /// <summary>
        /// Gets or sets the UpdateUrl
        /// <summary>
        [DataMember]
        public Uri UpdateUrl
        {
            get { return _updateUrl; }
            set { _updateUrl = value; }
        }

        #endregion
    }
}
