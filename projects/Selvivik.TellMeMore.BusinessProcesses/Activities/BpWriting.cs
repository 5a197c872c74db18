/*
 * Provides the shared business-process object for the Writing exercise. It builds
 * BoActivityWriting objects for the exercise base class and offers two text services to callers in
 * the Pupil role. Word counting delegates straight to a static helper on BoActivityWriting and
 * needs no activity context. Text cleaning first rebuilds that context from a tracking identifier:
 * the tracking activity, then the navigation mode, then the writing activity, whose correction
 * produces the result. Nothing is cached between calls, so each CleanUserText call repeats that
 * whole chain.
 */
using System;
using System.Collections.ObjectModel;
using System.Security.Permissions;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.Writing;
using Selvivik.TellMeMore.BusinessObjects.Activities;
using Selvivik.TellMeMore.BusinessObjects.NavigationModes;
using Selvivik.TellMeMore.BusinessObjects.Tracking;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessProcesses.Activities
{
    /// <summary>
    /// Handles the Writing activity
    /// </summary>
    public class BpWriting :
        BpActivityExercise<ActivityWriting, SubActivityWriting>
    {
        /// <summary>
        /// The only access point from outside, since the private constructor rules out new; it
        /// returns whatever Singleton&lt;BpWriting&gt; holds.
        /// </summary>
        public static BpWriting Instance
        {
            get
            {
                return Singleton<BpWriting>.Instance;
            }
        }

        /// <summary>
        /// Demands that the current thread principal be in the Pupil role; otherwise the runtime
        /// throws SecurityException before the body runs. The same check guards CleanUserText.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
        public int CountWordsInText(string text)
        {
            // Unlike CleanUserText, this builds no tracking, mode or activity objects, so it costs
            // only the static count.
            return BoActivityWriting.CountWordsInText(text);
        }

        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
        public string CleanUserText(SelvivikId trackingActivityId, string text)
        {
            // The tracking activity supplies everything the steps below need: the activity id, the
            // navigation context with its activity parameters, and the options from which the
            // behaviors are computed.
            BoTrackingActivity trackingActivity =
                BoTrackingActivityFactory.CreateTrackingActivity(
                    trackingActivityId);
            // Both behavior dictionaries passed below come from this mode, each computed from the
            // same TellMeMoreOptions of the tracking activity.
            BoMode boMode = BoModeFactory.CreateBoMode(trackingActivity.
                NavigationContext);
            // The cast throws InvalidCastException if the created object is not a
            // BoActivityWriting; ConstructBoActivity in this class builds exactly that type, so
            // the two must stay in step.
            BoActivityWriting boWritingActivity = (BoActivityWriting)this.
                                                                          CreateBoActivity
                                                                          (
                                                                          trackingActivity.
                                                                              ActivityId
                                                                        , trackingActivity.
                                                                              NavigationContext.
                                                                              ActivityParameters
                                                                        , boMode.
                                                                              PresentationActivityBehaviors(
                                                                              trackingActivity.
                                                                                  TellMeMoreOptions)
                                                                        , boMode.
                                                                              BusinessActivityBehaviors(
                                                                              trackingActivity.
                                                                                  TellMeMoreOptions)
                                                                        , String.
                                                                              Empty);
            // The returned text is whatever CorrectUserText produces; this method adds no
            // processing of its own before or after.
            return boWritingActivity.CorrectUserText(text);
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        private BpWriting()
        {
        }

        /// <summary>
        /// Constructs an BoActivity object
        /// </summary>
        /// <param name="activityId"></param>
        /// <param name="activityParameters">declared activity parameters</param>
        /// <param name="presentationActivityBehavior"></param>
        /// <param name="businessActivityBehavior"></param>
        /// <param name="translationLanguage"></param>
        /// <param name="activityReader"> </param>
        protected override BoActivity<ActivityWriting, SubActivityWriting>
            ConstructBoActivity(SelvivikId activityId,
            ActivityParameters activityParameters,
            PresentationActivityBehaviorDictionary
                presentationActivityBehavior,
            BusinessActivityBehaviorDictionary businessActivityBehavior,
            Collection<string> translationLanguage,
            IActivityReader activityReader)
        {
            // Passes all six arguments through unchanged and in order; this is the type that the
            // cast in CleanUserText expects.
            return new BoActivityWriting(activityId, activityParameters,
                presentationActivityBehavior, businessActivityBehavior,
                translationLanguage, activityReader);
        }
    }
}
