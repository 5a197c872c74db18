/*
 * Localized text data access: the FillInLocalizedString overloads take a target dictionary or
 * collection plus a string id and return nothing, so results land in the passed object, while the
 * add methods return a SelvivikId.
 */
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using System.Collections.ObjectModel;

namespace Selvivik.TellMeMore.DataAccess.NavigationModes {
    public interface IDaLocalizedString : IDaDataAccess<LocalizedTextDictionary>, 
            IDaDataReader<LocalizedTextDictionary>, 
            IDaTransaction {

        /// <summary>
        /// Four overloads pair one dictionary or a collection with or without requiredLanguages.
        /// </summary>
        void FillInLocalizedString(Collection<LocalizedTextDictionary> localizedStrings, SelvivikId localizedStringId, Collection<string> requiredLanguages);
        void FillInLocalizedString(Collection<LocalizedTextDictionary> localizedStrings, SelvivikId localizedStringId);

        void FillInLocalizedString(LocalizedTextDictionary localizedString, SelvivikId localizedStringId, Collection<string> requiredLanguages);
        void FillInLocalizedString(LocalizedTextDictionary localizedString, SelvivikId localizedStringId);

        /// <summary>
        /// Both add overloads return a single SelvivikId, even for a whole collection of
        /// dictionaries.
        /// </summary>
        SelvivikId AddLocalizedText(LocalizedTextDictionary localizedTextDictionary);
        SelvivikId AddLocalizedText(Collection<LocalizedTextDictionary> localizedTextDictionaryCollection);         
    }
}
