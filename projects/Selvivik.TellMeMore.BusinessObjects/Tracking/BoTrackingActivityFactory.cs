/*
 * Chooses and builds the tracking-activity subclass that matches a navigation mode. The first
 * overload validates a navigation context and calls a subclass constructor that obtains a fresh
 * tracking id from the data-access layer. The second reads the mode stored for an existing
 * tracking id and only wraps that id. Both return null for a mode outside the four handled.
 */
namespace Selvivik.TellMeMore.BusinessObjects.Tracking
{
    using System;

    using Selvivik.Types;
    using Selvivik.TellMeMore.Types;
    using Selvivik.TellMeMore.BusinessData.Navigation.Context;
    using Selvivik.TellMeMore.BusinessExceptions;
    using Selvivik.TellMeMore.DataAccess.Tracking;

    public static class BoTrackingActivityFactory
    {
        public static BoTrackingActivity CreateTrackingActivity(SelvivikId learningProjectId, NavigationContext navigationContext)
        {
            // A new tracking needs both a real activity id and a real activity type, so these are
            // checked before the mode is looked at. The mode then decides which concrete context
            // type the object is cast to.
            if (navigationContext.ActivityId.Equals(SelvivikId.Empty) || navigationContext.ActivityType == ActivityType.None)
            {
                throw new BadNavigationContextException("Trying to create some tracking with no correctly defined activity in the context.");
            }

            switch (navigationContext.Mode)
            {
                case NavigationMode.Guided:
                    // The direct cast assumes a Guided mode always comes with a
                    // NavigationContextGuided object; any other type throws InvalidCastException
                    // here.
                    NavigationContextGuided guidedContext = (NavigationContextGuided)navigationContext;
                    if (guidedContext.EndOfSequence)
                    {
                        throw new BadNavigationContextException("Can't create tracking at the end of a sequence.");
                    }
                    // All three ids must be set because guided tracking stores them, and
                    // BoTrackingActivityGuided.LoadNavigationContext later rebuilds the context
                    // from them.
                    if (guidedContext.LearningPathId.Equals(SelvivikId.Empty) || guidedContext.SequenceId.Equals(SelvivikId.Empty) || guidedContext.CellId.Equals(SelvivikId.Empty))
                    {
                        throw new BadNavigationContextException("Can't create tracking with badly referenced cell in sequence in learningPath (at least one of them is empty).");
                    }
                    return new BoTrackingActivityGuided(learningProjectId, guidedContext.LearningPathId, guidedContext.SequenceId, guidedContext.CellId, navigationContext.ActivityParameters, navigationContext.ActivityType, navigationContext.ActivityId);

                case NavigationMode.Link:
                    NavigationContextLink linkContext = (NavigationContextLink)navigationContext;
                    // Link tracking records the tracking it came from, so an empty LinkFrom is
                    // refused.
                    if (linkContext.LinkFrom.Equals(SelvivikId.Empty))
                    {
                        throw new BadNavigationContextException("Can't create tracking with no LinkFrom.");
                    }
                    return new BoTrackingActivityLink(learningProjectId, linkContext.LinkFrom, navigationContext.ActivityParameters, navigationContext.ActivityType, navigationContext.ActivityId);

                case NavigationMode.Free:
                    return new BoTrackingActivityFree(learningProjectId, navigationContext.ActivityParameters, navigationContext.ActivityType, navigationContext.ActivityId);

                case NavigationMode.Library:
                    return new BoTrackingActivityLibrary(learningProjectId, navigationContext.ActivityParameters, navigationContext.ActivityType, navigationContext.ActivityId);

                default:
                    return null;
            }
        }

        /// <summary>
        /// Creates the right tracking activity according to the navigation mode of the tracking but does not create it into database.
        /// </summary>
        /// <param name="trackingActivityId"></param>
        public static BoTrackingActivity CreateTrackingActivity(SelvivikId trackingActivityId)
        {
            // retrieve the trackingtype
            NavigationMode trackingType = DaActivityFactory.CreateFactory().GetNavigationMode(trackingActivityId);

            // The stored mode picks the subclass. The tracking-id constructors only store the id,
            // and the activity id and navigation context are loaded lazily on first read.
            switch (trackingType)
            {
                case NavigationMode.Guided:
                    return new BoTrackingActivityGuided(trackingActivityId);

                case NavigationMode.Free:
                    return new BoTrackingActivityFree(trackingActivityId);

                case NavigationMode.Library:
                    return new BoTrackingActivityLibrary(trackingActivityId);

                case NavigationMode.Link:
                    return new BoTrackingActivityLink(trackingActivityId);
            }

            // Any mode not matched above ends here as null, so callers must check the result.
            return null;
        }
    }
}
