using System;
namespace Selvivik.TellMeMore.Cache.LocalizedStrings
{
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using Selvivik.TellMeMore.Cache.Exceptions;
    using Selvivik.TellMeMore.Types;

    /// <summary>
    /// LocalizedStrings Content Cache
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces", Justification = "Impacts in the Configuration file.")]
    public static class LocalizedStringsData
    {
        /// <summary>
        /// Requireses the clean up.
        /// </summary>
        /// <param name="interval">The interval.</param>
        /// <returns>True if clean up is needed.</returns>
        public static bool RequiresCleanUp(int interval)
        {
            // False is returned while a clean up is flagged as running, whatever the elapsed time.
            bool result = false;
            try
            {
                // check if any Clean up is already running
                if (!LocalizedStringsContent.Instance.ProcessingCleanUp())
                {
                    // suppose that the last cleanup was done on 06-04-2009, 120 is the interval in minutes
                    // DateTime.UtcNow > (06-04-2009).AddMinutes(120)
                    if (DateTime.Compare(PublicDomain.TzDateTime.UtcNow(PublicDomain.TzTimeZone.CurrentTimeZone).DateTimeUtc, LocalizedStringsContent.Instance.LastCleanUp().AddMinutes(interval)) > 0)
                    {
                        // True only when strictly more than interval minutes have passed since
                        // LastCleanUp. For example, a last clean up at 08:00 with interval 120
                        // needs a check after 10:00.
                        result = true;
                    }
                }
            }
            catch (Selvivik.TellMeMore.Cache.Exceptions.CacheException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new Selvivik.TellMeMore.Cache.Exceptions.CacheException("Error while asking if the Clean up is necessary.", ex);
            }

            return result;
        }

        /// <summary>
        /// Cleans up the cache by checking the max items.
        /// </summary>
        /// <param name="maxItems">The max items.</param>
        /// <param name="pct">The pct to clean up.</param>
        public static void CleanByMaxItems(int maxItems, int pct)
        {
            try
            {
                // The count limit and the percentage go straight through; the content layer does
                // the checks and removal.
                LocalizedStringsContent.Instance.CleanByMaxItems(maxItems, pct);
            }
            catch (Selvivik.TellMeMore.Cache.Exceptions.CacheException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new Selvivik.TellMeMore.Cache.Exceptions.CacheException("Unexpected error in CleanByMaxItems for . " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Clean up the collection by expiration time.
        /// </summary>
        /// <param name="interval">The interval.</param>
        public static void CleanByExpiration(int interval)
        {
            try
            {
                LocalizedStringsContent.Instance.CleanByExpiration(interval);
            }
            catch (Selvivik.TellMeMore.Cache.Exceptions.CacheException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new Selvivik.TellMeMore.Cache.Exceptions.CacheException("Unexpected error in CleanByExpiration for . " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Adds the localized string to cache.
        /// </summary>
        /// <param name="localizedStringId">The localized string id.</param>
        /// <param name="languages">The languages.</param>
        /// <returns>True if we could add the localized string to the cache collection.</returns>
        public static bool AddLocalizedString(Selvivik.Types.SelvivikId localizedStringId, LanguagesCollection languages)
        {
            bool result = false;
            try
            {
                // An existing id is not replaced, so fresh texts for a cached id need a reset or
                // an expiry first.
                result = LocalizedStringsContent.Instance.AddElement(localizedStringId, languages);
            }
            catch (Selvivik.TellMeMore.Cache.Exceptions.CacheException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new Selvivik.TellMeMore.Cache.Exceptions.CacheException("Error while adding the Localized String " + localizedStringId.ToString() + " to the cache.", ex);
            }

            return result;
        }

        /// <summary>
        /// Gets the localized string from the cache;
        /// If the Localized String is not in the cache this method will return null;
        /// </summary>
        /// <param name="localizedStringId">The localized string id.</param>
        /// <param name="requiredLanguages">Collection of required languages.</param>
        /// <returns>The Localized String with only the required languages.</returns>
        public static LanguagesCollection GetLocalizedString(Selvivik.Types.SelvivikId localizedStringId, Collection<string> requiredLanguages)
        {
            try
            {
                // Null is returned both for a cache miss and for a null or empty language list.
                return LocalizedStringsContent.Instance.GetElement(localizedStringId, requiredLanguages);
            }
            catch (Selvivik.TellMeMore.Cache.Exceptions.CacheException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new Selvivik.TellMeMore.Cache.Exceptions.CacheException("Error while Getting the localized string  " + localizedStringId.ToString() + " from the cache.", ex);
            }
        }

        /// <summary>
        /// Resets the localized strings cache.
        /// </summary>
        public static void ResetLocalizedStringsCache()
        {
            try
            {
                LocalizedStringsContent.Instance.ResetLocalizedStringsCache();
            }
            catch (Selvivik.TellMeMore.Cache.Exceptions.CacheException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new Selvivik.TellMeMore.Cache.Exceptions.CacheException("Error while reseting the LocalizedsStringsCache", ex);
            }
        }

        /// <summary>
        /// Returns a list of CacheDumps each CacheDump is filled with the cache name and the current number of items.
        /// </summary>
        /// <returns>Collection of CacheDump.</returns>
        public static Collection<CacheDump> Dump()
        {
            try
            {
                Collection<CacheDump> cacheDump = new Collection<CacheDump>();
                int count = LocalizedStringsContent.Instance.GetNumberOfElements();
                if (count > 0)
                {
                    CacheDump dump = new CacheDump();
                    dump.NumberOfItems = count;
                    dump.Name = "LocalizedStrings";
                    dump.Settings = CacheSettingsSection.GetCacheSettings("localizedStringsCache").ToDictionary();
                    // LastCleanUp is included only for this cache, because only this cache expires
                    // items.
                    dump.LastCleanUp = LocalizedStringsContent.Instance.LastCleanUp();
                    dump.MemorySize = LocalizedStringsContent.Instance.GetMemorySize();
                    cacheDump.Add(dump);
                }

                return cacheDump;
            }
            catch (Selvivik.TellMeMore.Cache.Exceptions.CacheException ex)
            {
                throw new Selvivik.TellMeMore.Cache.Exceptions.CacheException("Error while dumping the content cache.", ex);
            }
            catch (Exception ex)
            {
                throw new Selvivik.TellMeMore.Cache.Exceptions.CacheException("Error while dumping the content cache.", ex);
            }
        }
    }
}
