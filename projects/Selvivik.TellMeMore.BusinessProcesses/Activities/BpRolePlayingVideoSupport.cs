/*
 * Supplies the shared business-process object for the RolePlayingVideoSupport activity. Unlike the
 * exercise activities, it derives from BpActivityConsultation. It provides the construction step
 * that this base declares for overriding. Code outside the class can reach it only through
 * Instance, since the constructor is private. The override builds a
 * BoActivityRolePlayingVideoSupport from the identifier, parameters, behavior dictionaries,
 * translation languages and reader passed in.
 */
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.RolePlayingVideoSupport;
using Selvivik.TellMeMore.BusinessObjects.Activities;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessProcesses.Activities
{
    /// <summary>
    /// Handles the RolePlayingVideoSupport activity
    /// </summary>
    public class BpRolePlayingVideoSupport :
        BpActivityConsultation<ActivityRolePlayingVideoSupport,
            SubActivityRolePlayingVideoSupport>
    {
        /// <summary>
        /// Only access point from outside, because the private constructor blocks new; the returned
        /// object is whatever Singleton&lt;BpRolePlayingVideoSupport&gt; holds.
        /// </summary>
        public static BpRolePlayingVideoSupport Instance
        {
            get
            {
                return Singleton<BpRolePlayingVideoSupport>.Instance;
            }
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        private BpRolePlayingVideoSupport()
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
        protected override BoActivity<ActivityRolePlayingVideoSupport,
            SubActivityRolePlayingVideoSupport> ConstructBoActivity(
            SelvivikId activityId, ActivityParameters activityParameters,
            PresentationActivityBehaviorDictionary
                presentationActivityBehavior,
            BusinessActivityBehaviorDictionary businessActivityBehavior,
            Collection<string> translationLanguage,
            IActivityReader activityReader)
        {
            // Hands all six arguments on unchanged and in order; nothing is validated here, so a
            // null argument reaches the BoActivityRolePlayingVideoSupport constructor as is.
            return new BoActivityRolePlayingVideoSupport(activityId,
                activityParameters, presentationActivityBehavior,
                businessActivityBehavior, translationLanguage, activityReader);
        }
    }
}
