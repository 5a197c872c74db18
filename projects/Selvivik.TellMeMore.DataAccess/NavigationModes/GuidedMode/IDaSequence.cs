/*
 * Defines data access for sequences, typed on Sequence, with transaction support. Views are loaded
 * one by one or per learning path, with a required-language filter. Cells and activities can be
 * listed for export, and the interface can step to the next sequence within a level. It also
 * builds learning-item views for a sequence or a level in a given language.
 */
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Export;
using Selvivik.TellMeMore.BusinessData.GuidedMode.Exploitation;
using Selvivik.TellMeMore.BusinessData.GuidedMode.Exploitation.Views;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.DataAccess.NavigationModes.GuidedMode
{
    public interface IDaSequence : IDaDataAccess<Sequence>,
        IDaDataReader<Sequence>, IDaTransaction
    {
        SequenceInformationView LoadViewById(SelvivikId sequenceId, Collection<string> requiredLanguages);

        string GetLanguage(SelvivikId sequenceId);

        Collection<SequenceInformationView> LoadViewsByLearningPath(
            SelvivikId learningPathId, Collection<string> requiredLanguages);

        Collection<ActivityInformation> GetSequenceCellsForExportation(SelvivikId sequenceId);

        /// <summary>
        /// Has the same signature shape as the cell export above, with the result typed as
        /// ActivityInformation, but lists activities rather than cells.
        /// </summary>
        Collection<ActivityInformation> GetSequenceActivitiesForExportation(
            SelvivikId sequenceId);

        /// <summary>
        /// The discipline id is needed alongside the level and current sequence, so the same pair
        /// can yield different next sequences in different disciplines.
        /// </summary>
        SelvivikId GetNextSequenceInLevel(SelvivikId levelId, SelvivikId sequenceId, SelvivikId disciplineId);

        LearningItemView GetSequenceLearningItem(SelvivikId sequenceId, string languageId);

        /// <summary>
        /// Unlike the sequence variant, a level item also depends on the user and the discipline,
        /// and the language is a single string code rather than a collection.
        /// </summary>
        LearningItemView GetLevelLearningItem(SelvivikId userId, SelvivikId disciplineId, SelvivikId levelId, string languageId);
    }
}
