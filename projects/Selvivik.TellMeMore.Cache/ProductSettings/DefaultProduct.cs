/*
 * Holds one process-wide product settings object, reached through
 * Singleton<DefaultProduct>.Instance. AddDefaultProduct replaces the stored reference.
 * GetDefaultProduct returns a field-by-field copy, so callers never hold the cached object.
 * ResetDefaultProductCache swaps in a new empty settings object. The cache counts as empty while
 * the stored object is null or has no ProductName, so GetNumberOfElements reports only 0 or 1 and
 * an unnamed product is never returned. Replacing and copying run under _syncRoot, and any failure
 * other than a CacheException leaves as a CacheException carrying the method name and the inner
 * message.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;

using Selvivik.Types;
using Selvivik.TellMeMore.Cache.Exceptions;
using Selvivik.TellMeMore.BusinessData.Product;

namespace Selvivik.TellMeMore.Cache.ProductSettings
{
    /// <summary>
    /// This class represent the DefaultProduct stored in cache.
    /// This is a Singleton.
    /// </summary>
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses",
        Justification = "Used as a Singleton")]
    internal class DefaultProduct
    {
        #region Attributes

        /// <summary>
        /// The product stored in the cache
        /// </summary>
        private ProductSettingsData _cache;

        /// <summary>
        /// Object used to synchronise access to the cached product
        /// </summary>
        private readonly object _syncRoot = new object();

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor with cache support.
        /// </summary>
        private DefaultProduct()
        {
            // Starting with an empty settings object keeps _cache non-null before the first
            // AddDefaultProduct.
            _cache = new ProductSettingsData();
        }

        #endregion

        #region Common Properties

        /// <summary>
        /// Return true if the product cache is empty.
        /// </summary>
        private bool ProductCacheEmpty
        {
            get
            {
                // Starts as empty. Only a non-null object with a non-empty ProductName counts as
                // content, so a product stored with a null or empty ProductName reads as empty
                // everywhere this property is used.
                bool cacheEmpty = true;

                if (_cache != null &&
                    !String.IsNullOrEmpty(_cache.ProductName))
                {
                    cacheEmpty = false;
                }

                return cacheEmpty;
            }
        }

        #endregion

        #region Instance

        /// <summary>
        /// This is the accessor to the instance for a singleton
        /// </summary>
        internal static DefaultProduct Instance
        {
            get
            {
                return Singleton<DefaultProduct>.Instance;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Update the default product values.
        /// </summary>
        /// <param name="product">ProductSettingsData to insert in the cache</param>
        internal bool AddDefaultProduct(ProductSettingsData product)
        {
            bool result = false;

            try
            {
                // The empty object created here is replaced right away under the lock below. The
                // method returns true whenever that assignment completes, including when product
                // is null, which later reads as an empty cache.
                if (_cache == null)
                {
                    _cache = new ProductSettingsData();
                }

                // The lock is taken on a dedicated object that is never swapped, so all callers
                // share the same lock.
                lock (_syncRoot)
                {
                    // The reference is stored as given, not copied, so later changes the caller
                    // makes to product are seen by readers until the next add or reset.
                    _cache = product;
                    result = true;
                }

            }
            catch (CacheException)
            {
                throw;
            }
            catch (Exception e)
            {
                // Wrapping makes CacheException the only exception type leaving this class. The
                // original exception is kept as the inner exception and its message is appended.
                throw new CacheException("Error on the AddDefaultProduct method. " + e.Message, e);
            }

            return result;
        }

        /// <summary>
        /// Return a copy of the default product from cache.
        /// </summary>
        internal ProductSettingsData GetDefaultProduct(Collection<string> requiredLanguages)
        {
            // A fresh object is filled so the caller gets a snapshot it can change without
            // touching the cached settings.
            ProductSettingsData localProduct = new ProductSettingsData();

            if (requiredLanguages == null)
            {
                requiredLanguages = new Collection<string>();
            }

            try
            {
                // The first test runs without the lock to skip locking when nothing is cached. It
                // is repeated inside the lock because a reset can swap in an empty object between
                // the two checks.
                if (!ProductCacheEmpty)
                {
                    lock (_syncRoot)
                    {
                        if (ProductCacheEmpty)
                        {
                            return null;
                        }
                        localProduct.CourseName = _cache.CourseName;
                        localProduct.FreeModeIsAvailable = _cache.FreeModeIsAvailable;
                        localProduct.GuidedModeIsAvailable = _cache.GuidedModeIsAvailable;
                        localProduct.MaximumProficiencyTestAttempt = _cache.MaximumProficiencyTestAttempt;
                        localProduct.MustActivate = _cache.MustActivate;
                        localProduct.ProductName = _cache.ProductName;
                        localProduct.ShowOnlineRegistration = _cache.ShowOnlineRegistration;
                        localProduct.ShowOnlineStore = _cache.ShowOnlineStore;
                        localProduct.ShowSynthesis = _cache.ShowSynthesis;
                        localProduct.ServerUrl = _cache.ServerUrl;
                        localProduct.ContentVersion = _cache.ContentVersion;
                        localProduct.EnableDiscoveryMode = _cache.EnableDiscoveryMode;
                        localProduct.ShowLiveSupport = _cache.ShowLiveSupport;
                        localProduct.ShowOnlineFaqs = _cache.ShowOnlineFaqs;
                        localProduct.ShowInternetSite = _cache.ShowInternetSite;
                        localProduct.ShowAudioExport = _cache.ShowAudioExport;
                        localProduct.ShowPdaExport = _cache.ShowPdaExport;
                        localProduct.ShowLibraryGrammar = _cache.ShowLibraryGrammar;
                        localProduct.ShowLibraryGlossary = _cache.ShowLibraryGlossary;
                        localProduct.ShowLibraryConjugatedVerbs = _cache.ShowLibraryConjugatedVerbs;
                        localProduct.ShowLibraryCulture = _cache.ShowLibraryCulture;
                        localProduct.ShowLibraryMaps = _cache.ShowLibraryMaps;
                        localProduct.ShowOptions = _cache.ShowOptions;
                        localProduct.OnlineFaqsUrl = _cache.OnlineFaqsUrl;
                        localProduct.InternetSiteUrl = _cache.InternetSiteUrl;
                        // ShowInternetSite is not taken from the cache but recomputed from
                        // InternetSiteUrl. A cached flag of false with a URL set still yields
                        // true, and a null or empty URL yields false whatever was cached.
                        if (String.IsNullOrEmpty(localProduct.InternetSiteUrl))
                        {                            
                            localProduct.ShowInternetSite = false;
                        }
                        else
                        {
                            localProduct.ShowInternetSite = true;
                        }
                        localProduct.ShowUpdateSite = _cache.ShowUpdateSite;
                        localProduct.UpdateUrl = _cache.UpdateUrl;
                        localProduct.ShowEuroNews = _cache.ShowEuroNews;
                        localProduct.ShowProgressionTest = _cache.ShowProgressionTest;
                        localProduct.ShowProficiencyTest = _cache.ShowProficiencyTest;
                        localProduct.ShowLevelTest = _cache.ShowLevelTest;
                    }
                    // localProduct belongs only to this call, so it can be returned after the lock
                    // is released.
                    return localProduct;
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
                throw new CacheException("Error on the GetDefaultProduct method. " + e.Message, e);
            }
        }

        /// <summary>
        /// Return the number of element stored in the cache
        /// </summary>
        /// <returns></returns>
        internal int GetNumberOfElements()
        {
            // This is the same test as ProductCacheEmpty, made without the lock. It gives 1 when a
            // named product is stored and 0 otherwise, so it counts products, not settings fields.
            if (_cache != null &&
                !String.IsNullOrEmpty(_cache.ProductName))
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Return the approximate memory used by this product cache
        /// </summary>
        /// <returns></returns>
        internal int GetMemorySize()
        {
            // Measures whatever object _cache references at the moment of the call, read without
            // the lock.
            return CacheDumpFunctions.GetSizeOf(_cache);
        }

        /// <summary>
        /// Reset the default product cache
        /// </summary>
        internal void ResetDefaultProductCache()
        {
            try
            {
                // When nothing named is stored, the reset does nothing. Otherwise a new object
                // replaces the old one under the lock, so copies already returned by
                // GetDefaultProduct keep their values.
                if (!ProductCacheEmpty)
                {
                    lock (_syncRoot)
                    {
                        _cache = new ProductSettingsData();
                    }
                }
            }
            catch (CacheException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new CacheException("Error on the ResetDefaultProductCache method. " + ex.Message, ex);
            }
        }
        #endregion
    }
}
