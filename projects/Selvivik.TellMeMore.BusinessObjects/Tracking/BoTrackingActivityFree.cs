/*
 * Tracks an activity opened in free navigation mode. One constructor starts a new tracking and
 * caches the activity id, and the other wraps an existing tracking id. LoadNavigationContext
 * rebuilds the free-mode context from the stored tracking when the base class first needs it.
 */
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Tracking;
using Selvivik.TellMeMore.DataAccess.Tracking;
using Selvivik.TellMeMore.BusinessData.Navigation.Context;
using Selvivik.TellMeMore.DataAccess.SystemCore;

namespace Selvivik.TellMeMore.BusinessObjects.Tracking
{
    public class BoTrackingActivityFree : BoTrackingActivity
    {
        #region constructors

        // Creates a new tracking activity
        public BoTrackingActivityFree(SelvivikId learningProjectId, Selvivik.TellMeMore.Types.ActivityParameters activityParameters, Selvivik.TellMeMore.Types.ActivityType typeOfActivity, SelvivikId activityId)
        {
            // SubActivityIndexes is only read when parameters exist, so a null ActivityParameters
            // passes null for both arguments instead of throwing.
            TrackingActivityId = DaActivityFactory.CreateFactory().CreateTrackingActivityFreeMode(learningProjectId, activityId, typeOfActivity, activityParameters == null ? null : activityParameters.SubActivityIndexes, activityParameters);
            // Setting ActivityId here means the base getter never has to look it up from the
            // tracking id.
            ActivityId = activityId;
        }

        public BoTrackingActivityFree(SelvivikId trackingId)
            : base(trackingId)
        {
        }

        #endregion
        protected override void LoadNavigationContext()
        {
            TrackingActivity trackingActivity = DaActivityFactory.CreateFactory().GetTrackingActivityFreeMode(TrackingActivityId);

            NavigationContextFree navigationContext = new NavigationContextFree();
            navigationContext.DisciplineId = DaLearningProjectFactory.CreateFactory().GetDisciplineFromLearningProject(trackingActivity.LearningProjectId);
            navigationContext.ActivityId = trackingActivity.ActivityInstanceId;
            navigationContext.ActivityType = trackingActivity.ActivityType;
            navigationContext.ActivityParameters = trackingActivity.ActivityParameters;

            NavigationContext = navigationContext;
        }
    }
}
