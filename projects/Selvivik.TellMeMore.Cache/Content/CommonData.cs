/*
 * Typed access to the shared ContentDataDictionary for grammar reference data. This data is cached
 * as whole sets under fixed keys, not item by item. Single grammar categories are looked up by id
 * inside the cached set, while grammar point categories are stored and returned as a whole. A miss
 * returns null, and any other failure becomes a CacheException.
 */
using System;
using Selvivik.TellMeMore.Cache.Exceptions;

namespace Selvivik.TellMeMore.Cache.Content
{
    /// <summary>
    /// Public methods to exploit the cache of common data.
    /// </summary>
    public static class CommonData
    {
        /// <summary>
        /// Adds the grammar categories.
        /// </summary>
        /// <param name="cats"></param>
        /// <returns></returns>
        public static bool AddGrammarCategories(EditorialContent.Exploitation.Indexing.GrammarCategories cats)
        {
            bool added = false;
            try
            {
                // Every add uses the fixed key, so a second add targets the same slot; whether it
                // replaces the earlier set depends on ContentDataDictionary.
                added = ContentDataDictionary.Instance.AddElement(ContentCacheType.GrammarCategories, "GrammarCategories", cats);
            }
            catch (CacheException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new CacheException("Error while adding the grammar categories to the cache.", ex);
            }
            return added;
        }

        /// <summary>
        /// Gets the grammar category.
        /// </summary>
        /// <param name="grammarCategoryId"></param>
        /// <returns></returns>
        public static EditorialContent.Exploitation.Indexing.GrammarCategory GetGrammarCategory(int grammarCategoryId)
        {
            try
            {
                // Fetches the whole set on every lookup. Null here means the set was never added,
                // not that the id is unknown.
                object grammarCategories = ContentDataDictionary.Instance.GetElement(ContentCacheType.GrammarCategories, "GrammarCategories");
                if (grammarCategories != null)
                {
                    // Passes the id to the cached set's Categories indexer and casts the result to
                    // GrammarCategory. A failing lookup or cast ends as a CacheException naming
                    // the id.
                    return (EditorialContent.Exploitation.Indexing.GrammarCategory)((EditorialContent.Exploitation.Indexing.GrammarCategories)grammarCategories).Categories[grammarCategoryId];
                }
                return null;
            }
            catch (CacheException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new CacheException("Error while Getting the grammar category " + grammarCategoryId + " from the cache.", ex);
            }
        }
        /// <summary>
        /// Adds the grammar point categories.
        /// </summary>
        /// <param name="cats"></param>
        /// <returns></returns>
        public static bool AddGrammarPointCategories(EditorialContent.Exploitation.Indexing.GrammarPointCategories cats)
        {
            bool added = false;
            try
            {
                // Stored under its own fixed key, separate from the grammar categories.
                added = ContentDataDictionary.Instance.AddElement(ContentCacheType.GrammarPointCategories, "GrammarPointCategories", cats);
            }
            catch (CacheException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new CacheException("Error while adding the grammar point categories to the cache.", ex);
            }
            return added;
        }

        /// <summary>
        /// Gets the grammar point category.
        /// </summary>
        /// <returns></returns>
        public static EditorialContent.Exploitation.Indexing.GrammarPointCategories GetGrammarPointCategories()
        {
            try
            {
                object grammarPointCategories = ContentDataDictionary.Instance.GetElement(ContentCacheType.GrammarPointCategories, "GrammarPointCategories");
                if (grammarPointCategories != null)
                {
                    // Returns the whole cached set; callers pick individual entries themselves.
                    return (EditorialContent.Exploitation.Indexing.GrammarPointCategories)grammarPointCategories;
                }
                return null;
            }
            catch (CacheException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new CacheException("Error while Getting the grammar point categories from the cache.", ex);
            }
        }
    }
}
