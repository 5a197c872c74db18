/*
 * Reads free-mode synthesis for a user in a discipline; the contract has reader and transaction
 * parts but no write access. Tracking is available for one level or for the whole discipline, and
 * the levels worked can be listed with language filtering.
 */
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Administration.Solutions;
using Selvivik.TellMeMore.BusinessData.FreeMode.Exploitation;
using Selvivik.TellMeMore.DataAccess.Core;
using static Selvivik.TellMeMore.Paths;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.DataAccess.Synthesis
{
    public interface IDaFreeSynthesis : IDaDataReader<object>, IDaTransaction
    {
        Collection<LevelData> GetWorkedLevels(SelvivikId userId, SelvivikId disciplineId, Collection<string> requiredLanguages);

        /// <summary>
        /// Narrows GetSynthesis to one level; the two methods share the same user and discipline
        /// keys.
        /// </summary>
        FreeModeSynthesisTracking GetSynthesisForLevel(SelvivikId userId, SelvivikId disciplineId, SelvivikId levelId);

        FreeModeSynthesisTracking GetSynthesis(SelvivikId userId, SelvivikId disciplineId);
    }
}
