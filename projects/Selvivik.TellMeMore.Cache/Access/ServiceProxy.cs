/*
 * Forwards every IServiceAccess cache operation to a remote WCF service through the channel that
 * ClientBase creates, so callers can reach the remote cache through the same interface as a local
 * one. Each method passes its arguments unchanged to Channel and returns the service's reply as
 * is. Only a FaultException sent back by the service is turned into a CacheProviderException
 * carrying the innermost exception; timeouts and other communication errors pass through
 * untouched. The class keeps no cache state of its own, so storing, looking up, resetting and
 * dumping all happen on the service. CODE_ANALYSIS is defined because the compiler keeps the
 * SuppressMessage attribute on AddResourceIds only when that symbol is defined.
 */
#define CODE_ANALYSIS

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ServiceModel;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.BusinessData.Product;
using Selvivik.TellMeMore.BusinessData.FreeMode.Exploitation;
using Selvivik.EditorialContent.Exploitation;
using Selvivik.EditorialContent.Exploitation.Indexing;
using Selvivik.TellMeMore.Cache.Service;
using Selvivik.TellMeMore.Cache.Provider;
using Selvivik.EditorialContent.Exploitation.GlossaryClasses;
using Selvivik.Types;
using Selvivik.TellMeMore.Resources.Types;
using Selvivik.TellMeMore.BusinessData.GuidedMode.Exploitation;
using Selvivik.EditorialContent.Exploitation.GrammarClasses;

namespace Selvivik.TellMeMore.Cache.Access
{
	/// <summary>
	/// Implements IServiceAccess both as the contract type given to ClientBase and directly, so an
	/// instance can stand wherever an IServiceAccess is expected. It declares no fields; its only
	/// state is the channel and its CommunicationState, both held by the base class.
	/// </summary>
	public class ServiceProxy : ClientBase<IServiceAccess>, IServiceAccess, IDisposable
	{
		#region Constructors

		/// <summary>
		/// Uses ClientBase's parameterless constructor, which takes the endpoint for IServiceAccess
		/// from the application configuration, so that configuration must supply exactly one
		/// endpoint for this contract.
		/// </summary>
		public ServiceProxy()
		{ }

		/// <summary>
		/// Selects the endpoint element named configurationName from configuration, for hosts that
		/// define several endpoints for the same contract.
		/// </summary>
		public ServiceProxy(string configurationName)
			: base(configurationName)
		{ }

		#endregion

		#region Activity Parameters Methods

		/// <summary>
		/// Every method below follows this shape. Catching FaultException also covers typed
		/// FaultException&lt;T&gt; replies, because they derive from it.
		/// </summary>
		public bool AddActivityParameters(string workingSessionId, Types.ActivityParameters parameters)
		{
			// The false initialiser is never returned: every path either assigns the service reply
			// in the try block or throws from the catch block.
			bool result = false;
			try
			{
				result = Channel.AddActivityParameters(workingSessionId, parameters);
			}
			catch (FaultException e)
			{
				// GetBaseException follows InnerException down to the innermost exception. When
				// the FaultException has no inner exception it returns the FaultException itself,
				// so the wrapped exception is never null.
				throw new CacheProviderException("FaultException while running AddActivityParameters in Service Mode", e.GetBaseException());
			}
			return result;
		}

		/// <summary>
		/// A null reply from the service is passed through as is, so callers must handle null
		/// themselves.
		/// </summary>
		public Types.ActivityParameters GetActivityParameters(string workingSessionId)
		{
			Types.ActivityParameters result = null;
			try
			{
				result = Channel.GetActivityParameters(workingSessionId);
			}
			catch (FaultException e)
			{
				throw new CacheProviderException("FaultException while running GetActivityParameters in Service Mode", e.GetBaseException());
			}
			return result;
		}

		/// <summary>
		/// Returns nothing, so the only sign of failure is an exception: either the wrapped
		/// CacheProviderException or an uncaught communication error.
		/// </summary>
		public void KeepActivityParametersAlive(string workingSessionId)
		{
			try
			{
				Channel.KeepActivityParametersAlive(workingSessionId);
			}
			catch (FaultException e)
			{
				throw new CacheProviderException("FaultException while running KeyActivityParametersAlive in Service Mode", e.GetBaseException());
			}
		}

		/// <summary>
		/// Clears the cache on the service only; since the proxy caches nothing, no local state has
		/// to be reset with it.
		/// </summary>
		public void ResetActivityParametersCache()
		{
			try
			{
				Channel.ResetActivityParametersCache();
			}
			catch (FaultException e)
			{
				throw new CacheProviderException("FaultException while running ResetActivityParametersCache in Service Mode", e.GetBaseException());
			}
		}

		/// <summary>
		/// Returns the service's CacheDump list straight from inside the try block; no result
		/// variable is needed because the catch block always throws.
		/// </summary>
		public Collection<CacheDump> DumpActivityParameters()
		{
			try
			{
				return Channel.DumpActivityParameters();
			}
			catch (FaultException e)
			{
				throw new CacheProviderException("FaultException while running DumpActivityParameters in Service Mode", e.GetBaseException());
			}
		}
		#endregion

		#region Activity Manipulation

		public bool AddActivity(string activityId, AIBase activity)
		{
			try
			{
				return Channel.AddActivity(activityId, activity);
			}
			catch (FaultException e)
			{
				throw new CacheProviderException("FaultException while running AddActivity in Service Mode", e.GetBaseException());
			}
		}

		/// <summary>
		/// The activity is read back with the same activityId string that AddActivity takes; no
		/// check is made here before the call.
		/// </summary>
		public AIBase GetActivity(string activityId)
		{
			try
			{
				return Channel.GetActivity(activityId);
			}
			catch (FaultException e)
			{
				throw new CacheProviderException("FaultException while running GetActivity in Service Mode", e.GetBaseException());
			}
		}


		#endregion

		#region Cultural Thematic Manipulation

		/// <summary>
		/// Stores the themes under languageId; GetCulturalThemes reads them with the same kind of
		/// language id.
		/// </summary>
		public bool AddCulturalThemes(string languageId, CulturalThemes culturalThemes)
		{
			try
			{
				return Channel.AddCulturalThemes(languageId, culturalThemes);
			}
			catch (FaultException e)
			{
				throw new CacheProviderException("FaultException while running AddCulturalThemes in Service Mode", e.GetBaseException());
			}
		}


		public CulturalThemes GetCulturalThemes(string languageId)
		{
			try
			{
				return Channel.GetCulturalThemes(languageId);
			}
			catch (FaultException e)
			{
				throw new CacheProviderException("FaultException while running GetCulturalThemes in Service Mode", e.GetBaseException());
			}
		}
		#endregion

		#region Grammar Content Manipulation

		#region GrammarCategories

		/// <summary>
		/// Takes a whole GrammarCategories set, while GetGrammarCategory reads one entry by integer
		/// id, so any lookup by id is done by the service.
		/// </summary>
		public bool AddGrammarCategories(GrammarCategories cats)
		{
			try
			{
				return Channel.AddGrammarCategories(cats);
			}
			catch (FaultException e)
			{
				throw new CacheProviderException("FaultException while running AddGrammarCategories in Service Mode", e.GetBaseException());
			}
		}


		public GrammarCategory GetGrammarCategory(int grammarCategoryId)
		{
			try
			{
				return Channel.GetGrammarCategory(grammarCategoryId);
			}
			catch (FaultException e)
			{
				throw new CacheProviderException("FaultException while running GetGrammarCategory in Service Mode", e.GetBaseException());
			}
		}

		#endregion

		#region GrammarPointCategories

		public bool AddGrammarPointCategories(GrammarPointCategories cats)
		{
			try
			{
				return Channel.AddGrammarPointCategories(cats);
			}
			catch (FaultException e)
			{
				throw new CacheProviderException("FaultException while running AddGrammarCategories in Service Mode", e.GetBaseException());
			}
		}

		/// <summary>
		/// Takes no key, so the grammar point categories travel as one whole set in both
		/// directions.
		/// </summary>
		public GrammarPointCategories GetGrammarPointCategories()
		{
			try
			{
				return Channel.GetGrammarPointCategories();
			}
			catch (FaultException e)
			{
				throw new CacheProviderException("FaultException while running GetGrammarPointCategories in Service Mode", e.GetBaseException());
			}
		}

		#endregion

		#region GrammarPart
		/// <summary>
		/// Sends the whole part list for one language; GetGrammarPart later asks for a single part
		/// by language and string id.
		/// </summary>
		public bool AddGrammarPartList(string language, GrammarPartList grammarPartList)
		{
			try
			{
				return Channel.AddGrammarPartList(language, grammarPartList);
			}
			catch (FaultException e)
			{
				throw new CacheProviderException("FaultException while running AddGrammarPartList in Service Mode", e.GetBaseException());
			}
		}

		public GrammarPart GetGrammarPart(string language, string grammarPartId)
		{
			try
			{
				return Channel.GetGrammarPart(language, grammarPartId);
			}
			catch (FaultException e)
			{
				throw new CacheProviderException("FaultException while running GetGrammarPart in Service Mode", e.GetBaseException());
			}
		}
		#endregion

		#region Sound

		public bool AddSound(string language, Sound sound)
		{
			try
			{
				return Channel.AddSound(language, sound);
			}
			catch (FaultException e)
			{
				throw new CacheProviderException("FaultException while running AddSound in Service Mode", e.GetBaseException());
			}
		}

		/// <summary>
		/// Sounds are read by language plus integer soundId, while AddSound sends the whole Sound
		/// object for a language.
		/// </summary>
		public Sound GetSound(string language, int soundId)
		{
			try
			{
				return Channel.GetSound(language, soundId);
			}
			catch (FaultException e)
			{
				throw new CacheProviderException("FaultException while running GetSound in Service Mode", e.GetBaseException());
			}
		}
		#endregion

		#region Translation

		/// <summary>
		/// The extra nfId is forwarded unchanged beside the dictionary. How it relates to the
		/// translationId later given to GetTranslation is decided by the service.
		/// </summary>
		public bool AddTranslation(string language, TranslationDictionary translation, int nfId)
		{
			try
			{
				return Channel.AddTranslation(language, translation, nfId);
			}
			catch (FaultException e)
			{
				throw new CacheProviderException("FaultException while running AddTranslation in Service Mode", e.GetBaseException());
			}
		}


		public TranslationDictionary GetTranslation(string language, int translationId)
		{
			try
			{
				return Channel.GetTranslation(language, translationId);
			}
			catch (FaultException e)
			{
				throw new CacheProviderException("FaultException while running GetTranslation in Service Mode", e.GetBaseException());
			}
		}
		#endregion

		#region NeutralForm

		public bool AddNeutralFormList(string language, NeutralFormList nfList)
		{
			try
			{
				return Channel.AddNeutralFormList(language, nfList);
			}
			catch (FaultException e)
			{
				throw new CacheProviderException("FaultException while running AddNeutralFormList in Service Mode", e.GetBaseException());
			}
		}

		public NeutralForm GetNeutralForm(string language, int nfId)
		{
			try
			{
				return Channel.GetNeutralForm(language, nfId);
			}
			catch (FaultException e)
			{
				throw new CacheProviderException("FaultException while running GetNeutralForm in Service Mode", e.GetBaseException());
			}
		}


		/// <summary>
		/// A second lookup into neutral forms: by sound id rather than by nfId, with the language
		/// first in both cases.
		/// </summary>
		public NeutralForm GetNeutralFormBySoundId(string language, int soundId)
		{
			try
			{
				return Channel.GetNeutralFormBySoundId(language, soundId);
			}
			catch (FaultException e)
			{
				throw new CacheProviderException("FaultException while running GetNeutralFormBySoundId in Service Mode", e.GetBaseException());
			}
		}
		#endregion

		#region SortedNFByLetter

		/// <summary>
		/// Sends one whole SortedNFByLetter for a language; the matching getter returns that whole
		/// object, not a slice of it.
		/// </summary>
		public bool AddSortedNFByLetter(string language, SortedNFByLetter nfList)
		{
			try
			{
				return Channel.AddSortedNFByLetter(language, nfList);
			}
			catch (FaultException e)
			{
				throw new CacheProviderException("FaultException while running AddSortedNFByLetter in Service Mode", e.GetBaseException());
			}
		}


		public SortedNFByLetter GetSortedNFByLetter(string language)
		{
			try
			{
				return Channel.GetSortedNFByLetter(language);
			}
			catch (FaultException e)
			{
				throw new CacheProviderException("FaultException while running GetSortedNFByLetter in Service Mode", e.GetBaseException());
			}
		}
		#endregion

		#region SortedNFByLevel

		/// <summary>
		/// Same shape as the letter-sorted group: one whole SortedNFByLevel per language, read back
		/// whole.
		/// </summary>
		public bool AddSortedNFByLevel(string language, SortedNFByLevel nfList)
		{
			try
			{
				return Channel.AddSortedNFByLevel(language, nfList);
			}
			catch (FaultException e)
			{
				throw new CacheProviderException("FaultException while running AddSortedNFByLevel in Service Mode", e.GetBaseException());
			}
		}


		public SortedNFByLevel GetSortedNFByLevel(string language)
		{
			try
			{
				return Channel.GetSortedNFByLevel(language);
			}
			catch (FaultException e)
			{
				throw new CacheProviderException("FaultException while running GetSortedNFByLevel in Service Mode", e.GetBaseException());
			}
		}
		#endregion


		#region FilteredNF

		/// <summary>
		/// Keyed by filterId alone, with no language argument, unlike the other neutral-form
		/// groups. The list of SelvivikId values is sent as given, empty or not.
		/// </summary>
		public bool AddFilteredNFList(string filterId, Collection<SelvivikId> nfList)
		{
			try
			{
				return Channel.AddFilteredNFList(filterId, nfList);
			}
			catch (FaultException e)
			{
				throw new CacheProviderException("FaultException while running AddFilteredNFList in Service Mode", e.GetBaseException());
			}
		}


		public Collection<SelvivikId> GetFilteredNFList(string filterId)
		{
			try
			{
				return Channel.GetFilteredNFList(filterId);
			}
			catch (FaultException e)
			{
				throw new CacheProviderException("FaultException while running GetFilteredNFList in Service Mode", e.GetBaseException());
			}
		}


		#endregion

		#region Grammar
		public bool AddGrammarPointList(string language, GrammarList grammarPointList)
		{
			try
			{
				return Channel.AddGrammarPointList(language, grammarPointList);
			}
			catch (FaultException e)
			{
				throw new CacheProviderException("FaultException while running AddGrammarPointList in Service Mode", e.GetBaseException());
			}
		}

		/// <summary>
		/// Reads a single point by language and string id, while GetGrammarPointList below returns
		/// the whole list for a language.
		/// </summary>
		public GrammarPoint GetGrammarPoint(string language, string grammarPointId)
		{
			try
			{
				return Channel.GetGrammarPoint(language, grammarPointId);
			}
			catch (FaultException e)
			{
				throw new CacheProviderException("FaultException while running GetGrammarPoint in Service Mode", e.GetBaseException());
			}
		}

		public GrammarList GetGrammarPointList(string language)
		{
			try
			{
				return Channel.GetGrammarPointList(language);
			}
			catch (FaultException e)
			{
				throw new CacheProviderException("FaultException while running GetGrammarPointList in Service Mode", e.GetBaseException());
			}
		}
		#endregion
		#region GrammarSubPoint

		public bool AddGrammarSubPointList(string language, GrammarSubPointList grammarSubPointList)
		{
			try
			{
				return Channel.AddGrammarSubPointList(language, grammarSubPointList);
			}
			catch (FaultException e)
			{
				throw new CacheProviderException("FaultException while running AddGrammarSubPointList in Service Mode", e.GetBaseException());
			}
		}

		/// <summary>
		/// Same pairing as the grammar points: one sub-point by string id here, the whole list
		/// through GetGrammarSubPointList.
		/// </summary>
		public GrammarSubPoint GetGrammarSubPoint(string language, string grammarSubPointId)
		{
			try
			{
				return Channel.GetGrammarSubPoint(language, grammarSubPointId);
			}
			catch (FaultException e)
			{
				throw new CacheProviderException("FaultException while running GetGrammarSubPoint in Service Mode", e.GetBaseException());
			}
		}

		public GrammarSubPointList GetGrammarSubPointList(string language)
		{
			try
			{
				return Channel.GetGrammarSubPointList(language);
			}
			catch (FaultException e)
			{
				throw new CacheProviderException("FaultException while running GetGrammarSubPointList in Service Mode", e.GetBaseException());
			}
		}
		#endregion

		#endregion

		/// <summary>
		/// Each CacheDump returned carries a name, an item count, a memory size, the last clean-up
		/// time and a settings dictionary. Which caches are reported is decided by the service.
		/// </summary>
		public Collection<CacheDump> DumpContent()
		{
			try
			{
				return Channel.DumpContent();
			}
			catch (FaultException e)
			{
				throw new CacheProviderException("FaultException while running DumpContent in Service Mode", e.GetBaseException());
			}
		}

		/// <summary>
		/// The default product is not keyed. ResetDefaultProductCache likewise takes no argument.
		/// </summary>
		public bool AddDefaultProduct(ProductSettingsData product)
		{
			try
			{
				return Channel.AddDefaultProduct(product);
			}
			catch (FaultException e)
			{
				throw new CacheProviderException("FaultException while running AddDefaultProduct in Service Mode", e.GetBaseException());
			}
		}

		public void ResetDefaultProductCache()
		{
			try
			{
				Channel.ResetDefaultProductCache();
			}
			catch (FaultException e)
			{
				throw new CacheProviderException("FaultException while running ResetDefaultProductCache in Service Mode", e.GetBaseException());
			}
		}

		/// <summary>
		/// requiredlanguages is forwarded as is; a null or empty collection reaches the service
		/// unchanged.
		/// </summary>
		public ProductSettingsData GetDefaultProduct(Collection<string> requiredlanguages)
		{
			try
			{
				return Channel.GetDefaultProduct(requiredlanguages);
			}
			catch (FaultException e)
			{
				throw new CacheProviderException("FaultException while running GetDefaultProduct in Service Mode", e.GetBaseException());
			}
		}

		/// <summary>
		/// Like the default product, the documentation dictionary is sent whole and read back whole
		/// through GetDefaultProductDocumentation.
		/// </summary>
		public bool AddDefaultProductDocumentation(ProductDocumentationDictionary document)
		{
			try
			{
				return Channel.AddDefaultProductDocumentation(document);
			}
			catch (FaultException e)
			{
				throw new CacheProviderException("FaultException while running AddDefaultProductDocumentation in Service Mode", e.GetBaseException());
			}
		}


		public void ResetDefaultProductDocumentationCache()
		{
			try
			{
				Channel.ResetDefaultProductDocumentationCache();
			}
			catch (FaultException e)
			{
				throw new CacheProviderException("FaultException while running ResetDefaultProductCache in Service Mode", e.GetBaseException());
			}
		}

		public ProductDocumentationDictionary GetDefaultProductDocumentation()
		{
			try
			{
				return Channel.GetDefaultProductDocumentation();
			}
			catch (FaultException e)
			{
				throw new CacheProviderException("FaultException while running GetDefaultProductDocumentation in Service Mode", e.GetBaseException());
			}
		}


		public Collection<CacheDump> DumpDefaultProduct()
		{
			try
			{
				return Channel.DumpDefaultProduct();
			}
			catch (FaultException e)
			{
				throw new CacheProviderException("FaultException while running DumpDefaultProduct in Service Mode", e.GetBaseException());
			}
		}


		public Collection<CacheDump> DumpDefaultProductDocumentation()
		{
			try
			{
				return Channel.DumpDefaultProductDocumentation();
			}
			catch (FaultException e)
			{
				throw new CacheProviderException("FaultException while running DumpDefaultProductDocumentation in Service Mode", e.GetBaseException());
			}
		}
		
		/// <summary>
		/// Stores the configuration under productId and uses the same result-variable pattern as
		/// AddActivityParameters.
		/// </summary>
		public bool AddFreeModeConfiguration(string productId, FreeModeConfiguration configuration)
		{
			bool result = false;
			try
			{
				result = Channel.AddFreeModeConfiguration(productId, configuration);
			}
			catch (FaultException e)
			{
				throw new CacheProviderException("FaultException while running AddFreeModeConfiguration in Service Mode", e.GetBaseException());
			}
			return result;
		}

		/// <summary>
		/// A null reply is returned as null; the initial null is never returned on failure because
		/// the catch block throws.
		/// </summary>
		public FreeModeConfiguration GetFreeModeConfiguration(string productId)
		{
			FreeModeConfiguration result = null;
			try
			{
				result = Channel.GetFreeModeConfiguration(productId);
			}
			catch (FaultException e)
			{
				throw new CacheProviderException("FaultException while running GetFreeModeConfiguration in Service Mode", e.GetBaseException());
			}
			return result;
		}

		public void ResetFreeModeConfigurationCache()
		{
			try
			{
				Channel.ResetFreeModeConfigurationCache();
			}
			catch (FaultException e)
			{
				throw new CacheProviderException("FaultException while running ResetFreeModeConfigurationCache in Service Mode", e.GetBaseException());
			}
		}

		public Collection<CacheDump> DumpFreeModeConfiguration()
		{
			try
			{
				return Channel.DumpFreeModeConfiguration();
			}
			catch (FaultException e)
			{
				throw new CacheProviderException("FaultException while running DumpFreeModeConfiguration in Service Mode", e.GetBaseException());
			}
		}

		/// <summary>
		/// Adds a LanguagesCollection under localizedStringId. GetLocalizedString later asks with a
		/// plain collection of language ids and gets a LanguagesCollection back.
		/// </summary>
		public bool AddLocalizedString(string localizedStringId, LanguagesCollection languages)
		{
			try
			{
				return Channel.AddLocalizedString(localizedStringId, languages);
			}
			catch (FaultException ex)
			{
				throw new CacheProviderException("FaultException while running AddLocalizedString in Service Mode", ex.GetBaseException());
			}
		}

		public void ResetLocalizedStringsCache()
		{
			try
			{
				Channel.ResetLocalizedStringsCache();
			}
			catch (FaultException ex)
			{
				throw new CacheProviderException("FaultException while running ResetLocalizedStringsCache in Service Mode", ex.GetBaseException());
			}
		}

		/// <summary>
		/// Both arguments go to the service unchanged; choosing which languages to return is left
		/// to the service.
		/// </summary>
		public LanguagesCollection GetLocalizedString(string localizedStringId, Collection<string> languages)
		{
			try
			{
				return Channel.GetLocalizedString(localizedStringId, languages);
			}
			catch (FaultException ex)
			{
				throw new CacheProviderException("FaultException while running GetLocalizedString in Service Mode", ex.GetBaseException());
			}
		}


		public Collection<CacheDump> DumpLocalizedStrings()
		{
			try
			{
				return Channel.DumpLocalizedStrings();
			}
			catch (FaultException e)
			{
				throw new CacheProviderException("FaultException while running DumpLocalizedStrings in Service Mode", e.GetBaseException());
			}
		}


		#region resources

		/// <summary>
		/// Public Dispose for using blocks: it runs the disposing path, then suppresses
		/// finalization so a derived class with a finalizer does not release its state a second
		/// time.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		/// <summary>
		/// Closes the channel, or aborts it if it is faulted. Derived classes override it to release
		/// their own state when disposing is true.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			// Only the managed path touches the channel. A finalizer call with disposing false
			// must not touch it, since the channel object may already have been finalized.
			if (disposing)
			{
				// Close on a faulted channel throws CommunicationObjectFaultedException, so a
				// faulted channel is aborted instead. Close can still throw a timeout or
				// communication error on a channel that is not faulted.
				if (State == CommunicationState.Faulted)
					Abort();
				else
					Close();
			}
		}

		/// <summary>
		/// Returns a boolean value that informs if a given resource exists
		/// </summary>
		public bool ResourceExists(string language, string customerName, string resourceName)
		{
			// A false reply and a service-side error stay distinct: the error throws instead of
			// returning false.
			bool result = false;

			try
			{
				result = Channel.ResourceExists(language, customerName, resourceName);
			}
			catch (FaultException e)
			{
				throw new CacheProviderException("FaultException while running AddResource in Service Mode", e.GetBaseException());
			}

			return result;
		}

		public void AddResources(string customerName, ResourceElementCollection collection)
		{
			try
			{
				// Returns nothing, so the caller learns of success only from the absence of an
				// exception.
				Channel.AddResources(customerName, collection);
			}
			catch (FaultException e)
			{
				throw new CacheProviderException("FaultException while running AddResources in Service Mode", e.GetBaseException());
			}
		}

		/// <summary>
		/// This Method Gets a Resource from the Remote Cache
		/// </summary>
		public string GetResource(string language, string customerName, string resourceName)
		{
			// A null reply from the service is returned as null; on failure the catch block
			// throws, so this initial null is never what a failed call returns.
			string result = null;

			try
			{
				result = Channel.GetResource(language, customerName, resourceName);
			}
			catch (FaultException e)
			{
				throw new CacheProviderException("FaultException while running GetResource in Service Mode", e.GetBaseException());
			}

			return result;
		}

		/// <summary>
		/// This Method Gets a Resource Name From the Remote Cache
		/// </summary>
		public string GetResourceName(int resourceId)
		{
			string result = null;

			try
			{
				// Maps an integer resourceId to its name on the service side; the reply, null
				// included, is returned unchanged.
				result = Channel.GetResourceName(resourceId);
			}
			catch (FaultException e)
			{
				throw new CacheProviderException("FaultException while running GetResource in Service Mode", e.GetBaseException());
			}

			return result;
		}

		/// <summary>
		/// This Method Adds Fallback Languages Information to the Remote Cache
		/// </summary>
		public void AddFallbackLanguages(Dictionary<string, Collection<string>> languages)
		{
			try
			{
				// Sends the whole dictionary in one call. GetFallbackLanguages returns the same
				// dictionary shape, and GetFallbackLanguage returns one Collection<string> for a
				// single languageId.
				Channel.AddFallbackLanguages(languages);
			}
			catch (FaultException e)
			{
				throw new CacheProviderException("FaultException while running AddFallbackLanguages in Service Mode", e.GetBaseException());
			}
		}

		/// <summary>
		/// This method Gets a list of Fallback Languages
		/// </summary>
		/// <returns>Collection containing a list of fallback languages</returns>
		public Collection<string> GetFallbackLanguage(string languageId)
		{
			Collection<string> fallbackLanguages = null;

			try
			{
				// A null reply is passed through, so a language with no fallback entry must be
				// handled by the caller.
				fallbackLanguages = Channel.GetFallbackLanguage(languageId);
			}
			catch (FaultException e)
			{
				throw new CacheProviderException("FaultException while running GetFallbackLanguage in Service Mode", e.GetBaseException());
			}

			return fallbackLanguages;
		}

		/// <summary>
		/// This Method Adds a List of Resource Ids to the Remote Cache
		/// </summary>
		/// <param name="collection">List of Resources</param>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", 
														 Justification="Design choice for the cache to use List only with a Deserialize Class")]
		public void AddResourceIds(List<ResourceElement> collection)
		{
			try
			{
				// The argument is a List rather than a Collection, which is why the CA1002 warning
				// is suppressed on this method; the list is sent as is.
				Channel.AddResourceIds(collection);
			}
			catch (FaultException e)
			{
				throw new CacheProviderException("FaultException while running AddResourceIds in Service Mode", e.GetBaseException());
			}
		}



		/// <summary>
		/// This method Gets the Entire List of Fallbacks
		/// </summary>
		public Dictionary<string, Collection<string>> GetFallbackLanguages()
		{
			try
			{
				// Returns the dictionary straight from the service; no local copy is kept.
				return Channel.GetFallbackLanguages();
			}
			catch (FaultException e)
			{
				throw new CacheProviderException("FaultException while running GetFallbackLanguage in Service Mode", e.GetBaseException());
			}
		}

		/// <summary>
		/// This Method Informs if a Language FallBack was Already Load in Cache
		/// </summary>
		public bool FallbackLanguageCacheBuilt()
		{
			try
			{
				// This flag, like ResourceIdsCacheBuilt and ResourceCacheBuilt, comes only from
				// the service. The proxy keeps no flag of its own, so each check costs one
				// request.
				return Channel.FallbackLanguageCacheBuilt();
			}
			catch (FaultException e)
			{
				throw new CacheProviderException("FaultException while running FallbackCacheExists in Service Mode", e.GetBaseException());
			}
		}

		/// <summary>
		/// This Method Informs if a ResourceId was Already Load in Cache
		/// </summary>
		public bool ResourceIdsCacheBuilt()
		{
			try
			{
				return Channel.ResourceIdsCacheBuilt();
			}
			catch (FaultException e)
			{
				throw new CacheProviderException("FaultException while running ResourceIdsCacheExists in Service Mode", e.GetBaseException());
			}
		}


		/// <summary>
		/// This Method Informs if the Resources were Already Load in Cache
		/// </summary>
		/// <param name="languageId">Language to Load in Cache</param>
		/// <param name="customerName">CustomerName to Load in Cache</param>
		public bool ResourceCacheBuilt(string languageId, string customerName)
		{
			try
			{
				// Asked per pair of languageId and customerName, the same two values that
				// GetResource and ResourceExists take besides the resource name.
				return Channel.ResourceCacheBuilt(languageId, customerName);
			}
			catch (FaultException e)
			{
				throw new CacheProviderException("FaultException while running ResourcesCacheExists in Service Mode", e.GetBaseException());
			}
		}

		/// <summary>
		/// This Method Clears the Resource Cache
		/// </summary>
		public void ResetResourceCache()
		{
			try
			{
				// Clears the resource cache on the service. The fallback language cache has its
				// own reset in ResetFallbackLanguageCache.
				Channel.ResetResourceCache();
			}
			catch (FaultException e)
			{
				throw new CacheProviderException("FaultException while running ResetResourceCache in Service Mode", e.GetBaseException());
			}
		}

		/// <summary>
		/// This Method Resets the Fallback LanguageCache
		/// </summary>
		public void ResetFallbackLanguageCache()
		{
			try
			{
				Channel.ResetFallbackLanguageCache();
			}
			catch (FaultException e)
			{
				throw new CacheProviderException("FaultException while running ResetFallbackLanguageCache in Service Mode", e.GetBaseException());
			}
		}

		#endregion

		#region Sequences Manipulation

		/// <summary>
		/// This Method Adds a Sequence to the Remote Cache
		/// </summary>
		/// <param name="sequenceId">Sequence Id to be Added</param>
		/// <param name="cells">List of Cells Representing The Sequence</param>
		/// <returns>True is Operation Could Complete Without Error; False Otherwise</returns>
		public bool AddSequence(SelvivikId sequenceId, Collection<Cell> cells)
		{
			try
			{
				// The sequence is sent as a collection of cells under a SelvivikId. Reads go
				// through GetCellsOfSequence or GetCellOfSequence, which also take a collection of
				// language ids.
				return Channel.AddSequence(sequenceId, cells);
			}
			catch (FaultException e)
			{
				throw new CacheProviderException("FaultException while running AddSequence in Service Mode", e.GetBaseException());
			}
		}

		/// <summary>
		/// This Method Removes All Sequences from the Remote Cache
		/// </summary>
		public void ResetSequencesCache()
		{
			try
			{
				// Removes the sequences on the service; the proxy holds no sequence data to clear.
				Channel.ResetSequencesCache();
			}
			catch (FaultException e)
			{
				throw new CacheProviderException("FaultException while running ResetSequencesCache in Service Mode", e.GetBaseException());
			}
		}

		/// <summary>
		/// This Method Gets the List of Cells from a Given Sequence
		/// </summary>
		/// <param name="sequenceId">SelvivikId of the Sequence</param>
		/// <param name="languages">List of Languages Identifiers</param>
		/// <returns>List of Cells</returns>
		public Collection<Cell> GetCellsOfSequence(SelvivikId sequenceId, Collection<string> languages)
		{
			try
			{
				// languages is forwarded unchanged; which texts each returned Cell carries for
				// those languages is up to the service.
				return Channel.GetCellsOfSequence(sequenceId, languages);
			}
			catch (FaultException e)
			{
				throw new CacheProviderException("FaultException while running GetCellsOfSequence in Service Mode", e.GetBaseException());
			}
		}

		/// <summary>
		/// This Method Gets A Cell of a Given Sequence
		/// </summary>
		/// <param name="sequenceId">SelvivikId of the Sequence</param>
		/// <param name="cellId">SelvivikId of the Cell</param>
		/// <param name="languages">List of Languages Identifiers</param>
		/// <returns>The Cell Object</returns>
		public Cell GetCellOfSequence(SelvivikId sequenceId, SelvivikId cellId, Collection<string> languages)
		{
			try
			{
				// Both SelvivikId values and the language list go to the service in one call; a
				// null reply is returned as is.
				return Channel.GetCellOfSequence(sequenceId, cellId, languages);
			}
			catch (FaultException e)
			{
				throw new CacheProviderException("FaultException while running GetCellOfSequence in Service Mode", e.GetBaseException());
			}
		}

		/// <summary>
		/// This Method Gets a Collection with All Sequence Dumps
		/// </summary>
		/// <returns>The Collection with the Dump Info</returns>
		public Collection<CacheDump> DumpSequences()
		{
			try
			{
				// Returns the sequence cache's dump entries straight from the service, in the same
				// CacheDump shape as the other dump methods.
				return Channel.DumpSequences();
			}
			catch (FaultException e)
			{
				throw new CacheProviderException("FaultException while running DumpSequences in Service Mode", e.GetBaseException());
			}
		}

		#endregion
	}
}
