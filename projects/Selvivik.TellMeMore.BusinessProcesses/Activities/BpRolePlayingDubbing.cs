/*
 * Provides the shared business-process object for the RolePlayingDubbing exercise and the
 * activity-specific construction step that its BpActivityExercise base declares for overriding.
 * Because the constructor is private, code outside the class obtains the object only through
 * Instance. The override wraps the identifier, parameters, both behavior dictionaries, translation
 * languages and reader it is given into a BoActivityRolePlayingDubbing.
 */
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.RolePlayingDubbing;
using Selvivik.TellMeMore.BusinessObjects.Activities;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessProcesses.Activities
{
    /// <summary>
    /// Handles the RolePlayingDubbing activity
    /// </summary>
    public class BpRolePlayingDubbing :
        BpActivityExercise<ActivityRolePlayingDubbing,
            SubActivityRolePlayingDubbing>
    {
        /// <summary>
        /// The sole entry point for callers, as the private constructor prevents new from outside;
        /// it hands back what Singleton&lt;BpRolePlayingDubbing&gt; holds.
        /// </summary>
        public static BpRolePlayingDubbing Instance
        {
            get
            {
                return Singleton<BpRolePlayingDubbing>.Instance;
            }
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        private BpRolePlayingDubbing()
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
        protected override BoActivity<ActivityRolePlayingDubbing,
            SubActivityRolePlayingDubbing> ConstructBoActivity(
            SelvivikId activityId, ActivityParameters activityParameters,
            PresentationActivityBehaviorDictionary
                presentationActivityBehavior,
            BusinessActivityBehaviorDictionary businessActivityBehavior,
            Collection<string> translationLanguage,
            IActivityReader activityReader)
        {
            // Passes the six arguments through untouched and in the same order; no checks or
            // defaults are applied, so null values reach the BoActivityRolePlayingDubbing
            // constructor as given.
            return new BoActivityRolePlayingDubbing(activityId,
                activityParameters, presentationActivityBehavior,
                businessActivityBehavior, translationLanguage, activityReader);
        }
    }
}
