/*
 * Resolves the resource cache provider from the "resourceCache" configuration section. It picks
 * the "local" provider for CacheLocation.Local and "distant" otherwise, and the class holds no
 * other members.
 */
using Selvivik.TellMeMore.Cache.Exceptions;
using Selvivik.TellMeMore.Cache.Manager;
using Selvivik.TellMeMore.Cache.Access;
using Selvivik.TellMeMore.Resources.Types;
using Selvivik.TellMeMore.Cache.Provider;
using System.Diagnostics.CodeAnalysis;

namespace Selvivik.TellMeMore.Cache.Manager.ResourceCache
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

		/// <summary>
		/// Last resolved provider. It is returned unchanged when the section is null, so it stays
		/// null until a section is first found.
		/// </summary>
		static IResourceCache _provider;

		/// <summary>
		/// Suppresses the analyzer warning for uncalled private code on this internal property.
		/// </summary>
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode",
			Justification = "Property called")]
		internal static IResourceCache CurrentProvider
		{
			get
			{
                CacheSettingsSection configSection = CacheSettingsSection.GetCacheSettings("resourceCache");

                if (configSection != null)
                {
                    if (configSection.CacheLocation == CacheLocation.Local)
                        _provider = (IResourceCache)ProviderFactory<CacheProviderBase>.GetProvider("local");
                    else
                        _provider = (IResourceCache)ProviderFactory<CacheProviderBase>.GetProvider("distant");
                }

				return _provider;
			}
		}
	}
}
