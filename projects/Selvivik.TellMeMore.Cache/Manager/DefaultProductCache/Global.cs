/*
 * Gathers the default product cache dumps from the provider chosen by the "defaultProductCache"
 * configuration section. It asks for product entries and documentation entries and joins them into
 * one collection. The provider is resolved again on every access to CurrentProvider, so a
 * configuration change applies from the next call.
 */
using System;
using System.Collections.ObjectModel;

using Selvivik.TellMeMore.Cache.Exceptions;
using Selvivik.TellMeMore.Cache.Access;
using Selvivik.TellMeMore.BusinessData.GuidedMode.Exploitation;
using Selvivik.TellMeMore.BusinessData.Product;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using Selvivik.TellMeMore.Cache.Provider;
using System.Diagnostics.CodeAnalysis;

namespace Selvivik.TellMeMore.Cache.Manager.DefaultProductCache
{
	/// <summary>
	/// Global Cache Manager for the Default Product caches
	/// </summary>
	public sealed class Global
	{
        private Global()
        {
           // Only static methods or properties
        }

		/// <summary>
		/// Holds the last provider resolved. It is kept as is when the configuration section is
		/// null, so it stays null until a section is first found.
		/// </summary>
		static IDefaultProductCache _provider;

		internal static IDefaultProductCache CurrentProvider
		{
			get
			{
                // Read on every access rather than once, so the local or distant choice follows
                // the current configuration.
                CacheSettingsSection configSection = CacheSettingsSection.GetCacheSettings("defaultProductCache");

                if (configSection != null)
                {
                    // Any location other than Local selects the provider registered as "distant".
                    if (configSection.CacheLocation == CacheLocation.Local)
                        _provider = (IDefaultProductCache)ProviderFactory<CacheProviderBase>.GetProvider("local");
                    else
                        _provider = (IDefaultProductCache)ProviderFactory<CacheProviderBase>.GetProvider("distant");
                }

				return _provider;
			}
		}

		/// <summary>
		/// Manager method for the <see cref="Access.IDefaultProductCache.DumpDefaultProduct"/> and <see cref="Access.IDefaultProductCache.DumpDefaultProductDocumentation"/> method of a <see cref="DefaultProductCache"/> instance.
		/// </summary>
		public static Collection<CacheDump> Dump()
		{
			try
			{
                Collection<CacheDump> result = new Collection<CacheDump>();
				result = CurrentProvider.DumpDefaultProduct();

                Collection<CacheDump> documentationResult = new Collection<CacheDump>();

                documentationResult = CurrentProvider.DumpDefaultProductDocumentation();

                // Fusionner 2 collections
                if ((documentationResult != null) && (documentationResult.Count > 0))
                {
                    // Documentation entries are appended after the product entries, so 3 product
                    // dumps and 2 documentation dumps give 5 entries in that order.
                    for (int i = 0; i < documentationResult.Count; i++)
                    {
                        result.Add(documentationResult[i]);
                    }
                }
                return result;
			}
			catch (CacheException)
			{
				throw;
			}
			catch (Exception ex)
			{
				// Non-cache failures, including one from resolving or casting the provider, are
				// wrapped with the original kept as the inner exception.
				throw new CacheException("Unexpected Error in the Dump method of the default product cache.", ex);
			}
		}
	}
}
