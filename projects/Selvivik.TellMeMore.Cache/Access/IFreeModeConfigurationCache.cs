using Selvivik.TellMeMore.BusinessData.FreeMode.Exploitation;
using Selvivik.Types;
using System;
using System.Collections.ObjectModel;

namespace Selvivik.TellMeMore.Cache.Access
{
    /// <summary>
    /// Specifies the contract for FreeMode configuration cache.
    /// </summary>
    public interface IFreeModeConfigurationCache
    {
        /// <summary>
        /// Adds the free mode configuration for a specific product to the cache system.
        /// </summary>
        /// <param name="productId">Identifier of the product the free mode configuration must be associated to for caching purpose.</param>
        /// <param name="configuration">free mode configuration to add to the FreeMode configuration cache.</param>
        /// <returns>True if the free mode configuration could be added to the cache, false otherwise</returns>
        bool AddFreeModeConfiguration(String productId, FreeModeConfiguration configuration);




        /// <summary>
        /// Gets the free mode configuration for a specific free mode content from the cache if they are cached
        /// </summary>
        /// <param name="productId">Identifier of the product the free mode configuration must be associated to for caching purpose.</param>
        /// <returns>The free mode configuration if found in the cache, null otherwise</returns>
        FreeModeConfiguration GetFreeModeConfiguration(String productId);




        /// <summary>
        /// Resets the cache corresponding to free mode configuration
        /// </summary>
        void ResetFreeModeConfigurationCache();


 
        /// <summary>
        /// Dumps (dumps in a Collection the free mode configuration data stored in the current cache supposed to be symbolic of its state)
        /// </summary>
        /// <returns>A collection of dumps, null otherwise</returns>
        Collection<CacheDump> DumpFreeModeConfiguration();
    }
}
