/*
 * Public static entry point to the default product cache. Each method forwards to the
 * DefaultProduct singleton and turns unexpected failures into a CacheException with its own
 * message. Dump reports the cache for diagnostics as a collection holding one entry when a named
 * product is stored, and none otherwise.
 */
using System;
using Selvivik.TellMeMore.Cache.Exceptions;
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Product;

namespace Selvivik.TellMeMore.Cache.ProductSettings
{
    /// <summary>
    /// Access to the default product stored in the cache.
    /// </summary>
    public static class DefaultProductData
    {
        #region Methods

        /// <summary>
        /// Add the default product to the cache.
        /// </summary>
        /// <param name="product">The product to store</param>
        public static bool AddDefaultProduct(ProductSettingsData product)
        {
            bool result = false;

            try
            {
                // The singleton returns true once the store completes. Its failures arrive as
                // CacheException and pass through unchanged.
                result = DefaultProduct.Instance.AddDefaultProduct(product);
            }
            catch (CacheException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new CacheException("Error while adding the Default Product to the cache.", e);
            }

            return result;
        }

        /// <summary>
        /// Return the default product from the Cache    
        /// </summary>    
        /// <returns>The default product</returns>
        public static ProductSettingsData GetDefaultProduct(Collection<string> requiredLanguages)
        {
            try
            {
                // A null result means no named product is cached, so callers must check for null
                // before reading any setting.
                return DefaultProduct.Instance.GetDefaultProduct(requiredLanguages);
            }
            catch (CacheException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new CacheException ("Error while Getting the Default Product from the cache.", e);
            }
        }

        /// <summary>
        /// Reset the default product in the Cache    
        /// </summary>    
        public static void ResetDefaultProductCache()
        {
            try
            {
                DefaultProduct.Instance.ResetDefaultProductCache();
            }
            catch (CacheException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new CacheException("Error while reseting the ResetDefaultProductCache", e);
            }
        }

        /// <summary>
        /// Export the elements in the cache.
        /// </summary>
        /// <returns></returns>
        public static Collection<CacheDump> Dump()
        {
            try
            {
                Collection<CacheDump> dumpData = new Collection<CacheDump>();

                // GetNumberOfElements yields only 0 or 1, so the dump holds at most one entry.
                int numberOfElements = DefaultProduct.Instance.GetNumberOfElements();
                if (numberOfElements > 0)
                {
                    CacheDump dump = new CacheDump();
                    dump.NumberOfItems = numberOfElements;
                    dump.Name = "defaultProduct";
                    // The configuration section named defaultProductCache supplies the settings
                    // listed for this cache in the dump.
                    dump.Settings = CacheSettingsSection.GetCacheSettings("defaultProductCache").ToDictionary();
                    dumpData.Add(dump);
                }
                return dumpData;
            }
            catch (CacheException ce)
            {
                // Unlike the other methods here, a CacheException is wrapped again, so callers get
                // the dump message with the original exception as its inner exception.
                throw new CacheException("Error while dumping the content cache.", ce);
            }
            catch (Exception e)
            {
                throw new CacheException("Error while dumping the content cache.", e);
            }
        }
        #endregion
    }
}
