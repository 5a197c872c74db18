/*
 * Tracks an activity reached through guided navigation, where the learning path, sequence and cell
 * are kept alongside the activity. New tracking is created from those ids, and
 * LoadNavigationContext turns the stored guided tracking back into a NavigationContextGuided on
 * first access to NavigationContext.
 */
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Tracking;
using Selvivik.TellMeMore.DataAccess.Tracking;
using Selvivik.TellMeMore.BusinessData.Navigation.Context;
using Selvivik.TellMeMore.DataAccess.SystemCore;

namespace Selvivik.TellMeMore.BusinessObjects.Tracking
{
    public class BoTrackingActivityGuided : BoTrackingActivity
    {
        #region constructors

        // Creates a new tracking activity
        public BoTrackingActivityGuided(SelvivikId learningProjectId, SelvivikId learningPathId, SelvivikId sequenceId, SelvivikId cellId, Selvivik.TellMeMore.Types.ActivityParameters activityParameters, Selvivik.TellMeMore.Types.ActivityType typeOfActivity, SelvivikId activityId)
        {
            // Unlike the other modes, the learning path, sequence and cell ids are passed through,
            // and they are what LoadNavigationContext later reads back into the context.
            TrackingActivityId = DaActivityFactory.CreateFactory().CreateTrackingActivityGuidedMode(learningProjectId, learningPathId, sequenceId, cellId, activityId, typeOfActivity, activityParameters == null ? null : activityParameters.SubActivityIndexes, activityParameters);
            ActivityId = activityId;
        }

        public BoTrackingActivityGuided(SelvivikId trackingId)
            : base(trackingId)
        {
        }

        #endregion
        protected override void LoadNavigationContext()
        {
            TrackingActivityGuided trackingActivity = DaActivityFactory.CreateFactory().GetTrackingActivityGuidedMode(TrackingActivityId);

            NavigationContextGuided navigationContext = new NavigationContextGuided();
            navigationContext.DisciplineId = DaLearningProjectFactory.CreateFactory().GetDisciplineFromLearningProject(trackingActivity.LearningProjectId);
            navigationContext.ActivityId = trackingActivity.ActivityInstanceId;
            navigationContext.ActivityType = trackingActivity.ActivityType;
            navigationContext.LearningPathId = trackingActivity.LearningPathId;
            navigationContext.SequenceId = trackingActivity.SequenceId;
            navigationContext.CellId = trackingActivity.CellId;
            navigationContext.ActivityParameters = trackingActivity.ActivityParameters;

            // Assigning through the protected setter caches the context, so the base getter calls
            // this method again only if the context is reset to null.
            NavigationContext = navigationContext;
        }
    }
}
