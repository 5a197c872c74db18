/*
 * Provides the shared business-process object for the WordOrderWithoutReco exercise and the
 * activity-specific construction step that the BpActivityExercise base leaves to each activity.
 * With a private constructor, code outside the class reaches the object only through Instance. The
 * override builds a BoActivityWordOrderWithoutReco from the activity identifier, declared
 * parameters, both behavior dictionaries, translation languages and content reader that it is
 * handed.
 */
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.WordOrderWithoutReco;
using Selvivik.TellMeMore.BusinessObjects.Activities;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessProcesses.Activities
{
    /// <summary>
    /// Handles the WordOrderWithoutReco activity
    /// </summary>
    public class BpWordOrderWithoutReco :
        BpActivityExercise<ActivityWordOrderWithoutReco,
            SubActivityWordOrderWithoutReco>
    {
        /// <summary>
        /// Only access point from outside, because new is ruled out by the private constructor; it
        /// returns whatever Singleton&lt;BpWordOrderWithoutReco&gt; holds.
        /// </summary>
        public static BpWordOrderWithoutReco Instance
        {
            get
            {
                return Singleton<BpWordOrderWithoutReco>.Instance;
            }
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        private BpWordOrderWithoutReco()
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
        protected override BoActivity<ActivityWordOrderWithoutReco,
            SubActivityWordOrderWithoutReco> ConstructBoActivity(
            SelvivikId activityId, ActivityParameters activityParameters,
            PresentationActivityBehaviorDictionary
                presentationActivityBehavior,
            BusinessActivityBehaviorDictionary businessActivityBehavior,
            Collection<string> translationLanguage,
            IActivityReader activityReader)
        {
            // Every argument is forwarded unchanged and in order; nothing is validated here, so a
            // null argument reaches the BoActivityWordOrderWithoutReco constructor as is.
            return new BoActivityWordOrderWithoutReco(activityId,
                activityParameters, presentationActivityBehavior,
                businessActivityBehavior, translationLanguage, activityReader);
        }
    }
}
