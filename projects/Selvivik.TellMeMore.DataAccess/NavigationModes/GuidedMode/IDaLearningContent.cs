/*
 * Declares the guided-mode content store as a single contract that combines generic access,
 * reading and transactions over object, plus typed calls for sequences, cells, learning paths,
 * levels, activities of a sequence and a learner's saved position. Many reads come in pairs: one
 * overload takes a collection of required language codes, and the other omits it. Reads go from a
 * learning path down to its sequences, and from a sequence to its cells. The saved position is
 * written and read back through the same pair of user and discipline ids.
 */
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Administration.Solutions;
using Selvivik.TellMeMore.BusinessData.GuidedMode.Exploitation;
using Selvivik.TellMeMore.BusinessData.GuidedMode.Exploitation.Views;
using Selvivik.TellMeMore.BusinessData.Navigation.Context;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.DataAccess.NavigationModes.GuidedMode
{
    /// <summary>
    /// The contract for global data access.
    /// </summary>
    public interface IDaLearningContent : IDaDataAccess<object>,
        IDaDataReader<object>, IDaTransaction
    {
        #region Sequences

        /// <summary>
        /// Returns only ids, unlike GetCollectionOfSequenceInformation, which returns view objects
        /// for the same learning path.
        /// </summary>
        Collection<SelvivikId> GetCollectionOfSequences(SelvivikId learningPathId);

        SequenceInformationView GetSequenceInformation(SelvivikId sequenceId,
                                                       Collection<string> requiredLanguages);

        Sequence GetSequence(SelvivikId sequenceId);

        string GetSequenceLanguage(SelvivikId sequenceId);

        Collection<SequenceInformationView> GetCollectionOfSequenceInformation
            (
                SelvivikId learningPathId,
                Collection<string> requiredLanguages
            );

        Collection<SequenceInformationView> GetCollectionOfSequenceInformation
            (
                SelvivikId learningPathId
            );
        #endregion

        #region Cells

        /// <summary>
        /// The language collection is passed as strings, in the same form as the other overloads in
        /// this contract that take required languages.
        /// </summary>
        Collection<Cell> GetCollectionOfCells(SelvivikId sequenceId,
                                                    Collection<string> requiredLanguages
            );

        Collection<Cell> GetCollectionOfCells(SelvivikId sequenceId);

        #endregion

        #region Learning Paths

        #region Accessors

        LearningPathView GetLearningPathInformation(SelvivikId learningPathId,
                                                    Collection<string>
                                                        requiredLanguages);

        /// <summary>
        /// Same lookup as the overload above, but the caller gives no language filter.
        /// </summary>
        LearningPathView GetLearningPathInformation(SelvivikId learningPathId);

        Collection<LearningPathView>
                GetCollectionOfLearningPathInformationForLearningProject
                (
                    SelvivikId learningProjectId, Collection<string> requiredLanguages
                );

        Collection<LearningPathView>
                GetCollectionOfLearningPathInformationForLearningProject
                (
                    SelvivikId learningProjectId);
        #endregion

        #region Mutators

        void AddImportedSequenceGroup(SequenceGroup sequenceGroup);

        void AddLearningPathToPupilLearningProject(SelvivikId learningProjectPupilId, SelvivikId learningPathId);

        void AddLearningPathToUser(SelvivikId userId, SelvivikId learningPathId);

        Collection<SelvivikId> GetLearningPathIdCollectionForLearningProject(SelvivikId learningProjectId);

        /// <summary>
        /// Takes no argument; the overload below narrows the same id list to one discipline.
        /// </summary>
        Collection<SelvivikId> GetAllLearningPath();

        /// <summary>
        /// Takes no id or filter, so nothing in the signature limits its scope; callers get back
        /// only a bool.
        /// </summary>
        bool RemovePermanentlyAllContent();

        Collection<SelvivikId> GetAllLearningPath(SelvivikId disciplineId);

        Collection<RetailSequenceInformationView> GetRetailSequencesForLevel
            (
                SelvivikId disciplineId, SelvivikId levelId
            );

        /// <summary>
        /// Returns the default level list id as a string, not as a SelvivikId.
        /// </summary>
        string GetDefaultLevelListId();

        /// <summary>
        /// Level order comes back as a plain int; the overload below also takes a level list id, so
        /// this one is resolved without the caller naming a list.
        /// </summary>
        int GetLevelOrder(SelvivikId learningLevelId);

        int GetLevelOrder(SelvivikId levelListId, SelvivikId learningLevelId);

        #endregion
        #endregion

        #region General Synthesis

        Collection<LevelData> GetLevels(Collection<string> requiredLanguages);
        #endregion

        #region Activities of Sequence
        /// <summary>
        /// Returns a collection of ids for one activity id; AddActivityOfSequence writes a
        /// collection of the same type for the same key, together with an ActivityType.
        /// </summary>
        Collection<SelvivikId> GetActivityOfSequence(SelvivikId activityId);

        void AddActivityOfSequence(SelvivikId activityId, ActivityType typeOfActivity, Collection<SelvivikId> activityOfSequenceId);
        #endregion

        /// <summary>
        /// Position is recorded per user and discipline as a sequence, a cell and an activity index
        /// that may be null; GetCurrentGuidedModePosition reads it back by that same user and
        /// discipline pair.
        /// </summary>
        void SaveCurrentStepInCurrentLevel(SelvivikId userId,
                                           SelvivikId disciplineId,
                                           SelvivikId sequenceId, SelvivikId cellId,
                                           int? activityIndex);

        string GetLanguageIdForActivityOfSequence(SelvivikId activityId);

        CurrentGuidedModePosition GetCurrentGuidedModePosition
            (
                SelvivikId userId,
                SelvivikId
                    disciplineId
            );

        /// <summary>
        /// A sequence id alone is not the key here; the level id is also needed to resolve the
        /// learning path.
        /// </summary>
        SelvivikId GetLearningPathIdForSequenceInLevel(SelvivikId sequenceId, SelvivikId learningLevelId);
    }
}
