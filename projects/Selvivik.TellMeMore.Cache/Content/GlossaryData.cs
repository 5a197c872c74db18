#region Using Directives

using System;
using Selvivik.EditorialContent.Exploitation;
using Selvivik.EditorialContent.Exploitation.GlossaryClasses;
using Selvivik.TellMeMore.Cache.Exceptions;
using Selvivik.Types;
using System.Collections.ObjectModel;

#endregion

namespace Selvivik.TellMeMore.Cache.Content
{
    /// <summary>
    /// Public Data Functions for Glossary Content Cache.
    /// </summary>
    public static class GlossaryData
    {
        /// <summary>
        /// Adds a glossary Sound to the cache
        /// </summary>
        /// <param name="language">Sound language</param>
        /// <param name="sound">Sound</param>
        /// <returns>Operation Status</returns>
        /// <exception cref="CacheException">Thrown when a problem occurs</exception>
        public static bool AddSound(string language, Sound sound)
        {
            bool success = false;
            try
            {
                // The 's' between language and id keeps sound keys apart from other keys that use
                // the same language.
                success = ContentDataDictionary.Instance.AddElement(ContentCacheType.GlossarySounds, language + 's' + sound.Id, sound);
            }
            catch (CacheException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new CacheException("Error while adding the glossary sound for the language " + language + " to the cache.", ex);
            }
            return success;
        }

        /// <summary>
        /// Gets a glossary sound from the cache
        /// </summary>
        /// <param name="language">Sound language</param>
        /// <param name="soundId">Sound Id</param>
        /// <returns>If operation succeeded, will bring some Sound.</returns>
        /// <exception cref="CacheException">Thrown when a problem occurs</exception>
        public static Sound GetSound(string language, int soundId)
        {
            try
            {
                // The key must be built exactly as in AddSound, or the lookup misses and returns
                // null.
                return (Sound)ContentDataDictionary.Instance.GetElement(ContentCacheType.GlossarySounds, language + 's' + soundId);
            }
            catch (CacheException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new CacheException("Error while Getting the glossary sound " + soundId + " for the language " + language + " from the cache.", ex);
            }
        }

        /// <summary>
        /// Adds a glossary translation to the cache
        /// </summary>
        /// <param name="language">Sound language</param>
        /// <param name="translation">Translation List</param>
        /// <param name="nfId">Neutral Form ID</param>
        /// <returns>Operation Status</returns>
        /// <exception cref="CacheException">Thrown when a problem occurs</exception>
        public static bool AddTranslation(string language, TranslationDictionary translation, int nfId)
        {
            bool success = false;
            try
            {
                // Keyed by language, 't' and neutral form id, so each neutral form has its own
                // translation entry.
                success = ContentDataDictionary.Instance.AddElement(ContentCacheType.GlossaryTranslations, language + 't' + nfId, translation);
            }
            catch (CacheException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new CacheException("Error while adding the glossary translation  for the language " + language + " to the cache.", ex);
            }
            return success;
        }

        /// <summary>
        /// Gets a glossary translation from the cache
        /// </summary>
        /// <param name="language">Sound language</param>
        /// <param name="nfId">Neutral Form Id</param>
        /// <returns>If operation succeeded, will bring some TranslationDictionary.</returns>
        /// <exception cref="CacheException">Thrown when a problem occurs</exception>
        public static TranslationDictionary GetTranslation(string language, int nfId)
        {
            try
            {
                // Returns null on a cache miss; the cast does not fail on null.
                return (TranslationDictionary)ContentDataDictionary.Instance.GetElement(ContentCacheType.GlossaryTranslations, language + 't' + nfId);
            }
            catch (CacheException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new CacheException("Error while Getting the glossary translations of neutral form " + nfId + " for the language " + language + " from the cache.", ex);
            }
        }

        /// <summary>
        /// Adds a glossary neutral form list to the cache
        /// </summary>
        /// <param name="language">Neutral form list language</param>
        /// <param name="neutralFormList">Neutral Form List</param>
        /// <returns>Operation Status</returns>
        /// <exception cref="CacheException">Thrown when a problem occurs</exception>
        public static bool AddNeutralFormList(string language, NeutralFormList neutralFormList)
        {
            bool success = false;
            try
            {
                // The whole list is stored under the language alone, so adding again replaces the
                // previous list.
                success = ContentDataDictionary.Instance.AddElement(ContentCacheType.GlossaryNeutralForms, language, neutralFormList);
            }
            catch (CacheException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new CacheException("Error while adding the glossary neutral forms list for the language " + language + " to the cache.", ex);
            }
            return success;
        }

        /// <summary>
        /// Gets a neutral form from the cache
        /// </summary>
        /// <param name="language">Neutral form list language, i.e the content language</param>
        /// <param name="nfId">ID of the neutral form to get</param>
        /// <returns>If operation succeeded, will bring some NeutralForm.</returns>
        /// <exception cref="CacheException">Thrown when a problem occurs</exception>
        public static NeutralForm GetNeutralForm(string language, int nfId)
        {
            try
            {
                // Each lookup moves the language's whole list to the most recent position.
                object elem = ContentDataDictionary.Instance.GetElement(ContentCacheType.GlossaryNeutralForms, language);
                if (elem != null)
                {
                    NeutralFormList nfList = (NeutralFormList)elem;
                    // Looks up the id inside the cached list, not as a separate cache entry.
                    if (nfList.NeutralFormCollection.ContainsKey(nfId))
                    {
                        return (NeutralForm)nfList.NeutralFormCollection[nfId];
                    }
                    // A negative id gives an empty NeutralForm
                    else if (nfId < 0)
                    {
                        return new NeutralForm();
                    }
                    else
                    {
                        // A missing non-negative id throws even though the list is cached, unlike
                        // a missing list, which returns null.
                        throw new CacheException("Can't find neutral form ID " + nfId + " for language " + language);
                    }
                }
                else
                {
                    // Null here means the list for this language is not cached, so the caller must
                    // load it.
                    return null;
                }
            }
            catch (CacheException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new CacheException("Error while Getting the glossary neutral form " + nfId + " for the language " + language + " from the cache.", ex);
            }
        }


        /// <summary>
        /// Gets a neutral form from the cache in the reversed list
        /// </summary>
        /// <param name="language">Neutral form list language</param>
        /// <param name="soundId">Sound id</param>
        /// <returns>If operation succeeded, will bring some NeutralForm.</returns>
        /// <exception cref="CacheException">Thrown when a problem occurs</exception>
        public static NeutralForm GetNeutralFormBySoundId(string language, int soundId)
        {
            try
            {
                object elem = ContentDataDictionary.Instance.GetElement(ContentCacheType.GlossaryNeutralForms, language);
                if (elem != null)
                {
                    NeutralFormList nfList = (NeutralFormList)elem;
                    // ReversedList maps a sound id to a neutral form id, which is then looked up
                    // in NeutralFormCollection.
                    if (nfList.ReversedList.ContainsKey(soundId))
                    {
                        int nfId = (int)nfList.ReversedList[soundId];
                        if (nfList.NeutralFormCollection.ContainsKey(nfId))
                            return (NeutralForm)nfList.NeutralFormCollection[nfId];
                    }
                    // An unknown sound id, or a mapped id absent from the collection, returns null
                    // instead of throwing.
                    return null;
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
                throw new CacheException("Error while Getting the glossary neutral form by sound id " + soundId + " for the language " + language + " from the cache.", ex);
            }
        }

        /// <summary>
        /// Adds a glossary neutral forms list sorted by letter to the cache
        /// </summary>
        /// <param name="language">Neutral forms list language</param>
        /// <param name="sortedNF">Neutral form list</param>
        /// <returns>Operation Status</returns>
        /// <exception cref="CacheException">Thrown when a problem occurs</exception>
        public static bool AddSortedNFByLetter(string language, SortedNFByLetter sortedNF)
        {
            bool success = false;
            try
            {
                success = ContentDataDictionary.Instance.AddElement(ContentCacheType.GlossaryNeutralFormsByLetter, language, sortedNF);
            }
            catch (CacheException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new CacheException("Error while adding the glossary NF sorted by letter list for the language " + language + " to the cache.", ex);
            }
            return success;
        }

        /// <summary>
        /// Gets a neutral form list sorted by letter from the cache
        /// </summary>
        /// <param name="language">Neutral form list language, i.e the content language</param>
        /// <returns>If operation succeeded, will bring some NeutralForm.</returns>
        /// <exception cref="CacheException">Thrown when a problem occurs</exception>
        public static SortedNFByLetter GetSortedNFByLetter(string language)
        {
            try
            {
                object elem = ContentDataDictionary.Instance.GetElement(ContentCacheType.GlossaryNeutralFormsByLetter, language);
                if (elem != null)
                {
                    return (SortedNFByLetter)elem;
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
                throw new CacheException("Error while Getting the glossary NF sorted by letter for the language " + language + " from the cache.", ex);
            }
        }

        /// <summary>
        /// Adds a glossary NF to the cache
        /// </summary>
        /// <param name="language">NF Sorted by Level list language</param>
        /// <param name="sortedNF">NF Sorted by Level list</param>
        /// <returns>Operation Status</returns>
        /// <exception cref="CacheException">Thrown when a problem occurs</exception>
        public static bool AddSortedNFByLevel(string language, SortedNFByLevel sortedNF)
        {
            bool success = false;
            try
            {
                success = ContentDataDictionary.Instance.AddElement(ContentCacheType.GlossaryNeutralFormsByLevel, language, sortedNF);
            }
            catch (CacheException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new CacheException("Error while adding the glossary NF sorted by level list for the language " + language + " to the cache.", ex);
            }
            return success;
        }

        /// <summary>
        /// Gets a glossary NF sorted by level from the cache
        /// </summary>
        /// <param name="language">sorted by level list language</param>
        /// <returns>If operation succeeded, will bring the List.</returns>
        /// <exception cref="CacheException">Thrown when a problem occurs</exception>
        public static SortedNFByLevel GetSortedNFByLevel(string language)
        {
            try
            {
                object elem = ContentDataDictionary.Instance.GetElement(ContentCacheType.GlossaryNeutralFormsByLevel, language);
                if (elem != null)
                {
                    return (SortedNFByLevel)elem;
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
                throw new CacheException("Error while Getting the glossary NF sorted by level for the language " + language + " from the cache.", ex);
            }
        }

        /// <summary>
        /// Adds a filtered NF list to the cache
        /// </summary>
        /// <param name="filterId">Unique ID of this filter</param>
        /// <param name="nfList">Neutral form list</param>
        /// <returns>Operation Status</returns>
        /// <exception cref="CacheException">Thrown when a problem occurs</exception>
        public static bool AddFilteredNFList(string filterId, Collection<SelvivikId> nfList)
        {
            bool success = false;
            try
            {
                // Keyed only by the filter id, with no language, so the caller must make it unique
                // across languages.
                success = ContentDataDictionary.Instance.AddElement(ContentCacheType.GlossaryFilteredNeutralForms, filterId, nfList);
            }
            catch (CacheException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new CacheException("Error while adding the filtered neutral form list with the filter ID " + filterId + " to the cache.", ex);
            }
            return success;
        }

        /// <summary>
        /// Gets a filtered neutral formliste from the cache
        /// </summary>
        /// <param name="filterId">Unique ID for this filter</param>
        /// <returns>If operation succeeded, will the filtered list.</returns>
        /// <exception cref="CacheException">Thrown when a problem occurs</exception>
        public static Collection<SelvivikId> GetFilteredNFList(string filterId)
        {
            try
            {
                object obj = ContentDataDictionary.Instance.GetElement(ContentCacheType.GlossaryFilteredNeutralForms, filterId);
                if (obj != null)
                {
                    return (Collection<SelvivikId>)obj;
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
                throw new CacheException("Error while getting the glossary filtered neutral forms with filter ID " + filterId + " from the cache.", ex);
            }
        }

    }
}
