using System.Collections.ObjectModel;

using Selvivik.Types;
using static Selvivik.TellMeMore.Paths;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.Internationalization;
using Selvivik.TellMeMore.BusinessExceptions;

using Selvivik.TellMeMore.BusinessData.Content;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Activities.PresentationsData;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Solution;
using Selvivik.TellMeMore.BusinessData.Content.PronunciationPhoneme;


namespace Selvivik.TellMeMore.BusinessObjects.Activities
{
    /// <summary>
    ///     Represents an activity of type PronunciationPhoneme.
    /// </summary>
    public class BoActivityPronunciationPhoneme : BoActivityPronunciation<ActivityPronunciationPhoneme, SubActivityPronunciationPhoneme>
    {
        /// <summary>
        ///     Initializes a new instance of the BoActivityPronunciationPhoneme class without a specific id.
        ///     Whether or not a context is needed is determinded by activityType.
        /// </summary>
        /// <param name="activityId">Id of the activity</param>
        /// <param name="activityParameters">Parameters of the activity</param>
        /// <param name="presentationActivityBehavior">Presentation behavior to apply</param>
        /// <param name="businessActivityBehavior">Business behavior to apply</param>
        /// <param name="translationLanguages">The languages in which the activity should be displayed if available</param>
        /// <param name="activityReader">The factory of data readers</param>
        public BoActivityPronunciationPhoneme(
            SelvivikId activityId,
            ActivityParameters activityParameters,
            PresentationActivityBehaviorDictionary presentationActivityBehavior,
            BusinessActivityBehaviorDictionary businessActivityBehavior,
            Collection<string> translationLanguages,
            IActivityReader activityReader)
            : base(activityId,
                    activityParameters,
                    presentationActivityBehavior,
                    businessActivityBehavior,
                    translationLanguages,
                    activityReader)           
        {
            
        }


        /// <summary>
        /// Static constructor.
        /// Fills activity data that will be common to all instances.
        /// </summary>
        static BoActivityPronunciationPhoneme()
        {
            // These settings are static, so they are shared by every instance of this activity.
            TypeOfActivity = ActivityType.PronunciationPhoneme;

            HandlesNoAnswer = false;

            // A recognition score is expected, since the base GetMistake casts the first answer to
            // AnswerRecoScore. A sound answer is expected as well.
            AddExpectedUserAnswerType(AnswerType.RecoScore);
            AddExpectedUserAnswerType(AnswerType.OralProduction);

            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.TypeOfInstruction);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.TypeOfAudioFeedback);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.TypeOfVisualFeedback);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.TypeOfSolution);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.TypeOfNavigation);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.TypeOfActivityType);
            // The difficulty level and the pronunciation threshold are read by the base GetMistake
            // to set the pass mark, so both must be present.
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.RecoThreshold);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.UserCanChangeRecoThreshold);
        }


        /// <summary>
        ///     Computes the parameters related to the game itself:
        ///     - the instruction
        /// </summary>
        protected override void ComputeActivityData()
        {  
            // This activity runs in two steps, and each step gets its own instruction.
            FillInstruction(Activity.InstructionStep1,
                "STR_PRONONCIATION_PHONEMES_CATCHPHRASE_1",
                "STR_PRONONCIATION_PHONEMES_INSTRUCTION_STEP1",
                null,
                null);

            // Only the second step carries an advice text.
            FillInstruction(Activity.InstructionStep2,
                "STR_PRONONCIATION_PHONEMES_CATCHPHRASE_2",
                "STR_PRONONCIATION_PHONEMES_INSTRUCTION_STEP2",
                "STR_ACTIVITIES_ADVISE",
                "STR_PRONOUNCIATION_PHONEME_STEP2_ADVISE_01");
        }
    }
}
