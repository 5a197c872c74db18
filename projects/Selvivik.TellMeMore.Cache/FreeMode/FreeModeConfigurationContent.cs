using System;
namespace Selvivik.TellMeMore.Cache.FreeMode
{
    using System.Diagnostics.CodeAnalysis;
    using Selvivik.TellMeMore.BusinessData.FreeMode.Exploitation;
    using Selvivik.TellMeMore.Cache.Exceptions;
    /// <summary>
    /// Free Mode Configuration Cache.
    /// </summary>
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "Used as a Singleton")]
    internal class FreeModeConfigurationContent
    {
        /// <summary>
        /// The dictionary is created once in the constructor and is also the object every operation
        /// locks on.
        /// </summary>
        private FreeModeConfigurationDictionary _cache = null;

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>The instance.</value>
        internal static FreeModeConfigurationContent Instance
        {
            get
            {
                // The shared Singleton helper supplies the single instance through the private
                // constructor, so all callers share one cache.
                return Selvivik.Types.Singleton<FreeModeConfigurationContent>.Instance;
            }
        }

        /// <summary>
        /// Prevents a default instance of the <see cref="FreeModeConfigurationContent"/> class from being created.
        /// </summary>
        private FreeModeConfigurationContent()
        {
            _cache = new FreeModeConfigurationDictionary();
        }

        /// <summary>
        /// Adds the element.
        /// </summary>
        /// <param name="productId">The productId is the key of the configuration element.</param>
        /// <param name="configuration">The Configuration.</param>
        /// <returns>TRUE if the element was added</returns>
        internal bool AddElement(string productId, Selvivik.TellMeMore.BusinessData.FreeMode.Exploitation.FreeModeConfiguration configuration)
        {
            bool result = false;
            try
            {
                if (_cache != null)
                {
                    lock (_cache)
                    {
                        // Adding an existing productId replaces its entry, so the call always
                        // returns true once the lock is taken. A null productId fails inside the
                        // dictionary and surfaces as a CacheException.
                        if (!_cache.ContainsKey(productId))
                        {
                            _cache.Add(productId, new TellMeMore.Cache.FreeMode.FreeModeConfiguration(configuration));
                        }
                        else
                        {
                            _cache[productId] = new TellMeMore.Cache.FreeMode.FreeModeConfiguration(configuration);
                        }

                        result = true;
                    }
                }
            }
            catch (Selvivik.TellMeMore.Cache.Exceptions.CacheException)
            {
                // CacheException is rethrown unchanged so it is not wrapped twice; any other
                // exception is wrapped with the method name.
                throw;
            }
            catch (Exception ex)
            {
                throw new Selvivik.TellMeMore.Cache.Exceptions.CacheException("Error on the AddElement method for FreeMode Configuration. " + ex.Message, ex);
            }

            return result;
        }

        /// <summary>
        /// Gets the element.
        /// </summary>
        /// <param name="productId">The free mode configuration identifier.</param>
        /// <returns>The free mode configuration object.</returns>
        internal Selvivik.TellMeMore.BusinessData.FreeMode.Exploitation.FreeModeConfiguration GetElement(string productId)
        {
            // Stays null when the productId is missing, so a cache miss and a stored null
            // configuration look the same to the caller.
            Selvivik.TellMeMore.BusinessData.FreeMode.Exploitation.FreeModeConfiguration config = null;

            if (_cache != null)
            {
                try
                {
                    lock (_cache)
                    {
                        FreeModeConfiguration freeModeConfiguration;
                        // The lookup happens under the same lock as AddElement, so it never sees a
                        // half-written entry.
                        if (_cache.TryGetValue(productId, out freeModeConfiguration))
                        {
                            config = freeModeConfiguration.Configuration;
                        }
                    }
                }
                catch (Selvivik.TellMeMore.Cache.Exceptions.CacheException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    throw new Selvivik.TellMeMore.Cache.Exceptions.CacheException("Error on the GetElement method for the FreeMode Configuration. " + ex.Message, ex);
                }
            }

            return config;
        }

        /// <summary>
        /// Returns the number of items in the collection.
        /// If the collection is empty or null returns 0.
        /// </summary>
        /// <returns>Number of free mode configuration.</returns>
        internal int GetNumberOfItems()
        {
            int result = 0;
            if (_cache != null)
            {
                // Count is read without the lock, so it can be out of date by one concurrent add
                // or clear.
                result = _cache.Count;
            }

            return result;
        }

        /// <summary>
        /// Get the memory size of the object in bytes.
        /// </summary>
        /// <returns>Memory size</returns>
        internal int GetMemorySize()
        {
            // The size is measured on the whole dictionary, without taking the lock.
            return CacheDumpFunctions.GetSizeOf(_cache);
        }

        /// <summary>
        /// Reset the free mode configuration cache.
        /// </summary>
        internal void ResetFreeModeConfigurationCache()
        {
            try
            {
                if (_cache != null)
                {
                    lock (_cache)
                    {
                        // Clear keeps the same dictionary instance, so the lock object stays the
                        // same for later callers.
                        _cache.Clear();
                    }
                }
            }
            catch (Selvivik.TellMeMore.Cache.Exceptions.CacheException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new Selvivik.TellMeMore.Cache.Exceptions.CacheException("Error on the ResetFreeModeConfigurationCache method. " + ex.Message, ex);
            }
        }
    }
}
