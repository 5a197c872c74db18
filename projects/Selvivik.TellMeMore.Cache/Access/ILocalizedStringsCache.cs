using Selvivik.Types;
using Selvivik.TellMeMore.Cache;
using System.Diagnostics.CodeAnalysis;
using System.Collections.ObjectModel;

namespace Selvivik.TellMeMore.Cache.Access
{
    /// <summary>
    /// Specify the contract for the localized strings cache
    /// </summary>
    public interface ILocalizedStringsCache
    {


        /// <summary>
        /// Adds the specified localized strings to the current data cache.
        /// </summary>
        /// <param name="localizedStringId">Identifier of the localized string.</param>
        /// <param name="languages">Languages strings for the localized string.</param>
        bool AddLocalizedString(SelvivikId localizedStringId, LanguagesCollection languages);

        /// <summary>
        /// Retrieves the localized string from the cache
        /// </summary>
        /// <param name="localizedStringId">Identifier of the localized string.</param>
        /// <param name="requiredLanguages">languages required in output strings.</param>
        /// <returns>The LanguagesCollection stored within the cache, null if it can't be retrieved</returns>

        LanguagesCollection GetLocalizedString(SelvivikId localizedStringId, Collection<string> requiredLanguages);


        /// <summary>
        /// Resets the the localized strings cache.
        /// </summary>
        void ResetLocalizedStringsCache();


        /// <summary>
        /// Dumps (dumps in a Collection the localized strings data stored in the current cache supposed to be symbolic of its state)
        /// </summary>
        /// <returns>A collection of dumps, null otherwise</returns>
        Collection<CacheDump> DumpLocalizedStrings();
    }
}
