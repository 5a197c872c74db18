/*
 * Defines data access for sequence groups, typed on SequenceGroup, which are exposed to callers as
 * learning path views. Reads take required languages, either for one learning path or for every
 * path in a learning project. Levels are attached to a learning path, and for a discipline the
 * paths can be grouped by level.
 */
using System.Collections.Generic;
using Selvivik.TellMeMore.BusinessData.GuidedMode.Exploitation;
using Selvivik.TellMeMore.BusinessData.GuidedMode.Exploitation.Views;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using System.Collections.ObjectModel;

namespace Selvivik.TellMeMore.DataAccess.NavigationModes.GuidedMode
{
    public interface IDaSequenceGroup : IDaDataAccess<SequenceGroup>,
        IDaDataReader<SequenceGroup>, IDaTransaction
    {
        #region Accessors

        LearningPathView LoadById(SelvivikId learningPathId, Collection<string> requiredLanguages);

        Collection<LearningPathView> GetLearningPathsInformationFromLearningProject(
            SelvivikId learningProjectId, Collection<string> requiredLanguages);
        #endregion

        #region Mutators

        /// <summary>
        /// Takes the full collection of level ids in one call rather than one level at a time.
        /// </summary>
        void AssignLevelsToLearningPath(SelvivikId learningPath, Collection<SelvivikId> levels);
        #endregion

        /// <summary>
        /// The dictionary key is one id and the value is a collection of learning path ids, so a
        /// single key can map to several paths.
        /// </summary>
        Dictionary<SelvivikId, Collection<SelvivikId>> GetLearningPathsByLevel(SelvivikId disciplineId);
    }
}
