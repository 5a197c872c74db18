/*
 * Business object for the audio-diffusion crossword variant. The crosswords base does the scoring,
 * the solution, the presentation and the rebuild, and it calls back into the two hooks defined
 * here. The static constructor runs once for this closed type. It registers the activity type,
 * written-production answers and the accepted presentation behaviors, and every instance shares
 * these settings. CleanSentence strips the word's text before the sub-activity is presented or
 * rebuilt. ComputeActivityData runs the base step, then fills the instruction texts.
 */
#region Using Directives

using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.CrosswordsAudioDiffusion;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

#endregion

namespace Selvivik.TellMeMore.BusinessObjects.Activities
{
    /// <summary>
    /// Crosswords activity business object
    /// </summary>
    /// <remarks>Derived from Exercice</remarks>
    public class BoActivityCrosswordsAudioDiffusion : BoActivityCrosswords<
                                                      ActivityCrosswordsAudioDiffusion,
                                                      SubActivityCrosswordsAudioDiffusion>
    {
        #region Constructors

        /// <summary>
        /// Only passes its arguments to the crosswords base; this class keeps no instance state of
        /// its own.
        /// </summary>
        public BoActivityCrosswordsAudioDiffusion(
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
        { }

        #endregion

        #region Static constructor
        /// <remarks>See Base class BoActivityExercise for details</remarks>
        static BoActivityCrosswordsAudioDiffusion()
        {
            // Static per closed generic type; these settings are shared by every instance of this
            // activity.
            BoActivity<ActivityCrosswordsAudioDiffusion, SubActivityCrosswordsAudioDiffusion>.TypeOfActivity =
                ActivityType.CrosswordsAudioDiffusion;
            // A written answer is required; a missing one is not handled.
            BoActivity<ActivityCrosswordsAudioDiffusion, SubActivityCrosswordsAudioDiffusion>.HandlesNoAnswer = false;

            //Define the type of User Answers expected for CrosswordsAudioDiffusion
            BoActivity<ActivityCrosswordsAudioDiffusion, SubActivityCrosswordsAudioDiffusion>. AddExpectedUserAnswerType(Selvivik.TellMeMore.BusinessData.Activities.UserAnswers.AnswerType.WrittenProduction);

            //Define all Available PresentationBehaviors for Crosswords activities
            BoActivity<ActivityCrosswordsAudioDiffusion, SubActivityCrosswordsAudioDiffusion>.AddExpectedPresentationBehavior(PresentationActivityBehaviorType.DialogueInstruction);
            // Each call adds one accepted behavior for the whole type, so adding or removing a
            // line here changes what every instance accepts.
            BoActivity<ActivityCrosswordsAudioDiffusion, SubActivityCrosswordsAudioDiffusion>.AddExpectedPresentationBehavior(PresentationActivityBehaviorType.ImageInstruction);
            BoActivity<ActivityCrosswordsAudioDiffusion, SubActivityCrosswordsAudioDiffusion>.AddExpectedPresentationBehavior(PresentationActivityBehaviorType.PopupInstruction);
            BoActivity<ActivityCrosswordsAudioDiffusion, SubActivityCrosswordsAudioDiffusion>.AddExpectedPresentationBehavior(PresentationActivityBehaviorType.Instruction);
            BoActivity<ActivityCrosswordsAudioDiffusion, SubActivityCrosswordsAudioDiffusion>.AddExpectedPresentationBehavior(PresentationActivityBehaviorType.SplashScreenInstruction);
            BoActivity<ActivityCrosswordsAudioDiffusion, SubActivityCrosswordsAudioDiffusion>.AddExpectedPresentationBehavior(PresentationActivityBehaviorType.CatchphraseInstruction);
            BoActivity<ActivityCrosswordsAudioDiffusion, SubActivityCrosswordsAudioDiffusion>.AddExpectedPresentationBehavior(PresentationActivityBehaviorType.PreviousNextButtonsInstruction);
            // A tip behavior is registered, and ComputeActivityData supplies a tip title key and a
            // tip text key to match.
            BoActivity<ActivityCrosswordsAudioDiffusion, SubActivityCrosswordsAudioDiffusion>.AddExpectedPresentationBehavior(PresentationActivityBehaviorType.TipItemInstruction);
        }
        #endregion

        /// <summary>
        /// The base calls this on the sentence it is about to hand out, and the sentence is changed
        /// in place, not copied. GetMistake and GetSolution read the word through their own
        /// GetSubActivityData call, not through a cleaned sentence.
        /// </summary>
        protected override void CleanSentence(Sentence sentence)
        {
            // Clean transcriptions and translations
            sentence.Transcriptions.Remove(TranscriptionType.ActivityLanguage);
            // Both transcriptions are removed, so the word cannot be read from either language's
            // text.
            sentence.Transcriptions.Remove(TranscriptionType.CourseLanguage);
            // Set to an empty string rather than null, so code that reads Translation still gets a
            // string.
            sentence.Translation = string.Empty;
        }

        /// <summary>
        /// The base step is empty for crosswords, but it is still called first, so this override
        /// runs any step the base adds later.
        /// </summary>
        protected override void ComputeActivityData()
        {
            // The base computation runs first, then the crossword audio texts are filled in.
            base.ComputeActivityData();
            // All four keys are given here, so the instruction gets a catchphrase, a body, a tip
            // title and a tip text.
            FillInstruction(
                Activity.Instruction,
                "STR_CROSSWORD_AUDIO_CATCHPHRASE",
                "STR_CROSSWORD_AUDIO_INSTRUCTION",
                "STR_ACTIVITIES_TIP_Title",
                "STR_CROSSWORD_TIP_01");
        }
    }
}
