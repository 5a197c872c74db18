using System.Collections.ObjectModel;
using Selvivik.Log;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.BusinessData.FreeMode.Exploitation;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using System.Data.Common;

namespace Selvivik.TellMeMore.DataAccess.NavigationModes.FreeMode
{
    /// <summary>
    /// Public contract for operations that are shared by all of free mode: import, checks on
    /// content availability, configuration per product, export and the glossary.
    /// </summary>
    public interface IDaGeneral : IDaDataReader<TopicData>, IDaTransaction
    {
        /// <summary>
        /// Imports the free mode.
        /// </summary>
        /// <param name="freeMode">The free mode.</param>
        bool ImportFreeMode(BusinessData.FreeMode.Exploitation.FreeMode freeMode);

        /// <summary>
        /// Checks whether content is available for the specified level range and discipline.
        /// </summary>
        /// <param name="range">The level range.</param>
        /// <param name="disciplineId">The discipline id.</param>
        bool CheckContentAvaibility(LevelRange range, SelvivikId disciplineId);

        /// <summary>
        /// Gets the available workshop items types.
        /// </summary>
        /// <param name="range">The level range.</param>
        /// <param name="disciplineId">The discipline id.</param>
        Collection<WorkshopType> GetAvailableWorkshopItemsTypes(LevelRange range, SelvivikId disciplineId);

        /// <summary>
        /// Gets the available workshop items types.
        /// </summary>
        /// <param name="disciplineId">The discipline id.</param>
        Collection<WorkshopType> GetAvailableWorkshopItemsTypes(SelvivikId disciplineId);

        /// <summary>
        /// Stores the free-mode configuration for a product. The result reports whether the store
        /// succeeded.
        /// </summary>
        bool AddFreeModeConfiguration(SelvivikId productId, FreeModeConfiguration configuration);

        /// <summary>
        /// Reads the free-mode configuration that was stored for the given product.
        /// </summary>
        FreeModeConfiguration GetFreeModeConfiguration(SelvivikId productId);

        #region Export Methods

        /// <summary>
        /// Get information of an activity for tmm.connect exportation purpose
        /// </summary>
        /// <returns>A collection of activity information</returns>
        Collection<BusinessData.Export.ActivityInformation> GetActivitiesByTopicForExportation(SelvivikId topicId, SelvivikId levelId);

        #endregion

        #region Glossary //(1)
        /// <summary>
        /// Gets the words.
        /// </summary>
        /// <param name="topicId">The topic id.</param>
        /// <param name="familyId">The family id.</param>
        /// <param name="range">The level range.</param>
        Collection<SelvivikId> GetWords(SelvivikId topicId, SelvivikId familyId, string letter, LevelRange range);

        /// <summary>
        /// Returns the letters for which glossary words exist under the given filters.
        /// </summary>
        Collection<BusinessData.Content.Glossary.LetterAvailability> GetAlphabetAvailabilitiesForFilter(SelvivikId topicId, SelvivikId familyId, LevelRange range);

        /// <summary>
        /// Gets the families.
        /// </summary>
        /// <param name="topicId">The topic id.</param>
        /// <param name="range">The level range.</param>
        Collection<SelvivikId> GetFamilies(SelvivikId topicId, LevelRange range);

        /// <summary>
        /// Gets the words count.
        /// </summary>
        /// <param name="topicId">The topic id.</param>
        /// <param name="familyId">The family id.</param>
        /// <param name="range">The level range.</param>
        int GetWordsCount(SelvivikId topicId, SelvivikId familyId, LevelRange range);

        /// <summary>
        /// Overload without a letter filter: it returns all matching word ids.
        /// </summary>
        Collection<SelvivikId> GetWords(SelvivikId topicId, SelvivikId familyId, LevelRange range);
        #endregion
   }
}
