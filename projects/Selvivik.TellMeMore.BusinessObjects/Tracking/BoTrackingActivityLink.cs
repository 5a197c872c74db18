/*
 * Tracks an activity reached by following a link from another tracking. The originating id is
 * stored with the new tracking and restored into NavigationContextLink.LinkFrom when the context
 * is rebuilt lazily.
 */
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Tracking;
using Selvivik.TellMeMore.DataAccess.Tracking;
using Selvivik.TellMeMore.BusinessData.Navigation.Context;
using Selvivik.TellMeMore.DataAccess.SystemCore;

namespace Selvivik.TellMeMore.BusinessObjects.Tracking
{
    public class BoTrackingActivityLink : BoTrackingActivity
    {
        #region constructors

        // Creates a new tracking activity
        public BoTrackingActivityLink(SelvivikId learningProjectId, SelvivikId trackingActivityLinkFrom, Selvivik.TellMeMore.Types.ActivityParameters activityParameters, Selvivik.TellMeMore.Types.ActivityType typeOfActivity, SelvivikId activityId)
        {
            // trackingActivityLinkFrom is the LinkFrom value the factory has already checked is
            // not empty. Activity parameters are optional and yield null indexes when absent.
            TrackingActivityId = DaActivityFactory.CreateFactory().CreateTrackingActivityLinkMode(learningProjectId, trackingActivityLinkFrom, activityId, typeOfActivity, activityParameters == null ? null : activityParameters.SubActivityIndexes, activityParameters);
            ActivityId = activityId;
        }

        /// <summary>
        /// Used for existing tracking: only the id is stored, and ActivityId and NavigationContext
        /// are fetched on first read.
        /// </summary>
        public BoTrackingActivityLink(SelvivikId trackingId)
            : base(trackingId)
        {
        }

        #endregion
        protected override void LoadNavigationContext()
        {
            TrackingActivityLink trackingActivity = DaActivityFactory.CreateFactory().GetTrackingActivityLinkMode(TrackingActivityId);

            NavigationContextLink navigationContext = new NavigationContextLink();
            // The discipline comes from the learning project stored on the tracking, which costs a
            // second data-access call.
            navigationContext.DisciplineId = DaLearningProjectFactory.CreateFactory().GetDisciplineFromLearningProject(trackingActivity.LearningProjectId);
            navigationContext.ActivityId = trackingActivity.ActivityInstanceId;
            navigationContext.ActivityType = trackingActivity.ActivityType;
            navigationContext.LinkFrom = trackingActivity.LinkFrom;
            navigationContext.ActivityParameters = trackingActivity.ActivityParameters;

            NavigationContext = navigationContext;
        }
    }
}
