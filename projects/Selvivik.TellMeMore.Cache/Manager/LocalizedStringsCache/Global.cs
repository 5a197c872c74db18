/*
 * Returns the diagnostic dump of the localized strings cache, which Manager.Global.Dump adds to
 * the monitoring output after the content cache dump. The provider comes from the
 * "localizedStringsCache" section on each access.
 */
using System;
using System.Collections.ObjectModel;
using Selvivik.Types;

using Selvivik.TellMeMore.Cache.Exceptions;
using Selvivik.TellMeMore.Cache.Access;
using Selvivik.TellMeMore.Cache.Provider;

namespace Selvivik.TellMeMore.Cache.Manager.LocalizedStringsCache
{
	/// <summary>
	/// Cache global manager
	/// </summary>
	public sealed class Global
	{
        private Global()
        {
            // Only static methods or properties
        }

		/// <summary>
		/// This class's own copy of the last resolved provider, separate from the one held by the
		/// LocalizedStrings manager.
		/// </summary>
		static ILocalizedStringsCache _provider;

		internal static ILocalizedStringsCache CurrentProvider
		{
			get
			{
                CacheSettingsSection configSection = CacheSettingsSection.GetCacheSettings("localizedStringsCache");

                if (configSection != null)
                {
                    if (configSection.CacheLocation == CacheLocation.Local)
                        _provider = (ILocalizedStringsCache)ProviderFactory<CacheProviderBase>.GetProvider("local");
                    else
                        _provider = (ILocalizedStringsCache)ProviderFactory<CacheProviderBase>.GetProvider("distant");
                }

				return _provider;
			}
		}

		/// <summary>
		/// Manager method for the <see cref="ILocalizedStringsCache.DumpLocalizedStrings"/> method of a <see cref="LocalizedStringsCache"/> instance.
		/// </summary>
		public static Collection<CacheDump> Dump()
		{
			try
			{
                // The provider's collection is returned directly.
                return CurrentProvider.DumpLocalizedStrings();
			}
			catch (CacheException)
			{
				throw;
			}
			catch (Exception ex)
			{
				// Because of this wrapping, Manager.Global.Dump receives only CacheException from
				// this call.
				throw new CacheException("Unexpected Error in the Dump method of the localized strings cache.", ex);
			}
		}
	}
}
