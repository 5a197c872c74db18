/*
 * Defines product settings storage with language-filtered loads, a default-product lookup and
 * per-culture documentation. It also declares the ProductParameter enum, which names product
 * options. Add and Change take the product code, the level list id and the default flag as
 * separate arguments, next to the settings object itself.
 */
using System.Collections.ObjectModel;

using Selvivik.TellMeMore.BusinessData.Administration.Solutions;
using Selvivik.TellMeMore.BusinessData.Product;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.DataAccess.Product
{
    public interface IDaProduct : IDaDataAccess<ProductSettingsData>,
        IDaDataReader<ProductSettingsData>, IDaTransaction
    {
        ProductSettingsData LoadById(SelvivikId productId, Collection<string> requiredLanguages);
        ProductSettingsData LoadDefaultProduct(Collection<string> requiredLanguages);

        Collection<ProductSettingsData> SelectAll(Collection<string> requiredLanguages);

        /// <summary>
        /// Only Add takes resetCache; Change has no such flag, so callers of Change cannot request
        /// a cache reset through this call.
        /// </summary>
        void Add(SelvivikId productId, string productCode,
                                SelvivikId levelListId, bool isDefault, ProductSettingsData product, bool resetCache);

        void Change(SelvivikId productId,
                                string productCode,
                                SelvivikId levelListId, bool isDefault, ProductSettingsData product);

        /// <summary>
        /// Returns only the id; LoadDefaultProduct returns the full settings filtered by language.
        /// </summary>
        SelvivikId GetDefaultProductId();

        ProductDocumentation GetProductDocumentation(string culture);

    }

    /// <summary>
    /// The members have no explicit values, so they number from 0 in declaration order:
    /// FreeModeAvailable is 0, GuidedModeAvailable is 1, and so on up to ShowUpdateUrl at 23. If
    /// these numbers are ever stored or compared, inserting or reordering a member shifts every
    /// later value.
    /// </summary>
    public enum ProductParameter
    {
        // Learning activation parameters
        FreeModeAvailable,
        GuidedModeAvailable,

        //Items from activation
        MaximumProficiencyTestAttempt,
        /// <summary>
        /// Most members are named as Show or Available flags, but MaximumProficiencyTestAttempt
        /// names a count; the enum only identifies the option, not its type.
        /// </summary>
        MustActivate,
        ShowOnlineRegistration,


        // Rules options
        ShowEuroNews,
        ShowLevelTest,
        ShowProficiencyTest,
        ShowProgressionTest,
        ShowSynthesis,

        //Items from Studies Plan
        EnableDiscoveryMode,


        // Access bar Assistance
        ShowLiveSupport,
        ShowOnlineFaqs,

        // Access bar Utilities
        ShowInternetSite,


        // Access bar Tools
        ShowAudioExport,
        ShowPdaExport,
        ShowLibraryGrammar,
        ShowLibraryGlossary,
        ShowLibraryConjugatedVerbs,
        ShowLibraryCulture,
        ShowLibraryMaps,
        ShowOptions,
        ShowOnlineStore,
        ShowUpdateUrl
    }
}
