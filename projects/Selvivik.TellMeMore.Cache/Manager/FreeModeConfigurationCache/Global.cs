/*
 * Produces the diagnostic dump of the free mode configuration cache from the provider chosen by
 * the "freeModeConfigurationCache" section. The FreeModeConfiguration manager reads the same
 * section, so both classes resolve to the same kind of provider while each keeps its own field.
 */
using System;
using System.Collections.ObjectModel;

using Selvivik.TellMeMore.Cache.Exceptions;
using Selvivik.TellMeMore.Cache.Manager;
using Selvivik.TellMeMore.Cache.Access;
using Selvivik.TellMeMore.BusinessData.FreeMode.Exploitation;
using Selvivik.TellMeMore.Cache.Provider;


namespace Selvivik.TellMeMore.Cache.Manager.FreeModeConfigurationCache
{
	/// <summary>
	/// Cache Global manager
	/// </summary>
	public sealed class Global
	{
        private Global()
        {
            // Only static methods or properties
        }

		static IFreeModeConfigurationCache _provider;

		internal static IFreeModeConfigurationCache CurrentProvider
		{
			get
			{
                CacheSettingsSection configSection = CacheSettingsSection.GetCacheSettings("freeModeConfigurationCache");

                if (configSection != null)
                {
                    // Evaluated again on each access; a missing section keeps the provider
                    // resolved before.
                    if (configSection.CacheLocation == CacheLocation.Local)
                        _provider = (IFreeModeConfigurationCache)ProviderFactory<CacheProviderBase>.GetProvider("local");
                    else
                        _provider = (IFreeModeConfigurationCache)ProviderFactory<CacheProviderBase>.GetProvider("distant");
                }

				return _provider;
			}
		}

		/// <summary>
		/// Manager method for the <see cref="IFreeModeConfigurationCache.DumpFreeModeConfiguration"/> method of a <see cref="TellMeMore.Cache.Manager.FreeModeConfigurationCache"/> instance.
		/// </summary>
		public static Collection<CacheDump> Dump()
		{
			try
			{
				return CurrentProvider.DumpFreeModeConfiguration();
			}
			catch (CacheException)
			{
				throw;
			}
			catch (Exception ex)
			{
				// Any non-cache failure, including one raised while resolving or casting the
				// provider, is wrapped with the original kept as the inner exception.
				throw new CacheException("Unexpected Error in the Dump method of the FreeMode Configuration cache.", ex);
			}
		}
	}
}
