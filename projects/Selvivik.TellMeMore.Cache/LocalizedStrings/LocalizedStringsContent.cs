using System;
namespace Selvivik.TellMeMore.Cache.LocalizedStrings
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using Selvivik.TellMeMore.Cache.Exceptions;
    using Selvivik.TellMeMore.Types;

    /// <summary>
    /// LocalizedStrings Cache.
    /// </summary>
    [SuppressMessage("Microsoft.Performance", "CA1812", Justification = "Used internally as Singleton")]
    [SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces", Justification = "Impacts in the Configuration file.")]
    internal class LocalizedStringsContent
    {
        private LocalizedStringsContentDictionary _cache = null;

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>The instance.</value>
        internal static LocalizedStringsContent Instance
        {
            get
            {
                return Selvivik.Types.Singleton<LocalizedStringsContent>.Instance;
            }
        }

        /// <summary>
        /// Prevents a default instance of the <see cref="LocalizedStringsContent"/> class from being created.
        /// </summary>
        private LocalizedStringsContent()
        {
            _cache = new LocalizedStringsContentDictionary();
        }

        /// <summary>
        /// Adds the element.
        /// </summary>
        /// <param name="localizedStringId">The localized string id is the key of the dictionary.</param>
        /// <param name="languages">The languages.</param>
        /// <returns>TRUE if the element was added</returns>
        internal bool AddElement(Selvivik.Types.SelvivikId localizedStringId, LanguagesCollection languages)
        {
            bool result = false;
            try
            {
                lock (_cache)
                {
                    // An existing key is kept as it is, not replaced, so its texts and its
                    // LastAccess stay unchanged. The call still returns true.
                    if (!_cache.Contains(localizedStringId.ToString()))
                    {
                        _cache.Add(localizedStringId.ToString(), new LocalizedStringsDictionary(languages));
                    }

                    result = true;
                }
            }
            catch (Selvivik.TellMeMore.Cache.Exceptions.CacheException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new Selvivik.TellMeMore.Cache.Exceptions.CacheException("Error on the AddElement method for LocalizedString " + localizedStringId.ToString() + ". " + ex.Message, ex);
            }

            return result;
        }

        /// <summary>
        /// Gets only the required languages of the element.
        /// </summary>
        /// <param name="localizedStringId">The localized string id.</param>
        /// <param name="requiredLanguages">Collection of required languages.</param>
        /// <returns>Localized Topic</returns>
        internal LanguagesCollection GetElement(Selvivik.Types.SelvivikId localizedStringId, Collection<string> requiredLanguages)
        {
            LanguagesCollection localizedTopic = null;
            LanguagesCollection result = null;

            // A null or empty language list returns null without touching the cache, so LastAccess
            // is not refreshed.
            if (requiredLanguages != null && requiredLanguages.Count > 0)
            {
                try
                {
                    lock (_cache)
                    {
                        if (_cache.Contains(localizedStringId.ToString()))
                        {
                            // Reading an entry moves its LastAccess to now, which keeps it out of
                            // CleanByExpiration for another interval.
                            localizedTopic = ((LocalizedStringsDictionary)_cache[localizedStringId.ToString()]).Elements;
                            ((LocalizedStringsDictionary)_cache[localizedStringId.ToString()]).LastAccess = PublicDomain.TzDateTime.UtcNow(PublicDomain.TzTimeZone.CurrentTimeZone).DateTimeUtc;
                        }
                    }

                    // The filtering below runs outside the lock, on the shared collection
                    // reference taken from the entry.
                    if (localizedTopic != null && localizedTopic.Count > 0)
                    {
                        //with the topic id and the required languages let's give back the content of the localized topic
                        result = new LanguagesCollection();

                        for (int i = 0; i < localizedTopic.Count; i++)
                        {
                            //this is the complete language dictionary for the topic
                            Dictionary<string, string> completeLanguageDictionary = localizedTopic[i];
                            Dictionary<string, string> requiredLanguageDictionary = new Dictionary<string, string>();
                            // Languages missing from a dictionary are skipped, so each result
                            // dictionary can hold fewer keys than were requested, or none.
                            // Duplicate requested languages would make Add throw, and that would
                            // be wrapped as a CacheException.
                            for (int j = 0; j < requiredLanguages.Count; j++)
                            {
                                if (completeLanguageDictionary.ContainsKey(requiredLanguages[j]))
                                {
                                    requiredLanguageDictionary.Add(requiredLanguages[j], completeLanguageDictionary[requiredLanguages[j]]);
                                }
                            }

                            // One output dictionary per source dictionary keeps the positions
                            // aligned. For example, 3 stored dictionaries give 3 filtered ones.
                            result.Add(requiredLanguageDictionary);
                        }
                    }
                }
                catch (Selvivik.TellMeMore.Cache.Exceptions.CacheException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    throw new Selvivik.TellMeMore.Cache.Exceptions.CacheException("Error on the GetElement method for the Localized string " + localizedStringId.ToString() + ". " + ex.Message, ex);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the number of items in the collection.
        /// If the collection is empty returns 0.
        /// </summary>
        /// <returns>Int number</returns>
        internal int GetNumberOfElements()
        {
            // The count is read without the lock.
            return _cache.Count;
        }

        /// <summary>
        /// Get the memory size of the object in bytes.
        /// </summary>
        /// <returns>Memory size</returns>
        internal int GetMemorySize()
        {
            return CacheDumpFunctions.GetSizeOf(_cache);
        }

        /// <summary>
        /// Reset the localized strings cache.
        /// </summary>
        internal void ResetLocalizedStringsCache()
        {
            try
            {
                lock (_cache)
                {
                    _cache.Clear();
                    // A reset counts as a clean up, so RequiresCleanUp measures its interval from
                    // this moment.
                    _cache.LastCleanUp = PublicDomain.TzDateTime.UtcNow(PublicDomain.TzTimeZone.CurrentTimeZone).DateTimeUtc;
                }
            }
            catch (Selvivik.TellMeMore.Cache.Exceptions.CacheException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new Selvivik.TellMeMore.Cache.Exceptions.CacheException("Error on the ResetLocalizedStringsCache method. " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Last clean up time.
        /// </summary>
        /// <returns>the last cleanup time in seconds.</returns>
        internal DateTime LastCleanUp()
        {
            try
            {
                return _cache.LastCleanUp;
            }
            catch (Selvivik.TellMeMore.Cache.Exceptions.CacheException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new Selvivik.TellMeMore.Cache.Exceptions.CacheException("Unexpected error in LastCleanUp for the localizedString Cache." + ex.Message, ex);
            }
        }

        /// <summary>
        /// Gets a value indicating whether [processing clean up].
        /// </summary>
        /// <returns>true if the cache is being cleaned up</returns>
        internal bool ProcessingCleanUp()
        {
            try
            {
                return _cache.ProcessingCleanUp;
            }
            catch (Selvivik.TellMeMore.Cache.Exceptions.CacheException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new Selvivik.TellMeMore.Cache.Exceptions.CacheException("Unexpected error in ProcessingCleanUp for the localizedString Cache." + ex.Message, ex);
            }
        }

        /// <summary>
        /// Cleans up the cache by checking the expiration time.
        /// </summary>
        /// <param name="interval">The interval.</param>
        internal void CleanByExpiration(int interval)
        {
            Selvivik.Log.LogCacheFactory.Current.Debug("Running CleanByExpiration for the localizedString Cache.");
            try
            {
                lock (_cache)
                {
                    // The flag makes an overlapping request a no-op. Both clean ups run under the
                    // same lock, so they also exclude each other.
                    if (!_cache.ProcessingCleanUp)
                    {
                        _cache.ProcessingCleanUp = true;
                        Selvivik.Log.LogCacheFactory.Current.Debug("Clean up is starting.");
                        if (_cache.Count > 0)
                        {
                            //The PCLUP iterates through the collection and retains the keys of the elements that were not accessed by N minutes
                            Collection<string> keysToDestroy = new Collection<string>();
                            foreach (string key in _cache.Keys)
                            {
                                // The entry expires when now is later than LastAccess plus
                                // interval minutes. For example, last access 10:00 with interval
                                // 30 expires after 10:30, and exactly 10:30 is kept.
                                if (DateTime.Compare(PublicDomain.TzDateTime.UtcNow(PublicDomain.TzTimeZone.CurrentTimeZone).DateTimeUtc, ((LocalizedStringsDictionary)_cache[key]).LastAccess.AddMinutes(interval)) > 0)
                                {
                                    keysToDestroy.Add(key);
                                }                                
                            }

                            if (keysToDestroy.Count > 0)
                            {
                                for (int i = 0; i < keysToDestroy.Count; i++)
                                {
                                    // Keys are collected first and removed afterwards, because
                                    // removing during the foreach over Keys would invalidate the
                                    // enumeration.
                                    _cache.Remove(keysToDestroy[i]);
                                }
                            }
                        }

                        Selvivik.Log.LogCacheFactory.Current.Debug("Clean up ended.");
                    }
                }
            }
            catch (Selvivik.TellMeMore.Cache.Exceptions.CacheException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new Selvivik.TellMeMore.Cache.Exceptions.CacheException("Error on the CleanByExpiration method for the localizedString Cache. " + ex.Message, ex);
            }
            finally
            {
                // The finally block runs on every path, even when the flag was already set on
                // entry. It clears the flag and stamps LastCleanUp.
                _cache.ProcessingCleanUp = false;
                _cache.LastCleanUp = PublicDomain.TzDateTime.UtcNow(PublicDomain.TzTimeZone.CurrentTimeZone).DateTimeUtc;
            }
        }

        /// <summary>
        /// The PCLUP first check if the cache has reached the max items,
        /// then it destroys the items that were less likely to be called.
        /// The PCLUP will only destroy a portion of the cache - designated by a percentil, not the total amount.
        /// </summary>
        /// <param name="maxItems">The max items.</param>
        /// <param name="pct">The percentil.</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "We do want to catch any possible exception")]
        internal void CleanByMaxItems(int maxItems, int pct)
        {
            Selvivik.Log.LogCacheFactory.Current.Debug("Running CleanByMaxItems for the localizedString Cache.");
            try
            {
                lock (_cache)
                {
                    if (!_cache.ProcessingCleanUp)
                    {
                        _cache.ProcessingCleanUp = true;
                        // Nothing is removed until the count reaches maxItems.
                        if (_cache.Count >= maxItems)
                        {
                            Selvivik.Log.LogCacheFactory.Current.Debug("Cache count is " + _cache.Count.ToString(System.Globalization.CultureInfo.InvariantCulture));

                            try
                            {
                                Selvivik.Log.LogCacheFactory.Current.Debug("Max items is " + maxItems.ToString(System.Globalization.CultureInfo.InvariantCulture));

                                // (pct / 100) of the items to destroy
                                decimal percentil = (Convert.ToDecimal(pct) / Convert.ToDecimal(100));

                                // calculates the items to destroy.
                                int itemsToDestroy = _cache.Count - (maxItems - Convert.ToInt32((decimal)maxItems * percentil));

                                // itemsToDestroy = count - (maxItems - round(maxItems * pct /
                                // 100)). For example, maxItems 1000, pct 20 and count 1050 give
                                // 1050 - (1000 - 200) = 250, leaving 800. Convert.ToInt32 on a
                                // decimal rounds half to even.
                                Selvivik.Log.LogCacheFactory.Current.Debug("Will destroy " + itemsToDestroy.ToString(System.Globalization.CultureInfo.InvariantCulture) + " items.");

                                if (itemsToDestroy > 0)
                                {
                                    Selvivik.Log.LogCacheFactory.Current.Debug("Clean up is starting.");

                                    for (int i = 0; i < itemsToDestroy; i++)
                                    {
                                        // Each pass removes whatever entry is at index 0, so
                                        // entries go in the collection's positional order, not by
                                        // LastAccess.
                                        _cache.RemoveAt(0);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // Errors while removing are logged and swallowed, so the caller
                                // sees success and a partial clean up can remain.
                                Selvivik.Log.LogCacheFactory.Current.Error("Error while cleaning the localizedString Cache. " + ex.Message, ex);
                            }
                        }

                        Selvivik.Log.LogCacheFactory.Current.Debug("Clean up ended.");
                    }
                }
            }
            catch (Selvivik.TellMeMore.Cache.Exceptions.CacheException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new Selvivik.TellMeMore.Cache.Exceptions.CacheException("Error on the CleanByMaxItems method for localizedString Cache. " + ex.Message, ex);
            }
            finally
            {
                _cache.ProcessingCleanUp = false;
                _cache.LastCleanUp = PublicDomain.TzDateTime.UtcNow(PublicDomain.TzTimeZone.CurrentTimeZone).DateTimeUtc;
            }
        }
    }
}
