/*
 * Gives the dictation exercise business process as one shared object. It takes its exercise
 * behaviour from BpActivityExercise, typed to ActivityDictation and SubActivityDictation. The only
 * code it adds is the override that answers the base's request for a business activity with a new
 * BoActivityDictation.
 */
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.Dictation;
using Selvivik.TellMeMore.BusinessObjects.Activities;
using System.Security.Permissions;

using Selvivik.TellMeMore.BusinessData.Content.FillInTheBlanks;
using Selvivik.Tracing;
using Selvivik.TellMeMore.BusinessObjects;
using Selvivik.TellMeMore.BusinessExceptions;
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Activities.PresentationsData;
using Selvivik.TellMeMore.BusinessObjects.NavigationModes;
using Selvivik.TellMeMore.BusinessObjects.Tracking;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.BusinessProcesses.Sanitization;

namespace Selvivik.TellMeMore.BusinessProcesses.Activities
{
    /// <summary>
    /// The generic arguments set the activity and sub-activity data types that the base class
    /// handles. They also set the BoActivity type that ConstructBoActivity must return.
    /// </summary>
    public class BpDictation : BpActivityExercise<ActivityDictation, SubActivityDictation>
    {
        #region Singleton Instantiation and Constructors

        /// <summary>
        /// Shared instance obtained through Selvivik.Types.Singleton, so every caller works with
        /// the same BpDictation.
        /// </summary>
        public static BpDictation Instance
        {
            get { return Selvivik.Types.Singleton<BpDictation>.Instance; }
        }
        /// <summary>
        /// Private, so code outside the class cannot call new on it and must go through Instance.
        /// </summary>
        private BpDictation() : base()
        {

        }
        #endregion Singleton Instantiation and Constructors

        /// <summary>
        /// The six values go straight to the constructor, in the order it expects. No checks or
        /// defaults are applied here, so a null argument reaches BoActivityDictation as it is.
        /// </summary>
        protected override BoActivity<ActivityDictation, SubActivityDictation> ConstructBoActivity(Selvivik.Types.SelvivikId activityId,
            ActivityParameters activityParameters,
            PresentationActivityBehaviorDictionary presentationActivityBehavior,
            BusinessActivityBehaviorDictionary businessActivityBehavior,
            System.Collections.ObjectModel.Collection<string> translationLanguage,
            IActivityReader activityReader)
        {
            // A new object is made on each call. The singleton therefore holds no per-activity
            // state, and each caller works on its own business activity.
            return new BoActivityDictation(activityId,
                activityParameters,
                presentationActivityBehavior,
                businessActivityBehavior,
                translationLanguage,
                activityReader);
        }
    }
}
