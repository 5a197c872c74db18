/*
 * Defines the kinds of documentation and online service a product can refer to, and a data
 * contract that pairs a test's address with the address of its results. DocumentationType is the
 * key type of the Url dictionary in ProductDocumentation, so each documentation kind maps to at
 * most one URL string.
 */
namespace Selvivik.TellMeMore.BusinessData.Product
{
    using System;
    using System.Runtime.Serialization;

    [DataContract]
    public enum DocumentationType
    {
        /// <summary>
        /// Members take implicit values counting up from zero in the order listed, so inserting or
        /// reordering a member shifts the numeric value of every member after it.
        /// </summary>
        CouncilOfEuropeEquivalences,
        QuickStartGuide,
        HelpOnSpeechRecognition,
        Credits,
        HowToGetMyActivationKey,
        Guarantee,
        LegalInformation,
        RegistrationForm,
        GuidedTour,
        EndUserLicenseAgreement,
        HelpOnPdaExport,
        AboutCompany,
        AdministratorManualOnline,
        CommonQuestions,
        CompanyNews,
        DoubleInitiatedChinese,
        DoubleInitiatedEnglish,
        DoubleInitiatedFrench,
        DoubleInitiatedGerman,
        DoubleInitiatedHungarian,
        DoubleInitiatedItalian,
        DoubleInitiatedPolish,
        DoubleInitiatedPortuguese,
        DoubleInitiatedRussian,
        DoubleInitiatedSpanish,
        DoubleInitiatedSwedish,
        FunctionalitiesManual,
        LessonGuide,
        MethodGuide,
        PackageIntro,
        PackageIntroInGame,
        PackagePlugin,
        PictorialGuide,
        TechnicalInformation,
        TechnicalService,
        UpdateVersion,
        UserGuide,
        UserManual,
    }
    
    /// <summary>
    /// ServiceType has no serialization attribute, and its values also follow declaration order
    /// starting at zero.
    /// </summary>
    public enum ServiceType
    {
        LevelTest,
        ProgressionTest,
        ProficiencyTest,
        LiveSupport,
        EuroNews,
        OnlineRegistration,
        OnlineFaqs,
        OnlineStore,
        ActivationByNonPermanentKey,
        ActivationRecovery,
        ActivationRenewal,
        Assessment,
        CallCenter,
        LearningMethod,
        LevelCompletion,
        PlacementTest,
    }

    /// <summary>
    /// Both addresses are Uri values that stay null until assigned, and DataContractSerializer
    /// reads and writes them through the [DataMember] properties.
    /// </summary>
    [DataContract]
    public class UrlOfTest
    {
        #region Fields

        private Uri _resultUrl;
        private Uri _testUrl;
        /// <summary>
        /// Gets or sets the ResultUrl
        /// <summary>
        [DataMember]
        public Uri ResultUrl
        {
            get { return _resultUrl; }
            set { _resultUrl = value; }
        }
        /// <summary>
        /// Gets or sets the TestUrl
        /// <summary>
        [DataMember]
        public Uri TestUrl
        {
            get { return _testUrl; }
            set { _testUrl = value; }
        }
        #endregion
    }
}
