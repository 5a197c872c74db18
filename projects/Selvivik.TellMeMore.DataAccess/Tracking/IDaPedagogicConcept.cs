using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.DataAccess.Tracking
{
    /// <summary>
    /// Interface used to manage the pedagogics concepts.
    /// </summary>
    public interface IDaPedagogicConcept : IDaDataAccess<object>, IDaDataReader<object>, IDaTransaction
    {
        /// <summary>
        /// Adds the specified learning project identifier.
        /// </summary>
        /// <param name="learningProjectId">The learning project identifier.</param>
        /// <param name="pedagogicItemId">The pedagogic item identifier.</param>
        /// <param name="pedagogicItemTypeId">The pedagogic item type identifier.</param>
        /// <param name="navigationMode"></param>
        void Add(SelvivikId learningProjectId, SelvivikId pedagogicItemId, SelvivikId pedagogicItemTypeId, NavigationMode navigationMode);
    }
}
