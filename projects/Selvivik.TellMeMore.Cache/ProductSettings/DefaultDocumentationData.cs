/*
 * Exposes the default product documentation cache as static methods, each forwarding to the
 * DefaultDocumentation singleton, which holds one documentation dictionary rather than keyed
 * entries. Adding replaces that whole dictionary, getting returns it or null, and resetting drops
 * it, so later gets return null and dumps report nothing until the next add. Each method passes a
 * CacheException through unchanged and wraps any other exception in one, so callers only need to
 * catch CacheException.
 */
using System;
namespace Selvivik.TellMeMore.Cache.ProductSettings
{
    using System.Collections.ObjectModel;
    using Selvivik.TellMeMore.BusinessData.Product;
    using Selvivik.TellMeMore.Cache;
    using Selvivik.TellMeMore.Cache.Exceptions;
    using Selvivik.TellMeMore.Types;

    /// <summary>
    /// Cache for the Default Product Documentation.
    /// </summary>
    public static class DefaultDocumentationData
    {
        /// <summary>
        /// Adds the default product documentation.
        /// </summary>
        /// <param name="documentation">The documentation.</param>
        /// <returns>True if we could add the documentation to the cache.</returns>
        public static bool AddDefaultProductDocumentation(Selvivik.TellMeMore.BusinessData.Product.ProductDocumentationDictionary documentation)
        {
            bool result = false;
            try
            {
                // The singleton swaps in the given dictionary as a whole, so earlier default
                // documentation is discarded rather than merged; passing null leaves the cache
                // empty and later gets return null.
                result = Selvivik.TellMeMore.Cache.ProductSettings.DefaultDocumentation.Instance.AddDefaultProductDocumentation(documentation);
            }
            catch (Selvivik.TellMeMore.Cache.Exceptions.CacheException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new Selvivik.TellMeMore.Cache.Exceptions.CacheException("Error while adding the Default Documentation to the cache.", ex);
            }

            return result;
        }

        /// <summary>
        /// Gets the default product documentation from the cache.
        /// </summary>
        /// <returns>The default documentation.</returns>
        public static Selvivik.TellMeMore.BusinessData.Product.ProductDocumentationDictionary GetDefaultProductDocumentation()
        {
            try
            {
                // Returns null both when nothing was added or the cache was reset and when the
                // stored dictionary has no entries, so callers cannot tell these cases apart.
                return Selvivik.TellMeMore.Cache.ProductSettings.DefaultDocumentation.Instance.GetDefaultDocumentation();
            }
            catch (Selvivik.TellMeMore.Cache.Exceptions.CacheException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new Selvivik.TellMeMore.Cache.Exceptions.CacheException("Error while Getting the Default Documentation from the cache.", ex);
            }
        }

        /// <summary>
        /// Reset the default documentation cache.
        /// </summary>
        public static void ResetDefaultProductDocumentationCache()
        {
            try
            {
                // After this, GetNumberOfElements reports 0, so Dump returns an empty collection
                // until documentation is added again.
                Selvivik.TellMeMore.Cache.ProductSettings.DefaultDocumentation.Instance.ResetDefaultProductDocumentationCache();
            }
            catch (Selvivik.TellMeMore.Cache.Exceptions.CacheException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new Selvivik.TellMeMore.Cache.Exceptions.CacheException("Error while reseting the ResetDefaultProductDocumentationCache", ex);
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
                int count = Selvivik.TellMeMore.Cache.ProductSettings.DefaultDocumentation.Instance.GetNumberOfElements();
                // An empty or reset cache yields an empty collection rather than an entry with
                // zero items.
                if (count > 0)
                {
                    CacheDump dump = new CacheDump();
                    dump.NumberOfItems = count;
                    dump.Name = "defaultProductDocumentation";
                    // Settings come from the defaultProductCache configuration section, whose name
                    // differs from the dump name set above.
                    dump.Settings = CacheSettingsSection.GetCacheSettings("defaultProductCache").ToDictionary();
                    cacheDump.Add(dump);
                }

                return cacheDump;
            }
            catch (Selvivik.TellMeMore.Cache.Exceptions.CacheException ex)
            {
                // Unlike the other methods, Dump wraps even a CacheException, so the caller sees
                // this message with the original as the inner exception.
                throw new Selvivik.TellMeMore.Cache.Exceptions.CacheException("Error while dumping the content cache.", ex);
            }
            catch (Exception ex)
            {
                throw new Selvivik.TellMeMore.Cache.Exceptions.CacheException("Error while dumping the content cache.", ex);
            }
        }
    }
}
