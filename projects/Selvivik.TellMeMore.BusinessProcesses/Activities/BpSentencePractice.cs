/*
 * Holds the shared business-process object for the SentencePractice exercise and the construction
 * step its BpActivityExercise base leaves to each activity. The override turns the arguments it
 * receives into a BoActivitySentencePractice.
 */
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.SentencePractice;
using Selvivik.TellMeMore.BusinessObjects.Activities;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessProcesses.Activities
{
    /// <summary>
    /// Exercise-type process for SentencePractice, typed on its activity and sub-activity content
    /// classes; code outside the class gets it only through Instance, because the constructor is
    /// private.
    /// </summary>
    public class BpSentencePractice :
        BpActivityExercise<ActivitySentencePractice,
            SubActivitySentencePractice>
    {
        /// <summary>
        /// The single way in for callers, returning the object held by
        /// Singleton&lt;BpSentencePractice&gt;, since new cannot be used from outside.
        /// </summary>
        public static BpSentencePractice Instance
        {
            get
            {
                return Singleton<BpSentencePractice>.Instance;
            }
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        private BpSentencePractice()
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
        protected override BoActivity<ActivitySentencePractice,
            SubActivitySentencePractice> ConstructBoActivity(
            SelvivikId activityId, ActivityParameters activityParameters,
            PresentationActivityBehaviorDictionary
                presentationActivityBehavior,
            BusinessActivityBehaviorDictionary businessActivityBehavior,
            Collection<string> translationLanguage,
            IActivityReader activityReader)
        {
            // Every argument passes through unchanged and in the same order, with no checks or
            // defaults, so nulls reach the BoActivitySentencePractice constructor as given.
            return new BoActivitySentencePractice(activityId,
                activityParameters, presentationActivityBehavior,
                businessActivityBehavior, translationLanguage, activityReader);
        }
    }
}
