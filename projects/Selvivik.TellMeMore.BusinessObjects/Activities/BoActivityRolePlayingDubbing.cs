using System;
using System.Collections.ObjectModel;
using System.Globalization;

using Selvivik.LanguageRules;
using Selvivik.Types;
using Selvivik.TellMeMore.Types;

using Selvivik.TellMeMore.BusinessData.Content;
using Selvivik.TellMeMore.BusinessData.Content.RolePlaying;
using Selvivik.TellMeMore.BusinessData.Content.RolePlayingDubbing;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Solution;
using Selvivik.TellMeMore.BusinessData.Activities.PresentationsData;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessExceptions;

namespace Selvivik.TellMeMore.BusinessObjects.Activities
{
	/// <summary>
	/// Business Object RolePlayingDubbing.
	/// </summary>
	public class BoActivityRolePlayingDubbing : BoActivityExercise<ActivityRolePlayingDubbing, SubActivityRolePlayingDubbing>
	{
		/// <summary>
		/// Initializes a new instance of the BoActivityRolePlayingDubbing class
		/// </summary>
		/// <param name="activityId">Identifier of the activity</param>
		/// <param name="activityParameters">Parameters used to generate the activity</param>
		/// <param name="presentationActivityBehavior">The behavior to use for the presentation</param>
		/// <param name="businessActivityBehavior">The behavior to use for the business</param>
		/// <param name="translationLanguages">List of the languages that can be used for
		///                                    the translation features</param>
		/// <param name="activityReader">An IActivityReader implementation object used to read the
		///                              activity lessons from the content</param>
		public BoActivityRolePlayingDubbing(SelvivikId activityId, ActivityParameters activityParameters, PresentationActivityBehaviorDictionary presentationActivityBehavior, BusinessActivityBehaviorDictionary businessActivityBehavior, Collection<string> translationLanguages, IActivityReader activityReader)
			: base(activityId, activityParameters, presentationActivityBehavior, businessActivityBehavior, translationLanguages, activityReader) { }

		/// <summary>
		/// Runs once per type and records the answer kinds and behaviors this activity accepts,
		/// including UserCanChangeRecoThreshold, which GetMistake reads.
		/// </summary>
		static BoActivityRolePlayingDubbing()
		{
			// Active the fact that is approval activity by setting the following fields:
			TypeOfActivity = ActivityType.RolePlayingDubbing;
			HandlesNoAnswer = true;
			AddExpectedUserAnswerType(AnswerType.RecoScore);
			AddExpectedUserAnswerType(AnswerType.OralProduction);
			//Useful behaviors
			AddExpectedPresentationBehavior(PresentationActivityBehaviorType.NormalMistakeHandling);
			AddExpectedPresentationBehavior(PresentationActivityBehaviorType.SmartMistakeHandling);
			AddExpectedPresentationBehavior(PresentationActivityBehaviorType.DifficultyTrainer);
			AddExpectedPresentationBehavior(PresentationActivityBehaviorType.PhonemesTrainer);
			AddExpectedPresentationBehavior(PresentationActivityBehaviorType.SpotlightPhrase);
			AddExpectedPresentationBehavior(PresentationActivityBehaviorType.PronunciationTrainer);
			AddExpectedPresentationBehavior(PresentationActivityBehaviorType.RecoThreshold);
			// GetMistake checks this behavior to decide whether the threshold comes from the
			// answer or from RecoThreshold.
			AddExpectedPresentationBehavior(PresentationActivityBehaviorType.UserCanChangeRecoThreshold);
		}

		//Subactivity count
		/// <summary>
		/// A RolePlayingDubbing contains just one item. Used for the extended score
		/// </summary>
		/// <param name="subActivityIndex">The index of the sub activity</param>
		/// <returns>The number of integrated items in this sub activity</returns>
		protected sealed override int GetNumberOfItemsForSubActivity(int subActivityIndex)
		{
			// The whole dubbing counts as one item, so the extended score is either 0 or 1 out of
			// 1.
			return 1;
		}

		/// <summary>
		/// Gets the handled mistake
		/// </summary>
		/// <param name="subActivityIndex">The index of the sub activity</param>
		/// <param name="presentationData">The presentation data</param>
		/// <param name="userAnswer">The user answer</param>
		/// <returns>The handled mistake</returns>
		/// <exception cref="InvalidArgumentsException">
		/// If the score of the answer is out of range</exception>
		public override Mistake GetMistake(int subActivityIndex, PresentationData presentationData, UserAnswer userAnswer)
		{
			// Runs before any answer is read, so the cast and the Answers[0] access below rely on
			// it.
			CheckUserAnswer(userAnswer);

			// No answer...
			if (UserDidNotAnswer(userAnswer))
			{
				// No recording yet is not treated as a mistake. It is reported so the user can
				// still record, and ItemsDone stays unchanged.
				return new Mistake { TypeOfMistake = MistakeType.NoGradableAnswerYet };
			}

			// Only the first answer is scored, and it is assumed to be an AnswerRecoScore. Any
			// other answer type makes this cast throw.
			AnswerRecoScore userAnswerRecoScore = (AnswerRecoScore)userAnswer.Answers[0];

			// A score outside the accepted range is an error:
			if (userAnswerRecoScore.Score < (int)RecoThreshold.MinValue || userAnswerRecoScore.Score > (int)RecoThreshold.MaxValue)
			{
				// Out of range scores are rejected before they can be compared with a threshold or
				// counted.
				throw new InvalidArgumentsException(string.Format(NumberFormatInfo.InvariantInfo,
															"AnswerRecoScore.Score is out of range. Accepted value: {0} to {1}", RecoThreshold.MinValue,
															RecoThreshold.MaxValue));
			}

			// By default the pass mark is the configured RecoThreshold value. When
			// UserCanChangeRecoThreshold is above zero, the threshold carried by the answer is used
			// instead.
			int recoThreshold = (PresentationActivityBehavior[PresentationActivityBehaviorType.RecoThreshold]);
			if (PresentationActivityBehavior[PresentationActivityBehaviorType.UserCanChangeRecoThreshold] > 0)
			{
				recoThreshold = (int)userAnswerRecoScore.Threshold;
			}

			// Marked done once a gradable score arrives, whether it passes or not.
			ItemsDone = 1;

			// Reaching the threshold counts as passing. With a threshold of 50, a score of 50
			// gives NoMistake and 49 gives Good.
			var retMistake2 = new Mistake { TypeOfMistake = userAnswerRecoScore.Score >= recoThreshold ? MistakeType.NoMistake : MistakeType.Good };
			if (retMistake2.TypeOfMistake == MistakeType.NoMistake)
			{
				// ItemsCorrect is set only on a pass. A later failing answer does not reset it
				// here.
				ItemsCorrect = 1;
			}
			return retMistake2;
		}

		/// <summary>
		/// Gets the right solution of the activity
		/// </summary>
		/// <param name="subActivityIndex">The index of the sub activity</param>
		/// <param name="presentationData">The presentation data</param>
		/// <param name="userAnswer">The user answer</param>
		/// <returns>The right solution</returns>
		public override CorrectAnswer GetSolution(int subActivityIndex, PresentationData presentationData, UserAnswer userAnswer)
		{
			CheckUserAnswer(userAnswer);

			CorrectAnswer correctAnswer = new CorrectAnswer();

			AnswerRecoScore userAnswerRecoScore = new AnswerRecoScore();
			// The solution is a score sitting exactly at the configured threshold, which is the
			// lowest score that passes GetMistake's >= test.
			userAnswerRecoScore.Threshold = (RecoThreshold)PresentationActivityBehavior[PresentationActivityBehaviorType.RecoThreshold];
			userAnswerRecoScore.Score = (int)userAnswerRecoScore.Threshold;
			correctAnswer.Answers.Add(userAnswerRecoScore);
			// Asking for the solution counts the item as done but never as correct.
			ItemsDone = 1;

			return correctAnswer;
		}

		/// <summary>
		/// Gets the specific presentation of the sub activity of type T
		/// </summary>
		/// <param name="subActivityIndex">The index of the sub activity</param>
		/// <returns>The calculated presentation</returns>
		/// <exception cref="InvalidArgumentsException">If the subActivityIndex is out of range.</exception>
		public override SubActivityPresentation<SubActivityRolePlayingDubbing> GetSubActivityPresentation(int subActivityIndex)
		{
			// No shuffle is applied here. RebuildSubActivity relies on that and uses the
			// definition order as it stands.
			SubActivityPresentation<SubActivityRolePlayingDubbing> commonStuff = new SubActivityPresentation<SubActivityRolePlayingDubbing>(CreatePresentationData());

			// Compute the Presentation Data
			commonStuff.SubActivity = GetSubActivityData(subActivityIndex);

			// Separators follow the culture rules of each language. Only the first translation
			// language is used, so TranslationLanguages must hold at least one entry.
			commonStuff.SubActivity.LocutionsSeparator = CultureRules.GetSpace(ActivityLanguage);
			commonStuff.SubActivity.LocalizedLocutionsSeparator = CultureRules.GetSpace(TranslationLanguages[0]);

			return commonStuff;
		}

		/// <summary>
		/// This method rebuilds a given subactivity from the activity's definition using the themePresentationData to order locutions, phrases, etc.
		/// </summary>
		/// <param name="subActivityIndex">Index of subactivity in the activity's definition to extract and order.</param>
		/// <param name="presentationData">Presentation data which contains the inverse permutations needed to modify the definition's locutions, phrases, etc, order to get back the user presentation.</param>
		/// <returns>Subactivity modified according to mix permutations passed.</returns>
		public override SubActivityRolePlayingDubbing RebuildSubActivity(int subActivityIndex, PresentationData presentationData)
		{
			// Compute the Presentation Data
			SubActivityRolePlayingDubbing currentSubActivity = GetSubActivityData(subActivityIndex);

			// Nothing was mixed at presentation time, so the definition is returned as is and
			// presentationData is not read.
			return currentSubActivity;
		}

		/// <summary>
		/// Compute the activity data
		/// </summary>
		protected override void ComputeActivityData()
		{
			// Two instructions are filled, one for recording the dubbing and one for watching the
			// dubbed result back.
			FillInstruction(Activity.InstructionDubVideo, "STR_DUBB_CATCHPHRASE", "STR_DUBB_INSTRUCTION", "STR_ACTIVITIES_TIP_Title", "STR_DUBB_TIP");
			FillInstruction(Activity.InstructionWatchDubbedVideo, "STR_LISTEN_MY_DUBB_CATCHPHRASE", "STR_LISTEN_MY_DUBB_INSTRUCTION", "STR_ACTIVITIES_TIP_Title", "STR_DUBB_TIP");

			// Corrects superimposing RecoItems - Bug 79219, 79204
			CorrectSuperimposedPhrases(Activity);
		}

		/// <summary>
		/// Ensures that no RecoItem superimpose another one from another character (playable or not).
		/// Possible to do the reverse(from bottom to up), but playable has the priority, so we start by him.
		/// We only need to shift first and last reco items of Script Paragraphs (although there may be
		/// several reco items for the same phrase, it happens when the phrase is to be displayed on play screen, so
		/// we always look at the last and first ones)
		/// </summary>
		/// <param name="_activity">The activity we are correcting</param>
		private void CorrectSuperimposedPhrases(ActivityRolePlayingDubbing _activity)
		{
			// Find playable character index. '-1' if no character is playable (a mode of the editor)
			int iPlayableCharacter = -1;

			// Only the first playable character is taken. If none is playable, the index stays -1
			// and the paragraph loop below changes nothing.
			for (int i = 0; i < _activity.Characters.Count; i++)
			{
				if (_activity.Characters[i].Playable)
				{
					iPlayableCharacter = i;
					break;
				}
			}

			// Run the script to be courteous with change redundancy
			for (int i = 0; i < _activity.ScriptParagraphs.Count; i++)
			{
				// Run character specified first
				if (_activity.ScriptParagraphs[i].CharacterIndex == iPlayableCharacter)
				{
					// modify begin of reco item, only if begin negative !
					if (i > 0) // It's not the first phrase
					{
						// Every paragraph that is touched must have at least one RecoItem, or
						// these index reads throw.
						ScriptParagraph previousPhraseFromOthers = _activity.ScriptParagraphs[i - 1];
						int         previousPhraseEndingTime     = previousPhraseFromOthers.RecoItems[previousPhraseFromOthers.RecoItems.Count - 1].EndTime;
						RecoItem    firstRecoItemToModify        = _activity.ScriptParagraphs[i].RecoItems[0];

						// The user's recording may not start before the previous paragraph ends.
						// Given a previous end of 1200 and a start of 1000, the start becomes
						// 1200.
						if (previousPhraseEndingTime > firstRecoItemToModify.StartTime)
						{
							// If this moves the start up to the end, the item is left with zero
							// length.
							firstRecoItemToModify.StartTime = previousPhraseEndingTime;
							// Begin = End => JUMP OFF REC
						}
					}

					// modify end of reco item
					if (i < _activity.ScriptParagraphs.Count - 1) // Not the last phrase
					{
						// The next paragraph's start caps where the user's last item may end.
						// Given an end of 3000 and a next start of 2800, the end becomes 2800.
						int      nextPhraseBeginningTime = _activity.ScriptParagraphs[i + 1].RecoItems[0].StartTime;
						RecoItem currentPhraseEnding     = _activity.ScriptParagraphs[i].RecoItems[_activity.ScriptParagraphs[i].RecoItems.Count - 1];
						if (currentPhraseEnding.EndTime > nextPhraseBeginningTime)
						{
							currentPhraseEnding.EndTime = nextPhraseBeginningTime;
							// Begin = End => JUMP OFF REC
						}
					}
				}
			}
		}
	}
}
