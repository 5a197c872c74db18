/*
 * Exposes free-mode grammar explanation content to pupils as a singleton business process.
 * ConstructBoActivity makes the base class hold a BoActivityGrammarExplanation per activity.
 * GetActivityData reuses the base data but strips levels and grammar point categories before
 * rewrapping it. GetGrammarPoints looks up that business object by tracking id and translation
 * language, then returns its listed grammar points.
 */
#region

using System.Collections.ObjectModel;
using System.Security.Permissions;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Content;
using Selvivik.TellMeMore.BusinessData.Content.GrammarExplanation;
using Selvivik.TellMeMore.BusinessObjects.Activities;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

#endregion

namespace Selvivik.TellMeMore.BusinessProcesses.Activities
{
    public class BpFreeModeGrammar : BpActivityConsultationById<ActivityGrammarExplanation, SubActivityGrammarExplanation>
    {
        public static BpFreeModeGrammar Instance
        {
            get { return Singleton<BpFreeModeGrammar>.Instance; }
        }

        private BpFreeModeGrammar()
        {
        }

        /// <summary>
        /// Called by the base class to create the business object. The cast in GetGrammarPoints
        /// depends on this returned type.
        /// </summary>
        protected override BoActivity<ActivityGrammarExplanation, SubActivityGrammarExplanation> ConstructBoActivity
        (SelvivikId activityId,
         ActivityParameters activityParameters,
         PresentationActivityBehaviorDictionary presentationActivityBehavior,
         BusinessActivityBehaviorDictionary businessActivityBehavior,
         Collection<string> translationLanguage,
         BusinessData.Content.ContentAccess.IActivityReader activityReader)
        {
            return new BoActivityGrammarExplanation(activityId,
                activityParameters,
                presentationActivityBehavior,
                businessActivityBehavior,
                translationLanguage,
                activityReader);
        }

        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
        public ActivityPresentation<ActivityGrammar> GetActivityData(SelvivikId trackingActivityId,
            string translationLanguage)
        {
            // Both properties are set to null on the activity object returned by the base call,
            // before it is wrapped. Callers of this method therefore never receive levels or
            // grammar point categories.
            var dataFromBase = base.GetActivityData(trackingActivityId, translationLanguage);

            dataFromBase.Activity.Levels = null;
            dataFromBase.Activity.GrammarPointCategories = null;

            // The wrapper is rebuilt with the activity cast to ActivityGrammar. An activity of
            // another type throws InvalidCastException here.
            return new ActivityPresentation<ActivityGrammar>
                       {
                           PresentationActivityBehavior = dataFromBase.PresentationActivityBehavior,
                           Activity = (ActivityGrammar) dataFromBase.Activity
                       };
        }

        [PrincipalPermission(SecurityAction.Demand, Role = "Pupil")]
        public Collection<GrammarPointTitle> GetGrammarPoints(SelvivikId trackingActivityId, string translationLanguage)
        {
            // This lookup overload also takes the translation language.
            var grammarInfo =
                (BoActivityGrammarExplanation) GetBoActivityConsultationByTrackingId(trackingActivityId,
                    translationLanguage);
            return grammarInfo.GetListedGrammarPoints();
        }
    }
}
