/*
 * Sets up the sentence variant of the pronunciation activity. The static constructor records the
 * activity type, sets HandlesNoAnswer to false, and registers the presentation behaviors and user
 * answer types this activity expects. The instance constructor only forwards its arguments to the
 * pronunciation base. ComputeActivityData fills the activity-level instruction from string keys.
 */
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.PronunciationSentence;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.BusinessObjects.Activities
{
    /// <summary>
    /// BO implementation for pronounciation sentences.		
    /// </summary>
    public class BoActivityPronunciationSentence : BoActivityPronunciation<
        ActivityPronunciationSentence,
        SubActivityPronunciationSentence>
    {
        /// <summary>
        /// Runs once, before the first instance or static member of this class is used, so these
        /// registrations are in place before any activity object is built.
        /// </summary>
        static BoActivityPronunciationSentence()
        {
            TypeOfActivity = ActivityType.PronunciationSentence;

            // Set to false here next to the activity type, so the flag holds before any instance
            // exists.
            HandlesNoAnswer = false;

            //	Every BoActivity must implement at least these behaviors
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.SimpleDisplayData);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.SimpleInteractionData);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.SimpleInteractionKeyboard);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.SimpleInteractionMouse);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.ProgressionDisplay);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.ChronometerDisplay);

            //	Extended Presentation Behavior Type is specific for this BO implementation
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.ExtendedInteractionReadingRecord);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.ExtendedInteractionReadingRecordKeyboard);
            // The word variant does not register this speech pronunciation assessment behavior, so
            // the sentence activity expects one more extended interaction than the word activity.
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.ExtendedInteractionSpeechPronunciationAssessmentKeyboardMouse);
            // Read by the pronunciation base (GetMistake, GetSolution) and its controls.
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.RecoThreshold);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.UserCanChangeRecoThreshold);

            // The recognition score, then the oral production (the recorded sound).
            AddExpectedUserAnswerType(Selvivik.TellMeMore.BusinessData.Activities.UserAnswers.AnswerType.RecoScore);
            AddExpectedUserAnswerType(Selvivik.TellMeMore.BusinessData.Activities.UserAnswers.AnswerType.OralProduction);
        }

        /// <summary>
        /// Adds nothing of its own: every argument goes to the pronunciation base unchanged.
        /// </summary>
        public BoActivityPronunciationSentence(Selvivik.Types.SelvivikId activityId,
            ActivityParameters activityParameters,
            PresentationActivityBehaviorDictionary presentationActivityBehavior,
            BusinessActivityBehaviorDictionary businessActivityBehavior,
            System.Collections.ObjectModel.Collection<string> translationLanguages,
            IActivityReader activityReader)
            : base(activityId, activityParameters, presentationActivityBehavior, businessActivityBehavior, translationLanguages, activityReader)
        {
        }

        /// <summary>
        /// Fill the activity instruction
        /// </summary>
        protected override void ComputeActivityData()
        {
            // Passes four string keys in the order catchphrase, instruction, tip title, tip. The
            // word variant passes null for the last two, so only the sentence activity gets a tip.
            FillInstruction(Activity.Instruction,
                "STR_PRONUNCIATION_SENTENCE_CATCHPHRASE_3times",
                "STR_PRONUNCIATION_SENTENCE_INSTRUCTION_01",
                "STR_ACTIVITIES_TIP_Title",
                "STR_PRONUNCIATION_SENTENCE_TIP_01");
        }
    }
}
