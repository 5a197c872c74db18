namespace Selvivik.TellMeMore.BusinessData.Product.Importation
{
    using System;

    /// <summary>
    /// Types of features of the product
    /// </summary>
    [Serializable]
    public enum FeatureType
    {
        /// <summary>
        /// Indicates if the free mode is available 
        /// </summary>
        FreeModeAvailable,
        /// <summary>
        /// Indicates if the guided mode is available 
        /// </summary>
        GuidedModeAvailable,
        /// <summary>
        /// Indicates if the product require activation 
        /// </summary>
        RequiresActivation,
        /// <summary>
        /// Indicates if the speech synthesis is available 
        /// </summary>
        ShowSynthesis,
        /// <summary>
        /// Indicates if the discovery mode is available 
        /// </summary>
        EnableDiscoveryMode,
        /// <summary>
        /// Indicates if the live support is available 
        /// </summary>
        ShowLiveSupport,
        /// <summary>
        /// Indicates if the Pda export is available 
        /// </summary>
        ShowPdaExport,
        /// <summary>
        /// Indicates if the audio exprot is available 
        /// </summary>
        ShowAudioExport,
        /// <summary>
        /// Indicates if the grammar library is available 
        /// </summary>
        ShowLibraryGrammar,
        /// <summary>
        /// Indicates if the glossary library is available 
        /// </summary>
        ShowLibraryGlossary,
        /// <summary>
        /// Indicates if the conjugated verbs library is available 
        /// </summary>
        ShowLibraryConjugatedVerbs,
        /// <summary>
        /// Indicates if the culture library is available 
        /// </summary>
        ShowLibraryCulture,
        /// <summary>
        /// Indicates if the maps library is available 
        /// </summary>
        ShowLibraryMaps,
        /// <summary>
        /// Indicates if the options are available 
        /// </summary>
        ShowOptions,
        /// <summary>
        /// Indicates if the update url is available 
        /// </summary>
        ShowUpdateUrl,
        /// <summary>
        /// Indicates if the faqs are available 
        /// </summary>
        ShowFaqUrl,
        /// <summary>
        /// Indicates if the online store is available 
        /// </summary>
        ShowOnlineStore,
        /// <summary>
        /// Indicates if the registration is available 
        /// </summary>
        ShowOnlineRegistration,
        /// <summary>
        /// Used for default initialization
        /// </summary>
        Undefined
    }
}
