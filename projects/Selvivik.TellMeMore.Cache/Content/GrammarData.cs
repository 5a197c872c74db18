#region Using Directives

using System;
using Selvivik.EditorialContent.Exploitation;
using Selvivik.EditorialContent.Exploitation.GrammarClasses;
using Selvivik.TellMeMore.Cache.Exceptions;

#endregion

namespace Selvivik.TellMeMore.Cache.Content
{
    /// <summary>
    /// Public Data Functions for Grammar Content Cache.
    /// </summary>
    public static class GrammarData
    {
        /// <summary>
        /// Adds a grammar point list to the cache
        /// </summary>
        /// <param name="language">Grammar point list language</param>
        /// <param name="grammarPointList">Grammar point list</param>
        /// <returns>Operation Status</returns>
        /// <exception cref="CacheException">Thrown when a problem occurs</exception>
        public static bool AddGrammarPointList(string language, GrammarList grammarPointList)
        {
            bool success = false;
            try
            {
                // The list is stored per language; lookups of single points go through this one
                // entry.
                success = ContentDataDictionary.Instance.AddElement(ContentCacheType.GrammarPointList, language, grammarPointList);
            }
            catch (CacheException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new CacheException("Error while adding the grammar point list for the language " + language + " to the cache.", ex);
            }
            return success;
        }

        /// <summary>
        /// Gets a grammar point from the cache
        /// </summary>
        /// <param name="language">Grammar point list language</param>
        /// <param name="grammarPointId">Grammar point Id</param>
        /// <returns>If operation succeeded, will bring some GrammarPoint.</returns>
        /// <exception cref="CacheException">Thrown when a problem occurs</exception>
        public static GrammarPoint GetGrammarPoint(string language, string grammarPointId)
        {
            try
            {
                // A miss on the language gives null; a cached language with an unknown point id
                // gives whatever the GrammarPoints indexer returns for it.
                object elem = ContentDataDictionary.Instance.GetElement(ContentCacheType.GrammarPointList, language);
                if (elem != null)
                {
                    GrammarList grammarPointList = (GrammarList)elem;
                    // Cast of the indexer result to GrammarPoint; a value of another type makes
                    // the cast fail and is wrapped as a CacheException.
                    return (GrammarPoint)grammarPointList.GrammarPoints[grammarPointId];
                }
                else
                {
                    return null;
                }
            }
            catch (CacheException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new CacheException("Error while Getting the grammar point " + grammarPointId + " for the language " + language + " from the cache.", ex);
            }
        }

        /// <summary>
        /// Gets a grammar point list from the cache
        /// </summary>
        /// <param name="language">Grammar point list language</param>
        /// <returns>If operation succeeded, will bring the GrammarList.</returns>
        /// <exception cref="CacheException">Thrown when a problem occurs</exception>
        public static GrammarList GetGrammarPointList(string language)
        {
            try
            {
                // Reading the list also renews its last access, which keeps it from expiring.
                object elem = ContentDataDictionary.Instance.GetElement(ContentCacheType.GrammarPointList, language);
                if (elem != null)
                {
                    return (GrammarList)elem;
                }
                else
                {
                    return null;
                }
            }
            catch (CacheException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new CacheException("Error while Getting the grammar point list for the language " + language + " from the cache.", ex);
            }
        }

        /// <summary>
        /// Adds a grammar subpoint list to the cache
        /// </summary>
        /// <param name="language">Grammar subpoint list language</param>
        /// <param name="grammarSubPointList">Grammar subpoint list</param>
        /// <returns>Operation Status</returns>
        /// <exception cref="CacheException">Thrown when a problem occurs</exception>
        public static bool AddGrammarSubPointList(string language, GrammarSubPointList grammarSubPointList)
        {
            bool success = false;
            try
            {
                success = ContentDataDictionary.Instance.AddElement(ContentCacheType.GrammarSubPointList, language, grammarSubPointList);
            }
            catch (CacheException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new CacheException("Error while adding the grammar subpoint list for the language " + language + " to the cache.", ex);
            }
            return success;
        }

        /// <summary>
        /// Gets a grammar subpoint from the cache
        /// </summary>
        /// <param name="language">Grammar subpoint list language</param>
        /// <param name="grammarSubPointId">Grammar subpoint Id</param>
        /// <returns>If operation succeeded, will bring some GrammarSubPoint.</returns>
        /// <exception cref="CacheException">Thrown when a problem occurs</exception>
        public static GrammarSubPoint GetGrammarSubPoint(string language, string grammarSubPointId)
        {
            try
            {
                // Whole sub-point list for the language is read, then one id is picked from it.
                object elem = ContentDataDictionary.Instance.GetElement(ContentCacheType.GrammarSubPointList, language);
                if (elem != null)
                {
                    GrammarSubPointList grammarSubPointList = (GrammarSubPointList)elem;
                    // Lookup and cast follow the same rules as GetGrammarPoint.
                    return (GrammarSubPoint)grammarSubPointList.GrammarSubPoints[grammarSubPointId];
                }
                else
                {
                    return null;
                }
            }
            catch (CacheException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new CacheException("Error while Getting the grammar subpoint " + grammarSubPointId + " for the language " + language + " from the cache.", ex);
            }
        }

        /// <summary>
        /// Gets a grammar point subpoint list from the cache
        /// </summary>
        /// <param name="language">Grammar Subpoint list language</param>
        /// <returns>If operation succeeded, will bring the list.</returns>
        /// <exception cref="CacheException">Thrown when a problem occurs</exception>
        public static GrammarSubPointList GetGrammarSubPointList(string language)
        {
            try
            {
                object elem = ContentDataDictionary.Instance.GetElement(ContentCacheType.GrammarSubPointList, language);
                if (elem != null)
                {
                    return (GrammarSubPointList)elem;
                }
                else
                {
                    return null;
                }
            }
            catch (CacheException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new CacheException("Error while Getting the grammar subpoint list for the language " + language + " from the cache.", ex);
            }
        }

        /// <summary>
        /// Adds a grammar part list to the cache
        /// </summary>
        /// <param name="language">Grammar point list language</param>
        /// <param name="grammarPartList">Grammar part list</param>
        /// <returns>Operation Status</returns>
        /// <exception cref="CacheException">Thrown when a problem occurs</exception>
        public static bool AddGrammarPartList(string language, GrammarPartList grammarPartList)
        {
            bool success = false;
            try
            {
                // Stored under the language alone, so a second add replaces the previous part
                // list.
                success = ContentDataDictionary.Instance.AddElement(ContentCacheType.GrammarPartList, language, grammarPartList);
            }
            catch (CacheException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new CacheException("Error while adding the grammar part list for language " + language + " to the cache.", ex);
            }
            return success;
        }

        /// <summary>
        /// Gets a grammar part from the cache
        /// </summary>
        /// <param name="language">Grammar part list language</param>
        /// <param name="grammarPartId">Grammar part Id</param>
        /// <returns>If operation succeeded, will bring some GrammarPart.</returns>
        /// <exception cref="CacheException">Thrown when a problem occurs</exception>
        public static GrammarPart GetGrammarPart(string language, string grammarPartId)
        {
            try
            {
                object elem = ContentDataDictionary.Instance.GetElement(ContentCacheType.GrammarPartList, language);
                if (elem != null)
                {
                    GrammarPartList grammarPartList = (GrammarPartList)elem;
                    // Lookup and cast follow the same rules as GetGrammarPoint.
                    return (GrammarPart)grammarPartList.GrammarParts[grammarPartId];
                }
                else
                {
                    return null;
                }
            }
            catch (CacheException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new CacheException("Error while Getting the grammar part " + grammarPartId + " for language " + language + " from the cache.", ex);
            }
        }
    }
}
