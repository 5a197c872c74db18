using System;
namespace Selvivik.TellMeMore.Cache.FreeMode
{
    using System.Collections.ObjectModel;
    using Selvivik.TellMeMore.BusinessData.FreeMode.Exploitation;
    using Selvivik.TellMeMore.Cache;
    using Selvivik.TellMeMore.Cache.Exceptions;

    /// <summary>
    /// Cache for the Free Mode Configuration.
    /// </summary>
    public static class FreeModeConfigurationData
    {
        /// <summary>
        /// Adds the free mode configuration to cache.
        /// </summary>
        /// <param name="productId">The product identifier.</param>
        /// <param name="configuration">The free mode configuration object.</param>
        /// <returns>True if we could add the object to the cache collection</returns>
        public static bool AddFreeModeConfiguration(string productId, Selvivik.TellMeMore.BusinessData.FreeMode.Exploitation.FreeModeConfiguration configuration)
        {
            bool result = false;
            try
            {
                // False comes back only when the content singleton has no dictionary; an existing
                // key is overwritten.
                result = Selvivik.TellMeMore.Cache.FreeMode.FreeModeConfigurationContent.Instance.AddElement(productId, configuration);
            }
            catch (Selvivik.TellMeMore.Cache.Exceptions.CacheException)
            {
                throw;
            }
            catch (Exception ex)
            {
                // The outer layer wraps any non-cache exception again, so callers only ever see
                // CacheException from this API.
                throw new Selvivik.TellMeMore.Cache.Exceptions.CacheException("Error while adding the FreeMode Configuration.", ex);
            }

            return result;
        }

        /// <summary>
        /// Gets the free mode configuration from the cache;
        /// If the configuration is not in the cache this method will return null;
        /// </summary>
        /// <param name="productId">The product identifier.</param>
        /// <returns>The free mode configuration object</returns>
        public static Selvivik.TellMeMore.BusinessData.FreeMode.Exploitation.FreeModeConfiguration GetFreeModeConfiguration(string productId)
        {
            Selvivik.TellMeMore.BusinessData.FreeMode.Exploitation.FreeModeConfiguration result = null;
            try
            {
                // Null means no configuration is cached for this product.
                result = Selvivik.TellMeMore.Cache.FreeMode.FreeModeConfigurationContent.Instance.GetElement(productId);
            }
            catch (Selvivik.TellMeMore.Cache.Exceptions.CacheException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new Selvivik.TellMeMore.Cache.Exceptions.CacheException("Error while getting the FreeMode Configuration.", ex);
            }

            return result;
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
                int count = Selvivik.TellMeMore.Cache.FreeMode.FreeModeConfigurationContent.Instance.GetNumberOfItems();
                // An empty cache gives an empty collection instead of a dump entry with zero
                // items.
                if (count > 0)
                {
                    CacheDump dump = new CacheDump();
                    dump.NumberOfItems = count;
                    dump.Name = "FreeModeConfiguration";
                    // The settings section name must match the configuration file key, or
                    // GetCacheSettings cannot find it.
                    dump.Settings = CacheSettingsSection.GetCacheSettings("freeModeConfigurationCache").ToDictionary();
                    dump.MemorySize = Selvivik.TellMeMore.Cache.FreeMode.FreeModeConfigurationContent.Instance.GetMemorySize();
                    cacheDump.Add(dump);
                }

                return cacheDump;
            }
            catch (Selvivik.TellMeMore.Cache.Exceptions.CacheException ex)
            {
                // A CacheException from the content layer is wrapped here as well, unlike the
                // other methods, which rethrow it unchanged.
                throw new Selvivik.TellMeMore.Cache.Exceptions.CacheException("Error while dumping the FreeMode Configuration cache.", ex);
            }
            catch (Exception ex)
            {
                throw new Selvivik.TellMeMore.Cache.Exceptions.CacheException("Error while dumping the FreeMode Configuration cache.", ex);
            }
        }

        /// <summary>
        /// Resets the free mode configuration cache.
        /// </summary>
        public static void ResetFreeModeConfigurationCache()
        {
            try
            {
                Selvivik.TellMeMore.Cache.FreeMode.FreeModeConfigurationContent.Instance.ResetFreeModeConfigurationCache();
            }
            catch (Selvivik.TellMeMore.Cache.Exceptions.CacheException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new Selvivik.TellMeMore.Cache.Exceptions.CacheException("Unexpected error in ResetFreeModeConfigurationCache for . " + ex.Message, ex);
            }
        }
    }
}
