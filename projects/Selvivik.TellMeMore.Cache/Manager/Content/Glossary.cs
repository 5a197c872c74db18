/*
 * Forwards glossary data to the provider picked from the "glossaryCache" settings. The data covers
 * sounds, translations and neutral forms by language and integer id, neutral form lists sorted by
 * letter or by level per language, and filtered lists of neutral form ids per filter id. Each data
 * kind has an add that returns the provider's boolean and a get that returns the provider's value,
 * and both resolve CurrentProvider inside the try. These methods return straight from the try, and
 * the wrapped error messages name only the method, not the key.
 */
using System;
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.Cache.Provider;
using Selvivik.TellMeMore.Cache.Access;
using Selvivik.TellMeMore.Cache.Exceptions;
using Selvivik.EditorialContent.Exploitation;
using Selvivik.EditorialContent.Exploitation.GlossaryClasses;
using Selvivik.Types;

namespace Selvivik.TellMeMore.Cache.Manager.Content
{
    public sealed class Glossary
    {
        /// <summary>
        /// Holds the last resolved provider. It is returned as is while the "glossaryCache" section
        /// is missing, and it is null if the section was never found.
        /// </summary>
        static IContentGlossaryCache _provider;

        /// <summary>
        /// Local selects "local" and any other location selects "distant", re-evaluated on each
        /// read. The cast to IContentGlossaryCache runs inside each caller's try, so a mismatch is
        /// wrapped as a CacheException.
        /// </summary>
        internal static IContentGlossaryCache CurrentProvider
        {
            get
            {
                CacheSettingsSection settings = CacheSettingsSection.GetCacheSettings("glossaryCache");
                if (settings != null)
                {
                    if (settings.CacheLocation == CacheLocation.Local)
                    {
                        _provider = (IContentGlossaryCache)ProviderFactory<CacheProviderBase>.GetProvider("local");
                    }
                    else
                    {
                        _provider = (IContentGlossaryCache)ProviderFactory<CacheProviderBase>.GetProvider("distant");
                    }
                }
                return _provider;
            }
        }


        #region Sound Methods
        public static bool AddSound(string language, Sound sound)
        {
            try
			{
				// Returning from inside the try removes the need for a result variable or a
				// default value; every failure leaves through one of the catches.
				return CurrentProvider.AddSound(language, sound);
            }
            catch (CacheException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new CacheException("Unexpected Error in the AddSound method.", e);
            }
        }

        public static Sound GetSound(string language, int soundId)
        {
            try
			{
				return CurrentProvider.GetSound(language, soundId);
            }
            catch (CacheException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new CacheException("Unexpected Error in the GetSound method.", e);
            }
        }
        #endregion

        #region Translation Methods
        public static bool AddTranslation(string language, TranslationDictionary translation, int nfId)
        {
            try
            {
                // nfId is passed along with the dictionary, while GetTranslation reads by
                // translationId, so the provider decides which id keys the entry.
                return CurrentProvider.AddTranslation(language, translation, nfId);
            }
            catch (CacheException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new CacheException("Unexpected Error in the AddTranslation method.", e);
            }
        }

        public static TranslationDictionary GetTranslation(string language, int translationId)
        {
            try
            {
                return CurrentProvider.GetTranslation(language, translationId);
            }
            catch (CacheException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new CacheException("Unexpected Error in the GetTranslation method.", e);
            }
        }

        #endregion

		#region NeutralForm Methods
		public static bool AddNeutralFormList(string language, NeutralFormList nfList)
		{
			try
			{
				// The whole list is handed over in one call; the reads below ask the same provider
				// for single neutral forms.
				return CurrentProvider.AddNeutralFormList(language, nfList);
			}
			catch (CacheException)
			{
				throw;
			}
			catch (Exception e)
			{
				throw new CacheException("Unexpected Error in the AddNeutralFormList method.", e);
			}
		}

		public static NeutralForm GetNeutralForm(string language, int nfId)
		{
			try
			{
				return CurrentProvider.GetNeutralForm(language, nfId);
			}
			catch (CacheException)
			{
				throw;
			}
			catch (Exception e)
			{
				throw new CacheException("Unexpected Error in the GetNeutralForm method.", e);
			}
		}

		public static NeutralForm GetNeutralFormBySoundId(string language, int soundId)
		{
			try
			{
				// This is a second read by sound id instead of neutral form id, resolved through
				// the same CurrentProvider.
				return CurrentProvider.GetNeutralFormBySoundId(language, soundId);
			}
			catch (CacheException)
			{
				throw;
			}
			catch (Exception e)
			{
				throw new CacheException("Unexpected Error in the GetNeutralFormBySoundId method.", e);
			}
		}

		#endregion

		#region SortedNFByLetter Methods

		public static bool AddSortedNFByLetter(string language, SortedNFByLetter nfList)
		{
			try
			{
				// Keyed by language only: one sorted list is passed in, and GetSortedNFByLetter
				// asks for it by language alone.
				return CurrentProvider.AddSortedNFByLetter(language, nfList);
			}
			catch (CacheException)
			{
				throw;
			}
			catch (Exception e)
			{
				throw new CacheException("Unexpected Error in the AddSortedNFByLetter method.", e);
			}
		}

		public static SortedNFByLetter GetSortedNFByLetter(string language)
		{
			try
			{
				return CurrentProvider.GetSortedNFByLetter(language);
			}
			catch (CacheException)
			{
				throw;
			}
			catch (Exception e)
			{
				throw new CacheException("Unexpected Error in the GetSortedNFByLetter method.", e);
			}
		}

		#endregion

		#region SortedNFByLevel Methods

		public static bool AddSortedNFByLevel(string language, SortedNFByLevel nfList)
		{
			try
			{
				// Follows the same per-language shape as the letter-sorted list, but through its
				// own provider methods.
				return CurrentProvider.AddSortedNFByLevel(language, nfList);
			}
			catch (CacheException)
			{
				throw;
			}
			catch (Exception e)
			{
				throw new CacheException("Unexpected Error in the AddSortedNFByLevel method.", e);
			}
		}

		public static SortedNFByLevel GetSortedNFByLevel(string language)
		{
			try
			{
				return CurrentProvider.GetSortedNFByLevel(language);
			}
			catch (CacheException)
			{
				throw;
			}
			catch (Exception e)
			{
				throw new CacheException("Unexpected Error in the GetSortedNFByLevel method.", e);
			}
		}

		#endregion

		#region FilteredNFList Methods

		public static bool AddFilteredNFList(string filterId, Collection<SelvivikId> nfList)
		{
			try
			{
				// Keyed by filterId rather than language, unlike the other glossary entries. The
				// list holds SelvivikId values, not neutral form objects.
				return CurrentProvider.AddFilteredNFList(filterId, nfList);
			}
			catch (CacheException)
			{
				throw;
			}
			catch (Exception e)
			{
				throw new CacheException("Unexpected Error in the AddFilteredNFList method.", e);
			}
		}

		public static Collection<SelvivikId> GetFilteredNFList(string filterId)
		{
			try
			{
				// Whatever the provider returns for this filterId, including null, is passed to
				// the caller unchanged.
				return CurrentProvider.GetFilteredNFList(filterId);
			}
			catch (CacheException)
			{
				throw;
			}
			catch (Exception e)
			{
				throw new CacheException("Unexpected Error in the GetFilteredNFList method.", e);
			}
		}

		#endregion

		/// <summary>
		/// The private constructor stops instantiation; all members are static.
		/// </summary>
		private Glossary()
		{
		}
	}
}
