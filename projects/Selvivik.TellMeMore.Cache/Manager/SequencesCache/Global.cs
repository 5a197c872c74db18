/*
 * Supplies the diagnostic dump of the sequences cache from the provider chosen by the
 * "sequencesCache" configuration section, resolved again on every access to CurrentProvider.
 */
using System;
using System.Collections.ObjectModel;
using Selvivik.Types;

using Selvivik.TellMeMore.Cache.Exceptions;
using Selvivik.TellMeMore.Cache.Access;
using Selvivik.TellMeMore.BusinessData.GuidedMode.Exploitation;
using Selvivik.TellMeMore.Cache.Provider;

namespace Selvivik.TellMeMore.Cache.Manager.SequencesCache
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
		/// Kept between calls only as a fallback for when the configuration section is null.
		/// </summary>
		static ISequencesCache _provider;

		internal static ISequencesCache CurrentProvider
		{
			get
			{
                CacheSettingsSection configSection = CacheSettingsSection.GetCacheSettings("sequencesCache");

                if (configSection != null)
                {
                    // Any location other than Local maps to the "distant" provider.
                    if (configSection.CacheLocation == CacheLocation.Local)
                        _provider = (ISequencesCache)ProviderFactory<CacheProviderBase>.GetProvider("local");
                    else
                        _provider = (ISequencesCache)ProviderFactory<CacheProviderBase>.GetProvider("distant");
                }

				return _provider;
			}
		}

		/// <summary>
		/// Manager method for the <see cref="ISequencesCache.DumpSequences"/> method of a <see cref="SequencesCache"/> instance.
		/// </summary>
		public static Collection<CacheDump> Dump()
		{
			try
			{
                // Returned as the provider produced it; this class does no merging or filtering.
                return CurrentProvider.DumpSequences();
			}
			catch (CacheException)
			{
				throw;
			}
			catch (Exception ex)
			{
				// A CacheException from the provider passes through the catch above unchanged;
				// everything else is wrapped here with the original as the inner exception.
				throw new CacheException("Unexpected Error in the Dump method of the Sequences cache.", ex);
			}
		}
	}
}
