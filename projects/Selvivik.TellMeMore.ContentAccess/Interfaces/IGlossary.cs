using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Content.Glossary;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.Types;

namespace Selvivik.TellMeMore.ContentAccess.Interfaces
{
    /// <summary>
    /// Interface for Glossary near content access
    /// </summary>
    public interface IGlossary : BusinessData.Content.ContentAccess.IActivityReader, BusinessData.Content.ContentAccess.ISubActivityReaderById
    {
        /// <summary>
        /// Returns all words belonging to the lexical family, filtered by the level and the letter selected in the alphabetical bar
        /// </summary>
        /// <param name="familyId">The lexical family concept id of interest</param>
        /// <param name="level">The level</param>
        /// <param name="letter">The first letter of the words of interest</param>
        /// <returns>Collection of word id's matching the lexical family, level and firstletter supplied</returns>
        Collection<SelvivikId> GetWordsFilteredByLexicalFamilyAndLevel(SelvivikId familyId, LibraryLevel level, string letter);

        /// <summary>
        /// Retrieve words starting with the given search pattern
        /// </summary>
        /// <param name="searchPattern">The Search pattern</param>
        /// <param name="prefixes">Prefixes</param>
        /// <returns>Collection of words Id matches the search pattern</returns>
        Collection<SelvivikId> FindWordsStartingWith(string searchPattern, Collection<string> prefixes);

        /// <summary>
        /// Gets the availability of each letter for the selected family at the specified level.
        /// </summary>
        /// <param name="familyId">The selected family id</param>
        /// <param name="level">The level to be shown</param>
        /// <returns>A collection of letters and whether they are on or off</returns>
        Collection<LetterAvailability> GetAlphabetAvailability(SelvivikId familyId, LibraryLevel level);
    }
}
