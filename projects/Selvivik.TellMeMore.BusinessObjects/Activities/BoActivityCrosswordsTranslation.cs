/*
 * Sets up the crossword variant in which the learner writes translations. The static constructor
 * registers the activity type, the written-production answer type and the presentation behaviors
 * that this activity accepts. CleanSentence changes each sentence so that only its translation is
 * shown. It drops the target and dubbed transcriptions and the audio, but in immersion it first
 * copies the dubbed text into the translation. ComputeActivityData runs the shared crossword
 * computation and then fills the activity instruction.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Selvivik.LanguageRules;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.Crosswords;
using Selvivik.TellMeMore.BusinessData.Content.CrosswordsTranslation;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.BusinessObjects.Activities
{
    public class BoActivityCrosswordsTranslation
        : BoActivityCrosswords<ActivityCrosswordsTranslation, SubActivityCrosswordsTranslation>
    {
        public BoActivityCrosswordsTranslation(
            Selvivik.Types.SelvivikId activityId,
            ActivityParameters activityParameters,
            PresentationActivityBehaviorDictionary presentationActivityBehavior,
            BusinessActivityBehaviorDictionary businessActivityBehavior,
            Collection<string> translationLanguages,
            IActivityReader activityReader)
            : base(activityId, activityParameters, presentationActivityBehavior, businessActivityBehavior, translationLanguages, activityReader)
        {
        }

        /// <summary>
        /// Runs once, before the type is first used, so the values registered here apply to every
        /// instance.
        /// </summary>
        static BoActivityCrosswordsTranslation()
        {
            TypeOfActivity = ActivityType.CrosswordsTranslation;
            HandlesNoAnswer = false;

            // Written production is the only answer type registered for this activity.
            AddExpectedUserAnswerType(AnswerType.WrittenProduction);

            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.NewActivity);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.NewSubActivity);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.NewItem);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.NewPresentation);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.NextToTheNext);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.NextToTheNextToTheNext);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.NextToTheNextToTheNextToTheNext);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.Hint);
        }

        protected override void CleanSentence(Sentence sentence)
        {
            // When learning a language from Immersion, the sentences are always translated into Immersion, so we set
            // the Target language to the selected dubbed language.
            if (CultureRules.IsImmersion(Activity.CourseLanguage, TranslationLanguages[0]))
            {
                // This copy must come before the removals below. Once the dubbed transcription is
                // removed, its text can no longer be read.
                sentence.Translation = sentence.Transcriptions[TranscriptionType.Dubbed];
            }

            sentence.Transcriptions.Remove(TranscriptionType.Target);
            sentence.Transcriptions.Remove(TranscriptionType.Dubbed);
            // The sentence keeps no audio, so the learner works from the translation alone.
            sentence.Audio = null;
        }

        protected override void ComputeActivityData()
        {
            // The base crossword data is computed first, and the instruction is filled only after
            // it.
            base.ComputeActivityData();

            // Passes the catchphrase, instruction, tip title and tip text keys.
            FillInstruction(this.Activity.Instruction, "STR_CROSSWORD_TRANSLATE_CATCHPHRASE", "STR_CROSSWORD_TRANSLATE_INSTRUCTION", "STR_ACTIVITIES_TIP_Title", "STR_CROSSWORD_TIP_01");
        }
    }
}
