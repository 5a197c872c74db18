/*
 * Caches localized resource strings in three levels, keyed first by language, then by customer
 * name, then by resource name, inside one process-wide instance reached through
 * Singleton<ResourceContent>.Instance. AddElements creates or replaces one customer's whole
 * resource set for one language. GetElement looks up a string and, on a hit, stamps LastAccess on
 * both the customer-level set and the language-level entry. CleanByExpiration uses those stamps to
 * drop customers and languages not read within a given number of minutes, and ResetResourceCache
 * empties everything. Most methods lock on the top-level dictionary, and unexpected failures are
 * rethrown as CacheException.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using Selvivik.Log;
using Selvivik.Types;
using Selvivik.TellMeMore.Cache.Exceptions;
using PublicDomain;
using Selvivik.TellMeMore.Resources.Types;

namespace Selvivik.TellMeMore.Cache.Resources
{
    /// <summary>
    /// This class represent the resources stored in cache.
    /// This is a Singleton.
    /// </summary>
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses",
        Justification = "Used as a Singleton")]
   internal class ResourceContent
    {
        #region Attributes

        /// <summary>
        /// The Resources of the cache
        /// </summary>
        private LanguageResourceDictionary _cache;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor with cache support.
        /// </summary>
        private ResourceContent()
        {
            // The top level starts empty, so ResourceCacheBuilt, ResourceExists and GetElement
            // report false or null until AddElements stores something.
            _cache = new LanguageResourceDictionary();
        }

        #endregion

        #region Instance

        /// <summary>
        /// This is the accessor to the instance for a singleton
        /// </summary>
        internal static ResourceContent Instance
        {
            get
            {
                return Singleton<ResourceContent>.Instance;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// A witness for the cache is built or not.
        /// </summary>
        ///  <param name="language">Which language to ask for</param>
        ///  <param name="customerName">Which customer</param>
        /// <returns><code>true</code> if it is built, <code>false</code> if not.</returns>
       internal bool ResourceCacheBuilt(string language, string customerName)
       {
           bool result = false;

           if (_cache != null)
           {
               try
               {
                   lock (_cache)
                   {
                       CustomerResourceDictionary customerCache = null;

                       // Built means only that the language has an entry for this customer. The
                       // customer's set is not inspected, so an entry that exists still counts as
                       // built.
                       if (_cache.TryGetValue(language, out customerCache))
                       {
                           ResourceDictionary resourceCache = null;
                           if (customerCache.TryGetValue(customerName, out resourceCache))
                           {
                               result = true;
                           }
                       }
                   }

               }
               catch (CacheException)
               {
                   throw;
               }
               catch (Exception e)
               {
                   throw new CacheException("Error on the ResourceCacheBuilt method in the Singleton. " + e.Message, e);
               }
           }
           return result;
       }     

        /// <summary>
        /// Return true if the Resource exists in the cache.
        /// </summary>
        /// <param name="languageId">the language index in the cache</param>
        /// <param name="customerName">the customer index in the cache</param>
        /// <param name="resourceName">the resource index in the cache</param>
        /// <returns>True if it is found</returns>
        internal bool ResourceExists(string languageId, string customerName, string resourceName)
        {
            bool result = false;
            if (_cache != null)
            {
                try
                {
                    lock (_cache)
                    {
                        CustomerResourceDictionary customerCache = null;

                        // Each level is probed with TryGetValue, so a missing language, customer
                        // or resource gives false instead of throwing.
                        if (_cache.TryGetValue(languageId, out customerCache))
                        {
                            ResourceDictionary resourceCache = null;
                            if (customerCache.TryGetValue(customerName, out resourceCache))
                            {
                                string value = null;
                                if (resourceCache.TryGetValue(resourceName, out value))
                                {
                                    result = true;
                                }
                            }
                        }
                    }

                }
                catch (CacheException)
                {
                    throw;
                }
                catch (Exception e)
                {
                    throw new CacheException("Error on the HasElement method for the Resource. " + e.Message, e);
                }
            }

            return result;
        }

        /// <summary>
        /// Add a set of Resources elements into the Resource cache.
        /// </summary>
        /// <param name="customerName">The customer owning the resources</param>
        /// <param name="collection">Collection of resource to add in the cache (a language and some Resources)</param>
        internal void AddElements(string customerName, ResourceElementCollection collection)
        {
            LogCacheFactory.Current.Debug("Entering AddElements " + customerName);

            if (_cache == null)
            {
                this._cache = new LanguageResourceDictionary();
            }

            LogCacheFactory.Current.Debug("customer is " + customerName);

            // A null collection or null element list is only logged. Nothing is stored and no
            // exception is thrown.
            if (collection == null)
            {
                LogCacheFactory.Current.Warning("the collection of resource Element is null !!!");
            }
            else
            {
                if (collection.Elements == null)
                {
                    LogCacheFactory.Current.Warning("Elements of the Collection are null");
                }
                else
                {
                    LogCacheFactory.Current.Debug("Collection of resources elements is " + collection.Elements.Count + " for language " + collection.Language);
                }
            }

            // An empty or missing element list adds nothing. An existing set for this language and
            // customer is kept, not cleared.
            if (collection != null && collection.Elements != null && collection.Elements.Count > 0)
            {
                try
                {
                    lock (_cache)
                    {
                        // There are three cases. An unknown language gets a new customer level
                        // holding only this customer. A known language without this customer gets
                        // a new entry. Otherwise the customer's set is replaced whole, so
                        // resources missing from collection disappear: an existing set {a, b}
                        // replaced by elements {b, c} leaves {b, c}.
                        if (!_cache.ContainsKey(collection.Language))
                        {
                            LogCacheFactory.Current.Debug("Language is empty and Collection is new. Add it");
                            _cache.Add(collection.Language, new CustomerResourceDictionary(customerName, new ResourceDictionary(collection.Elements)));
                        }
                        else if (!_cache[collection.Language].ContainsKey(customerName))
                        {
                            LogCacheFactory.Current.Debug("Language is not empty but Collection is new. Add it");
                            _cache[collection.Language].Add(customerName, new ResourceDictionary(collection.Elements));
                        }
                        else
                        {
                            LogCacheFactory.Current.Debug("collection is replaced");
                            _cache[collection.Language][customerName] = new ResourceDictionary(collection.Elements);
                        }
                    }
                }
                catch (CacheException)
                {
                    throw;
                }
                catch (Exception e)
                {
                    throw new CacheException("Error on the AddElements method for the Resource. " + e.Message, e);
                }              
            }
        }

        /// <summary>
        /// Get the specific element from the cache.    
        /// </summary>
        /// <param name="languageId">the language index in the cache</param>
        /// <param name="customerName">the customer index in the cache</param>
        /// <param name="resourceName">the resource index in the cache</param>
        /// <returns>Element or null if not found</returns>        
        internal string GetElement(string languageId, string customerName, string resourceName)
        {
            // value stays null unless the full path of language, customer and resource is found.
            string value = null;
            if (_cache != null)
            {
                try
                {
                    lock (_cache)
                    {
                        CustomerResourceDictionary customerCache = null;

                        if (_cache.TryGetValue(languageId, out customerCache))
                        {
                            ResourceDictionary resourceCache = null;
                            if (customerCache.TryGetValue(customerName, out resourceCache))
                            {
                                if (resourceCache.TryGetValue(resourceName, out value))
                                {
                                    // A hit refreshes both timestamps that CleanByExpiration
                                    // checks. This keeps the customer's set and its language entry
                                    // from expiring. A miss refreshes nothing.
                                    resourceCache.LastAccess = TzDateTime.UtcNow(TzTimeZone.CurrentTimeZone).DateTimeUtc;
                                    customerCache.LastAccess = TzDateTime.UtcNow(TzTimeZone.CurrentTimeZone).DateTimeUtc;
                                }
                                else
                                {
                                    value = null;
                                }
                            }
                        }
                    }

                }
                catch (CacheException)
                {
                    throw;
                }
                catch (Exception e)
                {
                    throw new CacheException("Error on the GetElement method for the Resource. " + e.Message, e);
                }
            }

            return value;
        }

        /// <summary>
        /// Count the number of items in the cache
        /// </summary>
        /// <returns></returns>
        internal int GetNumberOfItems()
        {
            // Counts resource strings, not languages or customers, by summing the Count of every
            // customer set. For example, en with customers A (3 strings) and B (2), plus fr with A
            // (4), gives 9. It runs without the lock and skips null language entries.
            int itemsInCache = 0;

            if (_cache != null)
            {
                foreach (CustomerResourceDictionary languageDictionary in _cache.Values)
                {
                    if (languageDictionary != null)
                    {
                        foreach (ResourceDictionary value in languageDictionary.Values)
                        {
                            itemsInCache += value.Count;
                        }
                    }
                }
            }
            return itemsInCache;
        }

        /// <summary>
        /// Return LastCleanUp.
        /// </summary>
        /// <returns></returns>
        internal DateTime LastCleanUp()
        {
            try
            {
                // This stamp is set at the end of each completed clean-up and on reset, and it is
                // read without the lock.
                return _cache.LastCleanUp;
            }
            catch (CacheException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new CacheException("Unexpected error in LastCleanUp for the Resource Cache." + e.Message, e);
            }
        }

        /// <summary>
        /// Return ProcessingCleanUp.
        /// </summary>
        /// <returns></returns>
        internal bool ProcessingCleanUp()
        {
            try
            {
                return _cache.ProcessingCleanUp;
            }
            catch (CacheException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new CacheException("Unexpected error in ProcessingCleanUp for the Resource Cache." + e.Message, e);
            }
        }

         /// <summary>
        /// Clean the cache by checking the individual <code>LastAccess</code>
        /// according to the specified timeout interval.
        /// </summary>
        /// <param name="interval">the timeout in minutes</param>
        internal void CleanByExpiration(int interval)
        {           
            LogCacheFactory.Current.Debug("Running CleanByExpiration for the Resource Cache.");
            
            try
            {
                if (_cache != null)
                {
                    lock (_cache)
                    {
                        // If a clean-up is already flagged, this call skips all work and leaves
                        // LastCleanUp unchanged. Otherwise the flag is raised before any entry is
                        // removed.
                        if (!_cache.ProcessingCleanUp)
                        {
                            _cache.ProcessingCleanUp = true;

                            LogCacheFactory.Current.Debug("Clean up is starting.");
                           
                            if (_cache.Count > 0)
                            {
                                // Keys are gathered first and removed after each scan, because a
                                // Dictionary cannot be changed while it is being enumerated.
                                Collection<string> toRemoveLanguage = new Collection<string>();
                                Collection<string> toRemoveResource = new Collection<string>();

                                foreach (KeyValuePair<string, CustomerResourceDictionary> language in _cache)
                                {
                                    // An entry expires when the current UTC time is later than its
                                    // LastAccess plus interval minutes. With interval 30 and
                                    // LastAccess 10:00, a clean-up at 10:30 keeps the entry
                                    // because the time is equal, not later, while one at 10:31
                                    // removes it.
                                    if (DateTime.Compare(TzDateTime.UtcNow(TzTimeZone.CurrentTimeZone).DateTimeUtc,
                                           language.Value.LastAccess.AddMinutes(interval)) > 0)
                                    {
                                        toRemoveLanguage.Add(language.Key);
                                    }

                                    // Customers are checked even when their language is already
                                    // marked for removal. Expired customers are removed from this
                                    // language right after its scan, and the list is cleared for
                                    // the next language.
                                    foreach (KeyValuePair<string, ResourceDictionary> customer in language.Value)
                                    {
                                        if (DateTime.Compare(TzDateTime.UtcNow(TzTimeZone.CurrentTimeZone).DateTimeUtc,
                                               customer.Value.LastAccess.AddMinutes(interval)) > 0)
                                        {
                                            toRemoveResource.Add(customer.Key);
                                        }
                                    }
                                    foreach (string toRemove in toRemoveResource)
                                    {
                                        language.Value.Remove(toRemove);
                                    }

                                    toRemoveResource.Clear();
                                }

                                // Languages are removed after the outer loop, by their own
                                // LastAccess alone. A language whose customers were all removed
                                // stays if its stamp is recent, and an expired language is dropped
                                // with every customer it still holds.
                                foreach (string toRemove in toRemoveLanguage)
                                {
                                    _cache.Remove(toRemove);

                                }

                                toRemoveLanguage.Clear();
                            }

                            // LastCleanUp is stamped even when the cache held no languages.
                            _cache.LastCleanUp = TzDateTime.UtcNow(TzTimeZone.CurrentTimeZone).DateTimeUtc;

                            LogCacheFactory.Current.Debug("Clean up ended.");
                        }
                    }
                }
            }
            catch (CacheException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new CacheException("Error on the CleanByExpiration method for the Resource Cache. " + e.Message, e);
            }
            finally
            {
                // The flag is cleared on every exit, including when an exception was thrown.
                _cache.ProcessingCleanUp = false;
            }
        }

        /// <summary>
        /// Erase all the resources loaded.
        /// </summary>
        internal void ResetResourceCache()
        {
            try
            {
                if (_cache != null)
                {
                    lock (_cache)
                    {
                        // Clearing in place keeps the same dictionary instance that the other
                        // methods lock on. LastCleanUp then reports the time of the reset.
                        _cache.Clear();
                        _cache.LastCleanUp = TzDateTime.UtcNow(TzTimeZone.CurrentTimeZone).DateTimeUtc;
                    }
                }
            }
            catch (CacheException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new CacheException("Error on the ResetResourcesCache method. " + e.Message, e);
            }
        }

        #endregion       
   }
}
