/*
 * Configures the dialogue-comprehension activity in which the learner also speaks the reply,
 * closing the comprehension base over its with-recognition activity and sub-activity types. The
 * static constructor records, once per type, the activity type, that a missing reply is handled,
 * and which business and presentation behaviours and user answer types apply. The two overrides
 * are the hooks the base relies on: CleanTranscriptions is left empty so sentences keep every
 * transcription, and FillInstruction supplies the string keys for this variant's instruction.
 */
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Solution;
using Selvivik.TellMeMore.BusinessData.Activities.PresentationsData;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.Dialogue;
using Selvivik.TellMeMore.BusinessData.Content.DialogueComprehensionWithReco;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessObjects.Activities
{
    public class BoActivityDialogueComprehensionWithReco : BoActivityDialogueComprehension<ActivityDialogueComprehensionWithReco, SubActivityDialogueComprehensionWithReco>
    {
        public BoActivityDialogueComprehensionWithReco(SelvivikId activityId, ActivityParameters activityParameters, PresentationActivityBehaviorDictionary presentationActivityBehavior, BusinessActivityBehaviorDictionary businessActivityBehavior, Collection<string> translationLanguages, IActivityReader activityReader)
            : base(activityId, activityParameters, presentationActivityBehavior, businessActivityBehavior, translationLanguages, activityReader)
        {}

        /// <summary>
        /// Runs once, before the first instance is created or a static member is read, so every
        /// instance sees the same registrations.
        /// </summary>
        static BoActivityDialogueComprehensionWithReco()
        {
            TypeOfActivity = ActivityType.DialogueComprehensionWithReco;
            HandlesNoAnswer = true;
            AddExpectedBusinessBehavior(BusinessActivityBehaviorType.ExpectingSpeech);
            // Registered on top of ExpectingSpeech; the expression variants in this document
            // register ExpectingSpeech alone.
            AddExpectedBusinessBehavior(BusinessActivityBehaviorType.ExpectingTextAlso);
            // Read by the comprehension base (BoActivityDialogueComprehension), as in the variant without recognition.
            AddExpectedBusinessBehavior(BusinessActivityBehaviorType.ShuffleChoices);
            // Like ShuffleChoices, this is absent from the expression variants, whose base keeps
            // the content's answer order and never adds distracters.
            AddExpectedBusinessBehavior(BusinessActivityBehaviorType.DialogueNumberOfDistracters);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.OnlyLatestAnswerPossible);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.AwaitingAnswer);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.DiscussionAboutLatestAnswer);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.DiscussionAboutAnswer);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.ShowSolution);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.ReplayModel);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.SpeechRecoPrefiltering);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.SpeechRecoPostfiltering);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.DiscussionPageTakesPriority);
            // Read by its controls (PresentationActivityBehaviour).
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.DialogueDisplayLocutions);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.DialogueDisplayQuestionAndComputerMessage);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.EnableFormTranslation);
            // RecoThreshold and DiscussionPageTakesPriority are shared with the expression variant
            // with recognition, but the variant without recognition registers neither.
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.RecoThreshold);
            // The chosen answer's index, then the recognition score and the oral production of the
            // spoken reply (DialogueSpeechRecoSubActivityCallbackProcessor).
            AddExpectedUserAnswerType(AnswerType.Index);
            AddExpectedUserAnswerType(AnswerType.RecoScore);
            AddExpectedUserAnswerType(AnswerType.OralProduction);
        }

        /// <summary>
        /// Intentionally empty: locutions keep their Text transcription, unlike the expression
        /// variant without recognition, which removes it.
        /// </summary>
        protected override void CleanTranscriptions(Sentence sentence)
        {}

        protected override void FillInstruction(SubActivityDialogue subActivityDialogue)
        {
            // Uses the recognition-specific catchphrase and instruction keys with the shared
            // STR_ACTIVITIES_TRICK title and this variant's own trick text.
            FillInstruction(subActivityDialogue.Instruction, "STR_DIALOG_COMPREHENSION_RECO_CATCHPHRASE_01", "STR_DIALOG_COMPREHENSION_INSTRUCTION_Reco", "STR_ACTIVITIES_TRICK", "STR_DIALOG_COMPREHENSION_RECO_TRICK");
        }
    }
}
