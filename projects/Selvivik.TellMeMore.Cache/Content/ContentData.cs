/*
 * Exposes the singleton ContentDataDictionary's clean-up and reporting to callers, deciding when a
 * per-type clean up is due, running max-item or expiration clean ups, and building a dump of every
 * non-empty cache type. RequiresCleanUp reads the ProcessingCleanUp flag and LastCleanUp time,
 * which the clean-up methods set. The clean-up methods reset that time to now in a finally block.
 * Failures other than CacheException are wrapped in a CacheException with the original as the
 * inner exception.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

using Selvivik.TellMeMore.Cache.Exceptions;
using Selvivik.Types;
using Selvivik.TellMeMore.Types;
using Selvivik.EditorialContent.Exploitation;
using Selvivik.EditorialContent.Exploitation.GlossaryClasses;
using Selvivik.EditorialContent.Exploitation.GrammarClasses;
using PublicDomain;
using Selvivik.TellMeMore.BusinessData.GuidedMode.Exploitation;
using Selvivik.TellMeMore.BusinessData.FreeMode.Exploitation;

#endregion

namespace Selvivik.TellMeMore.Cache.Content
{
    /// <summary>
    /// Public Data Functions for Content Data Cache.
    /// </summary>
    public static class ContentData
    {
        /// <summary>
        /// Determines if the cache clean up is necessary (based on the last cleanup date and the interval)
        /// </summary>
        /// <param name="type">The Cache Type</param>
        /// <param name="interval">The interval in minutes</param>
        /// <returns>True if a clean up is required</returns>
        public static bool RequiresCleanUp(ContentCacheType type, int interval)
        {
            // Stays false for NotSet, and while a clean up of this type is already running, so
            // callers never start a second one.
            bool requiresCleanUp = false;
            if (type != ContentCacheType.NotSet)
            {
                try
                {
                    // Asking for the flag also creates an empty dictionary for the type if none
                    // exists yet.
                    if (!ContentDataDictionary.Instance.ProcessingCleanUp(type))
                    {
                        // The comparison is strict and in UTC. With the last clean up at 10:00 and
                        // an interval of 30, this returns false at exactly 10:30 and true from
                        // just after it.
                        if (DateTime.Compare(TzDateTime.UtcNow(TzTimeZone.CurrentTimeZone).DateTimeUtc, ContentDataDictionary.Instance.LastCleanUp(type).AddMinutes(interval)) > 0)
                            requiresCleanUp = true;
                    }
                }
                catch (CacheException)
                {
                    // A CacheException raised by the dictionary passes through unchanged, so it is
                    // not wrapped a second time.
                    throw;
                }
                catch (Exception ex)
                {
                    // Any other failure is wrapped, keeping the original as the inner exception.
                    throw new CacheException("Error while asking if the Clean up is necessary.", ex);
                }
            }

            return requiresCleanUp;
        }

        /// <summary>
        /// Executes clean up by maximum of items held
        /// </summary>
        /// <param name="type">The cache object reference type</param>
        /// <param name="maxItems">Maximum of items</param>
        /// <param name="pct">Percent of items destroyed when maximum is reached</param>
        /// <exception cref="CacheException">Thrown when a problem occurs</exception>
        public static void CleanByMaxItems(ContentCacheType type, int maxItems, int pct)
        {
            try
            {
                // Nothing happens below maxItems or while a clean up of this type is running.
                // Otherwise the oldest entries are removed from the front until Count - (maxItems
                // - round(maxItems * pct / 100)) are gone. Example: maxItems 100, pct 20 and 105
                // entries keep 80 and remove 25. Convert.ToInt32 rounds half to even, so maxItems
                // 5 with pct 50 keeps 3.
                ContentDataDictionary.Instance.CleanByMaxItems(type, maxItems, pct);
            }
            catch (CacheException)
            {
                throw;
            }
            catch (Exception ex)
            {
                // The message repeats the inner exception's text, and the inner exception is kept
                // as well.
                throw new CacheException("Unexpected error in CleanByMaxItems for type " + type.ToString() + ". " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Executes clean up by expiration time
        /// </summary>
        /// <param name="type">The cache object reference type</param>
        /// <param name="interval">Interval in minutes</param>
        /// <exception cref="CacheException">Thrown when a problem occurs</exception>
        public static void CleanByExpiration(ContentCacheType type, int interval)
        {
            try
            {
                // Entries whose last access plus interval lies strictly before now are removed.
                // Reads through GetElement refresh that access time, so only unread entries
                // expire. LastCleanUp is reset even when nothing is removed.
                ContentDataDictionary.Instance.CleanByExpiration(type, interval);
            }
            catch (CacheException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new CacheException("Unexpected error in CleanByExpiration for type " + type.ToString() + ". " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Dump caches contents
        /// </summary>
        /// <returns>List of content cache dumps</returns>
        public static System.Collections.ObjectModel.Collection<CacheDump> Dump()
        {
            try
            {
                System.Collections.ObjectModel.Collection<CacheDump> dumpList = new System.Collections.ObjectModel.Collection<CacheDump>();
                // NotSet and types never used report zero here without creating a dictionary, so
                // they produce no dump entry.
                foreach (ContentCacheType type in Enum.GetValues(typeof(ContentCacheType)))
                {
                    // This counts top-level ids, such as one per language for the grammar lists,
                    // not the objects inside each list.
                    int numberOfItems = ContentDataDictionary.Instance.GetNumberOfElements(type);
                    if (numberOfItems > 0)
                    {
                        CacheDump dump = new CacheDump();
                        dump.NumberOfItems = numberOfItems;
                        dump.Name = type.ToString();
                        // Types with no case here, such as GlossaryFilteredNeutralForms, are still
                        // dumped, but their Settings stay unset. The grammar lists share one
                        // settings section, and the glossary types share another.
                        switch (type)
                        {
                            case ContentCacheType.Activity:
                                dump.Settings = CacheSettingsSection.GetCacheSettings("activitiesCache").ToDictionary();
                                break;
                            case ContentCacheType.GrammarPointList:
                                dump.Settings = CacheSettingsSection.GetCacheSettings("grammarCache").ToDictionary();
                                break;
                            case ContentCacheType.GrammarSubPointList:
                                dump.Settings = CacheSettingsSection.GetCacheSettings("grammarCache").ToDictionary();
                                break;
                            case ContentCacheType.GrammarPartList:
                                dump.Settings = CacheSettingsSection.GetCacheSettings("grammarCache").ToDictionary();
                                break;
                            case ContentCacheType.GrammarCategories:
                                dump.Settings = CacheSettingsSection.GetCacheSettings("commonContentCache").ToDictionary();
                                break;
                            case ContentCacheType.GlossarySounds:
                                dump.Settings = CacheSettingsSection.GetCacheSettings("glossaryCache").ToDictionary();
                                break;
                            case ContentCacheType.GlossaryTranslations:
                                dump.Settings = CacheSettingsSection.GetCacheSettings("glossaryCache").ToDictionary();
                                break;
                            case ContentCacheType.GlossaryNeutralForms:
                                dump.Settings = CacheSettingsSection.GetCacheSettings("glossaryCache").ToDictionary();
                                break;
                            case ContentCacheType.GlossaryNeutralFormsByLetter:
                                dump.Settings = CacheSettingsSection.GetCacheSettings("glossaryCache").ToDictionary();
                                break;
                            case ContentCacheType.GlossaryNeutralFormsByLevel:
                                dump.Settings = CacheSettingsSection.GetCacheSettings("glossaryCache").ToDictionary();
                                break;
                        }
                        // The type's dictionary already exists here because its count is positive,
                        // so this read creates nothing.
                        dump.LastCleanUp = ContentDataDictionary.Instance.LastCleanUp(type);
                        dump.MemorySize = ContentDataDictionary.Instance.GetMemorySize(type);
                        dumpList.Add(dump);
                    }
                }
                return dumpList;
            }
            catch (CacheException cacheEx)
            {
                // Unlike the other methods, a CacheException is wrapped here too, so callers find
                // the original one level deeper as the inner exception.
                throw new CacheException("Error while dumping the content cache.", cacheEx);
            }
            catch (Exception ex)
            {
                throw new CacheException("Error while dumping the content cache.", ex);
            }
        }
    }
}
