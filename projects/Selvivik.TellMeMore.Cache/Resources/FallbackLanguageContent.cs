using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using Selvivik.Log;
using Selvivik.Types;
using Selvivik.TellMeMore.Cache.Exceptions;
using PublicDomain;

namespace Selvivik.TellMeMore.Cache.Resources
{
    /// <summary>
    /// This class represent the FallbackLanguageContent stored in cache.
    /// This is a Singleton.
    /// </summary>
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses",
        Justification = "Used as a Singleton")]
   internal class FallbackLanguageContent
    {
        #region Attributes

        /// <summary>
        /// The Resources of the Fallback Language currents in the cache 
        /// </summary>
        private FallbackLanguageDictionary _cache;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor with cache support.
        /// The Resources of the Fallback Language currents in the cache 
        /// </summary>
        private FallbackLanguageContent()
        {
            // Starting with an empty dictionary keeps _cache non-null for the locks below; a zero
            // Count means the cache has not been built.
            this._cache = new FallbackLanguageDictionary();
        }

        #endregion

        #region Instance

        /// <summary>
        /// This is the accessor to the instance for a singleton
        /// </summary>

        internal static FallbackLanguageContent Instance
        {
            get
            {
                return Singleton<FallbackLanguageContent>.Instance;
            }
        }

        #endregion
            

        #region Methods

        /// <summary>
        /// A witness for the cache is built or not.
        /// </summary>
        /// <returns><code>true</code> if it is built, <code>false</code> if not.</returns>
        internal bool FallBackLanguageCacheBuilt()
        {
            bool result = false;

            try
            {
                if (_cache != null)
                {
                    lock (_cache)
                    {
                        // Built means at least one language entry is present; an empty input to
                        // AddElements therefore leaves the cache reported as not built.
                        if (_cache.Count > 0)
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
                throw new CacheException("Error on the FallBackLanguageCacheBuilt method for FallbackLanguageContent. " + e.Message, e);
            }

            return result;
        }

        /// <summary>
        /// Replace the elements of the FallbackLanguageContent cache.
        /// </summary>
        /// <param name="elements">the fallback languages to add in the cache</param>
        internal void AddElements(Dictionary<string, Collection<string>> elements)
        {
            try
            {
                // When _cache is non-null it is replaced here without any lock, and then replaced
                // again under a lock on that new object, so the lock does not keep out a reader
                // holding the previous instance.
                if (_cache != null)
                {
                    _cache = new FallbackLanguageDictionary(elements);
                }

                lock (_cache)
                {
                    // The whole dictionary is replaced instead of merged, so languages missing
                    // from elements are dropped.
                    _cache = new FallbackLanguageDictionary(elements);
                }
            }
            catch (CacheException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new CacheException("Error on the GetElement method for the FallbackLanguageContent. " + e.Message, e);
            }
        }

        /// <summary>
        /// Get all the elements from the FallbackLanguageContent cache.
        /// </summary>
        /// <returns>the dictionary in the cache</returns>
        internal Dictionary<string, Collection<string>> GetElements()
        {
            try
            {
                if (_cache != null)
                {
                    // A copy taken under the lock is returned, so callers do not share the live
                    // dictionary with the cache and do not see later clears.
                    FallbackLanguageDictionary cache = _cache;
                    lock (cache)
                    {
                        return new Dictionary<string, Collection<string>>(cache);
                    }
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
            catch (Exception e)
            {
                throw new CacheException("Error on the GetElements method for the FallbackLanguageContent. " + e.Message, e);
            }
        }

        /// <summary>
        /// Get a Element from the FallbackLanguageContent cache.
        /// </summary>
        /// <param name="language">The language to get</param>
        /// <returns>the collection of string in the cache</returns>
        internal Collection<string> GetElement(string language)
        {
            Collection<string> localResult = null;

            if (_cache != null)
            {
                try
                {
                    lock (_cache)
                    {                      
                        // An unknown language leaves localResult null instead of throwing.
                        _cache.TryGetValue(language, out localResult);                       
                    }
                }
                catch (CacheException)
                {
                    throw;
                }
                catch (Exception e)
                {
                    throw new CacheException("Error on the GetElement method for the FallbackLanguageContent. " + e.Message, e);
                }
            }

            return localResult;
        }

        /// <summary>
        /// Erase all the element in the cache.
        /// </summary>
        internal void ResetFallbackLanguageCache()
        {
            try
            {
                if (_cache != null)
                {
                    lock (_cache)
                    {
                        // Clearing in place keeps the same instance; a copy a caller got from
                        // GetElements keeps its entries.
                        _cache.Clear();
                    }
                }
            }
            catch (CacheException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new CacheException("Error on the ResetFallbackLanguageCache method. " + e.Message, e);
            }
        }

        #endregion
    }
}
