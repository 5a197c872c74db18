/*
 * Exposes add, get and reset operations on the free mode configuration cache as static methods
 * that forward to the provider picked by the "freeModeConfigurationCache" configuration section.
 * Each method resolves the provider again through CurrentProvider. A CacheException passes through
 * unchanged, and any other exception is wrapped in a CacheException with the original as the inner
 * exception, so callers need to catch only one exception type.
 */
using System;
using Selvivik.TellMeMore.Cache.Exceptions;
using Selvivik.TellMeMore.Cache.Access;
using Selvivik.TellMeMore.BusinessData.FreeMode.Exploitation;
using Selvivik.TellMeMore.BusinessData.Product;
using Selvivik.TellMeMore.Cache.Provider;

namespace Selvivik.TellMeMore.Cache.Manager
{
	/// <summary>
	/// FreeModeConfiguration Cache Manager
	/// </summary>
	public sealed class FreeModeConfiguration
	{
        private FreeModeConfiguration()
        {
            // Only static methods or properties
        }

		/// <summary>
		/// Last resolved provider, shared by all methods of this class and returned unchanged when
		/// the configuration section is null.
		/// </summary>
		static IFreeModeConfigurationCache _provider;

		internal static IFreeModeConfigurationCache CurrentProvider
		{
			get
			{
                CacheSettingsSection configSection = CacheSettingsSection.GetCacheSettings("freeModeConfigurationCache");

                if (configSection != null)
                {
                    // A CacheLocation other than Local falls to the "distant" provider. The cast
                    // throws if the registered provider does not implement
                    // IFreeModeConfigurationCache, and the calling method then wraps that in a
                    // CacheException.
                    if (configSection.CacheLocation == CacheLocation.Local)
                        _provider = (IFreeModeConfigurationCache)ProviderFactory<CacheProviderBase>.GetProvider("local");
                    else
                        _provider = (IFreeModeConfigurationCache)ProviderFactory<CacheProviderBase>.GetProvider("distant");
                }

				return _provider;
			}
		}

		/// <summary>
		/// Manager method for the <see cref="IFreeModeConfigurationCache.AddFreeModeConfiguration"/> method of a <see cref="TellMeMore.Cache.Manager.FreeModeConfigurationCache"/> instance.
		/// </summary>
		public static bool AddFreeModeConfiguration(string productId, Selvivik.TellMeMore.BusinessData.FreeMode.Exploitation.FreeModeConfiguration configuration)
		{
			// Only replaced by the provider's answer; a failure leaves through a throw, so false
			// is never returned for an error.
			bool isAdded = false;
			try
			{
				isAdded = CurrentProvider.AddFreeModeConfiguration(productId, configuration);
			}
			catch (CacheException)
			{
				// Rethrowing keeps the original CacheException and its stack instead of wrapping
				// it a second time.
				throw;
			}
			catch (Exception e)
			{
				throw new CacheException("Unexpected Error in the AddFreeModeConfiguration method ", e);
			}

			return isAdded;
		}

		/// <summary>
		/// Manager method for the <see cref="IFreeModeConfigurationCache.GetFreeModeConfiguration"/> method of a <see cref="TellMeMore.Cache.Manager.FreeModeConfigurationCache"/> instance.
		/// </summary>
		public static Selvivik.TellMeMore.BusinessData.FreeMode.Exploitation.FreeModeConfiguration GetFreeModeConfiguration(string productId)
		{
			Selvivik.TellMeMore.BusinessData.FreeMode.Exploitation.FreeModeConfiguration result = null;
			try
			{
				result = CurrentProvider.GetFreeModeConfiguration(productId);
			}
			catch (CacheException)
			{
				throw;
			}
			catch (Exception e)
			{
				throw new CacheException("Unexpected Error in the GetFreeModeConfiguration method ", e);
			}
			// The provider's result is returned as is, null included.
			return result;
		}
        	

		/// <summary>
		/// Manager method for the <see cref="IFreeModeConfigurationCache.ResetFreeModeConfigurationCache"/> method of a <see cref="TellMeMore.Cache.Manager.FreeModeConfigurationCache"/> instance.
		/// </summary>
		public static void ResetFreeModeConfigurationCache()
		{
			try
			{
				CurrentProvider.ResetFreeModeConfigurationCache();
			}
			catch (CacheException)
			{
				throw;
			}
			catch (Exception e)
			{
				throw new CacheException("Unexpected Error in the ResetFreeModeConfigurationCache method ", e);
			}
		}
	}
}
