/*
 * Reads guided-mode synthesis per sequence, typed on DetailedSynthesisOfSequence, with no write
 * access. Results come for one level, as pages across all sequences, or as totals for a level or
 * for all levels. A separate size call accompanies the paginated read.
 */
using Selvivik.TellMeMore.BusinessData.Administration.Solutions;
using Selvivik.TellMeMore.BusinessData.Navigation.Synthesis;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using System.Collections.ObjectModel;

namespace Selvivik.TellMeMore.DataAccess.Synthesis
{
    public interface IDaGuidedSynthesis : IDaDataReader<DetailedSynthesisOfSequence>, IDaTransaction
    {
        Collection<LevelData> GetWorkedLevels(SelvivikId userId, SelvivikId disciplineId,
            Collection<string> requiredLanguages);

        Collection<DetailedSynthesisOfSequence> GetSynthesisOfSequencesForLevel
            (SelvivikId userId, SelvivikId disciplineId, SelvivikId levelId, Collection<string> requiredLanguages);
        /// <summary>
        /// Takes pageSize and pageNumber as plain ints; the signature does not fix whether page
        /// numbering starts at 0 or 1.
        /// </summary>
        Collection<DetailedSynthesisOfSequence> GetPaginatedSynthesisOfSequences
            (SelvivikId userId, SelvivikId disciplineId, int pageSize, int pageNumber, Collection<string> requiredLanguages);

        /// <summary>
        /// Takes the same user and discipline keys as the paginated read but no page or language
        /// arguments.
        /// </summary>
        int GetSynthesisOfSequenceSize(SelvivikId userId, SelvivikId disciplineId);
        DetailedSynthesisOfAllSequences GetSynthesisOfAllSequencesForLevel
            (SelvivikId userId, SelvivikId disciplineId, SelvivikId levelId);

        /// <summary>
        /// Returns one aggregate object rather than a collection, covering every level instead of
        /// the single level named in the method above.
        /// </summary>
        DetailedSynthesisOfAllSequences GetSynthesisOfAllSequencesAndLevels
            (SelvivikId userId, SelvivikId disciplineId);
    }
}
