/*
 * Routes every operation of a set of cache interfaces (activities, grammar, glossary, default
 * product, free mode, resources, sequences, localized strings, activity parameters) to one shared
 * ServiceProxy. Each member is an explicit interface implementation, so callers reach it only
 * through an interface reference. Each member gets the proxy from the static ProxyInstance
 * property, which builds it on first use and rebuilds it after a fault. Every call sits in a try
 * block with two catch clauses, which wrap any failure in a CacheException and keep the original
 * as its inner exception. Dispose closes and drops the shared proxy, and the next member call
 * through ProxyInstance builds a new one.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.Cache.Exceptions;
using Selvivik.TellMeMore.Cache.Provider;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.Cache.Access
{
	/// <summary>
	/// Sealed, and holds no per-instance cache data: each instance forwards to the same static
	/// proxy, so two Service objects see the same cached entries.
	/// </summary>
	public sealed class Service: CacheProviderBase,
															IContentActivitiesCache, 
															IContentGrammarCache, 
															IContentGlossaryCache, 
															IContentCache,
															IDefaultProductCache,
															IFreeModeConfigurationCache,
															IResourceCache,
	                            ISequencesCache,
	                            IContentCommonCache,
															IActivityParametersCache,
                              ILocalizedStringsCache,
															IDisposable
	{
		
		/// <summary>
		/// Static and volatile: the unlocked null and Faulted test in ProxyInstance reads this
		/// field without the lock, so a thread must see a reference another thread has just
		/// written.
		/// </summary>
		private static volatile ServiceProxy _proxy;
		/// <summary>
		/// Guards only the build-or-replace step of ProxyInstance. The member calls themselves take
		/// no lock, so concurrent calls share one proxy at once.
		/// </summary>
		private static object _syncRoot = new object();

		#region IActivityParametersCache Members

		/// <summary>
		/// Forwards the working session's parameters to the provider and passes back its bool
		/// unchanged.
		/// </summary>
		bool IActivityParametersCache.AddActivityParameters(String workingSessionId, Selvivik.TellMeMore.Types.ActivityParameters parameters)
		{
			// The false start value is never returned on failure: both catch clauses throw, so
			// control reaches the return only after the proxy call completes.
			bool returnValue=false;
			try
			{
				// ProxyInstance is read inside the try, so a failure while building the proxy is
				// wrapped by the catch clauses below like any provider error.
				returnValue=ProxyInstance.AddActivityParameters(workingSessionId, parameters);
			}
			catch(CacheProviderException ex)
			{
				// CacheProviderException must be caught before the general Exception clause,
				// because C# rejects a specific catch placed after a more general one. Reordering
				// them fails to compile.
				throw new CacheException("Error in the Service access of IActivityParametersCache.AddActivityParameters.", ex);
			}
			catch(Exception ex)
			{
				// Catches everything else, including errors from building the proxy, so callers
				// only ever see CacheException from this member.
				throw new CacheException("Unexpected Exception in the Service part of IActivityParametersCache.AddActivityParameters.", ex);
			}
			return returnValue;
		}

		/// <summary>
		/// Reads the parameters stored under the session id. Whatever the provider returns, null
		/// included, is passed back as is.
		/// </summary>
		Selvivik.TellMeMore.Types.ActivityParameters IActivityParametersCache.GetActivityParameters(String workingSessionId)
		{
			// Starts as null, but only the proxy's result is ever returned, since both failure
			// paths throw.
			Selvivik.TellMeMore.Types.ActivityParameters returnValue=null;
			try
			{
				returnValue=ProxyInstance.GetActivityParameters(workingSessionId);
			}
			catch(CacheProviderException ex)
			{
				throw new CacheException("Error in the Service access of IActivityParametersCache.GetActivityParameters.", ex);
			}
			catch(Exception ex)
			{
				throw new CacheException("Unexpected Exception in the Service part of IActivityParametersCache.GetActivityParameters.", ex);
			}
			return returnValue;
		}

		/// <summary>
		/// Passes only the session id. The provider decides what keeping the entry alive means.
		/// This member adds no timing of its own.
		/// </summary>
		void IActivityParametersCache.KeepActivityParametersAlive(String workingSessionId)
		{
			try
			{
				ProxyInstance.KeepActivityParametersAlive(workingSessionId);
			}
			catch(CacheProviderException ex)
			{
				throw new CacheException("Error in the Service access of IActivityParametersCache.KeepActivityParametersAlive.", ex);
			}
			catch(Exception ex)
			{
				throw new CacheException("Unexpected Exception in the Service part of IActivityParametersCache.KeepActivityParametersAlive.", ex);
			}
		}

		/// <summary>
		/// Clears the activity parameters entries through the shared proxy, so every Service
		/// instance sees the cleared state.
		/// </summary>
		void IActivityParametersCache.ResetActivityParametersCache()
		{
			try
			{
				ProxyInstance.ResetActivityParametersCache();
			}
			catch(CacheProviderException ex)
			{
				throw new CacheException("Error in the Service access of IActivityParametersCache.ResetActivityParametersCache.", ex);
			}
			catch(Exception ex)
			{
				throw new CacheException("Unexpected Exception in the Service part of IActivityParametersCache.ResetActivityParametersCache.", ex);
			}
		}

		/// <summary>
		/// Returns the dump straight from the try. Every path either returns or throws, so no local
		/// result variable is needed.
		/// </summary>
		Collection<CacheDump> IActivityParametersCache.DumpActivityParameters()
		{
			try
			{
				return ProxyInstance.DumpActivityParameters();
			}
			catch(CacheProviderException ex)
			{
				throw new CacheException("Error in the Service access of IActivityParametersCache.DumpActivityParameters.", ex);
			}
			catch(Exception ex)
			{
				throw new CacheException("Unexpected Exception in the Service part of IActivityParametersCache.DumpActivityParameters.", ex);
			}
		}

		#endregion

		#region IContentActivitiesCache Members

		/// <summary>
		/// Stores an activity under the string form of its id and passes back the provider's bool
		/// as is.
		/// </summary>
		bool IContentActivitiesCache.AddActivity(SelvivikId activityId, Selvivik.EditorialContent.Exploitation.AIBase activity)
		{
			try
			{
				// The provider is keyed by string, so the SelvivikId is converted with ToString. A
				// lookup must use the same conversion, as GetActivity does, or it will miss the
				// entry.
				return ProxyInstance.AddActivity(activityId.ToString(), activity);
			}
			catch(CacheProviderException ex)
			{
				throw new CacheException("Error in the Service access of IContentActivitiesCache.AddActivity.", ex);
			}
			catch(Exception ex)
			{
				throw new CacheException("Unexpected Exception in the Service part of IContentActivitiesCache.AddActivity.", ex);
			}
		}

		/// <summary>
		/// Must use the same ToString conversion as AddActivity, so an id added there maps to the
		/// same string key here.
		/// </summary>
		Selvivik.EditorialContent.Exploitation.AIBase IContentActivitiesCache.GetActivity(SelvivikId activityId)
		{
			try
			{
				return ProxyInstance.GetActivity(activityId.ToString());
			}
			catch(CacheProviderException ex)
			{
				throw new CacheException("Error in the Service access of IContentActivitiesCache.GetActivity.", ex);
			}
			catch(Exception ex)
			{
				throw new CacheException("Unexpected Exception in the Service part of IContentActivitiesCache.GetActivity.", ex);
			}
		}

		/// <summary>
		/// Themes are keyed by a plain language id string, with no conversion, so a later
		/// GetCulturalThemes must pass the identical string.
		/// </summary>
		bool IContentActivitiesCache.AddCulturalThemes( string languageId,
			Selvivik.EditorialContent.Exploitation.Indexing.CulturalThemes culturalThemes)
		{
			try
			{
                // Both arguments go to the provider unchanged. The wrapper does not check for a
                // null languageId or themes object.
                return ProxyInstance.AddCulturalThemes( languageId, culturalThemes );
			}
			catch ( CacheProviderException ex )
			{
				throw new CacheException( "Error in the Service access of IContentActivitiesCache.GetActivity.", ex );
			}
			catch ( Exception ex )
			{
				throw new CacheException( "Unexpected Exception in the Service part of IContentActivitiesCache.AddCulturalThemes.", ex );
			}
		}

		/// <summary>
		/// Reads the themes stored by AddCulturalThemes for the same languageId and returns the
		/// provider's result unchanged.
		/// </summary>
		Selvivik.EditorialContent.Exploitation.Indexing.CulturalThemes
			IContentActivitiesCache.GetCulturalThemes(string languageId)
		{
			try
			{
                // Returns the proxy result directly from the try, so nothing is cached or altered
                // in this class.
                return ProxyInstance.GetCulturalThemes( languageId );
			}
			catch ( CacheProviderException ex )
			{
				throw new CacheException( "Error in the Service access of IContentActivitiesCache.GetActivity.", ex );
			}
			catch ( Exception ex )
			{
				throw new CacheException( "Unexpected Exception in the Service part of IContentActivitiesCache.GetCulturalThemes.", ex );
			}
        }
			#endregion

		#region IContentCommonCache Members

		/// <summary>
		/// Stores the whole category set with no key, while GetGrammarCategory reads one category
		/// from it by integer id.
		/// </summary>
		bool IContentCommonCache.AddGrammarCategories(Selvivik.EditorialContent.Exploitation.Indexing.GrammarCategories cats)
		{
			try
			{
				return ProxyInstance.AddGrammarCategories(cats);
			}
			catch(CacheProviderException ex)
			{
				throw new CacheException("Error in the Service access of IContentCommonCache.AddGrammarCategories.", ex);
			}
			catch(Exception ex)
			{
				throw new CacheException("Unexpected Exception in the Service part of IContentCommonCache.AddGrammarCategories.", ex);
			}
		}

		/// <summary>
		/// Takes an int id, not a SelvivikId, so no conversion happens before the lookup.
		/// </summary>
		Selvivik.EditorialContent.Exploitation.Indexing.GrammarCategory IContentCommonCache.GetGrammarCategory(int grammarCategoryId)
		{
			try
			{
				// Looked up by integer id, with no string conversion, unlike the SelvivikId keyed
				// members.
				return ProxyInstance.GetGrammarCategory(grammarCategoryId);
			}
			catch(CacheProviderException ex)
			{
				throw new CacheException("Error in the Service access of IContentCommonCache.GetGrammarCategory.", ex);
			}
			catch(Exception ex)
			{
				throw new CacheException("Unexpected Exception in the Service part of IContentCommonCache.GetGrammarCategory.", ex);
			}
		}

		/// <summary>
		/// Stores the point category set as a single value with no key or language.
		/// </summary>
		bool IContentCommonCache.AddGrammarPointCategories(Selvivik.EditorialContent.Exploitation.Indexing.GrammarPointCategories cats)
		{
			try
			{
				return ProxyInstance.AddGrammarPointCategories(cats);
			}
			catch(CacheProviderException ex)
			{
				throw new CacheException("Error in the Service access of IContentCommonCache.AddGrammarPointCategories.", ex);
			}
			catch(Exception ex)
			{
				throw new CacheException("Unexpected Exception in the Service part of IContentCommonCache.AddGrammarPointCategories.", ex);
			}
		}

		/// <summary>
		/// Takes no arguments and returns the set last stored by AddGrammarPointCategories, as the
		/// provider keeps it.
		/// </summary>
		Selvivik.EditorialContent.Exploitation.Indexing.GrammarPointCategories IContentCommonCache.GetGrammarPointCategories()
		{
			try
			{
				return ProxyInstance.GetGrammarPointCategories();
			}
			catch(CacheProviderException ex)
			{
				throw new CacheException("Error in the Service access of IContentCommonCache.GetGrammarPointCategories.", ex);
			}
			catch(Exception ex)
			{
				throw new CacheException("Unexpected Exception in the Service part of IContentCommonCache.GetGrammarPointCategories.", ex);
			}
		}

		#endregion

		#region IContentGlossaryCache Members

		/// <summary>
		/// Sound entries are keyed by the language string together with the sound's own data.
		/// GetSound reads one back by language and integer sound id.
		/// </summary>
		bool IContentGlossaryCache.AddSound(String language, Selvivik.EditorialContent.Exploitation.GlossaryClasses.Sound sound)
		{
			try
			{
				return ProxyInstance.AddSound(language, sound);
			}
			catch(CacheProviderException ex)
			{
				throw new CacheException("Error in the Service access of IContentGlossaryCache.AddSound.", ex);
			}
			catch(Exception ex)
			{
				throw new CacheException("Unexpected Exception in the Service part of IContentGlossaryCache.AddSound.", ex);
			}
		}

		/// <summary>
		/// Both language and soundId go to the provider unchanged, so the language string must
		/// match the one used when the sound was added.
		/// </summary>
		Selvivik.EditorialContent.Exploitation.GlossaryClasses.Sound IContentGlossaryCache.GetSound(String language, int soundId)
		{
			try
			{
				return ProxyInstance.GetSound(language, soundId);
			}
			catch(CacheProviderException ex)
			{
				throw new CacheException("Error in the Service access of IContentGlossaryCache.GetSound.", ex);
			}
			catch(Exception ex)
			{
				throw new CacheException("Unexpected Exception in the Service part of IContentGlossaryCache.GetSound.", ex);
			}
		}

		/// <summary>
		/// Passes nfId along with the translation, so the provider can tie the translation to a
		/// neutral form id. GetTranslation reads by translationId instead.
		/// </summary>
		bool IContentGlossaryCache.AddTranslation(String language, Selvivik.EditorialContent.Exploitation.TranslationDictionary translation, int nfId)
		{
			try
			{
				return ProxyInstance.AddTranslation(language, translation, nfId);
			}
			catch(CacheProviderException ex)
			{
				throw new CacheException("Error in the Service access of IContentGlossaryCache.AddTranslation.", ex);
			}
			catch(Exception ex)
			{
				throw new CacheException("Unexpected Exception in the Service part of IContentGlossaryCache.AddTranslation.", ex);
			}
		}

		/// <summary>
		/// Looks up by language and an int translationId, both passed through unchanged.
		/// </summary>
		Selvivik.EditorialContent.Exploitation.TranslationDictionary IContentGlossaryCache.GetTranslation(String language, int translationId)
		{
			try
			{
				return ProxyInstance.GetTranslation(language, translationId);
			}
			catch(CacheProviderException ex)
			{
				throw new CacheException("Error in the Service access of IContentGlossaryCache.GetTranslation.", ex);
			}
			catch(Exception ex)
			{
				throw new CacheException("Unexpected Exception in the Service part of IContentGlossaryCache.GetTranslation.", ex);
			}
		}

		/// <summary>
		/// Stores a full neutral form list per language. The two single-form lookups below read
		/// from what this call supplies.
		/// </summary>
		bool IContentGlossaryCache.AddNeutralFormList(String language, Selvivik.EditorialContent.Exploitation.GlossaryClasses.NeutralFormList nfList)
		{
			try
			{
				return ProxyInstance.AddNeutralFormList(language, nfList);
			}
			catch(CacheProviderException ex)
			{
				throw new CacheException("Error in the Service access of IContentGlossaryCache.AddNeutralFormList.", ex);
			}
			catch(Exception ex)
			{
				throw new CacheException("Unexpected Exception in the Service part of IContentGlossaryCache.AddNeutralFormList.", ex);
			}
		}

		/// <summary>
		/// Returns a single neutral form by language and nfId, read by the provider from the list
		/// stored by AddNeutralFormList.
		/// </summary>
		Selvivik.EditorialContent.Exploitation.GlossaryClasses.NeutralForm IContentGlossaryCache.GetNeutralForm(String language, int nfId)
		{
			try
			{
				return ProxyInstance.GetNeutralForm(language, nfId);
			}
			catch(CacheProviderException ex)
			{
				throw new CacheException("Error in the Service access of IContentGlossaryCache.GetNeutralForm.", ex);
			}
			catch(Exception ex)
			{
				throw new CacheException("Unexpected Exception in the Service part of IContentGlossaryCache.GetNeutralForm.", ex);
			}
		}

		/// <summary>
		/// Looks a neutral form up by sound id, a second integer key into the same per-language
		/// data.
		/// </summary>
		Selvivik.EditorialContent.Exploitation.GlossaryClasses.NeutralForm IContentGlossaryCache.GetNeutralFormBySoundId(String language, int soundId)
		{
			try
			{
				return ProxyInstance.GetNeutralFormBySoundId(language, soundId);
			}
			catch(CacheProviderException ex)
			{
				throw new CacheException("Error in the Service access of IContentGlossaryCache.GetNeutralFormBySoundId.", ex);
			}
			catch(Exception ex)
			{
				throw new CacheException("Unexpected Exception in the Service part of IContentGlossaryCache.GetNeutralFormBySoundId.", ex);
			}
		}

		/// <summary>
		/// Stores the by-letter sorted list for one language. It is read back whole by
		/// GetSortedNFByLetter.
		/// </summary>
		bool IContentGlossaryCache.AddSortedNFByLetter(String language, Selvivik.EditorialContent.Exploitation.GlossaryClasses.SortedNFByLetter nfList)
		{
			try
			{
				return ProxyInstance.AddSortedNFByLetter(language, nfList);
			}
			catch(CacheProviderException ex)
			{
				throw new CacheException("Error in the Service access of IContentGlossaryCache.AddSortedNFByLetter.", ex);
			}
			catch(Exception ex)
			{
				throw new CacheException("Unexpected Exception in the Service part of IContentGlossaryCache.AddSortedNFByLetter.", ex);
			}
		}

		/// <summary>
		/// Returns the by-letter list for the language as the provider holds it.
		/// </summary>
		Selvivik.EditorialContent.Exploitation.GlossaryClasses.SortedNFByLetter IContentGlossaryCache.GetSortedNFByLetter(String language)
		{
			try
			{
				return ProxyInstance.GetSortedNFByLetter(language);
			}
			catch(CacheProviderException ex)
			{
				throw new CacheException("Error in the Service access of IContentGlossaryCache.GetSortedNFByLetter.", ex);
			}
			catch(Exception ex)
			{
				throw new CacheException("Unexpected Exception in the Service part of IContentGlossaryCache.GetSortedNFByLetter.", ex);
			}
		}

		/// <summary>
		/// Same pattern as the by-letter list, but holding the by-level ordering under the same
		/// language key.
		/// </summary>
		bool IContentGlossaryCache.AddSortedNFByLevel(String language, Selvivik.EditorialContent.Exploitation.GlossaryClasses.SortedNFByLevel nfList)
		{
			try
			{
				return ProxyInstance.AddSortedNFByLevel(language, nfList);
			}
			catch(CacheProviderException ex)
			{
				throw new CacheException("Error in the Service access of IContentGlossaryCache.AddSortedNFByLevel.", ex);
			}
			catch(Exception ex)
			{
				throw new CacheException("Unexpected Exception in the Service part of IContentGlossaryCache.AddSortedNFByLevel.", ex);
			}
		}

		/// <summary>
		/// Returns the by-level list for the language as the provider holds it.
		/// </summary>
		Selvivik.EditorialContent.Exploitation.GlossaryClasses.SortedNFByLevel IContentGlossaryCache.GetSortedNFByLevel(String language)
		{
			try
			{
				return ProxyInstance.GetSortedNFByLevel(language);
			}
			catch(CacheProviderException ex)
			{
				throw new CacheException("Error in the Service access of IContentGlossaryCache.GetSortedNFByLevel.", ex);
			}
			catch(Exception ex)
			{
				throw new CacheException("Unexpected Exception in the Service part of IContentGlossaryCache.GetSortedNFByLevel.", ex);
			}
		}

		/// <summary>
		/// Keyed only by filterId, with no language argument, unlike the other glossary lists. The
		/// caller must make the filter id unique on its own.
		/// </summary>
		bool IContentGlossaryCache.AddFilteredNFList(string filterId, Collection<SelvivikId> nfList)
		{
			try
			{
				return ProxyInstance.AddFilteredNFList(filterId, nfList);
			}
			catch (CacheProviderException ex)
			{
				throw new CacheException("Error in the Service access of IContentGlossaryCache.AddFilteredNFList.", ex);
			}
			catch (Exception ex)
			{
				throw new CacheException("Unexpected Exception in the Service part of IContentGlossaryCache.AddFilteredNFList.", ex);
			}
		}

		/// <summary>
		/// Returns the id collection stored for filterId as the provider gives it.
		/// </summary>
		Collection<SelvivikId> IContentGlossaryCache.GetFilteredNFList(String filterId)
		{
			try
			{
				return ProxyInstance.GetFilteredNFList(filterId);
			}
			catch (CacheProviderException ex)
			{
				throw new CacheException("Error in the Service access of IContentGlossaryCache.GetFilteredNFList.", ex);
			}
			catch (Exception ex)
			{
				throw new CacheException("Unexpected Exception in the Service part of IContentGlossaryCache.GetFilteredNFList.", ex);
			}
		}

		#endregion

		#region IContentGrammarCache Members

		/// <summary>
		/// Stores the grammar point list per language. GetGrammarPoint then reads one point by
		/// SelvivikId within that language.
		/// </summary>
		bool IContentGrammarCache.AddGrammarPointList(String language, Selvivik.EditorialContent.Exploitation.GrammarClasses.GrammarList grammarPointList)
		{
			try
			{
				return ProxyInstance.AddGrammarPointList(language, grammarPointList);
			}
			catch(CacheProviderException ex)
			{
				throw new CacheException("Error in the Service access of IContentGrammarCache.AddGrammarPointList.", ex);
			}
			catch(Exception ex)
			{
				throw new CacheException("Unexpected Exception in the Service part of IContentGrammarCache.AddGrammarPointList.", ex);
			}
		}

		Selvivik.EditorialContent.Exploitation.GrammarClasses.GrammarPoint IContentGrammarCache.GetGrammarPoint(String language, SelvivikId grammarPointId)
		{
			try
			{
				// The SelvivikId is converted with ToString to match the provider's string keys.
				return ProxyInstance.GetGrammarPoint(language, grammarPointId.ToString());
			}
			catch(CacheProviderException ex)
			{
				throw new CacheException("Error in the Service access of IContentGrammarCache.GetGrammarPoint.", ex);
			}
			catch(Exception ex)
			{
				throw new CacheException("Unexpected Exception in the Service part of IContentGrammarCache.GetGrammarPoint.", ex);
			}
		}

		/// <summary>
		/// Returns the whole list for a language, as opposed to GetGrammarPoint, which picks one
		/// entry.
		/// </summary>
		Selvivik.EditorialContent.Exploitation.GrammarClasses.GrammarList IContentGrammarCache.GetGrammarPointList(String language)
		{
			try
			{
				return ProxyInstance.GetGrammarPointList(language);
			}
			catch(CacheProviderException ex)
			{
				throw new CacheException("Error in the Service access of IContentGrammarCache.GetGrammarPointList.", ex);
			}
			catch(Exception ex)
			{
				throw new CacheException("Unexpected Exception in the Service part of IContentGrammarCache.GetGrammarPointList.", ex);
			}
		}

		/// <summary>
		/// Stores the sub-point list per language. GetGrammarSubPoint reads one entry by
		/// SelvivikId.
		/// </summary>
		bool IContentGrammarCache.AddGrammarSubPointList(String language, Selvivik.EditorialContent.Exploitation.GrammarClasses.GrammarSubPointList grammarSubPointList)
		{
			try
			{
				return ProxyInstance.AddGrammarSubPointList(language, grammarSubPointList);
			}
			catch(CacheProviderException ex)
			{
				throw new CacheException("Error in the Service access of IContentGrammarCache.AddGrammarSubPointlist.", ex);
			}
			catch(Exception ex)
			{
				throw new CacheException("Unexpected Exception in the Service part of IContentGrammarCache.AddGrammarSubPointlist.", ex);
			}
		}

		/// <summary>
		/// The sub-point id is converted with ToString to match the provider's string keys, so it
		/// must render the same way as when the list was built.
		/// </summary>
		Selvivik.EditorialContent.Exploitation.GrammarClasses.GrammarSubPoint IContentGrammarCache.GetGrammarSubPoint(String language, SelvivikId grammarSubPointId)
		{
			try
			{
				return ProxyInstance.GetGrammarSubPoint(language, grammarSubPointId.ToString());
			}
			catch(CacheProviderException ex)
			{
				throw new CacheException("Error in the Service access of IContentGrammarCache.GetGrammarSubPoint.", ex);
			}
			catch(Exception ex)
			{
				throw new CacheException("Unexpected Exception in the Service part of IContentGrammarCache.GetGrammarSubPoint.", ex);
			}
		}

		/// <summary>
		/// Returns the whole sub-point list for the language.
		/// </summary>
		Selvivik.EditorialContent.Exploitation.GrammarClasses.GrammarSubPointList IContentGrammarCache.GetGrammarSubPointList(String language)
		{
			try
			{
				return ProxyInstance.GetGrammarSubPointList(language);
			}
			catch(CacheProviderException ex)
			{
				throw new CacheException("Error in the Service access of IContentGrammarCache.GetGrammarSubPointList.", ex);
			}
			catch(Exception ex)
			{
				throw new CacheException("Unexpected Exception in the Service part of IContentGrammarCache.GetGrammarSubPointList.", ex);
			}
		}

		/// <summary>
		/// Stores the grammar part list per language, read back one entry at a time by
		/// GetGrammarPart.
		/// </summary>
		bool IContentGrammarCache.AddGrammarPartList(String language, Selvivik.EditorialContent.Exploitation.GrammarClasses.GrammarPartList grammarPartList)
		{
			try
			{
				return ProxyInstance.AddGrammarPartList(language, grammarPartList);
			}
			catch(CacheProviderException ex)
			{
				throw new CacheException("Error in the Service access of IContentGrammarCache.AddGrammarPartList.", ex);
			}
			catch(Exception ex)
			{
				throw new CacheException("Unexpected Exception in the Service part of IContentGrammarCache.AddGrammarPartList.", ex);
			}
		}

		Selvivik.EditorialContent.Exploitation.GrammarClasses.GrammarPart IContentGrammarCache.GetGrammarPart(String language, SelvivikId grammarPartId)
		{
			try
			{
				// The SelvivikId is converted with ToString, as for the other grammar lookups.
				return ProxyInstance.GetGrammarPart(language, grammarPartId.ToString());
			}
			catch(CacheProviderException ex)
			{
				throw new CacheException("Error in the Service access of IContentGrammarCache.GetGrammarPart.", ex);
			}
			catch(Exception ex)
			{
				throw new CacheException("Unexpected Exception in the Service part of IContentGrammarCache.GetGrammarPart.", ex);
			}
		}
		#endregion

		#region IContentCache Members

		/// <summary>
		/// Dumps the content cache through the shared proxy. This interface exposes no add or reset
		/// here, only the dump.
		/// </summary>
		Collection<CacheDump> IContentCache.DumpContent()
		{
            try
            {
                return ProxyInstance.DumpContent();
            }
            catch ( CacheProviderException ex )
            {
                throw new CacheException( "Error in the Service access of IContentCache.DumpContent.", ex );
            }
            catch ( Exception ex )
            {
                throw new CacheException( "Unexpected Exception in the Service part of IContentCache.DumpContent.", ex );
            }
        }
		#endregion
      
		#region IDefaultProductCache Members

		/// <summary>
		/// Stores the default product settings with no key, so the provider holds a single default
		/// product.
		/// </summary>
		bool IDefaultProductCache.AddDefaultProduct(Selvivik.TellMeMore.BusinessData.Product.ProductSettingsData product)
		{
			try
			{
				return ProxyInstance.AddDefaultProduct(product);
			}
			catch(CacheProviderException ex)
			{
				throw new CacheException("Error in the Service access of IDefaultProductCache.AddDefaultProduct.", ex);
			}
			catch(Exception ex)
			{
				throw new CacheException("Unexpected Exception in the Service part of IDefaultProductCache.AddDefaultProduct.", ex);
			}
		}

		/// <summary>
		/// Passes the required languages so the provider can select what it returns for them. This
		/// wrapper only forwards the collection.
		/// </summary>
		Selvivik.TellMeMore.BusinessData.Product.ProductSettingsData IDefaultProductCache.GetDefaultProduct(Collection<String> requiredLanguages)
		{
			try
			{
				return ProxyInstance.GetDefaultProduct(requiredLanguages);
			}
			catch(CacheProviderException ex)
			{
				throw new CacheException("Error in the Service access of IDefaultProductCache.GetDefaultProduct.", ex);
			}
			catch(Exception ex)
			{
				throw new CacheException("Unexpected Exception in the Service part of IDefaultProductCache.GetDefaultProduct.", ex);
			}
		}

		/// <summary>
		/// Clears the default product entry through the shared proxy, so it is cleared for every
		/// Service instance.
		/// </summary>
		void IDefaultProductCache.ResetDefaultProductCache()
		{
			try
			{
				ProxyInstance.ResetDefaultProductCache();
			}
			catch(CacheProviderException ex)
			{
				throw new CacheException("Error in the Service access of IDefaultProductCache.ResetDefaultProductCache.", ex);
			}
			catch(Exception ex)
			{
				throw new CacheException("Unexpected Exception in the Service part of IDefaultProductCache.ResetDefaultProductCache.", ex);
			}
		}

		// DEFAULT PRODUCT DOCUMENTATION

		bool IDefaultProductCache.AddDefaultProductDocumentation(Selvivik.TellMeMore.BusinessData.Product.ProductDocumentationDictionary document)
		{
			// Stores the default product documentation dictionary as one value with no key,
			// separate from the product settings above.
			try
			{
				return ProxyInstance.AddDefaultProductDocumentation(document);
			}
			catch(CacheProviderException ex)
			{
				throw new CacheException("Error in the Service access of IDefaultProductCache.AddDefaultProductDocumentation.", ex);
			}
			catch(Exception ex)
			{
				throw new CacheException("Unexpected Exception in the Service part of IDefaultProductCache.AddDefaultProductDocumentation.", ex);
			}
		}

		/// <summary>
		/// Takes no arguments and returns the documentation dictionary as the provider holds it.
		/// </summary>
		Selvivik.TellMeMore.BusinessData.Product.ProductDocumentationDictionary IDefaultProductCache.GetDefaultProductDocumentation()
		{
			try
			{
				return ProxyInstance.GetDefaultProductDocumentation();
			}
			catch(CacheProviderException ex)
			{
				throw new CacheException("Error in the Service access of IDefaultProductCache.GetDefaultProductDocumentation.", ex);
			}
			catch(Exception ex)
			{
				throw new CacheException("Unexpected Exception in the Service part of IDefaultProductCache.GetDefaultProductDocumentation.", ex);
			}
		}

		/// <summary>
		/// Resets only the documentation entry. The product settings entry has its own reset above.
		/// </summary>
		void IDefaultProductCache.ResetDefaultProductDocumentationCache()
		{
			try
			{
				ProxyInstance.ResetDefaultProductDocumentationCache();
			}
			catch(CacheProviderException ex)
			{
				throw new CacheException("Error in the Service access of IDefaultProductCache.ResetDefaultProductDocumentationCache.", ex);
			}
			catch(Exception ex)
			{
				throw new CacheException("Unexpected Exception in the Service part of IDefaultProductCache.ResetDefaultProductDocumentationCache.", ex);
			}
		}

		/// <summary>
		/// Dumps the default product entries through the proxy and returns the collection directly
		/// from the try.
		/// </summary>
		Collection<CacheDump> IDefaultProductCache.DumpDefaultProduct()
		{
            try
            {
                return ProxyInstance.DumpDefaultProduct();
            }
            catch ( CacheProviderException ex )
            {
                throw new CacheException( "Error in the Service access of IDefaultProductCache.DumpDefaultProduct.", ex );
            }
            catch ( Exception ex )
            {
                throw new CacheException( "Unexpected Exception in the Service part of IDefaultProductCache.DumpDefaultProduct.", ex );
            }
        }

		/// <summary>
		/// Dumps the documentation entries, separately from DumpDefaultProduct.
		/// </summary>
		Collection<CacheDump> IDefaultProductCache.DumpDefaultProductDocumentation()
		{
            try
            {
                return ProxyInstance.DumpDefaultProductDocumentation();
            }
            catch ( CacheProviderException ex )
            {
                throw new CacheException( "Error in the Service access of IDefaultProductCache.DumpDefaultProductDocumentation.", ex );
            }
            catch ( Exception ex )
            {
                throw new CacheException( "Unexpected Exception in the Service part of IDefaultProductCache.DumpDefaultProductDocumentation.", ex );
            }
        }
		#endregion

        #region IFreeModeConfigurationCache Members

		/// <summary>
		/// Stores one configuration per productId string and returns the provider's bool.
		/// </summary>
		bool IFreeModeConfigurationCache.AddFreeModeConfiguration(string productId, Selvivik.TellMeMore.BusinessData.FreeMode.Exploitation.FreeModeConfiguration configuration)
		{
			// The false start value is never returned on failure, since both catch clauses throw.
			bool returnValue=false;
			try
			{
				returnValue=ProxyInstance.AddFreeModeConfiguration(productId, configuration);
			}
			catch(CacheProviderException ex)
			{
				throw new CacheException("Error in the Service access of IFreeModeConfigurationCache.AddFreeModeConfiguration.", ex);
			}
			catch(Exception ex)
			{
				throw new CacheException("Unexpected Exception in the Service part of IFreeModeConfigurationCache.AddFreeModeConfiguration.", ex);
			}
			return returnValue;
		}

		/// <summary>
		/// Reads the configuration stored under productId. A null from the provider is returned
		/// unchanged.
		/// </summary>
		Selvivik.TellMeMore.BusinessData.FreeMode.Exploitation.FreeModeConfiguration IFreeModeConfigurationCache.GetFreeModeConfiguration(string productId)
		{
			Selvivik.TellMeMore.BusinessData.FreeMode.Exploitation.FreeModeConfiguration returnValue=null;
			try
			{
				returnValue=ProxyInstance.GetFreeModeConfiguration(productId);
			}
			catch(CacheProviderException ex)
			{
				throw new CacheException("Error in the Service access of IFreeModeConfigurationCache.GetFreeModeConfiguration.", ex);
			}
			catch(Exception ex)
			{
				throw new CacheException("Unexpected Exception in the Service part of IFreeModeConfigurationCache.GetFreeModeConfiguration.", ex);
			}
			return returnValue;
		}

		/// <summary>
		/// Clears every stored free mode configuration through the shared proxy.
		/// </summary>
		void IFreeModeConfigurationCache.ResetFreeModeConfigurationCache()
		{
			try
			{
				ProxyInstance.ResetFreeModeConfigurationCache();
			}
			catch(CacheProviderException ex)
			{
				throw new CacheException("Error in the Service access of IFreeModeConfigurationCache.ResetFreeModeConfigurationCache.", ex);
			}
			catch(Exception ex)
			{
				throw new CacheException("Unexpected Exception in the Service part of IFreeModeConfigurationCache.ResetFreeModeConfigurationCache.", ex);
			}
		}

		/// <summary>
		/// Returns the provider's dump of the free mode configuration entries as is.
		/// </summary>
		Collection<CacheDump> IFreeModeConfigurationCache.DumpFreeModeConfiguration()
        {
            try
            {
                return ProxyInstance.DumpFreeModeConfiguration();
            }
            catch ( CacheProviderException ex )
            {
                throw new CacheException( "Error in the Service access of IFreeModeConfigurationCache.DumpFreeModeConfiguration.", ex );
            }
            catch ( Exception ex )
            {
                throw new CacheException( "Unexpected Exception in the Service part of IFreeModeConfigurationCache.DumpFreeModeConfiguration.", ex );
            }
		}

		#endregion

		#region ILocalizedStringsCache Members

		/// <summary>
		/// Stores all language versions of one string under a single id.
		/// </summary>
		bool ILocalizedStringsCache.AddLocalizedString(SelvivikId localizedStringId, LanguagesCollection languages)
		{
			try
			{
				// Keyed by the SelvivikId string form, so Get must use the same id.
				return ProxyInstance.AddLocalizedString(localizedStringId.ToString(), languages);
			}
			catch(CacheProviderException ex)
			{
				throw new CacheException("Error in the Service access of ILocalizedStringsCache.AddLocalizedString.", ex);
			}
			catch(Exception ex)
			{
				throw new CacheException("Unexpected Exception in the Service part of ILocalizedStringsCache.AddLocalizedString.", ex);
			}
		}

		/// <summary>
		/// Uses the same ToString key as AddLocalizedString and passes requiredLanguages, so the
		/// provider chooses which language entries come back.
		/// </summary>
		LanguagesCollection ILocalizedStringsCache.GetLocalizedString(SelvivikId localizedStringId, Collection<string> requiredLanguages)
		{
			try
			{
				return ProxyInstance.GetLocalizedString(localizedStringId.ToString(), requiredLanguages);
			}
			catch(CacheProviderException ex)
			{
				throw new CacheException("Error in the Service access of ILocalizedStringsCache.GetLocalizedString.", ex);
			}
			catch(Exception ex)
			{
				throw new CacheException("Unexpected Exception in the Service part of ILocalizedStringsCache.GetLocalizedString.", ex);
			}
		}

		/// <summary>
		/// Clears the localized strings entries for every Service instance, since the proxy is
		/// shared.
		/// </summary>
		void ILocalizedStringsCache.ResetLocalizedStringsCache()
		{
			try
			{
				ProxyInstance.ResetLocalizedStringsCache();
			}
			catch(CacheProviderException ex)
			{
				throw new CacheException("Error in the Service access of ILocalizedStringsCache.ResetLocalizedStringsCache.", ex);
			}
			catch(Exception ex)
			{
				throw new CacheException("Unexpected Exception in the Service part of ILocalizedStringsCache.ResetLocalizedStringsCache.", ex);
			}
		}

		/// <summary>
		/// Returns the provider's dump of the localized strings entries.
		/// </summary>
		Collection<CacheDump> ILocalizedStringsCache.DumpLocalizedStrings()
		{
			try
			{
				return ProxyInstance.DumpLocalizedStrings();
			}
			catch(CacheProviderException ex)
			{
				throw new CacheException("Error in the Service access of ILocalizedStringsCache.DumpLocalizedStrings.", ex);
			}
			catch(Exception ex)
			{
				throw new CacheException("Unexpected Exception in the Service part of ILocalizedStringsCache.DumpLocalizedStrings.", ex);
			}
		}

		#endregion

		#region IResourceCache Members

		/// <summary>
		/// Checks a resource by language, customer and resource name, the same three keys
		/// GetResource uses.
		/// </summary>
		bool IResourceCache.ResourceExists(String language, String customerName, String resourceName)
		{
			bool returnValue=false;
			try
			{
				returnValue=ProxyInstance.ResourceExists(language, customerName, resourceName);
			}
			catch(CacheProviderException ex)
			{
				throw new CacheException("Error in the Service access of IResourceCache.HasResource", ex);
			}
			catch(Exception ex)
			{
				throw new CacheException("Unexpected Exception in the Service part of IResourceCache.HasResource", ex);
			}
			return returnValue;
		}

		/// <summary>
		/// Adds a whole collection for one customer and returns nothing, so a caller learns of
		/// failure only through the thrown CacheException.
		/// </summary>
		void IResourceCache.AddResources(String customerName, Selvivik.TellMeMore.Resources.Types.ResourceElementCollection collection)
		{
			try
			{
				ProxyInstance.AddResources( customerName, collection );
			}
			catch(CacheProviderException ex)
			{
				throw new CacheException("Error in the Service access of IResourceCache.AddResource", ex);
			}
			catch(Exception ex)
			{
				throw new CacheException("Unexpected Exception in the Service part of IResourceCache.AddResource", ex);
			}
		}


		/// <summary>
		/// Reads one resource string by language, customer and name. A null from the provider is
		/// returned unchanged.
		/// </summary>
		String IResourceCache.GetResource(String languageId, String customerName, String resourceName)
		{
			String returnValue=null;
			try
			{
				returnValue=ProxyInstance.GetResource(languageId, customerName, resourceName);
			}
			catch(CacheProviderException ex)
			{
				throw new CacheException("Error in the Service access of IResourceCache.GetResource.", ex);
			}
			catch(Exception ex)
			{
				throw new CacheException("Unexpected Exception in the Service part of IResourceCache.GetResource.", ex);
			}
			return returnValue;
		}

		/// <summary>
		/// Maps an int resource id to its name, using the id list supplied through AddResourceIds.
		/// </summary>
		String IResourceCache.GetResourceName( int resourceId )
		{
			String returnValue=null;
			try
			{
				returnValue=ProxyInstance.GetResourceName( resourceId );
			}
			catch(CacheProviderException ex)
			{
				throw new CacheException("Error in the Service access of IResourceCache.GetResourceName.", ex);
			}
			catch(Exception ex)
			{
				throw new CacheException("Unexpected Exception in the Service part of IResourceCache.GetResourceName.", ex);
			}
			return returnValue;
		}

		/// <summary>
		/// Stores the fallback map keyed by language, each entry holding a collection of other
		/// language ids.
		/// </summary>
		void IResourceCache.AddFallbackLanguages( Dictionary<string, Collection<string>> languages )
		{
			try
			{
				ProxyInstance.AddFallbackLanguages( languages );
			}
			catch(CacheProviderException ex)
			{
				throw new CacheException("Error in the Service access of IResourceCache.AddFallbackLanguages.", ex);
			}
			catch(Exception ex)
			{
				throw new CacheException("Unexpected Exception in the Service part of IResourceCache.AddFallbackLanguages.", ex);
			}
		}

		/// <summary>
		/// Returns the fallback collection for one language from the map stored by
		/// AddFallbackLanguages.
		/// </summary>
		Collection<String> IResourceCache.GetFallbackLanguage(String languageId)
		{
			Collection<String> returnValue=null;
			try
			{
				returnValue=ProxyInstance.GetFallbackLanguage(languageId);
			}
			catch(CacheProviderException ex)
			{
				throw new CacheException("Error in the Service access of IResourceCache.GetFallbackLanguage.", ex);
			}
			catch(Exception ex)
			{
				throw new CacheException("Unexpected Exception in the Service part of IResourceCache.GetFallbackLanguage.", ex);
			}
			return returnValue;
		}

		/// <summary>
		/// Suppresses the analysis rule against exposing List because this member takes a List
		/// parameter rather than a Collection.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage(
			"Microsoft.Design", 
			"CA1002:DoNotExposeGenericLists", 
			Justification="Design choice for the cache to use List only with a Deserialize Class")]
		void IResourceCache.AddResourceIds(List<Selvivik.TellMeMore.Resources.Types.ResourceElement> collection)
		{
			try
			{
				ProxyInstance.AddResourceIds(collection);
			}
			catch(CacheProviderException ex)
			{
				throw new CacheException("Error in the Service access of IResourceCache.AddResourceIds", ex);
			}
			catch(Exception ex)
			{
				throw new CacheException("Unexpected Exception in the Service part of IResourceCache.AddResourceIds", ex);
			}
		}


		/// <summary>
		/// Returns the whole fallback map rather than one language's entry.
		/// </summary>
		Dictionary<String, Collection<String>> IResourceCache.GetFallbackLanguages()
		{
			try
			{
				return ProxyInstance.GetFallbackLanguages();
			}
			catch(CacheProviderException ex)
			{
				throw new CacheException("Error in the Service access of IResourceCache.GetFallbackLanguages", ex);
			}
			catch(Exception ex)
			{
				throw new CacheException("Unexpected Exception in the Service part of IResourceCache.GetFallbackLanguages", ex);
			}
		}

		/// <summary>
		/// Lets a caller test whether the fallback map is already stored before calling
		/// AddFallbackLanguages again.
		/// </summary>
		bool IResourceCache.FallbackLanguageCacheBuilt()
		{
			try
			{
				return ProxyInstance.FallbackLanguageCacheBuilt();
			}
			catch(CacheProviderException ex)
			{
				throw new CacheException("Error in the Service access of IResourceCache.FallbackCacheExists", ex);
			}
			catch(Exception ex)
			{
				throw new CacheException("Unexpected Exception in the Service part of IResourceCache.FallbackCacheExists", ex);
			}
		}


		/// <summary>
		/// Lets a caller test whether the resource id list is already stored before calling
		/// AddResourceIds again.
		/// </summary>
		bool IResourceCache.ResourceIdsCacheBuilt()
		{
			try
			{
				return ProxyInstance.ResourceIdsCacheBuilt();
			}
			catch(CacheProviderException ex)
			{
				throw new CacheException("Error in the Service access of IResourceCache.ResourceIdsCacheExists", ex);
			}
			catch(Exception ex)
			{
				throw new CacheException("Unexpected Exception in the Service part of IResourceCache.ResourceIdsCacheExists", ex);
			}
		}

		/// <summary>
		/// Checks whether resources exist for one language and customer pair, the scope that
		/// AddResources fills per customer.
		/// </summary>
		bool IResourceCache.ResourceCacheBuilt( String languageId, String customerName )
		{
			try
			{
				return ProxyInstance.ResourceCacheBuilt( languageId, customerName );
			}
			catch(CacheProviderException ex)
			{
				throw new CacheException("Error in the Service access of IResourceCache.ResourcesCacheExists", ex);
			}
			catch(Exception ex)
			{
				throw new CacheException("Unexpected Exception in the Service part of IResourceCache.ResourcesCacheExists", ex);
			}
		}


		/// <summary>
		/// Clears resource entries through the shared proxy, for every Service instance.
		/// </summary>
		void IResourceCache.ResetResourceCache()
		{
			try
			{
				ProxyInstance.ResetResourceCache();
			}
			catch(CacheProviderException ex)
			{
				throw new CacheException("Error in the Service access of IResourceCache.ResetResourceCache.", ex);
			}
			catch(Exception ex)
			{
				throw new CacheException("Unexpected Exception in the Service part of IResourceCache.ResetResourceCache.", ex);
			}
		}


		void IResourceCache.ResetFallbackLanguageCache()
		{
			try
			{
				ProxyInstance.ResetResourceCache();
			}
			catch(CacheProviderException ex)
			{
				throw new CacheException("Error in the Service access of IResourceCache.ResetFallbackLanguageCache.", ex);
			}
			catch(Exception ex)
			{
				throw new CacheException("Unexpected Exception in the Service part of IResourceCache.ResetFallbackLanguageCache.", ex);
			}
		}

		#endregion

		#region ISequencesCache Members

		/// <summary>
		/// Stores a sequence's cells and returns the provider's bool.
		/// </summary>
		bool ISequencesCache.AddSequence(SelvivikId sequenceId, Collection<Selvivik.TellMeMore.BusinessData.GuidedMode.Exploitation.Cell> cells)
		{
			try
			{
				// The SelvivikId is passed without string conversion, unlike activities and
				// grammar.
				return ProxyInstance.AddSequence(sequenceId, cells);
			}
			catch(CacheProviderException ex)
			{
				throw new CacheException("Error in the Service access of ISequencessCache.AddSequence.", ex);
			}
			catch(Exception ex)
			{
				throw new CacheException("Unexpected Exception in the Service part of ISequencessCache.AddSequence.", ex);
			}
		}

		/// <summary>
		/// Passes the SelvivikId through as is, like AddSequence, together with the languages the
		/// returned cells need.
		/// </summary>
		Collection<Selvivik.TellMeMore.BusinessData.GuidedMode.Exploitation.Cell> ISequencesCache.GetCellsOfSequence(SelvivikId sequenceId, Collection<string> requiredLanguages)
		{
			try
			{
				return ProxyInstance.GetCellsOfSequence(sequenceId, requiredLanguages);
			}
			catch(CacheProviderException ex)
			{
				throw new CacheException("Error in the Service access of ISequencessCache.GetCellsOfSequence.", ex);
			}
			catch(Exception ex)
			{
				throw new CacheException("Unexpected Exception in the Service part of ISequencessCache.GetCellsOfSequence.", ex);
			}
		}

		/// <summary>
		/// Picks one cell by sequence and cell id, with the same languages filter as
		/// GetCellsOfSequence.
		/// </summary>
		Selvivik.TellMeMore.BusinessData.GuidedMode.Exploitation.Cell ISequencesCache.GetCellOfSequence(SelvivikId sequenceId, SelvivikId cellId, Collection<string> requiredLanguages)
		{
			try
			{
				return ProxyInstance.GetCellOfSequence(sequenceId, cellId, requiredLanguages);
			}
			catch(CacheProviderException ex)
			{
				throw new CacheException("Error in the Service access of ISequencessCache.GetCellOfSequence.", ex);
			}
			catch(Exception ex)
			{
				throw new CacheException("Unexpected Exception in the Service part of ISequencessCache.GetCellOfSequence.", ex);
			}
		}

		/// <summary>
		/// Clears the sequences entries through the shared proxy.
		/// </summary>
		void ISequencesCache.ResetSequencesCache()
		{
			try
			{
				ProxyInstance.ResetSequencesCache();
			}
			catch(CacheProviderException ex)
			{
				throw new CacheException("Error in the Service access of ISequencessCache.ResetSequencesCache.", ex);
			}
			catch(Exception ex)
			{
				throw new CacheException("Unexpected Exception in the Service part of ISequencessCache.ResetSequencesCache.", ex);
			}
		}

		/// <summary>
		/// Returns the provider's dump of the sequences entries.
		/// </summary>
		Collection<CacheDump> ISequencesCache.DumpSequences()
		{
            try
            {
                return ProxyInstance.DumpSequences();
            }
            catch ( CacheProviderException ex )
            {
                throw new CacheException( "Error in the Service access of ISequencessCache.DumpSequences.", ex );
            }
            catch ( Exception ex )
            {
                throw new CacheException( "Unexpected Exception in the Service part of ISequencessCache.DumpSequences.", ex );
            }
        }
		#endregion

		#region IDisposable Members
		/// <summary>
		/// Per instance, while the proxy is static: it only stops one instance from closing twice.
		/// Another instance's Dispose still closes the shared proxy.
		/// </summary>
		private bool _disposed = false;

		/// <summary>
		/// Lazily creates the single ServiceProxy with double-checked locking. The first null test
		/// skips the lock once the proxy exists. The second test, inside the lock, stops two
		/// threads that both saw null from each building a proxy. The field is static, so every
		/// Service instance and every cache interface below goes through this one proxy.
		/// A faulted proxy is aborted and created again.
		/// </summary>
		private static ServiceProxy ProxyInstance
		{
			get
			{
				// The first test skips the lock when a usable proxy exists. A Faulted state counts
				// the same as no proxy, so a broken channel is replaced, not reused.
				if(null==_proxy || _proxy.State==System.ServiceModel.CommunicationState.Faulted)
				{
					lock(_syncRoot)
					{
						// Repeated under the lock, because another thread may have replaced the
						// proxy between the first test and taking the lock.
						if(null==_proxy || _proxy.State==System.ServiceModel.CommunicationState.Faulted)
						{
							// The faulted proxy is aborted before the field is overwritten, so the
							// old channel is torn down rather than left open.
							if(null!=_proxy)
								_proxy.Abort();
							// The new proxy is assigned to the volatile field inside the lock, so
							// threads reading it outside the lock get the completed reference.
							_proxy=new ServiceProxy();
						}
					}
				}
				// Reads the field again rather than a local copy, so it returns whatever proxy is
				// current at this point.
				return _proxy;
			}
		}


		/// <summary>
		/// Suppresses the analysis rule on the dispose pattern. The public Dispose calls
		/// Dispose(true) and suppresses finalization.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage(
			"Microsoft.Design", 
			"CA1063:ImplementIDisposableCorrectly", 
			Justification="IDisposable implemented")]
		public void Dispose()
		{
			// Passes true so the proxy itself is closed and disposed.
			Dispose(true);
			// Once disposal has run explicitly, the runtime is told to skip finalization for this
			// object.
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Public and takes the disposing flag. It can be called directly with false, which only
		/// marks the instance disposed.
		/// </summary>
		public void Dispose(bool disposing)
		{
			// A second call on the same instance does nothing. The flag is per instance, so it
			// does not track the shared proxy.
			if (!this._disposed)
			{
				// With disposing false the proxy is left alone, so managed objects are not
				// touched. A null proxy means none currently exists, so there is nothing to close.
				if(disposing && null!=_proxy) 
				{
					// Close first, then Dispose, on the shared proxy.
					_proxy.Close();
					_proxy.Dispose();
					// Nulling the static field makes the next ProxyInstance read build a fresh
					// proxy.
					_proxy = null;
				}
			}
			// Set even when disposing is false, so a later Dispose(true) on the same instance will
			// not close the proxy.
			_disposed = true;         
		}
		#endregion

	}
}
