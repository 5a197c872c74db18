using Selvivik.TellMeMore.Resources.Types;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Collections.ObjectModel;

namespace Selvivik.TellMeMore.Cache.Access
{
    
    /// <summary>
    /// Specify the contract for the resource cache
    /// </summary>
    public interface IResourceCache
    {
    
        /// <summary>
        /// Checks if a resource exists in the cache.
        /// </summary>
        /// <param name="languageId">The language id identifying the resource.</param>
        /// <param name="customerName">The customer code identifying the resource.</param>
        /// <param name="resourceName">The resource name.</param>
        /// <returns>True if the resource exists, false otherwise.</returns>
        /// <exception cref="ArgumentNullException">Thrown when an argument is null.</exception>
        /// <exception cref="ArgumentException">Thrown when an argument is empty or has wrong format.</exception>
        bool ResourceExists(String languageId, String customerName, String resourceName);



        /// <summary>
        /// Adds a collection of resources to the cache.
        /// </summary>
        /// <param name="customerName">The customer code identifying the resource.</param>
        /// <param name="collection">Collection of resources to add.</param>
        /// <exception cref="ArgumentNullException">Thrown when an argument is null.</exception>
        /// <exception cref="ArgumentException">Thrown when an argument is empty or has wrong format.</exception>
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
        String GetResource(String languageId, String customerName, String resourceName);



		/// <summary>
		/// Gets a resource corresponding to the specified identifier.
		/// </summary>
		/// <param name="resourceId">Resource identifier.</param>
		/// <returns>The corresponding resource; null if the resource is not present.</returns>
		/// <exception cref="ArgumentException">Thrown when an argument is empty or has wrong format.</exception>
		String GetResourceName(Int32 resourceId);




        /// <summary>
        /// Fill the caches Dictionnaries with the Ids of every resources loaded in the database
        /// </summary>
        /// <param name="collection">List of resources to add</param>
        /// <exception cref="ArgumentNullException">Thrown when an argument is null.</exception>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Design choice for the cache to use List only with a Deserialize Class")]
        void AddResourceIds(List<ResourceElement> collection);




        /// <summary>
        /// Fill the Fallback language Dictionnary with the corresponding Fallback language of each language in database
        /// </summary>
        /// <param name="languages">Dictionary of language and fallback language to add</param>
        /// <exception cref="ArgumentNullException">Thrown when an argument is null.</exception>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "Design choice for the cache to use Generic types in member signature")]
        void AddFallbackLanguages(Dictionary<string, Collection<string>> languages);




        /// <summary>
        /// Gets the fallback language corresponding to the specified language.
        /// </summary>
        /// <param name="languageId">language id</param>
        /// <returns>The corresponding fallback language,null if the the fallback language is not present.</returns>
        /// <exception cref="ArgumentNullException">Thrown when an argument is null.</exception>
        /// <exception cref="ArgumentException">Thrown when an argument is empty or has wrong format.</exception>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "Design choice for the cache to use Generic types in member signature")]
        Collection<string> GetFallbackLanguage(String languageId);




        /// <summary>
        /// Gets all the fallback languages.
        /// </summary>
        /// <returns>A Dictionary containing all The corresponding fallback language,null if the the fallback language is not present.</returns>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "Design choice for the cache to use Generic types in member signature")]
        Dictionary<string, Collection<string>> GetFallbackLanguages();




        /// <summary>
        /// Indicates if the FallbackLanguageCache is built
        /// </summary>
        /// <returns>True if the FallbackLanguageCache is built, false otherwise.</returns>
        bool FallbackLanguageCacheBuilt();



        /// <summary>
        /// Indicates if the ResourceId Cache is built
        /// </summary>
        /// <returns>True if the ResourceId Cache is built, false otherwise.</returns>
        bool ResourceIdsCacheBuilt();



        /// <summary>
        /// Indicates if a particular resource cache is built
        /// </summary>
        /// <param name="languageId">The language id identifying the resource.</param>
        /// <param name="customerName">The customer code identifying the resource.</param>
        /// <returns>True if the corresponding ressource cache is built, false otherwise.</returns>
        bool ResourceCacheBuilt(String languageId, String customerName);



        /// <summary>
        /// Resets the cache corresponding to the resource
        /// </summary>
        void ResetResourceCache();




        /// <summary>
        /// Resets the cache corresponding to the fallback language
        /// </summary>
        void ResetFallbackLanguageCache();
    }
}
