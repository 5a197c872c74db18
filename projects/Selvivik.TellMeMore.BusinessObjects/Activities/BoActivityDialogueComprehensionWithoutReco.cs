/*
 * Sets up a dialogue comprehension exercise where the learner answers by choosing an index, built
 * on the generic comprehension base that keeps the correct answer and distractors, reorders them
 * and grades the chosen index. The static constructor registers the activity type, the business
 * and presentation behaviours and the answer type this activity accepts. The two overrides supply
 * the transcription cleanup applied to each locution of the kept answers and the instruction
 * filled for each sub-activity when its presentation is built.
 */
using System.Collections.ObjectModel;
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation;
using Selvivik.TellMeMore.BusinessData.Activities.PresentationsData;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.Dialogue;
using Selvivik.TellMeMore.BusinessData.Content.DialogueComprehensionWithoutReco;
using Selvivik.TellMeMore.Entry;
using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.BusinessObjects.Activities
{
    /// <summary>
    /// Comprehension variant without speech recognition: the learner picks an answer by index.
    /// </summary>
    public class BoActivityDialogueComprehensionWithoutReco
        : BoActivityDialogueComprehension<ActivityDialogueComprehensionWithoutReco, SubActivityDialogueComprehensionWithoutReco>
    {
        /// <summary>
        /// Holds no state of its own; all configuration is static, and the distractor range check
        /// happens in the base constructor.
        /// </summary>
        public BoActivityDialogueComprehensionWithoutReco(SelvivikId activityId, 
                                                          ActivityParameters activityParameters, 
                                                          PresentationActivityBehaviorDictionary presentationActivityBehavior, 
                                                          BusinessActivityBehaviorDictionary businessActivityBehavior, 
                                                          Collection<string> translationLanguages, 
                                                          IActivityReader activityReader)
            : base(activityId, activityParameters, presentationActivityBehavior, businessActivityBehavior, translationLanguages, activityReader)
        {}

        static BoActivityDialogueComprehensionWithoutReco()
        {
            TypeOfActivity = ActivityType.DialogueComprehensionWithoutReco;
            
            // Unlike the cultural cards and crosswords, this activity accepts a missing answer,
            // which the base scores as TooLate.
            HandlesNoAnswer = true;

            // Choice shuffling and the distractor count are read from business behaviours; the
            // base constructor clamps the count to at most 3.
            AddExpectedBusinessBehavior(BusinessActivityBehaviorType.ShuffleChoices);
            AddExpectedBusinessBehavior(BusinessActivityBehaviorType.DialogueNumberOfDistracters);

            // Compared with the crossword translation, this list adds Replay, Multi and the
            // dialogue display behaviours, and it does not register Hint or
            // NextToTheNextToTheNextToTheNext.
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.NewActivity);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.NewSubActivity);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.NewItem);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.NewPresentation);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.NextToTheNext);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.NextToTheNextToTheNext);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.Replay);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.Multi);
            // Read by its controls (PresentationActivityBehaviour).
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.DialogueDisplayLocutions);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.DialogueDisplayQuestionAndComputerMessage);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.EnableFormTranslation);

            // Registering Index matches the base grading, which reads the first answer as an
            // AnswerIndex and requires it to lie between 0 and Answers.Count - 1 of the displayed
            // choices.
            AddExpectedUserAnswerType(AnswerType.Index);
        }

        /// <summary>
        /// Only the Target transcription is removed; other transcriptions stay visible.
        /// </summary>
        protected override void CleanTranscriptions(Sentence sentence)
        {
            // Runs after the answers have been reordered to the presented order and before the
            // correct indexes are cleared.
            sentence.Transcriptions.Remove(TranscriptionType.Target);
        }

        protected override void FillInstruction(SubActivityDialogue subActivityDialogue)
        {
            // The two null arguments pass no tip title or tip key, where the crossword translation
            // passes both, so only the catchphrase and instruction keys are filled.
            FillInstruction(subActivityDialogue.Instruction,
                            "STR_DIALOG_COMPREHENSION_CATCHPHRASE_01",
                            "STR_DIALOG_COMPREHENSION_INSTRUCTION",
                            null,
                            null);
        }
    }
}
