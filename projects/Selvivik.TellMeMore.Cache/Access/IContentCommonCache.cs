using Selvivik.EditorialContent.Exploitation.Indexing;

namespace Selvivik.TellMeMore.Cache.Access
{
    /// <summary>
    /// Specifies the contract for the content common cache
    /// </summary>
    public interface IContentCommonCache
    {

        /// <summary>
        /// Add the grammar categories to the cache system.
        /// </summary>
        /// <param name="cats">the grammar categories to add to the cache.</param>
        /// <returns>True if the grammar category is successfully added, otherwise false</returns>
        bool AddGrammarCategories(GrammarCategories cats);




        /// <summary>
        /// Retrieve the grammar category from the cache.
        /// </summary>
        /// <param name="grammarCategoryId">Identifier of the grammar category in the cache.</param>
        /// <returns> The grammar category stored in the cache or null if not available</returns>
        GrammarCategory GetGrammarCategory(int grammarCategoryId);


        /// <summary>
        /// Adds the grammar point categories to the cache system.
        /// </summary>
        /// <param name="cats">The grammar point categories to add to the cache.</param>
        /// <returns>True if the grammar point category is successfully added, otherwise false</returns>
        bool AddGrammarPointCategories(GrammarPointCategories cats);




        /// <summary>
        /// Retrieve the grammar point categories from the cache.
        /// </summary>
        /// <returns> The grammar point category stored in the cache or null if not available</returns>
        GrammarPointCategories GetGrammarPointCategories();
    }
}
