using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using Selvivik.TellMeMore.BusinessData.Administration.Solutions;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.DataAccess.NavigationModes.GuidedMode;
using Selvivik.TellMeMore.Internationalization;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.DataAccess.SystemCore;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessObjects.Administration.Solutions {
    
    /// <summary>
    /// Provides methods related to solution levels.
    /// </summary>
    public static class BoLevel {
        /// <summary>
        /// Gets all the available Levels.
        /// </summary>
        /// <param name="interfaceLanguage">Language of tutor/admin.</param>
        /// <returns>
        /// Collection of <see cref="Level"/>s corresponding to the levels in the solution.
        /// </returns>
        public static Collection<Level> GetAllAvailableLevels(string interfaceLanguage)
        {
            try {
                // The caller's language is expanded into a fallback chain that ends with the
                // default languages, so that a level name can still be found when the preferred
                // translation is missing.
                Collection<string> interfaceLanguages = Selvivik.TellMeMore.Internationalization.FallbackLanguages.Instance.
                    GetFallbackTranslationLanguagesWithFallbacksToDefaultLanguages(interfaceLanguage);
                Collection<LevelData> levelsData = DaLearningContentFactory.CreateFactory().GetLevels(interfaceLanguages);
                return GetLevelsFromLevelData(levelsData, interfaceLanguages);
            }
            catch (BusinessException) {
                throw;
            }
            catch (Exception e) {
                throw new BusinessException(null, e);
            }
        }

        /// <summary>
        /// Gets a Collection of Levels from a List of LevelDatas, according to
        /// given interface languages and global defaults.
        /// </summary>
        /// <param name="levelsData">An IList of LevelData to convert.</param>
        /// <param name="interfaceLanguages">A Collection of languages.</param>
        /// <returns>The collection of levels.</returns>
        [SuppressMessage ("Microsoft.Design", 
            "CA1062:Validate arguments of public methods", 
            MessageId = "0", 
            Justification = "Not applicable for foreach on parameter")]
        public static Collection<Level> GetLevelsFromLevelData(IList<LevelData> levelsData, Collection<string> interfaceLanguages) {
            Collection<Level> levels = new Collection<Level>();
            // One name dictionary per level, in the same order as levels, so that index i refers
            // to the same level in both collections.
            Collection<LocalizedTextDictionary>  localizedTexts = new Collection<LocalizedTextDictionary>();

            // Get best language on all levels, apply to all languageDatas.
            Level level;
            foreach (LevelData ld in levelsData) {
                level = new Level();
                level.Id = ld.Id;
                level.Number = ld.Number;
                localizedTexts.Add(ld.Name);
                levels.Add(level);
            }
            // A single language is chosen for all the levels together, so names are never shown in
            // a mix of languages. For example, if French is missing for one level, every level
            // falls back to the next common language in the chain.
            string bestLanguage  = LocalizedTextDictionary.FindBestCommonLanguage(localizedTexts, interfaceLanguages);

            // Relies on levels[i] having been built from levelsData[i] in the loop above.
            for (int i = 0; i < levels.Count; i++) {
                levels[i].Name = levelsData[i].Name.GetStringForLanguage(bestLanguage);
                // The description is a lookup key translated in the same common language as the
                // name.
                levels[i].Description = Strings.Instance.
                    GetString(levelsData[i].Description, bestLanguage);
            }
            return  levels;
        }

        /// <summary>
        /// Gets the collection of levels from a list of ids.
        /// </summary>
        /// <param name="levelIds">A collection of level ids.</param>
        /// <param name="interfaceLanguage">The language of the tutor/admin</param>
        /// <returns>Corresponding collection of levels.</returns>
        public static Collection<Level> GetLevelsFromIds(Collection<SelvivikId> levelIds, string interfaceLanguage) {
            try {
                // The order of levelIds is kept; ids that match no level are skipped, and a
                // repeated id adds the same level again.
                Collection<Level> returnedLevels = new Collection<Level>();
                // Every call reloads and re-localizes all the levels, so the lookup cost does not
                // depend on how many ids are asked for.
                Collection<Level> allLevels = GetAllAvailableLevels(interfaceLanguage);
                foreach (SelvivikId levelId in levelIds) {
                    foreach (Level curLevel in allLevels) {
                        if (curLevel.Id.Equals(levelId)) {
                            returnedLevels.Add(curLevel);
                            // Only the first level with a matching id is taken.
                            break;
                        }
                    }
                }
                return returnedLevels;
            }
            catch (BusinessException) {
                throw;
            }
            catch (Exception e) {
                throw new BusinessException(null, e);
            }
        }

        /// <summary>
        /// Gets the collection of Levels from a collection of level numbers.
        /// </summary>
        /// <param name="levelNumbers">A collection of level numbers.</param>
        /// <param name="interfaceLanguage">The language of the tutor/admin.</param>
        /// <returns>The corresponding collection of Levels.</returns>
        public static Collection<Level> GetLevelsFromNumbers(Collection<byte> levelNumbers, string interfaceLanguage) {
            try {
                Collection<Level> returnedLevels = new Collection<Level>();
                Collection<Level> allLevels = GetAllAvailableLevels(interfaceLanguage);
                foreach (byte levelNumber in levelNumbers) {
                    foreach (Level curLevel in allLevels) {
                        // Several levels can share a number; only the first one in the list of all
                        // levels is taken for each requested number.
                        if (curLevel.Number == levelNumber) {
                            returnedLevels.Add(curLevel);
                            break;
                        }
                    }
                }
                return returnedLevels;
            }
            catch (BusinessException) {
                throw;
            }
            catch (Exception e) {
                throw new BusinessException(null, e);
            }
        }

        /// <summary>
        /// Gets the first level possible for the given levelNumber.
        /// </summary>
        /// <param name="levelNumber">The number of the level.</param>
        /// <param name="interfaceLanguage">The language of the tutor/admin.</param>
        /// <returns>The first level possible for the given levelNumber.</returns>
        public static Level GetFirstLevelFromNumber(int levelNumber, string interfaceLanguage) {
            try {
                Collection<Level> allLevels = GetAllAvailableLevels(interfaceLanguage);

                foreach (Level curLevel in allLevels) {
                    if (curLevel.Number == levelNumber) {
                        return curLevel;
                    }
                }
                // Null means that no level has this number; no exception is thrown.
                return null;
            }
            catch (BusinessException) {
                throw;
            }
            catch (Exception e) {
                throw new BusinessException(null, e);
            }
        }

        /// <summary>
        /// Assigns a collection of Levels to a pupil for given disciplines.
        /// </summary>
        /// <param name="disciplines">A collection of disciplines.</param>
        /// <param name="levels">A collection of Levels to assign.</param>
        /// <param name="userId">The user associated with the pupil assigned to the group.</param>
        public static void AssignLevelsToPupil (Collection<Discipline> disciplines, Collection<Level> levels, SelvivikId userId) {
            Collection<SelvivikId> pupilLevelIds;
            Collection<SelvivikId> levelsIdsToAdd;
            foreach (Discipline discipline in disciplines) {
                // The current levels are read per discipline, so the same level can be added to
                // one discipline and skipped for another.
                pupilLevelIds = DaLearningProjectFactory.CreateFactory().GetPupilLevelIds(userId, discipline.Id);
                levelsIdsToAdd = new Collection<SelvivikId>();
                //  Search the pupil's learning project for the discipline to determine which levels are currently available.
                foreach (Level level in levels) {
                    // Levels the pupil already has are left out, so running this again does not
                    // add duplicates.
                    if (!pupilLevelIds.Contains(level.Id)) {
                        levelsIdsToAdd.Add(level.Id);
                    }
                }
                // The data layer is called only when there is at least one new level for this
                // discipline.
                if (levelsIdsToAdd.Count > 0) {
                    // If some specified levels are not part of the learning project, we add these ones to the learning project.
                    DaLearningProjectFactory.CreateFactory().AddLevelsToPupilLearningProject(userId, discipline.Id, levelsIdsToAdd);
                }
            }
        }
    }
}
