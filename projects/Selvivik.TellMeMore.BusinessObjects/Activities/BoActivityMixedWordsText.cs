using System.Collections.ObjectModel;

using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.MixedWordsText;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;


namespace Selvivik.TellMeMore.BusinessObjects.Activities
{
    /// <summary>
    /// Business Object for mixed words text
    /// </summary>
    public class BoActivityMixedWordsText : BoActivityMixedWords<ActivityMixedWordsText, SubActivityMixedWordsText>
    {
        /// <summary>
        /// Initializes a new instance of the BoActivityMixedWordsText class.
        /// </summary>
        /// <param name="activityId">
        /// The activity identifier.
        /// </param>
        /// <param name="activityParameters">
        /// The exercise parameters.
        /// </param>
        /// <param name="presentationActivityBehavior">
        /// Allow to know which type of behavior corresponds to the activity.
        /// </param>
        /// <param name="businessActivityBehavior">
        /// Allow to know which type of behavior corresponds to the business object.
        /// </param>
        /// <param name="translationLanguages">
        /// The languages to use for translations.
        /// </param>
        /// <param name="activityReader">
        /// Reader of an activity from the activity file.
        /// </param>
        public BoActivityMixedWordsText(
            SelvivikId activityId,
            ActivityParameters activityParameters,
            PresentationActivityBehaviorDictionary presentationActivityBehavior,
            BusinessActivityBehaviorDictionary businessActivityBehavior,
            Collection<string> translationLanguages,
            IActivityReader activityReader)
            : base(
                activityId,
                activityParameters,
                presentationActivityBehavior,
                businessActivityBehavior,
                translationLanguages,
                activityReader)
        {
        }



        /// <summary>
        /// The static constructor declares the answer type and presentation behaviors this activity
        /// accepts before any instance is used.
        /// </summary>
        static BoActivityMixedWordsText()
        {
            // This activity type identifies the text variant; answer checking and timing come from
            // the shared base class.
            TypeOfActivity = ActivityType.MixedWordsText;
            // No-answer is not handled here, and NoAnswer is not declared as an accepted answer
            // type.
            HandlesNoAnswer = false;

            // Add UserAnswerType
            AddExpectedUserAnswerType(BusinessData.Activities.UserAnswers.AnswerType.Indexes);

            // Add presetationbehaviors
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.ClockwiseDial);
            // This list matches the audio-diffusion variant, so changes to one list may also need
            // to be made in the other.
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.Distractor);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.GlobalFeedback);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.InstructionDialog);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.OnLearningPath);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.Random);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.Visibility);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.Record);
        }

        /// <summary>
        /// Compute local data of the activity.
        ///  In MixedWordsText, this method fills instruction.
        /// </summary>
        protected override void ComputeActivityData()
        {
            // These keys are shared with the audio-diffusion variant, so changing them affects
            // both activities.
            FillInstruction(Activity.Instruction, "STR_MIXED_WORDS_CATCHPHRASE", "STR_MIXED_WORDS_INSTRUCTION");
        }
    }
}
