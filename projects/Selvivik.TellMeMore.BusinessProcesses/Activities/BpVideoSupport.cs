/*
 * Supplies the shared business-process object for the VideoSupport activity, which derives from
 * BpActivityConsultation rather than the exercise base. It fills in the construction step that
 * this base declares for overriding. With a private constructor, outside code reaches it only
 * through Instance. The override wraps the identifier, parameters, behavior dictionaries,
 * translation languages and reader into a BoActivityVideoSupport.
 */
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.VideoSupport;
using Selvivik.TellMeMore.BusinessObjects.Activities;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessProcesses.Activities
{
    /// <summary>
    /// Handles the VideoSupport activity
    /// </summary>
    public class BpVideoSupport :
        BpActivityConsultation<ActivityVideoSupport,
            SubActivityVideoSupport>
    {
        /// <summary>
        /// The only entry point for callers, because new is blocked by the private constructor; it
        /// yields the object held by Singleton&lt;BpVideoSupport&gt;.
        /// </summary>
        public static BpVideoSupport Instance
        {
            get
            {
                return Singleton<BpVideoSupport>.Instance;
            }
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        private BpVideoSupport()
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
        protected override BoActivity<ActivityVideoSupport,
            SubActivityVideoSupport> ConstructBoActivity(
            SelvivikId activityId, ActivityParameters activityParameters,
            PresentationActivityBehaviorDictionary
                presentationActivityBehavior,
            BusinessActivityBehaviorDictionary businessActivityBehavior,
            Collection<string> translationLanguage,
            IActivityReader activityReader)
        {
            // Passes the six arguments on untouched and in the same order; nothing is checked, so
            // a null reaches the BoActivityVideoSupport constructor unchanged.
            return new BoActivityVideoSupport(activityId, activityParameters,
                presentationActivityBehavior, businessActivityBehavior,
                translationLanguage, activityReader);
        }
    }
}
