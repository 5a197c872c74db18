/*
 * Holds the shared business-process object for the WordAndFunctions exercise and provides the
 * activity-specific construction step that the BpActivityExercise base leaves to each activity.
 * Because the constructor is private, code outside the class obtains it only through Instance. The
 * override builds a BoActivityWordAndFunctions from the identifier, declared parameters, both
 * behavior dictionaries, translation languages and content reader it receives.
 */
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.WordAndFunctions;
using Selvivik.TellMeMore.BusinessObjects.Activities;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessProcesses.Activities
{
    /// <summary>
    /// Handles the WordAndFunctions activity
    /// </summary>
    public class BpWordAndFunctions :
        BpActivityExercise<ActivityWordAndFunctions,
            SubActivityWordAndFunctions>
    {
        /// <summary>
        /// Single access point from outside, since the private constructor rules out new; it
        /// returns whatever Singleton&lt;BpWordAndFunctions&gt; holds.
        /// </summary>
        public static BpWordAndFunctions Instance
        {
            get
            {
                return Singleton<BpWordAndFunctions>.Instance;
            }
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        private BpWordAndFunctions()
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
        protected override BoActivity<ActivityWordAndFunctions,
            SubActivityWordAndFunctions> ConstructBoActivity(
            SelvivikId activityId, ActivityParameters activityParameters,
            PresentationActivityBehaviorDictionary
                presentationActivityBehavior,
            BusinessActivityBehaviorDictionary businessActivityBehavior,
            Collection<string> translationLanguage,
            IActivityReader activityReader)
        {
            // All arguments are forwarded unchanged and in order, with no validation or defaults,
            // so nulls reach the BoActivityWordAndFunctions constructor as given.
            return new BoActivityWordAndFunctions(activityId,
                activityParameters, presentationActivityBehavior,
                businessActivityBehavior, translationLanguage, activityReader);
        }
    }
}
