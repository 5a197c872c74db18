using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.GuidedMode.Exploitation;
using System.Collections.ObjectModel;

namespace Selvivik.TellMeMore.Cache.Access
{
    /// <summary>
    /// Specifies the contract for the sequences cache
    /// </summary>
    public interface ISequencesCache
    {
        /// <summary>
        /// Adds the sequence to the sequences cache
        /// </summary>
        /// <param name="sequenceId">Identifier of the sequence the cells apply for</param>
        /// <param name="cells">Cells to add to the sequences cache</param>
        /// <returns>true if the operation succeeded, false otherwise, never returns null.</returns>
        bool AddSequence(SelvivikId sequenceId, Collection<Cell> cells);




        /// <summary>
        /// Gets the cells of the specific sequence from the cache.
        /// </summary>
        /// <param name="sequenceId">Identifier of the sequence the cells apply for</param>
        /// <param name="requiredLanguages">languages required in output languages.</param>
        /// <returns>The collection of cells stored within the cache, null if it can't be retrieved</returns>
        Collection<Cell> GetCellsOfSequence(SelvivikId sequenceId, Collection<string> requiredLanguages);




        /// <summary>
        /// Gets the cell of the specific sequence from the cache.
        /// </summary>
        /// <param name="sequenceId">Identifier of the sequence the cells apply for</param>
        /// <param name="cellId">Identifier of the cell</param>
        /// <param name="requiredLanguages">languages required in output languages.</param>
        /// <returns>The cell stored within the cache, null if it can't be retrieved</returns>
        Cell GetCellOfSequence(SelvivikId sequenceId, SelvivikId cellId, Collection<string> requiredLanguages);




        /// <summary>
        /// Resets the cache corresponding to sequences
        /// </summary>
        void ResetSequencesCache();


        /// <summary>
        /// Dumps (dumps in a Collection the content data stored in the current cache supposed to be symbolic of its state)
        /// </summary>
        /// <returns>A collection of dumps</returns>
        Collection<CacheDump> DumpSequences();
    }
}
