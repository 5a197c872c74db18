/*
 * Configures the dialogue-expression activity in which the learner speaks the reply. It adds a
 * recognition score and an oral production to the expected user answers, alongside the chosen
 * index. Scoring, presentation order and links come from the BoActivityDialogueExpression base,
 * where index 0 is the expected reply. CleanTranscriptions is left empty so locutions keep their
 * Text transcription, and FillInstruction supplies the expression string keys.
 */
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.Dialogue;
using Selvivik.TellMeMore.BusinessData.Content.DialogueExpressionWithReco;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessObjects.Activities
{
    public class BoActivityDialogueExpressionWithReco : BoActivityDialogueExpression<ActivityDialogueExpressionWithReco, SubActivityDialogueExpressionWithReco>
    {
        public BoActivityDialogueExpressionWithReco(SelvivikId activityId, ActivityParameters activityParameters, PresentationActivityBehaviorDictionary presentationActivityBehavior, BusinessActivityBehaviorDictionary businessActivityBehavior, Collection<string> translationLanguages, IActivityReader activityReader)
            : base (activityId, activityParameters, presentationActivityBehavior, businessActivityBehavior, translationLanguages, activityReader)
        {}

        /// <summary>
        /// Runs once, before the first instance is created or a static member is read, so every
        /// instance shares these registrations.
        /// </summary>
        static BoActivityDialogueExpressionWithReco()
        {
            TypeOfActivity = ActivityType.DialogueExpressionWithReco;
            HandlesNoAnswer = true;
            // ExpectingSpeech is the only business behaviour registered here; there is no
            // ShuffleChoices or distracter count, which fits a base that keeps the content order.
            AddExpectedBusinessBehavior(BusinessActivityBehaviorType.ExpectingSpeech);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.OnlyLatestAnswerPossible);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.AwaitingAnswer);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.DiscussionAboutLatestAnswer);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.DiscussionAboutAnswer);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.ShowSolution);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.ReplayModel);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.SpeechRecoPrefiltering);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.SpeechRecoPostfiltering);
            // DiscussionPageTakesPriority and, below, RecoThreshold are registered here and by the
            // comprehension variant with recognition, but not by the expression variant without
            // recognition.
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.DiscussionPageTakesPriority);
            // Read by its controls (PresentationActivityBehaviour).
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.DialogueDisplayLocutions);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.DialogueDisplayQuestionAndComputerMessage);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.EnableFormTranslation);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.RecoThreshold);
            // This is the answer GetMistake in the base reads from userAnswer.Answers[0].
            AddExpectedUserAnswerType(AnswerType.Index);
            // The recognition score and the oral production follow the index, unlike the variant
            // without recognition.
            AddExpectedUserAnswerType(AnswerType.RecoScore);
            AddExpectedUserAnswerType(AnswerType.OralProduction);
        }

        /// <summary>
        /// Intentionally empty, so answer locutions keep their Text transcription when the base
        /// builds the presentation.
        /// </summary>
        protected override void CleanTranscriptions(Sentence sentence)
        {}

        protected override void FillInstruction(SubActivityDialogue subActivityDialogue)
        {
            // Uses the expression catchphrase and instruction keys with the shared trick title, as
            // the comprehension variant with recognition does with its own keys.
            FillInstruction(subActivityDialogue.Instruction, "STR_DIALOG_EXPRESSION_CATCHPHRASE_01", "STR_DIALOG_EXPRESSION_INSTRUCTION", "STR_ACTIVITIES_TRICK", "STR_DIALOG_EXPRESSION_TRICK");
        }
    }
}
