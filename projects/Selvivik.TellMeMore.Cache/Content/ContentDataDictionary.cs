#region Using Directives

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

using Selvivik.TellMeMore.Cache.Exceptions;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using PublicDomain;

#endregion

namespace Selvivik.TellMeMore.Cache.Content
{
    /// <summary>
    /// Singleton for main data caching dictionaries.
    /// </summary>
    [SuppressMessage("Microsoft.Performance", "CA1812", Justification = "Used internally as Singleton")]
    internal class ContentDataDictionary
    {
        #region Instance Control

        /// <summary>
        /// Singleton internal instance.
        /// Only one Instance is allowed.
        /// </summary>
        internal static ContentDataDictionary Instance { get { return Singleton<ContentDataDictionary>.Instance; } }

        /// <summary>
        /// Private so the only instance comes from the Singleton helper.
        /// </summary>
        private ContentDataDictionary()
        {
            _cache = new Dictionary<ContentCacheType, OrderedContentDictionary>();
        }

        #endregion

        #region Cache dictionaries

        // Structure of the cache:
        // each time a cache object is added in the ContentCache, it is added in a cache dictionary, which key is a ContentCacheType,
        // and which element is an ordered content dictionary.
        //
        // Each time a cache dictionary is added to the ordered content dictionary, it contains an id for the cache object dictionary
        // (ex: language for grammar cache), associated to a cache dictionary for the cache object.
        //
        // EX:  [0] ContentCacheType.GrammarPointList --> [0] "fra" -->  [0] grammarPointId --> [0] grammarPoint object
        //                                                               [1] grammarPointId --> [1] grammarPoint object
        //                                                               [2] grammarPointId --> [2] grammarPoint object
        //                                                         [1] "eng" -->  [0] grammarPointId --> [0] grammarPoint object
        //                                                                        [1] grammarPointId --> [1] grammarPoint object
        //                                                                        [2] grammarPointId --> [2] grammarPoint object

        private Dictionary<ContentCacheType, OrderedContentDictionary> _cache;

        /// <summary>
        /// Create a new cache dictionary
        /// (if it wasn't created before)
        /// </summary>
        /// <param name="type">The cache object reference type</param>
        /// <exception cref="CacheException">Thrown when a problem occurs</exception>
        private void CacheRequestedCreation(ContentCacheType type)
        {
            // Unknown never gets a dictionary, so later _cache[type] lookups for Unknown throw.
            if (type != ContentCacheType.NotSet)
            {
                try
                {
                    // The outer dictionary is locked so two threads cannot both add the same type.
                    lock (_cache)
                    {
                        if (!_cache.ContainsKey(type))
                        {
                            _cache.Add(type, new OrderedContentDictionary());
                        }
                    }
                }
                catch (CacheException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    throw new CacheException("Error while executing CacheRequestedCreation. " + ex.Message, ex); 
                }
            }
        }

        /// <summary>
        /// Adds an element in a cache dictionary, with an id.
        /// Creation of the cache dictionary is requested first.
        /// </summary>
        /// <param name="type">The cache object reference type</param>
        /// <param name="id">The cache object id</param>
        /// <param name="value">The cache object</param>
        /// <returns>True if succeeded, false otherwise</returns>
        /// <exception cref="CacheException">Thrown when a problem occurs</exception>
        internal bool AddElement(ContentCacheType type, string id, object value)
        {
            bool success = false;

            try
            {
                if (type != ContentCacheType.NotSet)
                {
                    CacheRequestedCreation(type);

                    CacheObject newObj;
                    OrderedContentDictionary typeCache;

                    lock (_cache)
                    {
                        typeCache = _cache[type];
                    }

                    // Locks on the per-type dictionary, not on _cache, so different types can be
                    // written at the same time.
                    lock (typeCache)
                    {
                        // Removing before adding moves a replaced id to the end of the order,
                        // which marks it as the most recent.
                        if (typeCache.Contains(id))
                            typeCache.Remove(id);

                        // A new CacheObject is built each time, so a replaced entry also gets a
                        // fresh LastAccess.
                        newObj = new CacheObject(value);

                        typeCache.Add(id, newObj);

                        success = true;
                    }
                }
                else
                    throw new CacheException("The type provided is not correct !");
            }
            catch (CacheException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new CacheException("Error on the AddElement method for Content Type " + type.ToString() + " and Id " + id + ". " + ex.Message, ex);
            }

            return success;
        }

        /// <summary>
        /// Gets an element from a cache dictionary, with its id.
        /// Creation of the cache dictionary is requested first.
        /// </summary>
        /// <param name="type">The cache object reference type</param>
        /// <param name="id">The cache object id</param>
        /// <returns>If succeeded, the cached object.</returns>
        /// <exception cref="CacheException">Thrown when a problem occurs</exception>
        internal object GetElement(ContentCacheType type, string id)
        {
            object value = null;

            // Unknown returns null without throwing, while AddElement throws for it.
            if (type != ContentCacheType.NotSet)
            {
                try
                {
                    CacheRequestedCreation(type);

                    CacheObject cacheObj;
                    OrderedContentDictionary typeCache;

                    lock (_cache)
                    {
                        typeCache = _cache[type];
                    }

                    lock (typeCache)
                    {
                        if (typeCache.Contains(id))
                        {
                            cacheObj = (CacheObject)typeCache[id];

                            value = cacheObj.Value;
                            // Updating LastAccess keeps the entry out of CleanByExpiration for
                            // another interval.
                            cacheObj.LastAccess = PublicDomain.TzDateTime.UtcNow(PublicDomain.TzTimeZone.CurrentTimeZone).DateTimeUtc;

                            // Moving the entry to the end keeps the oldest access at index 0,
                            // which CleanByMaxItems removes first.
                            typeCache.Remove(id);
                            typeCache.Add(id, cacheObj);
                        }
                    }
                }
                catch (CacheException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    throw new CacheException("Error on the GetElement method for Content Type " + type.ToString() + " and Id " + id + ". " + ex.Message, ex);
                }
            }

            return value;
        }

        /// <summary>
        /// Number of elements in the cache dictionary
        /// </summary>
        /// <param name="type">The cache object reference type</param>
        /// <returns>The number of elements</returns>
        internal int GetNumberOfElements(ContentCacheType type)
        {
            // Read without any lock, so the count may be out of date while another thread writes.
            if (_cache.ContainsKey(type))
            {
                return _cache[type].Count;
            }
            else
                return 0;
        }

        /// <summary>
        /// Memory size of the elements in the cache dictionary
        /// </summary>
        /// <param name="type">The cache object reference type</param>
        /// <returns>The memory size in bytes</returns>
        internal int GetMemorySize(ContentCacheType type)
        {
            if (_cache.ContainsKey(type))
            {
                return CacheDumpFunctions.GetSizeOf(_cache[type]);
            }
            else
                return 0;
        }

        #endregion

        #region Clean Up methods

        /// <summary>
        /// Queries last clean up date
        /// </summary>
        /// <param name="type">The cache object reference type</param>
        /// <returns>Last clean up date</returns>
        /// <exception cref="CacheException">Thrown when a problem occurs</exception>
        internal DateTime LastCleanUp(ContentCacheType type)
        {
            try
            {
                // Calling this first creates an empty cache when none exists, so its LastCleanUp
                // is whatever that new dictionary starts with.
                CacheRequestedCreation(type);

                return _cache[type].LastCleanUp;
            }
            catch (CacheException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new CacheException("Unexpected error in LastCleanUp for type " + type.ToString() + ". " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Determines if we are processing cleanup
        /// </summary>
        /// <param name="type">The cache object reference type</param>
        /// <returns>True if it is processing cleanup</returns>
        /// <exception cref="CacheException">Thrown when a problem occurs</exception>
        internal bool ProcessingCleanUp(ContentCacheType type)
        {
            try
            {
                // Creates the cache if missing, so asking about a type that was never used returns
                // the new dictionary's flag.
                CacheRequestedCreation(type);

                return _cache[type].ProcessingCleanUp;
            }
            catch (CacheException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new CacheException("Unexpected error in ProcessingCleanUp for type " + type.ToString() + ". " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Clean up by expiration time
        /// </summary>
        /// <param name="type">The cache object reference type</param>
        /// <param name="interval">Interval in minutes</param>
        /// <exception cref="CacheException">Thrown when a problem occurs</exception>
        internal void CleanByExpiration(ContentCacheType type, int interval)
        {
            Log.LogCacheFactory.Current.Debug("Running CleanByExpiration for activity " + type.ToString());
            try
            {
                // For Unknown no dictionary exists, so the finally block's _cache[type] throws.
                CacheRequestedCreation(type);

                if (type != ContentCacheType.NotSet)
                {
                    lock (_cache[type])
                    {
                        // The flag makes a call that finds a clean up already running do nothing.
                        if (!_cache[type].ProcessingCleanUp)
                        {
                            _cache[type].ProcessingCleanUp = true;
                            Log.LogCacheFactory.Current.Debug("Clean up is starting.");
                            // We clean up

                            int numberOfItems = _cache[type].Count;

                            if (numberOfItems > 0)
                            {
                                Collection<int> listItemToRemove = new Collection<int>();
                                // First pass only records indexes, because removing inside this
                                // loop would shift the positions still to be read.
                                for (int iteratorCounter = 0; iteratorCounter < numberOfItems; ++iteratorCounter)
                                {
                                    CacheObject item = (CacheObject)_cache[type][iteratorCounter];

                                    if (DateTime.Compare(TzDateTime.UtcNow(TzTimeZone.CurrentTimeZone).DateTimeUtc, item.LastAccess.AddMinutes(interval)) > 0)
                                        listItemToRemove.Add(iteratorCounter);

                                }

                                if (listItemToRemove.Count > 0)
                                {
                                    Log.LogCacheFactory.Current.Debug("Some Content cache for " + type.ToString() + " destroyed. (" + listItemToRemove.Count.ToString(CultureInfo.InvariantCulture) + ")");
                                    // Indexes are removed from highest to lowest so each removal
                                    // leaves the smaller indexes pointing at the same items.
                                    for (int iteratorCounter = listItemToRemove.Count - 1; iteratorCounter >= 0; iteratorCounter--)
                                    {
                                        _cache[type].RemoveAt(listItemToRemove[iteratorCounter]);
                                    }
                                }
                            }
                            Log.LogCacheFactory.Current.Debug("Clean up ended.");
                        }
                    }
                }
            }
            catch (CacheException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new CacheException("Error on the CleanByExpiration method for Content Type " + type.ToString() + ". " + ex.Message, ex);
            }
            finally
            {
                // Runs on every exit, so the flag is cleared and the date set even after an error
                // or when nothing was removed.
                _cache[type].ProcessingCleanUp = false;
                _cache[type].LastCleanUp = PublicDomain.TzDateTime.UtcNow(PublicDomain.TzTimeZone.CurrentTimeZone).DateTimeUtc;
            }
        }

        /// <summary>
        /// Clean up by maximum items held
        /// </summary>
        /// <param name="type">The cache object reference type</param>
        /// <param name="maxItems">Maximum of items</param>
        /// <param name="pct">Percent of items destroyed when maximum is reached</param>
        /// <exception cref="CacheException">Thrown when a problem occurs</exception>
        internal void CleanByMaxItems(ContentCacheType type, int maxItems, int pct)
        {
            Log.LogCacheFactory.Current.Debug("Running CleanByMaxItems for activity " + type.ToString());
            try
            {
                CacheRequestedCreation(type);

                if (type != ContentCacheType.NotSet)
                {
                    lock (_cache[type])
                    {
                        if (!_cache[type].ProcessingCleanUp)
                        {
                            _cache[type].ProcessingCleanUp = true;
                            // Nothing is removed while the count is below maxItems; reaching
                            // maxItems exactly does trigger a clean up.
                            if (_cache[type].Count >= maxItems)
                            {
                                Log.LogCacheFactory.Current.Debug("Cache count is " + _cache[type].Count.ToString(CultureInfo.InvariantCulture));
                                // We clean up
                                try
                                {
                                    Log.LogCacheFactory.Current.Debug("Max items is " + maxItems.ToString(CultureInfo.InvariantCulture));
                                    // on calcule combien de rows on detruit
                                    decimal decimalPct = Convert.ToDecimal(pct) / Convert.ToDecimal(100);

                                    // Shrinks the cache to maxItems minus pct percent of it.
                                    // Example: Count 1050, maxItems 1000, pct 10 gives 1050 -
                                    // (1000 - 100) = 150 items removed, leaving 900.
                                    int numberOfItemsToDestroy = _cache[type].Count - (maxItems - Convert.ToInt32(maxItems * decimalPct));

                                    Log.LogCacheFactory.Current.Debug("Will destroy " + numberOfItemsToDestroy.ToString(CultureInfo.InvariantCulture) + " items.");

                                    // A pct at or below zero with Count equal to maxItems gives
                                    // zero or less, and then nothing is removed.
                                    if (numberOfItemsToDestroy > 0)
                                    {
                                        Log.LogCacheFactory.Current.Debug("Clean up is starting.");
                                        for (int iteratorCounter = 0; iteratorCounter < numberOfItemsToDestroy; ++iteratorCounter)
                                        {
                                            // le premier de la liste devrait etre le plus ancien acces
                                            _cache[type].RemoveAt(0);
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Failures during removal are logged and not rethrown, so the
                                    // caller sees success and the finally block still resets the
                                    // state.
                                    Log.LogCacheFactory.Current.Error("Error while cleaning the Content Cache " + type.ToString() + ". " + ex.Message, ex);
                                }
                            }
                            Log.LogCacheFactory.Current.Debug("Clean up ended.");
                        }
                    }
                }
            }
            catch (CacheException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new CacheException("Error on the CleanByMaxItems method for Content Type " + type.ToString() + ". " + ex.Message, ex);
            }
            finally
            {
                // Same as CleanByExpiration: the flag is cleared and the date set on every exit
                // path.
                _cache[type].ProcessingCleanUp = false;
                _cache[type].LastCleanUp = PublicDomain.TzDateTime.UtcNow(PublicDomain.TzTimeZone.CurrentTimeZone).DateTimeUtc;
            }
        }

        #endregion
    }
}
