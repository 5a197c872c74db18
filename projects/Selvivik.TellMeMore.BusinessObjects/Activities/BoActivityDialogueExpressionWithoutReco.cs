/*
 * Configures the dialogue-expression variant whose only expected user answer is the index of the
 * chosen reply, with no recognition score or oral production. It reuses the
 * BoActivityDialogueExpression base for one-item scoring, in which index 0 is the expected reply,
 * and for building the presentation. Its CleanTranscriptions hook removes the Text transcription
 * from every answer locution passed to it, and FillInstruction uses the explore string keys and a
 * tip title.
 */
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.Dialogue;
using Selvivik.TellMeMore.BusinessData.Content.DialogueExpressionWithoutReco;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessObjects.Activities
{
    public class BoActivityDialogueExpressionWithoutReco : BoActivityDialogueExpression<ActivityDialogueExpressionWithoutReco, SubActivityDialogueExpressionWithoutReco>
    {
        public BoActivityDialogueExpressionWithoutReco(SelvivikId activityId, ActivityParameters activityParameters, PresentationActivityBehaviorDictionary presentationActivityBehavior, BusinessActivityBehaviorDictionary businessActivityBehavior, Collection<string> translationLanguages, IActivityReader activityReader)
            : base (activityId, activityParameters, presentationActivityBehavior, businessActivityBehavior, translationLanguages, activityReader)
        {}

        /// <summary>
        /// Runs once, before the first instance is created or a static member is read, so every
        /// instance shares these registrations.
        /// </summary>
        static BoActivityDialogueExpressionWithoutReco()
        {
            TypeOfActivity = ActivityType.DialogueExpressionWithoutReco;
            HandlesNoAnswer = true;
            // ExpectingSpeech and the recognition pre-filtering and post-filtering behaviours are
            // still registered, even though no recognition score is expected as an answer.
            AddExpectedBusinessBehavior(BusinessActivityBehaviorType.ExpectingSpeech);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.OnlyLatestAnswerPossible);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.AwaitingAnswer);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.DiscussionAboutLatestAnswer);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.DiscussionAboutAnswer);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.ShowSolution);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.ReplayModel);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.SpeechRecoPrefiltering);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.SpeechRecoPostfiltering);
            // Read by its controls (PresentationActivityBehaviour).
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.DialogueDisplayLocutions);
            // Compared with the variant with recognition, DiscussionPageTakesPriority and
            // RecoThreshold are not registered.
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.DialogueDisplayQuestionAndComputerMessage);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.EnableFormTranslation);
            // This is the sole answer type, so GetMistake in the base reads only the index from
            // userAnswer.Answers[0].
            AddExpectedUserAnswerType(AnswerType.Index);
        }

        protected override void CleanTranscriptions(Sentence sentence)
        {
            // The base calls this for each locution of every answer while building the
            // presentation, so the presented answers carry no Text transcription, and other
            // transcription types stay.
            sentence.Transcriptions.Remove(TranscriptionType.Text);
        }

        protected override void FillInstruction(SubActivityDialogue subActivityDialogue)
        {
            // Uses the explore keys and the STR_ACTIVITIES_TIP_Title key, where the two variants
            // with recognition use the trick title.
            FillInstruction(subActivityDialogue.Instruction, "STR_DIALOG_EXPLORE_CATCHPHRASE_01", "STR_DIALOG_EXPLORE_INSTRUCTION", "STR_ACTIVITIES_TIP_Title", "STR_DIALOG_EXPLORE_TIP");
        }
    }
}
