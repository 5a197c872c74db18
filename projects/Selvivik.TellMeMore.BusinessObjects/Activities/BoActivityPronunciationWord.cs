using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.PronunciationWord;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.BusinessObjects.Activities
{
	/// <summary>
	/// BO implementation for pronounciation word		
	/// </summary>
	public class BoActivityPronunciationWord : BoActivityPronunciation<
		ActivityPronunciationWord,
		SubActivityPronunciationWord>
	{
		/// <summary>
		/// Static setup runs once per closed type, so these registrations describe every instance
		/// of this activity.
		/// </summary>
		static BoActivityPronunciationWord()
		{
			TypeOfActivity = ActivityType.PronunciationWord;
			
			// A word must be recorded before it can be scored, so an empty user answer is not
			// treated as a valid answer here.
			HandlesNoAnswer = false;


			//	For the user, the activity expects the answer to be of this type
			AddExpectedUserAnswerType(Selvivik.TellMeMore.BusinessData.Activities.UserAnswers.AnswerType.RecoScore);
			AddExpectedUserAnswerType(Selvivik.TellMeMore.BusinessData.Activities.UserAnswers.AnswerType.OralProduction);

			//	Presentation Behavior corresponding to the BO features
			AddExpectedPresentationBehavior(PresentationActivityBehaviorType.SimpleDisplayData);
			AddExpectedPresentationBehavior(PresentationActivityBehaviorType.SimpleInteractionData);
			AddExpectedPresentationBehavior(PresentationActivityBehaviorType.SimpleInteractionKeyboard);
			AddExpectedPresentationBehavior(PresentationActivityBehaviorType.SimpleInteractionMouse);
			AddExpectedPresentationBehavior(PresentationActivityBehaviorType.ProgressionDisplay);
			AddExpectedPresentationBehavior(PresentationActivityBehaviorType.ChronometerDisplay);

			//	Extended Presentation Behavior Type is specific for this BO implementation
			AddExpectedPresentationBehavior(PresentationActivityBehaviorType.ExtendedInteractionReadingRecord);
			// Unlike the sentence activity, no speech assessment keyboard and mouse behavior is
			// registered here.
			AddExpectedPresentationBehavior(PresentationActivityBehaviorType.ExtendedInteractionReadingRecordKeyboard);
			// Read by the pronunciation base (GetMistake, GetSolution) and its controls.
			AddExpectedPresentationBehavior(PresentationActivityBehaviorType.RecoThreshold);
			AddExpectedPresentationBehavior(PresentationActivityBehaviorType.UserCanChangeRecoThreshold);

		}

		public BoActivityPronunciationWord(Selvivik.Types.SelvivikId activityId,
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
			// Both tip keys are null, so the word instruction carries only a catchphrase and an
			// instruction, without a tip.
			FillInstruction(Activity.Instruction,
				"STR_WORD_PRONUNCIATION_CATCHPHRASE",
				"STR_WORD_PRONUNCIATION_INSTRUCTION",
				null,
				null);
		}
	}
}
