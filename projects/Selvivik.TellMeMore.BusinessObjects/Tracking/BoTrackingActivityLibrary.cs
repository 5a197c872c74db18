/*
 * Tracks an activity opened from the library, following the same two-constructor pattern as the
 * other modes. Its navigation context carries only the activity id, type and parameters.
 */
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Tracking;
using Selvivik.TellMeMore.DataAccess.Tracking;
using Selvivik.TellMeMore.BusinessData.Navigation.Context;
using Selvivik.TellMeMore.DataAccess.SystemCore;

namespace Selvivik.TellMeMore.BusinessObjects.Tracking
{
    public class BoTrackingActivityLibrary : BoTrackingActivity
    {
        #region constructors

        // Creates a new tracking activity
        public BoTrackingActivityLibrary(SelvivikId learningProjectId, Selvivik.TellMeMore.Types.ActivityParameters activityParameters, Selvivik.TellMeMore.Types.ActivityType typeOfActivity, SelvivikId activityId)
        {
            TrackingActivityId = DaActivityFactory.CreateFactory().CreateTrackingActivityLibraryMode(learningProjectId, activityId, typeOfActivity, activityParameters == null ? null : activityParameters.SubActivityIndexes, activityParameters);
            // Caching the id skips the base class's lazy lookup of the activity through the
            // working-session tracking id.
            ActivityId = activityId;
        }

        public BoTrackingActivityLibrary(SelvivikId trackingId)
            : base(trackingId)
        {
        }

        #endregion
        protected override void LoadNavigationContext()
        {
            TrackingActivity trackingActivity = DaActivityFactory.CreateFactory().GetTrackingActivityLibraryMode(TrackingActivityId);

            // Unlike the free, guided and link versions, no discipline is looked up from the
            // learning project, so DisciplineId is left at the NavigationContextLibrary default.
            NavigationContextLibrary navigationContext = new NavigationContextLibrary();
            navigationContext.ActivityId = trackingActivity.ActivityInstanceId;
            navigationContext.ActivityType = trackingActivity.ActivityType;
            navigationContext.ActivityParameters = trackingActivity.ActivityParameters;

            NavigationContext = navigationContext;
        }
    }
}
