/*
 * Reads synthesis across navigation modes for a user in a discipline. It gives per-skill
 * statistics, learning duration measured three ways, and the levels worked within a named level
 * list. It has no write access.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Selvivik.TellMeMore.BusinessData.Navigation.Synthesis;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Administration.Solutions;

namespace Selvivik.TellMeMore.DataAccess.Synthesis
{
    public interface IDaGlobalSynthesis : IDaDataReader<object>, IDaTransaction
    {
        /// <summary>
        /// Results are keyed by Skills, so each skill maps to exactly one statistics entry.
        /// </summary>
        Dictionary<Skills, ActivityItemsStatistics>
            GetDetailedSynthesis(
                SelvivikId userId, SelvivikId disciplineId);

        /// <summary>
        /// The three duration reads return long and share the user and discipline keys. They differ
        /// in scope: all modes except the library, one given mode, or all modes.
        /// </summary>
        long GetWorkingSessionLearningDurationAllModesExceptLibrary(SelvivikId userId, SelvivikId disciplineId);
        long GetWorkingSessionLearningDurationByMode(SelvivikId userId, SelvivikId disciplineId, NavigationMode mode);
        long GetWorkingSessionLearningDurationAllModes(SelvivikId userId, SelvivikId disciplineId);

        /// <summary>
        /// Unlike the free and guided variants, this one also needs a level list id.
        /// </summary>
        Collection<LevelData> GetWorkedLevels(SelvivikId userId, SelvivikId disciplineId,
                                            SelvivikId levelListId, Collection<string> requiredLanguages);
    }
}
