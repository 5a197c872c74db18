/*
 * Gives static get, add and reset access to the localized strings cache, forwarding each call to
 * the provider named by the "localizedStringsCache" configuration section. The provider is
 * resolved again on every call through CurrentProvider. Failures reach callers only as
 * CacheException, with messages that name the localized string id where one is given.
 */
using System;
using System.Collections.ObjectModel;
using Selvivik.Types;
using Selvivik.TellMeMore.Cache.Exceptions;
using Selvivik.TellMeMore.Cache.Access;
using Selvivik.TellMeMore.Cache.Provider;

namespace Selvivik.TellMeMore.Cache.Manager
{
	/// <summary>
	/// <see cref="LocalizedStringsCache"/> Manager 
	/// </summary>
	public sealed class LocalizedStrings
	{
        private LocalizedStrings()
        {
            // Only static methods or properties
        }

		/// <summary>
		/// Shared last resolved provider, kept as is when the configuration section is null.
		/// </summary>
		static ILocalizedStringsCache _provider;

		internal static ILocalizedStringsCache CurrentProvider
		{
			get
			{
                // Uses the same section key as the LocalizedStringsCache manager, so reads, writes
                // and dumps go to the same kind of provider.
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
		/// Manager method for the <see cref="Access.ILocalizedStringsCache.GetLocalizedString"/> method of a <see cref="TellMeMore.Cache.Manager.LocalizedStringsCache"/> instance.
		/// </summary>
		public static LanguagesCollection GetLocalizedString(SelvivikId localizedStringId, Collection<string> requiredLanguages)
		{
			try
			{
				// requiredLanguages is passed through unchanged; the provider decides which
				// languages come back.
				return CurrentProvider.GetLocalizedString(localizedStringId, requiredLanguages);
			}
			catch (CacheException)
			{
				throw;
			}
			catch (Exception ex)
			{
				// The id's ToString text goes into the message so the failing entry can be
				// identified from it.
				throw new CacheException("Unexpected Error in the GetLocalizedString method for localizedStringId " + localizedStringId.ToString() + ".", ex);
			}
		}

		/// <summary>
		/// <see cref="AddLocalizedString"/> Manager method for the <see cref="Access.ILocalizedStringsCache.AddLocalizedString"/> method of a cache instance.
		/// </summary>
		public static bool AddLocalizedString(SelvivikId localizedStringId, LanguagesCollection languages)
		{
			try
			{
				return CurrentProvider.AddLocalizedString(localizedStringId, languages);
			}
			catch (CacheException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new CacheException("Unexpected Error in the AddLocalizedString method for localizedStringId " + localizedStringId.ToString() + ".", ex);
			}
		}
		/// <summary>
		/// Manager method for the <see cref="Access.ILocalizedStringsCache.ResetLocalizedStringsCache"/> method of a <see cref="TellMeMore.Cache.Manager.LocalizedStringsCache"/> instance.
		/// </summary>
		public static void ResetLocalizedStringsCache()
		{
			try
			{
				CurrentProvider.ResetLocalizedStringsCache();
			}
			catch (CacheException)
			{
				throw;
			}
			catch (Exception ex)
			{
				// No id is available here, unlike in the other two methods, so the message is
				// generic.
				throw new CacheException("Unexpected Error in the ResetLocalizedStringsCache method.", ex);
			}
		}
	}
}
