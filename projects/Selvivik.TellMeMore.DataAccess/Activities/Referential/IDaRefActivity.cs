using Selvivik.TellMeMore.BusinessData.Activities.PresentationsData;
using Selvivik.TellMeMore.BusinessData.FreeMode.Exploitation;
using Selvivik.TellMeMore.BusinessData.GuidedMode.Exploitation;
using Selvivik.TellMeMore.BusinessData.Navigation.FreeMode;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.DataAccess.NavigationModes.FreeMode;
using Selvivik.TellMeMore.DataAccess.NavigationModes.GuidedMode;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.DataAccess.Activities.Referential {
    /// <summary>
    /// Data access for reference activities, keyed by activity id. It also reads and takes part in
    /// transactions; the item count stored by Add is what GetActivityItemsCount returns for that
    /// activity.
    /// </summary>
    public interface IDaRefActivity : IDaDataAccess<object>, IDaDataReader<object>, IDaTransaction {
        /// <summary>
        /// Adds the specified activity id.
        /// </summary>
        /// <param name="activityId">The activity id.</param>
        /// <param name="typeOfActivity">The type of activity.</param>
        /// <param name="numberOfItems">The number of items.</param>
        void Add(SelvivikId activityId, ActivityType typeOfActivity, int numberOfItems);
        /// <summary>
        /// Determines whether the activity exists.
        /// </summary>
        /// <param name="activityId">The activity id.</param>
        bool ActivityExists (SelvivikId activityId);

        /// <summary>
        /// Gets the activity items count.
        /// </summary>
        /// <param name="activityId">The activity id.</param>
        int GetActivityItemsCount(SelvivikId activityId);
    }
}
