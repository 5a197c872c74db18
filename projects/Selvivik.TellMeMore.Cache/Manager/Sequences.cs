using System;
using System.Collections.ObjectModel;
using Selvivik.Types;
using Selvivik.TellMeMore.Cache.Exceptions;
using Selvivik.TellMeMore.Cache.Access;
using Selvivik.TellMeMore.BusinessData.GuidedMode.Exploitation;
using Selvivik.TellMeMore.Cache.Provider;

namespace Selvivik.TellMeMore.Cache.Manager
{
	/// <summary>
	/// <see cref="SequencesCache"/> Manager 
	/// </summary>
	public sealed class Sequences
	{
        private Sequences()
        {
            // Only static methods or properties
        }

		/// <summary>
		/// Cached provider, overwritten on each access whenever the configuration section exists.
		/// </summary>
		static ISequencesCache _provider;

		internal static ISequencesCache CurrentProvider
		{
			get
			{
                // The section is read every time, so the provider tracks the current
                // configuration.
                CacheSettingsSection configSection = CacheSettingsSection.GetCacheSettings("sequencesCache");

                if (configSection != null)
                {
                    if (configSection.CacheLocation == CacheLocation.Local)
                        _provider = (ISequencesCache)ProviderFactory<CacheProviderBase>.GetProvider("local");
                    else
                        _provider = (ISequencesCache)ProviderFactory<CacheProviderBase>.GetProvider("distant");
                }

				return _provider;
			}
		}

		/// <summary>
		/// Manager method for the <see cref="Access.ISequencesCache.GetCellsOfSequence"/> method of a <see cref="TellMeMore.Cache.Manager.SequencesCache"/> instance.
		/// </summary>
		public static Collection<Cell> GetCellsOfSequence(SelvivikId sequenceId, Collection<string> requiredLanguages)
		{
			try
			{
				// The provider applies the required languages to the cells it returns.
				return CurrentProvider.GetCellsOfSequence(sequenceId, requiredLanguages);
			}
			catch (CacheException)
			{
				throw;
			}
			catch (Exception ex)
			{
				// The message includes the sequence id to identify which entry failed.
				throw new CacheException("Unexpected Error in the GetCellsOfSequence method for Sequence " + sequenceId.ToString() + ".", ex);
			}
		}

		/// <summary>
		/// Manager method for the <see cref="Access.ISequencesCache.GetCellOfSequence"/> method of a <see cref="TellMeMore.Cache.Manager.SequencesCache"/> instance.
		/// </summary>
		public static Cell GetCellOfSequence(SelvivikId sequenceId, SelvivikId cellId, Collection<string> requiredLanguages)
		{
			try
			{
				// Both the sequence id and the cell id are passed through unchanged to the
				// provider.
				return CurrentProvider.GetCellOfSequence(sequenceId, cellId, requiredLanguages);
			}
			catch (CacheException)
			{
				throw;
			}
			catch (Exception ex)
			{
				// The message names both the cell and its sequence.
				throw new CacheException("Unexpected Error in the GetCellOfSequence method for Cell " + cellId.ToString() + " in Sequence " + sequenceId.ToString() + ".", ex);
			}
		}

		/// <summary>
		/// <see cref="AddSequence"/> Manager method for the <see cref="Access.ISequencesCache.AddSequence"/> method of a cache instance.
		/// </summary>
		public static bool AddSequence(SelvivikId sequenceId, Collection<Cell> cells)
		{
			try
			{
				// The provider's boolean result is returned unchanged.
				return CurrentProvider.AddSequence(sequenceId, cells);
			}
			catch (CacheException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new CacheException("Unexpected Error in the AddSequence method for sequenceId " + sequenceId.ToString() + ".", ex);
			}
		}

		/// <summary>
		/// Manager method for the <see cref="Access.ISequencesCache.ResetSequencesCache"/> method of a <see cref="TellMeMore.Cache.Manager.SequencesCache"/> instance.
		/// </summary>
		public static void ResetSequencesCache()
		{
			try
			{
				// This clears the sequences cache only; localized strings are reset separately.
				CurrentProvider.ResetSequencesCache();
			}
			catch (CacheException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new CacheException("Unexpected Error in the ResetLocalizedStringsCache method.", ex);
			}
		}
	}
}
