using Selvivik.TellMeMore.BusinessData.FreeMode.Exploitation;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace Selvivik.TellMeMore.DataAccess.NavigationModes.FreeMode {
    /// <summary>
    /// Interface of DaBonus.
    /// </summary>
    public interface IDaBonus : IDaDataReader<TopicData>, IDaTransaction {
        /// <summary>
        /// Gets the topic items.
        /// </summary>
        /// <param name="range">The level range.</param>
        /// <param name="disciplineId">The discipline id.</param>
        Collection<TopicData> GetTopicItems(LevelRange range, SelvivikId disciplineId, Collection<string> requiredLanguages);
    }
}
