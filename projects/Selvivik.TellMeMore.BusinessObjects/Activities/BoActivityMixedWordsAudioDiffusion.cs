using System.Collections.ObjectModel;

using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.MixedWordsAudioDiffusion;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;


namespace Selvivik.TellMeMore.BusinessObjects.Activities
{
    /// <summary>
    /// Business Object for mixed words audio diffusion.
    /// </summary>
    public class BoActivityMixedWordsAudioDiffusion : BoActivityMixedWords<ActivityMixedWordsAudioDiffusion, SubActivityMixedWordsAudioDiffusion>
    {
        /// <summary>
        /// Initializes a new instance of the BoActivityMixedWordsAudioDiffusion class.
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
        public BoActivityMixedWordsAudioDiffusion(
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
        static BoActivityMixedWordsAudioDiffusion()
        {
            // This activity type identifies the audio-diffusion variant; the checking and timing
            // logic is shared with the text variant through the base class.
            TypeOfActivity = ActivityType.MixedWordsAudioDiffusion;
            // No-answer is neither handled nor listed as an answer type, so a learner must always
            // submit an ordering.
            HandlesNoAnswer = false;

            // Add UserAnswerType
            AddExpectedUserAnswerType(BusinessData.Activities.UserAnswers.AnswerType.Indexes);


            // Add presetationbehaviors
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.ClockwiseDial);
            // Only behaviors added here are expected. Sound is not in this list, unlike in the
            // word association activity.
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.Distractor);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.GlobalFeedback);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.InstructionDialog);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.OnLearningPath);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.Random);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.Visibility);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.Record);

        }

        /// <summary>
        ///  Compute local data of the activity.
        ///  In MixedWordsAudioDiffusion, this method fills instruction.
        /// </summary>
        protected override void ComputeActivityData()
        {
            // The same instruction keys as the text variant are used, so both variants show the
            // same catchphrase and instruction.
            FillInstruction(Activity.Instruction, "STR_MIXED_WORDS_CATCHPHRASE", "STR_MIXED_WORDS_INSTRUCTION");
        }
    }
}
