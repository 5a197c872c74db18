using System;
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Activities.PresentationsData;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Content.VideoSupport;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessObjects.Activities
{
    /// <summary>
    /// This created Business Object allows to handle the Video-Support consultation
    /// exactly the same way as any other consultation
    /// </summary>
    public class BoActivityVideoSupport : BoActivityConsultation<ActivityVideoSupport, SubActivityVideoSupport>
    {
        /// <summary>
        /// The answer type is Consultation, the one BpActivityConsultation.ConsultSubActivity records for
        /// a consultation activity. No written answer is checked.
        /// </summary>
        static BoActivityVideoSupport()
        {
            TypeOfActivity = ActivityType.VideoSupport;
            HandlesNoAnswer = false;

            // Define the expected data
            AddExpectedUserAnswerType(AnswerType.Consultation);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.NavigationType);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.DisplayType);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.MistakeManagement);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.ModelChoice);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.TimeOut);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.SubActivityBehavior);
        }

        public BoActivityVideoSupport(SelvivikId activityId, ActivityParameters activityParameters, PresentationActivityBehaviorDictionary presentationActivityBehavior, BusinessActivityBehaviorDictionary businessActivityBehavior, Collection<string> translationLanguages, IActivityReader activityReader)
            : base(activityId, activityParameters, presentationActivityBehavior, businessActivityBehavior, translationLanguages, activityReader)
        {

        }

        /// <summary>
        /// Returns false as soon as any sub-activity has a null or empty translation. Every
        /// sub-activity is loaded until that happens.
        /// </summary>
        protected bool CheckTranslationInSubActivities()
        {
            for (int s = 0; s < Activity.NumberOfSubActivities; s++)
            {
                SubActivityVideoSupport subActivity = GetSubActivityData(s);

                //If the translation is empty the whole activity is not taken into account for the translations
                //See PTU #27621
                if (String.IsNullOrEmpty(subActivity.Text.Translation))
                {
                    return false;
                }
            }
            return true;
        }

        protected override void ComputeActivityData()
        {
            // Call the FillInstruction using five strings (overload method) inside a Video Support activity
            FillInstruction(Activity.Instruction,
                "STR_VIDEO_ACTIVITY_CATCHPHRASE",
                "STR_VIDEO_ACTIVITY_INSTRUCTION",
                "STR_ACTIVITIES_TRICK",
                "STR_VIDEO_ACTIVITY_TRICK");

            //A video activity needs to have its translation feature disabled
            //if one of its subactivities has empty translations
            //See PTU #27621
            if (Activity.TranslationEnabled)
            {
                // The check only ever turns translation off, never on, so a disabled activity
                // stays disabled.
                Activity.TranslationEnabled = CheckTranslationInSubActivities();
            }
        }

        public override SubActivityVideoSupport ComputeSubActivityData(Int32 subActivityIndex)
        {
            // No extra computation is done here. The sub-activity data is returned exactly as
            // fetched.
            return GetSubActivityData(subActivityIndex);
        }
    }
}
