using System;
using System.Collections.ObjectModel;

using Selvivik.Types;
using Selvivik.EditorialContent.Exploitation;
using Selvivik.EditorialContent.Exploitation.GlossaryClasses;

namespace Selvivik.TellMeMore.Cache.Access
{
    /// <summary>
    /// Defines the contract for content glossary request.
    /// </summary>
    public interface IContentGlossaryCache
    {
        /// <summary>
        /// Add sound to the cache system
        /// </summary>
        /// <param name="language">language of the sound to add</param>
        /// <param name="sound">sound to add.</param>
        /// <returns>True if the sound is successfully added, otherwise false</returns>
        bool AddSound(String language, Sound sound);




        /// <summary>
        /// Retrieve sound from the cache from sound identifier
        /// </summary>
        /// <param name="language">language of the sound</param>
        /// <param name="soundId">Identifier of the sound</param>
        /// <returns>The sound corresponding if it exists in the cache, otherwise null</returns>
        Sound GetSound(String language, Int32 soundId);




        /// <summary>
        /// Add translation dictionary to the cache system
        /// </summary>
        /// <param name="language">language of the translation to add</param>
        /// <param name="translation">translation to add.</param>
        /// <param name="nfId">the neutral form id referring to the translation dictionary</param>
        /// <returns>True if the translation is successfully added, otherwise false</returns>
        bool AddTranslation(String language, TranslationDictionary translation, Int32 nfId);




        /// <summary>
        /// Retrieve translation dictionary from the cache from language identifier and neutral form identifier
        /// </summary>
        /// <param name="language">language of the translation</param>
        /// <param name="nfId">neutral form identifier</param>
        /// <returns>The translation dictionary corresponding if it exists in the cache, otherwise null</returns>
        TranslationDictionary GetTranslation(String language, Int32 nfId);




        /// <summary>
        /// Add neutral form list to the cache system
        /// </summary>
        /// <param name="language">language of the neutral form list to add</param>
        /// <param name="nfList">neutral form list to add.</param>
        /// <returns>True if the neutral form list is successfully added, otherwise false</returns>
        bool AddNeutralFormList(String language, NeutralFormList nfList);




        /// <summary>
        /// Retrieve neutral form list from the cache from language and neutral form identifier
        /// </summary>
        /// <param name="language">language of the neutral form</param>
        /// <param name="nfId">neutral form identifier</param>
        /// <returns>The neutral form corresponding if it exists in the cache, otherwise null</returns>
        NeutralForm GetNeutralForm(String language, Int32 nfId);




        /// <summary>
        /// Retrieve neutral form list from the cache from language and sound identifier
        /// </summary>
        /// <param name="language">language of the neutral form</param>
        /// <param name="soundId">sound identifier</param>
        /// <returns>The neutral form corresponding if it exists in the cache, otherwise null</returns>
        NeutralForm GetNeutralFormBySoundId(String language, Int32 soundId);




        /// <summary>
        /// Add sorted neutral forms by letter to the cache system
        /// </summary>
        /// <param name="language">language of the sorted neutral forms to add</param>
        /// <param name="nfList">sorted neutral forms list to add.</param>
        /// <returns>True if the sorted neutral forms is successfully added, otherwise false</returns>
        bool AddSortedNFByLetter(String language, SortedNFByLetter nfList);




        /// <summary>
        /// Retrieve sorted neutral forms from the cache from language
        /// </summary>
        /// <param name="language">language of the neutral form</param>
        /// <returns>The sorted neutral forms corresponding if it exists in the cache, otherwise null</returns>
        SortedNFByLetter GetSortedNFByLetter(String language);




        /// <summary>
        /// Add sorted neutral forms by level to the cache system
        /// </summary>
        /// <param name="language">language of the sorted neutral forms to add</param>
        /// <param name="nfList">sorted neutral forms list to add.</param>
        /// <returns>True if the sorted neutral forms is successfully added, otherwise false</returns>
        bool AddSortedNFByLevel(String language, SortedNFByLevel nfList);




        /// <summary>
        /// Retrieve sorted neutral forms from the cache from language
        /// </summary>
        /// <param name="language">language of the neutral form</param>
        /// <returns>The sorted neutral forms corresponding if it exists in the cache, otherwise null</returns>
        SortedNFByLevel GetSortedNFByLevel(String language);




        /// <summary>
        /// Add filtered neutral forms list to the cache system
        /// </summary>
        /// <param name="filterId">filter identifier of the filtered neutral forms to add</param>
        /// <param name="nfList">filtered neutral forms list to add.</param>
        /// <returns>True if the filtered neutral forms is successfully added, otherwise false</returns>
        bool AddFilteredNFList(String filterId, Collection<SelvivikId> nfList);




        /// <summary>
        /// Retrieve filtered neutral forms from the cache from filter identifier
        /// </summary>
        /// <param name="filterId">filter identifier</param>
        /// <returns>The filtered neutral forms corresponding if it exists in the cache, otherwise null</returns>
        Collection<SelvivikId> GetFilteredNFList(String filterId);
    }

}
