using System;
using System.Collections.ObjectModel;
using System.ServiceModel;
using Selvivik.EditorialContent.Exploitation;
using Selvivik.EditorialContent.Exploitation.GlossaryClasses;
using Selvivik.EditorialContent.Exploitation.GrammarClasses;
using Selvivik.EditorialContent.Exploitation.Indexing;
using Selvivik.TellMeMore.BusinessData.FreeMode.Exploitation;
using Selvivik.TellMeMore.BusinessData.GuidedMode.Exploitation;
using Selvivik.TellMeMore.BusinessData.Product;
using Selvivik.TellMeMore.Cache.Access;
using Selvivik.TellMeMore.Cache.Exceptions;
using Selvivik.TellMeMore.Resources.Types;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;

namespace Selvivik.TellMeMore.Cache.Service
{
    /// <summary>
    /// Specifies the contract of the service implementing the cache access
    /// </summary>
    [ServiceContract(Namespace = "http://www.selvivik.com/10/0/Cache")]
    public interface IServiceAccess
    {
        #region IActivitiesCache Members




        /// <summary>
        /// Adds the activity parameters to the activity parameters cache
        /// </summary>
        /// <param name="workingSessionId">Identifier the user session the pattern applies for.</param>
        /// <param name="parameters">Parameters to add to the activity parameters cache.</param>
        /// <returns>true if the operation succeeded, false otherwise, never returns null.</returns>
        /// <exception cref="CacheServiceException">Thrown when an exception occured in the cache service</exception>
        /// <exception cref="CacheManagerException">Thrown when parameters are null or empty</exception>
        [OperationContract]
        [FaultContract(typeof(CacheServiceExceptionDetail))]
        bool AddActivityParameters(String workingSessionId, Types.ActivityParameters parameters);




        /// <summary>
        /// Gets the activity parameters corresponding to the specified identifier from the cache if they are cached
        /// </summary>
        /// <param name="workingSessionId">Identifier the user session the pattern applies for.</param>
        /// <returns>The activity parameters if found in the cache, null otherwise</returns>
        /// <exception cref="CacheServiceException">Thrown when an exception occured in the cache service</exception>
        /// <exception cref="CacheManagerException">Thrown when parameters are null or empty</exception>
        [OperationContract]
        [FaultContract(typeof(CacheServiceExceptionDetail))]
        Types.ActivityParameters GetActivityParameters(String workingSessionId);




        /// <summary>
        /// Keep Alive the life of a session parameters
        /// </summary>
        /// <param name="workingSessionId">Identifier the user session the pattern applies for.</param>
        /// <exception cref="CacheServiceException">Thrown when an exception occured in the cache service</exception>
        /// <exception cref="CacheManagerException">Thrown when parameters are null or empty</exception>
        [OperationContract]
        [FaultContract(typeof(CacheServiceExceptionDetail))]
        void KeepActivityParametersAlive(String workingSessionId);




        /// <summary>
        /// Resets the cache corresponding to activity parameters
        /// </summary>
        void ResetActivityParametersCache();




        /// <summary>
        /// Dumps (dumps in a Collection the activity parameters data stored in the current cache supposed to be symbolic of its state)
        /// </summary>
        /// <returns>A collection of dumps, null otherwise</returns>
        /// <exception cref="CacheServiceException">Thrown when an exception occured in the cache service</exception>
        [OperationContract]
        [FaultContract(typeof(CacheServiceExceptionDetail))]
        Collection<CacheDump> DumpActivityParameters();




        #endregion




        #region IMenuActivitiesCache Members




        /// <summary>
        /// Add an activity to the cache system.
        /// </summary>
        /// <param name="activityId">Identifier of the activity page in the cache.</param>
        /// <param name="activity">the activity page specified</param>
        /// <returns>true if the activity could be cached , false otherwise</returns>
        /// <exception cref="CacheServiceException">Thrown when an exception occured in the cache service</exception>
        /// <exception cref="CacheManagerException">Thrown when no localized string is specified</exception>
        [OperationContract]
        [FaultContract(typeof(CacheServiceExceptionDetail))]
        bool AddActivity(String activityId, AIBase activity);




        /// <summary>
        /// Retrieve the activity descriptor stored in the cache.
        /// </summary>
        /// <param name="activityId">Identifier of the activity page in the cache.</param>
        /// <returns> The activity descriptor stored in the cache or null if not available</returns>
        /// <exception cref="CacheServiceException">Thrown when an exception occured in the cache service</exception>
        /// <exception cref="CacheManagerException">Thrown when no localized string is specified</exception>
        [OperationContract]
        [FaultContract(typeof(CacheServiceExceptionDetail))]
        AIBase GetActivity(String activityId);

         /// <summary>
        /// Add the cultural themes from the trainer for the specified language in the cache
        /// </summary>
        /// <param name="languageId">Identifier of the language in the cache.</param>
        /// <param name="culturalThemes">the trainer cultural themes to add.</param>
        /// <exception cref="CacheServiceException">Thrown when an exception occured in the cache service</exception>
        /// <exception cref="CacheManagerException">Thrown when no localized string is specified</exception>
        [OperationContract]
        [FaultContract(typeof(CacheServiceExceptionDetail))]
        bool AddCulturalThemes(String languageId, CulturalThemes culturalThemes);




        /// <summary>
        /// Retrieve the cultural themes from the trainer for the specified language stored in the cache.
        /// </summary>
        /// <param name="languageId">Identifier of the language in the cache.</param>
        /// <returns> The trainer cultural themes stored in the cache or null if not available</returns>
        /// <exception cref="CacheServiceException">Thrown when an exception occured in the cache service</exception>
        /// <exception cref="CacheManagerException">Thrown when no localized string is specified</exception>
        [OperationContract]
        [FaultContract(typeof(CacheServiceExceptionDetail))]
        CulturalThemes GetCulturalThemes(String languageId);

        #endregion




        #region IContentCommonCache Members




        /// <summary>
        /// Add the grammar category to the cache system.
        /// </summary>
        /// <param name="cats">the grammar category to add to the cache.</param>
        /// <returns>True if the grammar category is successfully added, otherwise false</returns>
        /// <exception cref="CacheServiceException">Thrown when an exception occured in the cache service</exception>
        /// <exception cref="CacheManagerException">Thrown when no localized string is specified</exception>
        [OperationContract]
        [FaultContract(typeof(CacheServiceExceptionDetail))]
        bool AddGrammarCategories(GrammarCategories cats);


        /// <summary>
        /// Retrieve the grammar category from the cache.
        /// </summary>
        /// <param name="grammarCategoryId">Identifier of the grammar category in the cache.</param>
        /// <returns> The grammar category stored in the cache or null if not available</returns>
        /// <exception cref="CacheServiceException">Thrown when an exception occured in the cache service</exception>
        /// <exception cref="CacheManagerException">Thrown when no localized string is specified</exception>
        [OperationContract]
        [FaultContract(typeof(CacheServiceExceptionDetail))]
        GrammarCategory GetGrammarCategory(Int32 grammarCategoryId);


        /// <summary>
        /// Adds the grammar point category to the cache system.
        /// </summary>
        /// <param name="cats">The grammar point category to add to the cache.</param>
        /// <returns>True if the grammar point category is successfully added, otherwise false</returns>
        /// <exception cref="CacheServiceException">Thrown when an exception occured in the cache service</exception>
        /// <exception cref="CacheManagerException">Thrown when no localized string is specified</exception>
        [OperationContract]
        [FaultContract(typeof(CacheServiceExceptionDetail))]
        bool AddGrammarPointCategories(GrammarPointCategories cats);


        /// <summary>
        /// Retrieve the grammar point category from the cache.
        /// </summary>
        /// <returns> The grammar point category stored in the cache or null if not available</returns>
        /// <exception cref="CacheServiceException">Thrown when an exception occured in the cache service</exception>
        /// <exception cref="CacheManagerException">Thrown when no localized string is specified</exception>
        [OperationContract]
        [FaultContract(typeof(CacheServiceExceptionDetail))]
        GrammarPointCategories GetGrammarPointCategories();

        #endregion




        #region Content Glossary




        /// <summary>
        /// Add sound to the cache system
        /// </summary>
        /// <param name="language">language of the sound to add</param>
        /// <param name="sound">sound to add.</param>
        /// <returns>True if the sound is successfully added, otherwise false</returns>
        /// <exception cref="CacheServiceException">Thrown when an exception occured in the cache service</exception>
        /// <exception cref="CacheManagerException">Thrown when no localized string is specified</exception>
        [OperationContract]
        [FaultContract(typeof(CacheServiceExceptionDetail))]
        bool AddSound(String language, Sound sound);




        /// <summary>
        /// Retrieve sound from the cache from sound identifier
        /// </summary>
        /// <param name="language">language of the sound</param>
        /// <param name="soundId">Identifier of the sound</param>
        /// <returns>The sound corresponding if it exists in the cache, otherwise null</returns>
        /// <exception cref="CacheServiceException">Thrown when an exception occured in the cache service</exception>
        /// <exception cref="CacheManagerException">Thrown when no localized string is specified</exception>
        [OperationContract]
        [FaultContract(typeof(CacheServiceExceptionDetail))]
        Sound GetSound(String language, Int32 soundId);




        /// <summary>
        /// Add translation dictionary to the cache system
        /// </summary>
        /// <param name="language">language of the translation to add</param>
        /// <param name="translation">translation to add.</param>
        /// <param name="nfId">the neutral form id referring to the translation dictionary</param>
        /// <returns>True if the translation is successfully added, otherwise false</returns>
        /// <exception cref="CacheServiceException">Thrown when an exception occured in the cache service</exception>
        /// <exception cref="CacheManagerException">Thrown when no localized string is specified</exception>
        [OperationContract]
        [FaultContract(typeof(CacheServiceExceptionDetail))]
        bool AddTranslation(String language, TranslationDictionary translation, Int32 nfId);




        /// <summary>
        /// Retrieve translation dictionary from the cache from language identifier and neutral form identifier
        /// </summary>
        /// <param name="language">language of the translation</param>
        /// <param name="nfId">neutral form identifier</param>
        /// <returns>The translation dictionary corresponding if it exists in the cache, otherwise null</returns>
        /// <exception cref="CacheServiceException">Thrown when an exception occured in the cache service</exception>
        /// <exception cref="CacheManagerException">Thrown when no localized string is specified</exception>
        [OperationContract]
        [FaultContract(typeof(CacheServiceExceptionDetail))]
        TranslationDictionary GetTranslation(String language, Int32 nfId);




        /// <summary>
        /// Add neutral form list to the cache system
        /// </summary>
        /// <param name="language">language of the neutral form list to add</param>
        /// <param name="nfList">neutral form list to add.</param>
        /// <returns>True if the neutral form list is successfully added, otherwise false</returns>
        /// <exception cref="CacheServiceException">Thrown when an exception occured in the cache service</exception>
        /// <exception cref="CacheManagerException">Thrown when no localized string is specified</exception>
        [OperationContract]
        [FaultContract(typeof(CacheServiceExceptionDetail))]
        bool AddNeutralFormList(String language, NeutralFormList nfList);




        /// <summary>
        /// Retrieve neutral form list from the cache from language and neutral form identifier
        /// </summary>
        /// <param name="language">language of the neutral form</param>
        /// <param name="nfId">neutral form identifier</param>
        /// <returns>The neutral form corresponding if it exists in the cache, otherwise null</returns>
        /// <exception cref="CacheServiceException">Thrown when an exception occured in the cache service</exception>
        /// <exception cref="CacheManagerException">Thrown when no localized string is specified</exception>
        [OperationContract]
        [FaultContract(typeof(CacheServiceExceptionDetail))]
        NeutralForm GetNeutralForm(String language, Int32 nfId);




        /// <summary>
        /// Retrieve neutral form list from the cache from language and sound identifier
        /// </summary>
        /// <param name="language">language of the neutral form</param>
        /// <param name="soundId">sound identifier</param>
        /// <returns>The neutral form corresponding if it exists in the cache, otherwise null</returns>
        /// <exception cref="CacheServiceException">Thrown when an exception occured in the cache service</exception>
        /// <exception cref="CacheManagerException">Thrown when no localized string is specified</exception>
        [OperationContract]
        [FaultContract(typeof(CacheServiceExceptionDetail))]
        NeutralForm GetNeutralFormBySoundId(String language, Int32 soundId);




        /// <summary>
        /// Add sorted neutral forms by letter to the cache system
        /// </summary>
        /// <param name="language">language of the sorted neutral forms to add</param>
        /// <param name="nfList">sorted neutral forms list to add.</param>
        /// <returns>True if the sorted neutral forms is successfully added, otherwise false</returns>
        /// <exception cref="CacheServiceException">Thrown when an exception occured in the cache service</exception>
        /// <exception cref="CacheManagerException">Thrown when no localized string is specified</exception>
        [OperationContract]
        [FaultContract(typeof(CacheServiceExceptionDetail))]
        bool AddSortedNFByLetter(String language, SortedNFByLetter nfList);




        /// <summary>
        /// Retrieve sorted neutral forms from the cache from language
        /// </summary>
        /// <param name="language">language of the neutral form</param>
        /// <returns>The sorted neutral forms corresponding if it exists in the cache, otherwise null</returns>
        /// <exception cref="CacheServiceException">Thrown when an exception occured in the cache service</exception>
        /// <exception cref="CacheManagerException">Thrown when no localized string is specified</exception>
        [OperationContract]
        [FaultContract(typeof(CacheServiceExceptionDetail))]
        SortedNFByLetter GetSortedNFByLetter(String language);




        /// <summary>
        /// Add sorted neutral forms by level to the cache system
        /// </summary>
        /// <param name="language">language of the sorted neutral forms to add</param>
        /// <param name="nfList">sorted neutral forms list to add.</param>
        /// <returns>True if the sorted neutral forms is successfully added, otherwise false</returns>
        /// <exception cref="CacheServiceException">Thrown when an exception occured in the cache service</exception>
        /// <exception cref="CacheManagerException">Thrown when no localized string is specified</exception>
        [OperationContract]
        [FaultContract(typeof(CacheServiceExceptionDetail))]
        bool AddSortedNFByLevel(String language, SortedNFByLevel nfList);




        /// <summary>
        /// Retrieve sorted neutral forms from the cache from language
        /// </summary>
        /// <param name="language">language of the neutral form</param>
        /// <returns>The sorted neutral forms corresponding if it exists in the cache, otherwise null</returns>
        /// <exception cref="CacheServiceException">Thrown when an exception occured in the cache service</exception>
        /// <exception cref="CacheManagerException">Thrown when no localized string is specified</exception>
        [OperationContract]
        [FaultContract(typeof(CacheServiceExceptionDetail))]
        SortedNFByLevel GetSortedNFByLevel(String language);




        /// <summary>
        /// Add filtered neutral forms list to the cache system
        /// </summary>
        /// <param name="filterId">filter identifier of the filtered neutral forms to add</param>
        /// <param name="nfList">filtered neutral forms list to add.</param>
        /// <returns>True if the filtered neutral forms is successfully added, otherwise false</returns>
        /// <exception cref="CacheServiceException">Thrown when an exception occured in the cache service</exception>
        /// <exception cref="CacheManagerException">Thrown when no localized string is specified</exception>
        [OperationContract]
        [FaultContract(typeof(CacheServiceExceptionDetail))]
        bool AddFilteredNFList(String filterId, Collection<SelvivikId> nfList);




        /// <summary>
        /// Retrieve filtered neutral forms from the cache from filter identifier
        /// </summary>
        /// <param name="filterId">filter identifier</param>
        /// <returns>The filtered neutral forms corresponding if it exists in the cache, otherwise null</returns>
        /// <exception cref="CacheServiceException">Thrown when an exception occured in the cache service</exception>
        /// <exception cref="CacheManagerException">Thrown when no localized string is specified</exception>
        [OperationContract]
        [FaultContract(typeof(CacheServiceExceptionDetail))]
        Collection<SelvivikId> GetFilteredNFList(String filterId);




        #endregion




        #region ContentGrammarCache Members




        /// <summary>
        /// Adds the grammar point list to the cache system.
        /// </summary>
        /// <param name="language">Identifier of the language the grammar point list applies for.</param>
        /// <param name="grammarPointList">The grammar point list.</param>
        /// <returns>True if the grammar point list is successfully added, otherwise false</returns>
        /// <exception cref="CacheServiceException">Thrown when an exception occured in the cache service</exception>
        /// <exception cref="CacheManagerException">Thrown when no localized string is specified</exception>
        [OperationContract]
        [FaultContract(typeof(CacheServiceExceptionDetail))]
        bool AddGrammarPointList(String language, GrammarList grammarPointList);




        /// <summary>
        /// Retrieve grammar point from the cache.
        /// </summary>
        /// <param name="language">Identifier of the language the grammar point applies for.</param>
        /// <param name="grammarPointId">Identifier of the grammar point in the cache.</param>
        /// <returns> The grammar point stored in the cache or null if not available</returns>
        /// <exception cref="CacheServiceException">Thrown when an exception occured in the cache service</exception>
        /// <exception cref="CacheManagerException">Thrown when no localized string is specified</exception>
        [OperationContract]
        [FaultContract(typeof(CacheServiceExceptionDetail))]
        GrammarPoint GetGrammarPoint(String language, String grammarPointId);




        /// <summary>
        /// Retrieve grammar points of a specific language from the cache.
        /// </summary>
        /// <param name="language">Identifier of the language the grammar point list applies for.</param>
        /// <returns>Collection of grammar point stored in the cache or null if not available</returns>
        /// <exception cref="CacheServiceException">Thrown when an exception occured in the cache service</exception>
        /// <exception cref="CacheManagerException">Thrown when no localized string is specified</exception>
        [OperationContract]
        [FaultContract(typeof(CacheServiceExceptionDetail))]
        GrammarList GetGrammarPointList(String language);




        /// <summary>
        /// Adds a grammar sub-point sub-categories list to the cache system.
        /// </summary>
        /// <param name="language">Identifier of the language the grammar point list applies for.</param>
        /// <param name="grammarSubPointList">The grammar point sub-category to add to the cache.</param>
        /// <returns>True if the grammar point sub-category is successfully added, otherwise false</returns>
        /// <exception cref="CacheServiceException">Thrown when an exception occured in the cache service</exception>
        /// <exception cref="CacheManagerException">Thrown when no localized string is specified</exception>
        [OperationContract]
        [FaultContract(typeof(CacheServiceExceptionDetail))]
        bool AddGrammarSubPointList(String language, GrammarSubPointList grammarSubPointList);




        /// <summary>
        /// Retrieve grammar point sub-category from the cache.
        /// </summary>
        /// <param name="language">Identifier of the language the grammar point list applies for.</param>
        /// <param name="grammarSubPointId">Identifier of the grammar point sub-category in the cache.</param>
        /// <returns> The grammar point sub-category stored in the cache or null if not available</returns>
        /// <exception cref="CacheServiceException">Thrown when an exception occured in the cache service</exception>
        /// <exception cref="CacheManagerException">Thrown when no localized string is specified</exception>
        [OperationContract]
        [FaultContract(typeof(CacheServiceExceptionDetail))]
        GrammarSubPoint GetGrammarSubPoint(String language, String grammarSubPointId);




        /// <summary>
        /// Retrieve sub-point sub-categories of a specific language to the cache.
        /// </summary>
        /// <param name="language">Identifier of the language the grammar point list applies for.</param>
        /// <returns>Collection of grammar point sub-category stored in the cache or null if not available</returns>
        /// <exception cref="CacheServiceException">Thrown when an exception occured in the cache service</exception>
        /// <exception cref="CacheManagerException">Thrown when no localized string is specified</exception>
        [OperationContract]
        [FaultContract(typeof(CacheServiceExceptionDetail))]
        GrammarSubPointList GetGrammarSubPointList(String language);




        /// <summary>
        /// Adds the grammar part list to the cache system.
        /// </summary>
        /// <param name="language">Identifier of the language the grammar part list applies for.</param>
        /// <param name="grammarPartList">The grammar part list.</param>
        /// <returns>True if the grammar part list is successfully added, otherwise false</returns>
        /// <exception cref="CacheServiceException">Thrown when an exception occured in the cache service</exception>
        /// <exception cref="CacheManagerException">Thrown when no localized string is specified</exception>
        [OperationContract]
        [FaultContract(typeof(CacheServiceExceptionDetail))]
        bool AddGrammarPartList(String language, GrammarPartList grammarPartList);




        /// <summary>
        /// Retrieve grammar part from the cache.
        /// </summary>
        /// <param name="language">Identifier of the language the grammar point list applies for.</param>
        /// <param name="grammarPartId">Identifier of the grammar part in the cache.</param>
        /// <returns>The grammar part stored in the cache or null if not available</returns>
        /// <exception cref="CacheServiceException">Thrown when an exception occured in the cache service</exception>
        /// <exception cref="CacheManagerException">Thrown when no localized string is specified</exception>
        [OperationContract]
        [FaultContract(typeof(CacheServiceExceptionDetail))]
        GrammarPart GetGrammarPart(String language, String grammarPartId);

        #endregion




        #region IContentCache Members




        /// <summary>
        /// Dumps (dumps in a Collection the content data stored in the current cache supposed to be symbolic of its state)
        /// </summary>
        /// <returns>a collection of cache dumps, for grammar activities,grammar points/sub points/parts,grammar rules/subrules, grammar texts, if no cache dump is available returns an empty collection</returns>
        /// <exception cref="CacheServiceException">Thrown when an exception occured in the cache service</exception>
        /// <exception cref="CacheManagerException">Thrown when no localized string is specified</exception>
        [OperationContract]
        [FaultContract(typeof(CacheServiceExceptionDetail))]
        Collection<CacheDump> DumpContent();

        #endregion




        #region IDefaultProductCache Members




        /// <summary>
        /// Add the product summary for the default product
        /// </summary>
        /// <remarks>
        /// THIS IS DEPRECATED LATELY BY IDEOLOGY/HANDLING OF DOCUMENTATION AND PRODUCT AS SEPARATED ENTITIES
        /// </remarks>
        /// <param name="product">Product summary for the default product</param>
        /// <returns>True if the product summary has successfully been added</returns>
        /// <exception cref="CacheServiceException">Thrown when an exception occured in the cache service</exception>
        /// <exception cref="CacheManagerException">Thrown when no localized string is specified</exception>
        [OperationContract]
        [FaultContract(typeof(CacheServiceExceptionDetail))]
        bool AddDefaultProduct(ProductSettingsData product);




        /// <summary>
        /// Gets the product summary for the default product.
        /// </summary>
        /// <remarks>
        /// THIS IS DEPRECATED LATELY BY IDEOLOGY/HANDLING OF DOCUMENTATION AND PRODUCT AS SEPARATED ENTITIES
        /// </remarks>
        /// <param name="languages">languages strings for the localized string.</param>
        /// <returns>The requested data, if availez, otherwise null</returns>
        /// <exception cref="CacheServiceException">Thrown when an exception occured in the cache service</exception>
        /// <exception cref="CacheManagerException">Thrown when no localized string is specified</exception>
        [OperationContract]
        [FaultContract(typeof(CacheServiceExceptionDetail))]
        ProductSettingsData GetDefaultProduct(Collection<String> languages);




        /// <summary>
        /// Resets the cache corresponding to the default product
        /// </summary>
        /// <exception cref="CacheServiceException">Thrown when an exception occured in the cache service</exception>
        /// <exception cref="CacheManagerException">Thrown when no localized string is specified</exception>
        [OperationContract]
        [FaultContract(typeof(CacheServiceExceptionDetail))]
        void ResetDefaultProductCache();




        /// <summary>
        /// Add the product documentation for the default product
        /// </summary>
        /// <param name="documentation">Product documentation for the default product</param>
        /// <returns>True if the product documentation has successfully been added</returns>
        /// <exception cref="CacheServiceException">Thrown when an exception occured in the cache service</exception>
        /// <exception cref="CacheManagerException">Thrown when no localized string is specified</exception>
        [OperationContract]
        [FaultContract(typeof(CacheServiceExceptionDetail))]
        bool AddDefaultProductDocumentation(ProductDocumentationDictionary documentation);




        /// <summary>
        /// Gets the product documentation for the default product.
        /// </summary>
        /// <returns>The requested data, if available, otherwise null</returns>
        /// <exception cref="CacheServiceException">Thrown when an exception occured in the cache service</exception>
        /// <exception cref="CacheManagerException">Thrown when no localized string is specified</exception>
        [OperationContract]
        [FaultContract(typeof(CacheServiceExceptionDetail))]
        ProductDocumentationDictionary GetDefaultProductDocumentation();




        /// <summary>
        /// Resets the cache corresponding to the default product documentation
        /// </summary>
        /// <exception cref="CacheServiceException">Thrown when an exception occured in the cache service</exception>
        /// <exception cref="CacheManagerException">Thrown when no localized string is specified</exception>
        [OperationContract]
        [FaultContract(typeof(CacheServiceExceptionDetail))]
        void ResetDefaultProductDocumentationCache();




        /// <summary>
        /// Dumps (dumps in a Collection the default product data stored in the current cache supposed to be symbolic of its state)
        /// </summary>
        /// <remarks>
        /// THIS IS DEPRECATED LATELY BY IDEOLOGY/HANDLING OF DOCUMENTATION AND PRODUCT AS SEPARATED ENTITIES
        /// </remarks>
        /// <returns>A collection of dumps, null otherwise</returns>
        /// <exception cref="CacheServiceException">Thrown when an exception occured in the cache service</exception>
        /// <exception cref="CacheManagerException">Thrown when no localized string is specified</exception>
        [OperationContract]
        [FaultContract(typeof(CacheServiceExceptionDetail))]
        Collection<CacheDump> DumpDefaultProduct();




        /// <summary>
        /// Dumps (dumps in a Collection the documentation of the default product)
        /// </summary>
        /// <returns>A collection of dumps, null otherwise</returns>
        /// <exception cref="CacheServiceException">Thrown when an exception occured in the cache service</exception>
        /// <exception cref="CacheManagerException">Thrown when no localized string is specified</exception>
        [OperationContract]
        [FaultContract(typeof(CacheServiceExceptionDetail))]
        Collection<CacheDump> DumpDefaultProductDocumentation();
        #endregion




        #region IFreeModeConfigurationCache Members




        /// <summary>
        /// Adds the free mode configuration for a specific product to the cache system.
        /// </summary>
        /// <param name="productId">Identifier of the product the free mode configuration must be associated to for caching purpose.</param>
        /// <param name="configuration">free mode configuration to add to the FreeMode configuration cache.</param>
        /// <returns>True if the free mode configuration could be added to the cache, false otherwise</returns>
        /// <exception cref="CacheServiceException">Thrown when an exception occured in the cache service</exception>
        /// <exception cref="CacheManagerException">Thrown when no localized string is specified</exception>
        [OperationContract]
        [FaultContract(typeof(CacheServiceExceptionDetail))]
        bool AddFreeModeConfiguration(String productId, FreeModeConfiguration configuration);




        /// <summary>
        /// Gets the free mode configuration for a specific free mode content from the cache if they are cached
        /// </summary>
        /// <param name="productId">Identifier of the product the free mode configuration must be associated to for caching purpose.</param>
        /// <returns>The free mode configuration if found in the cache, null otherwise</returns>
        /// <exception cref="CacheServiceException">Thrown when an exception occured in the cache service</exception>
        /// <exception cref="CacheManagerException">Thrown when no localized string is specified</exception>
        [OperationContract]
        [FaultContract(typeof(CacheServiceExceptionDetail))]
        FreeModeConfiguration GetFreeModeConfiguration(String productId);




        /// <summary>
        /// Resets the cache corresponding to the free mode configuration
        /// </summary>
        void ResetFreeModeConfigurationCache();




        /// <summary>
        /// Dumps (dumps in a Collection the free mode configuration data stored in the current cache supposed to be symbolic of its state)
        /// </summary>
        /// <returns>A collection of dumps, null otherwise</returns>
        /// <exception cref="CacheServiceException">Thrown when an exception occured in the cache service</exception>
        /// <exception cref="CacheManagerException">Thrown when no localized string is specified</exception>
        [OperationContract]
        [FaultContract(typeof(CacheServiceExceptionDetail))]
        Collection<CacheDump> DumpFreeModeConfiguration();

        #endregion




        #region ILocalizedStringsCache Members




        /// <summary>
        /// Adds the specified localized strings to the current data cache.
        /// </summary>
        /// <param name="localizedStringId">Identifier of the localized string.</param>
        /// <param name="languages">languages strings for the localized string.</param>
        /// <returns>True if the localized string is successfully added, otherwise false</returns>
        /// <exception cref="CacheServiceException">Thrown when an exception occured in the cache service</exception>
        /// <exception cref="CacheManagerException">Thrown when no localized string is specified</exception>
        [OperationContract]
        [FaultContract(typeof(CacheServiceExceptionDetail))]
        [SuppressMessage( "Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames",
            Justification = "String is used correctly to specify the use of this method" )]
        bool AddLocalizedString(String localizedStringId, LanguagesCollection languages);

        /// <summary>
        /// Retrieves the localized string from the cache
        /// </summary>
        /// <param name="localizedStringId">Identifier of the localized string.</param>
        /// <param name="languages">languages required in output strings.</param>
        /// <returns>The LanguagesCollection stored within the cache, null if it can't be retrieved</returns>
        /// <exception cref="CacheServiceException">Thrown when an exception occured in the cache service</exception>
        /// <exception cref="CacheManagerException">Thrown when no localized string is specified</exception>
        [OperationContract]
        [FaultContract(typeof(CacheServiceExceptionDetail))]
        [SuppressMessage( "Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames",
            Justification = "String is used correctly to specify the use of this method" )]
        LanguagesCollection GetLocalizedString(String localizedStringId, Collection<String> languages);


        /// <summary>
        /// Resets the the localized strings cache.
        /// </summary>
        /// <exception cref="CacheServiceException">Thrown when an exception occured in the cache service</exception>
        /// <exception cref="CacheManagerException">Thrown when no localized string is specified</exception>
        [OperationContract]
        [FaultContract(typeof(CacheServiceExceptionDetail))]
        [SuppressMessage( "Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames",
            Justification = "String is used correctly to specify the use of this method" )]
        void ResetLocalizedStringsCache();


        /// <summary>
        /// Dumps (dumps in a Collection the localized strings data stored in the current cache supposed to be symbolic of its state)
        /// </summary>
        /// <returns>A collection of dumps, null otherwise</returns>
        /// <exception cref="CacheServiceException">Thrown when an exception occured in the cache service</exception>
        /// <exception cref="CacheManagerException">Thrown when no localized string is specified</exception>
        [OperationContract]
        [FaultContract(typeof(CacheServiceExceptionDetail))]
        Collection<CacheDump> DumpLocalizedStrings();

        #endregion




        #region IResourceCache Members




        /// <summary>
        /// Checks if a resource exists in the cache.
        /// </summary>
        /// <param name="languageId">The language id identifying the resource.</param>
        /// <param name="customerName">The customer code identifying the resource.</param>
        /// <param name="resourceName">The resource name.</param>
        /// <returns>True if the resource exists, false otherwise.</returns>
        /// <exception cref="ArgumentNullException">Thrown when an argument is null.</exception>
        /// <exception cref="ArgumentException">Thrown when an argument is empty or has wrong format.</exception>
        /// <exception cref="CacheServiceException">Thrown when an exception occured in the cache service</exception>
        /// <exception cref="CacheManagerException">Thrown when no localized string is specified</exception>
        [OperationContract]
        [FaultContract(typeof(CacheServiceExceptionDetail))]
        bool ResourceExists(String languageId, String customerName, String resourceName);




        /// <summary>
        /// Adds a collection of resources to the cache.
        /// </summary>
        /// <param name="customerName">The customer code identifying the resource.</param>
        /// <param name="collection">Collection of resources to add.</param>
        /// <exception cref="ArgumentNullException">Thrown when an argument is null.</exception>
        /// <exception cref="ArgumentException">Thrown when an argument is empty or has wrong format.</exception>
        /// <exception cref="CacheServiceException">Thrown when an exception occured in the cache service</exception>
        /// <exception cref="CacheManagerException">Thrown when no localized string is specified</exception>
        [OperationContract]
        [FaultContract(typeof(CacheServiceExceptionDetail))]
        void AddResources(String customerName, ResourceElementCollection collection);




        /// <summary>
        /// Gets a resource corresponding to the specified language, customer code and resource name.
        /// </summary>
        /// <param name="languageId">The language id identifying the resource.</param>
        /// <param name="customerName">The customer code identifying the resource.</param>
        /// <param name="resourceName">Resource name.</param>
        /// <returns>The corresponding resource; null if the resource is not present.</returns>
        /// <exception cref="ArgumentNullException">Thrown when an argument is null.</exception>
        /// <exception cref="ArgumentException">Thrown when an argument is empty or has wrong format.</exception>
        /// <exception cref="CacheServiceException">Thrown when an exception occured in the cache service</exception>
        /// <exception cref="CacheManagerException">Thrown when no localized string is specified</exception>
        [OperationContract]
        [FaultContract(typeof(CacheServiceExceptionDetail))]
        String GetResource(String languageId, String customerName, String resourceName);




        /// <summary>
        /// Gets a resource corresponding to the specified identifier.
        /// </summary>
        /// <param name="resourceId">Resource identifier.</param>
        /// <returns>The corresponding resource; null if the resource is not present.</returns>
        /// <exception cref="ArgumentException">Thrown when an argument is empty or has wrong format.</exception>
        /// <exception cref="CacheServiceException">Thrown when an exception occured in the cache service</exception>
        /// <exception cref="CacheManagerException">Thrown when no localized string is specified</exception>
        [OperationContract]
        [FaultContract(typeof(CacheServiceExceptionDetail))]
        String GetResourceName(Int32 resourceId);




        /// <summary>
        /// Indicates if the ResourceId Cache is built
        /// </summary>
        /// <returns>True if the ResourceId Cache is built, false otherwise.</returns>
        /// <exception cref="CacheServiceException">Thrown when an exception occured in the cache service</exception>
        /// <exception cref="CacheManagerException">Thrown when no localized string is specified</exception>
        [OperationContract]
        [FaultContract(typeof(CacheServiceExceptionDetail))]
        Boolean ResourceIdsCacheBuilt();




        /// <summary>
        /// Fill the caches Dictionnaries with the Ids of every resources loaded in the database
        /// </summary>
        /// <param name="collection">List of resources to add</param>
        /// <exception cref="ArgumentNullException">Thrown when an argument is null.</exception>
        /// <exception cref="CacheServiceException">Thrown when an exception occured in the cache service</exception>
        /// <exception cref="CacheManagerException">Thrown when no localized string is specified</exception>
        [OperationContract]
        [FaultContract(typeof(CacheServiceExceptionDetail))]
        [SuppressMessage( "Microsoft.Design", "CA1002:DoNotExposeGenericLists",
            Justification = "Design choice for the cache to use List only with a Deserialize Class" )]
        void AddResourceIds(List<ResourceElement> collection);




        /// <summary>
        /// Indicates if the FallbackLanguageCache is built
        /// </summary>
        /// <returns>True if the FallbackLanguageCache is built, false otherwise.</returns>
        /// <exception cref="CacheServiceException">Thrown when an exception occured in the cache service</exception>
        /// <exception cref="CacheManagerException">Thrown when no localized string is specified</exception>
        [OperationContract]
        [FaultContract(typeof(CacheServiceExceptionDetail))]
        bool FallbackLanguageCacheBuilt();




        /// <summary>
        /// Indicates if a particular resource cache is built
        /// </summary>
        /// <param name="language">The language id identifying the resource.</param>
        /// <param name="customerName">The customer code identifying the resource.</param>
        /// <returns>True if the corresponding ressource cache is built, false otherwise.</returns>
        /// <exception cref="CacheServiceException">Thrown when an exception occured in the cache service</exception>
        /// <exception cref="CacheManagerException">Thrown when no localized string is specified</exception>
        [OperationContract]
        [FaultContract( typeof( CacheServiceExceptionDetail ) )]
        bool ResourceCacheBuilt( String language, String customerName );




        /// <summary>
        /// Fill the Fallback language Dictionnary with the corresponding Fallback language of each language in database
        /// </summary>
        /// <param name="languages">Dictionary of language and fallback language to add</param>
        /// <exception cref="ArgumentNullException">Thrown when an argument is null.</exception>
        /// <exception cref="CacheServiceException">Thrown when an exception occured in the cache service</exception>
        /// <exception cref="CacheManagerException">Thrown when no localized string is specified</exception>
        [OperationContract]
        [FaultContract(typeof(CacheServiceExceptionDetail))]
        [SuppressMessage( "Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures",
            Justification = "Design choice for the cache to use Generic types in member signature" )]
        void AddFallbackLanguages(Dictionary<string, Collection<string>> languages);




        /// <summary>
        /// Gets the fallback language corresponding to the specified language.
        /// </summary>
        /// <param name="languageId">language id</param>
        /// <returns>The corresponding fallback language,null if the the fallback language is not present.</returns>
        /// <exception cref="ArgumentNullException">Thrown when an argument is null.</exception>
        /// <exception cref="ArgumentException">Thrown when an argument is empty or has wrong format.</exception>
        /// <exception cref="CacheServiceException">Thrown when an exception occured in the cache service</exception>
        /// <exception cref="CacheManagerException">Thrown when no localized string is specified</exception>
        [OperationContract]
        [FaultContract(typeof(CacheServiceExceptionDetail))]
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "Design choice for the cache to use Generic types in member signature")]
        Collection<string> GetFallbackLanguage(String languageId);




        /// <summary>
        /// Gets all the fallback languages.
        /// </summary>
        /// <returns>A Dictionary containing all The corresponding fallback language,null if the the fallback language is not present.</returns>
        /// <exception cref="CacheServiceException">Thrown when an exception occured in the cache service</exception>
        /// <exception cref="CacheManagerException">Thrown when no localized string is specified</exception>
        [OperationContract]
        [FaultContract(typeof(CacheServiceExceptionDetail))]
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "Design choice for the cache to use Generic types in member signature")]
        Dictionary<string, Collection<string>> GetFallbackLanguages();




        /// <summary>
        /// Resets the cache corresponding to the resource
        /// </summary>
        void ResetResourceCache();




        /// <summary>
        /// Resets the cache corresponding to the fallback language
        /// </summary>
        void ResetFallbackLanguageCache();

        #endregion




        #region ISequencesCache Members




        /// <summary>
        /// Adds the sequence to the sequences cache
        /// </summary>
        /// <param name="sequenceId">Identifier of the sequence the cells apply for</param>
        /// <param name="cells">Cells to add to the sequences cache</param>
        /// <returns>true if the operation succeeded, false otherwise, never returns null.</returns>
        /// <exception cref="CacheServiceException">Thrown when an exception occured in the cache service</exception>
        /// <exception cref="CacheManagerException">Thrown when parameters are null or empty</exception>
        [OperationContract]
        [FaultContract(typeof(CacheServiceExceptionDetail))]
        bool AddSequence(SelvivikId sequenceId, Collection<Cell> cells);




        /// <summary>
        /// Gets the cells of the specific sequence from the cache.
        /// </summary>
        /// <param name="sequenceId">Identifier of the sequence the cells apply for</param>
        /// <param name="languages">languages required in output languages.</param>
        /// <returns>The collection of cells stored within the cache, null if it can't be retrieved</returns>
        /// <exception cref="CacheServiceException">Thrown when an exception occured in the cache service</exception>
        /// <exception cref="CacheManagerException">Thrown when parameters are null or empty</exception>
        [OperationContract]
        [FaultContract(typeof(CacheServiceExceptionDetail))]
        Collection<Cell> GetCellsOfSequence(SelvivikId sequenceId, Collection<string> languages);




        /// <summary>
        /// Gets the cell of the specific sequence from the cache.
        /// </summary>
        /// <param name="sequenceId">Identifier of the sequence the cells apply for</param>
        /// <param name="cellId">Identifier of the cell</param>
        /// <param name="languages">languages required in output languages.</param>
        /// <returns>The cell stored within the cache, null if it can't be retrieved</returns>
        /// <exception cref="CacheServiceException">Thrown when an exception occured in the cache service</exception>
        /// <exception cref="CacheManagerException">Thrown when parameters are null or empty</exception>
        [OperationContract]
        [FaultContract(typeof(CacheServiceExceptionDetail))]
        Cell GetCellOfSequence(SelvivikId sequenceId, SelvivikId cellId, Collection<string> languages);




        /// <summary>
        /// Resets the cache corresponding to sequences
        /// </summary>
        /// <exception cref="CacheServiceException">Thrown when an exception occured in the cache service</exception>
        /// <exception cref="CacheManagerException">Thrown when parameters are null or empty</exception>
        [OperationContract]
        [FaultContract(typeof(CacheServiceExceptionDetail))]
        void ResetSequencesCache();


        /// <summary>
        /// Dumps (dumps in a Collection the content data stored in the current cache supposed to be symbolic of its state)
        /// </summary>
        /// <returns>A collection of dumps, null otherwise</returns>
        /// <exception cref="CacheServiceException">Thrown when an exception occured in the cache service</exception>
        /// <exception cref="CacheManagerException">Thrown when parameters are null or empty</exception>
        [OperationContract]
        [FaultContract(typeof(CacheServiceExceptionDetail))]
        Collection<CacheDump> DumpSequences();

        #endregion
    }
}
