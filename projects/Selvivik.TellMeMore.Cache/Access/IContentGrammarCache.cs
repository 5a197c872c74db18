using Selvivik.Types;

using Selvivik.EditorialContent.Exploitation;
using Selvivik.EditorialContent.Exploitation.GrammarClasses;

namespace Selvivik.TellMeMore.Cache.Access
{
    /// <summary>
    /// Defines the contract for content grammar request.
    /// </summary>
    public interface IContentGrammarCache
    {
        /// <summary>
        /// Adds the grammar point list to the cache system.
        /// </summary>
        /// <param name="language">Identifier of the language the grammar point list applies for.</param>
        /// <param name="grammarPointList">The grammar point list.</param>
        /// <returns>True if the grammar point list is successfully added, otherwise false</returns>
        bool AddGrammarPointList(string language, GrammarList grammarPointList);




        /// <summary>
        /// Retrieve grammar point from the cache.
        /// </summary>
        /// <param name="language">Identifier of the language the grammar point applies for.</param>
        /// <param name="grammarPointId">Identifier of the grammar point in the cache.</param>
        /// <returns> The grammar point stored in the cache or null if not available</returns>
        GrammarPoint GetGrammarPoint(string language, SelvivikId grammarPointId);




        /// <summary>
        /// Retrieve grammar points of a specific language from the cache.
        /// </summary>
        /// <param name="language">Identifier of the language the grammar point list applies for.</param>
        /// <returns>Collection of grammar point stored in the cache or null if not available</returns>
        GrammarList GetGrammarPointList(string language);




        /// <summary>
        /// Adds a grammar sub-point sub-categories list to the cache system.
        /// </summary>
        /// <param name="language">Identifier of the language the grammar point list applies for.</param>
        /// <param name="grammarSubPointList">The grammar point sub-category to add to the cache.</param>
        /// <returns>True if the grammar point sub-category is successfully added, otherwise false</returns>
        bool AddGrammarSubPointList(string language, GrammarSubPointList grammarSubPointList);




        /// <summary>
        /// Retrieve grammar point sub-category from the cache.
        /// </summary>
        /// <param name="language">Identifier of the language the grammar point list applies for.</param>
        /// <param name="grammarSubPointId">Identifier of the grammar point sub-category in the cache.</param>
        /// <returns> The grammar point sub-category stored in the cache or null if not available</returns>
        GrammarSubPoint GetGrammarSubPoint(string language, SelvivikId grammarSubPointId);




        /// <summary>
        /// Retrieve sub-point sub-categories of a specific language to the cache.
        /// </summary>
        /// <param name="language">Identifier of the language the grammar point list applies for.</param>
        /// <returns>Collection of grammar point sub-category stored in the cache or null if not available</returns>
        GrammarSubPointList GetGrammarSubPointList(string language);




        /// <summary>
        /// Adds the grammar part list to the cache system.
        /// </summary>
        /// <param name="language">Identifier of the language the grammar part list applies for.</param>
        /// <param name="grammarPartList">The grammar part list.</param>
        /// <returns>True if the grammar part list is successfully added, otherwise false</returns>
        bool AddGrammarPartList(string language, GrammarPartList grammarPartList);




        /// <summary>
        /// Retrieve grammar part from the cache.
        /// </summary>
        /// <param name="language">Identifier of the language the grammar point list applies for.</param>
        /// <param name="grammarPartId">Identifier of the grammar part in the cache.</param>
        /// <returns>The grammar part stored in the cache or null if not available</returns>
        GrammarPart GetGrammarPart(string language, SelvivikId grammarPartId);
    }
}
