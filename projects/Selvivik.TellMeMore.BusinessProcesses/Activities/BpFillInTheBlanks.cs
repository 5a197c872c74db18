/*
 * Gives the fill-in-the-blanks exercise business process as one shared object. Its only logic is
 * the override through which BpActivityExercise obtains a BoActivityFillInTheBlanks for one
 * activity, built from the values it passes in.
 */
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.FillInTheBlanks;
using Selvivik.TellMeMore.BusinessObjects.Activities;
using System.Security.Permissions;


namespace Selvivik.TellMeMore.BusinessProcesses.Activities
{
    public class BpFillInTheBlanks : BpActivityExercise<ActivityFillInTheBlanks, SubActivityFillInTheBlanks>
    {
        #region Singleton Instantiation and Constructors

        /// <summary>
        /// The instance comes from Selvivik.Types.Singleton, so all callers share one object. The
        /// constructor is private.
        /// </summary>
        public static BpFillInTheBlanks Instance
        {
            get { return Selvivik.Types.Singleton<BpFillInTheBlanks>.Instance; }
        }
        private BpFillInTheBlanks()
            : base()
        {
        }
        #endregion Singleton Instantiation and Constructors

        /// <summary>
        /// The arguments are passed on unchanged and in the same order to the constructor. No
        /// values are kept between calls.
        /// </summary>
        protected override BoActivity<ActivityFillInTheBlanks, SubActivityFillInTheBlanks> ConstructBoActivity(Selvivik.Types.SelvivikId activityId,
            Types.ActivityParameters activityParameters,
            Types.PresentationActivityBehaviorDictionary presentationActivityBehavior,
            Types.BusinessActivityBehaviorDictionary businessActivityBehavior,
            System.Collections.ObjectModel.Collection<string> translationLanguage, 
            IActivityReader activityReader)
        {
            // Each call returns a fresh object, so one activity's state never leaks into another
            // through the singleton.
            return new BoActivityFillInTheBlanks(activityId,
                activityParameters,
                presentationActivityBehavior,
                businessActivityBehavior,
                translationLanguage,
                activityReader);
        }
    }
}
