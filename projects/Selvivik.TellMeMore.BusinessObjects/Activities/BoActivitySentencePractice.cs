/*
 * Sets up the sentence practice activity. The static constructor runs once for the type: it
 * records the activity type, says that a written production answer is expected, and registers the
 * presentation and business behaviors the activity relies on. Each instance only adds instruction
 * text on top of the data that the practice base class computes.
 */
using System.Collections.ObjectModel;
using Selvivik.LanguageRules;
using Selvivik.TellMeMore.BusinessData.Activities.PresentationsData;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Solution;
using Selvivik.TellMeMore.BusinessData.Content.WrittenExpression;
using Selvivik.TellMeMore.BusinessData.Content.SentencePractice;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessObjects.Activities
{
    public class BoActivitySentencePractice : BoActivityPractice<ActivitySentencePractice, SubActivitySentencePractice>
    {
        static BoActivitySentencePractice()
        {
            TypeOfActivity = ActivityType.SentencePractice;
            HandlesNoAnswer = false;

            // Define the expected data
            AddExpectedUserAnswerType(AnswerType.WrittenProduction);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.NavigationType);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.DisplayType);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.MistakeManagement);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.ModelChoice);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.TimeOut);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.SubActivityBehavior);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.EndOfActivity);
            AddExpectedBusinessBehavior(BusinessActivityBehaviorType.Target);
        }
        public BoActivitySentencePractice(SelvivikId activityId, ActivityParameters activityParameters, PresentationActivityBehaviorDictionary presentationActivityBehavior, BusinessActivityBehaviorDictionary businessActivityBehavior, Collection<string> translationLanguages, IActivityReader activityReader)
            : base(activityId, activityParameters, presentationActivityBehavior, businessActivityBehavior, translationLanguages, activityReader)
        {
        }

        protected override void ComputeActivityData()
        {
            // The base computation runs first, so whatever the practice base class computes is
            // kept. The text transformation activity, by contrast, overrides this method without
            // calling base.
            base.ComputeActivityData();
            // The first text key is null here, while the video support activity passes a
            // catchphrase key in that place. The remaining keys select the instruction, the tip
            // title and the tip text.
            FillInstruction(Activity.Instruction, null, "STR_SENTENCE_PRACTICE_INSTRUCTION", "STR_ACTIVITIES_TIP_Title", "STR_GRAMMAR_AND_SENTENCE_PRACTICE_TIP");
        }
    }
}
