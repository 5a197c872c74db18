using Selvivik.TellMeMore.BusinessData.Product;
using System;
using System.Collections.ObjectModel;

namespace Selvivik.TellMeMore.Cache.Access
{
    /// <summary>
    /// Specifies the contract for default product cache.
    /// </summary>
    public interface IDefaultProductCache
    {
        /// <summary>
        /// Add the product summary for the default product
        /// </summary>
        /// <param name="product">Product summary for the default product</param>
        /// <returns>True if the product summary has successfully been added</returns>
        bool AddDefaultProduct(ProductSettingsData product);




        /// <summary>
        /// Gets the product summary for the default product.
        /// </summary>
        /// <param name="requiredLanguages">Identifiers of languages that should be embedded in the product (as they can be managed by client app)</param>
        /// <returns>The requested data, if availez, otherwise null</returns>
        ProductSettingsData GetDefaultProduct(Collection<String> requiredLanguages);




        /// <summary>
        /// Resets the cache corresponding to the default product
        /// </summary>
        void ResetDefaultProductCache();

        /// <summary>
        /// Add the product documentation for a given product of a given language in the cache
        /// </summary>
        /// <param name="documentation">Product documentation dictionary to add to the cache.</param>
        /// <returns>true if the operation succeeded, false otherwise, never returns null.</returns>
        bool AddDefaultProductDocumentation(ProductDocumentationDictionary documentation);

        /// <summary>
        /// Gets the product documentation for a specific product from the cache.
        /// </summary>
        /// <returns>The product documentation dictionary if found in the cache, null otherwise</returns>
        ProductDocumentationDictionary GetDefaultProductDocumentation();




        /// <summary>
        /// Resets the default product documentation cache
        /// </summary>
        void ResetDefaultProductDocumentationCache();

        /// <summary>
        /// Dumps (dumps in a Collection the default product data stored in the current cache supposed to be symbolic of its state)
        /// </summary>
        /// <returns>A collection of dumps, null otherwise</returns>
        Collection<CacheDump> DumpDefaultProduct();




        /// <summary>
        /// Dumps (dumps in a Collection the documentation of the default product)
        /// </summary>
        /// <returns>A collection of dumps, null otherwise</returns>
        Collection<CacheDump> DumpDefaultProductDocumentation();
    }
}
