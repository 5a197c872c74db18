using System.Collections.ObjectModel;

using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.GrammarExplanation;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.ContentAccess.Interfaces
{
    /// <summary>
    /// Interface for Grammar explanation near content access
    /// </summary>
    public interface IGrammarExplanation : IActivityReader, ISubActivityReaderById
    {
        /// <summary>
        ///  Retrieves grammar points filtered by level, section and category(only if section is categorized).
        /// </summary>
        /// <param name="level">The level</param>
        /// <param name="section">The grammar section</param>
        /// <param name="catId">The category</param>
        /// <returns>Grammar points for which the title and the options are retrieved.</returns>
        Collection<GrammarPointTitle> GetGrammarPointsFiltered(LibraryLevel level, GrammarSection section, SelvivikId catId);

        /// <summary>
        /// Retrieves the Grammar points title
        /// </summary>
        /// <param name="grammarPoints">The grammar points</param>
        /// <returns>Collection of Grammar points title</returns>
        Collection<GrammarPointTitle> GetGrammarPointsTitle(Collection<SelvivikId> grammarPoints);
    }
}
