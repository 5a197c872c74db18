/*
 * Runs a multiple-choice question activity in which each sub-activity's answers are shuffled for
 * display and the shuffle is kept as presentation data. GetSubActivityPresentation loads a
 * sub-activity, builds the mix with ChooseAndShuffle, stores it, reorders the answers and remaps
 * the correct indexes, then clears those indexes before returning. GetMistake and GetSolution take
 * that same presentation data back and call RebuildSubActivity, which reapplies the stored mix to
 * the sub-activity data fetched again. This makes the user's indexes, which are display positions,
 * comparable with the remapped correct indexes. Each sub-activity counts as one item.
 */
using System;
using System.Collections.ObjectModel;
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes;
using Selvivik.TellMeMore.BusinessData.Activities.PresentationsData;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.Question;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Solution;

namespace Selvivik.TellMeMore.BusinessObjects.Activities
{
	/// <summary>
	/// Activity Questionnaire
	/// </summary>
	public class BoActivityQuestion : BoActivityExercise<ActivityQuestion, SubActivityQuestion>
	{
		static BoActivityQuestion()
		{
			TypeOfActivity = ActivityType.Question;

			HandlesNoAnswer = false;

			//	For the user, the activity expect the answer to be of this type
			AddExpectedUserAnswerType(AnswerType.Indexes);

			//	Every BoActivity must implement at least this behavior
			AddExpectedPresentationBehavior(PresentationActivityBehaviorType.SimpleDisplayData);
			AddExpectedPresentationBehavior(PresentationActivityBehaviorType.SimpleInteractionData);
		    AddExpectedPresentationBehavior(PresentationActivityBehaviorType.SimpleInteractionKeyboard);
			AddExpectedPresentationBehavior(PresentationActivityBehaviorType.SimpleInteractionMouse);
			AddExpectedPresentationBehavior(PresentationActivityBehaviorType.ProgressionDisplay);

			//	Presentation Behavior corresponding to the BO features
			AddExpectedPresentationBehavior(PresentationActivityBehaviorType.ChronometerDisplay);
			AddExpectedPresentationBehavior(PresentationActivityBehaviorType.SignalOnVoiceActivity);
			AddExpectedPresentationBehavior(PresentationActivityBehaviorType.StopSignalOnVoiceActivity);
		}

		public BoActivityQuestion(SelvivikId activityId,
			ActivityParameters activityParameters,
			PresentationActivityBehaviorDictionary presentationActivityBehavior,
			BusinessActivityBehaviorDictionary businessActivityBehavior,
			Collection<string> translationLanguages,
			IActivityReader activityReader)
		 : base(activityId, activityParameters, presentationActivityBehavior, businessActivityBehavior, translationLanguages, activityReader)
		{
		}

		#region Presentation manipulation

		/// <summary>
		/// Reorder the answers of a sub activity according to the presentation data and recompute its correct answers
		/// </summary>
		/// <param name="subActivity"></param>
		/// <param name="presentationData"></param>
		protected void BuildSubActivityWithPresentationData(SubActivityQuestion subActivity, PresentationData presentationData)
		{
			//
			//	Deduce the new indexes of the displayed answers + update the subactivity
			//
			MixCollectionIndexes mixCollectionIndexes = (MixCollectionIndexes)presentationData;

			// Reorders Answers in place. The loop below treats mix item i as the original index of
			// the answer now shown at position i.
			CollectionMixer<Collection<Sentence>>.ReorderCollectionAccordingToMix(subActivity.Answers, mixCollectionIndexes.Items);

			//
			//	Recopute the indexes of correct answers
			//
			Collection<int> correctAnswerIndexes = subActivity.CorrectAnswerIndexes;
			// Keeps the old collection in a local first, because it is still read while the new
			// one is filled. Example: original correct {0} with mix items [2,0,1] gives new
			// correct {1}, since the answer shown at position 1 was originally index 0.
			subActivity.CorrectAnswerIndexes = new Collection<int>();
			for (int i = 0; i < mixCollectionIndexes.Items.Count; i++)
			{
				if (correctAnswerIndexes.Contains(mixCollectionIndexes.Items[i]))
				{
					subActivity.CorrectAnswerIndexes.Add(i);
				}
			}

			//
			//	Fill the number of correct answers required if there is any
			//
			subActivity.MaximumCorrectAnswers = subActivity.CorrectAnswerIndexes.Count;
		}
		#endregion

		/// <summary>
		/// The indexes are display positions, checked against Answers.Count. A bad index throws
		/// before ItemsDone or ItemsCorrect change.
		/// </summary>
		protected Mistake GetMistake(int subActivityIndex, PresentationData presentationData, AnswerIndexes answerIndexes)
		{
			SubActivityQuestion subActivity = RebuildSubActivity(subActivityIndex, presentationData);

			//	check whether there is no bad indexes...
			foreach(int currentIndex in answerIndexes.Indexes)
			{
				if( currentIndex < 0 || 
					currentIndex >= subActivity.Answers.Count )
				{
					throw new InvalidUserAnswerException(TypeOfActivity, 
						string.Format(System.Globalization.NumberFormatInfo.InvariantInfo,"AnswerIndex.Index is out of range. Received: {0}, expected:0..{1}",
						currentIndex, (subActivity.Answers.Count - 1)) );
				}
			}

			//	The sub-activity is over
			ItemsDone = GetNumberOfItemsForSubActivity(subActivityIndex);

			MistakeChoices badAnswers = new MistakeChoices();
			//	Build mistsake indexes
			foreach( int currentIndex in answerIndexes.Indexes)
			{
				// Sorts each received index into good or wrong by membership in the remapped
				// correct indexes.
				if(subActivity.CorrectAnswerIndexes.Contains(currentIndex))
				{
					badAnswers.GoodIndexes.Add(currentIndex);
				}
				else
				{
					badAnswers.WrongIndexes.Add(currentIndex);
				}
			}

			Mistake mistake = null;
			//Compare CorrectAnswerIndexes with goodIndexes
			if (badAnswers.GoodIndexes.Count == subActivity.CorrectAnswerIndexes.Count && badAnswers.WrongIndexes.Count == 0)
			{
				mistake = new Mistake();
				mistake.TypeOfMistake = MistakeType.NoMistake;
				
				// Equals 1, because every sub-activity counts as one item.
				ItemsCorrect = GetNumberOfItemsForSubActivity(subActivityIndex);
			}
			else
			{
				// MistakeChoices is assigned as the Mistake, so the caller gets both the good and
				// the wrong index lists.
				mistake = badAnswers;

				ItemsCorrect = 0;
			}

			return mistake;
		}

		/// <summary>
		/// Get the number of items per sub activity.
		/// </summary>
		protected sealed override int GetNumberOfItemsForSubActivity(int subActivityIndex)
		{
			// With one item per sub-activity, ItemsDone and ItemsCorrect end up as 0 or 1.
			return 1;
		}

		/// <summary>
		/// How much time need to be predicted for a sub activity
		/// </summary>
		/// <returns>Duration in second</returns>
		protected override int ComputeChronometerDuration()
		{
			//	15 seconds for each question
			return 15;
		}

        /// <summary>
        /// Fills the instruction part of a <paramref name="subActivityQuestion"/>.
        /// </summary>
        /// <param name="subActivityQuestion">Sub activity to set the instruction.</param>
        protected void FillInstruction(SubActivityQuestion subActivityQuestion)
        {
            // Chooses the checkbox instruction key when EnableMultipleAnswers is set and the radio
            // button key otherwise. The catchphrase key is the same in both cases.
            FillInstruction(subActivityQuestion.Instruction,
                "STR_QUESTIONNAIRE_CATCHPHRASE",
                subActivityQuestion.EnableMultipleAnswers ? "STR_QUESTIONNAIRE_INSTRUCTION_checkbox" : "STR_QUESTIONNAIRE_INSTRUCTION_radiobutton",
                null,
                null);
        }

		/// <summary>
		/// The answer is checked first. A missing answer returns a NoAnswer mistake before the
		/// sub-activity is rebuilt, so ItemsDone and ItemsCorrect stay untouched in that case. Only
		/// the first entry of Answers is read.
		/// </summary>
		public override Mistake GetMistake(int subActivityIndex, PresentationData presentationData, UserAnswer userAnswer)
		{
			CheckUserAnswer(userAnswer);

			Mistake mistake;
			if (UserDidNotAnswer(userAnswer))
			{
				mistake = new Mistake() { TypeOfMistake = MistakeType.NoAnswer };
				return mistake;
			}

			//	Question activity only accept a single answer
			AnswerIndexes answerIndexes = userAnswer.Answers[0] as AnswerIndexes;

			return GetMistake(subActivityIndex, presentationData, answerIndexes);
		}

		/// <summary>
		/// The solution is built from the rebuilt sub-activity, so its indexes are display
		/// positions matching what the user saw. This sets ItemsDone but not ItemsCorrect, and the
		/// user answer is only validated.
		/// </summary>
		public override CorrectAnswer GetSolution(int subActivityIndex, PresentationData presentationData, UserAnswer userAnswer)
		{
			CheckUserAnswer(userAnswer);

			SubActivityQuestion subActivity = RebuildSubActivity(subActivityIndex, presentationData);

			CorrectAnswer correctAnswer = new CorrectAnswer();
			// Indexes is set to the sub-activity's own collection, not a copy made here.
			AnswerIndexes answerIndexes = new AnswerIndexes() {TypeOfAnswer = AnswerType.AnswerIndexes, Indexes = subActivity.CorrectAnswerIndexes};

			correctAnswer.Answers.Add(answerIndexes);

			//	The sub-activity is over
			ItemsDone = GetNumberOfItemsForSubActivity(subActivityIndex);

			return correctAnswer;
		}

		public override SubActivityPresentation<SubActivityQuestion> GetSubActivityPresentation(int subActivityIndex)
		{
			SubActivityPresentation<SubActivityQuestion> subActivityPresentation = new SubActivityPresentation<SubActivityQuestion>(CreatePresentationData());
			subActivityPresentation.SubActivity = GetSubActivityData(subActivityIndex);

			FillInstruction(subActivityPresentation.SubActivity);

			// Checked before shuffling: content with no correct answer throws
			// InvalidContentException.
			if (subActivityPresentation.SubActivity.CorrectAnswerIndexes.Count == 0)
			{
				throw new InvalidContentException(TypeOfActivity, "No correct answer found");
			}

			// Gets the correct indexes, the answers, the number of correct answers and the number
			// of other answers. Example: 4 answers with 1 correct gives counts 1 and 3.
			MixCollectionIndexes mixCollectionIndexes = new MixCollectionIndexes(
				CollectionMixer<Collection<Sentence>>.ChooseAndShuffle(subActivityPresentation.SubActivity.CorrectAnswerIndexes, subActivityPresentation.SubActivity.Answers,
				subActivityPresentation.SubActivity.CorrectAnswerIndexes.Count, subActivityPresentation.SubActivity.Answers.Count - subActivityPresentation.SubActivity.CorrectAnswerIndexes.Count));

			// Stores the mix in the presentation data returned to the caller, which must hand it
			// back to GetMistake, GetSolution or RebuildSubActivity.
			subActivityPresentation.UpdatePresentationData(mixCollectionIndexes);

			BuildSubActivityWithPresentationData(subActivityPresentation.SubActivity, subActivityPresentation.PresentationData);

			// Cleared only after remapping, so the returned sub-activity carries no correct
			// indexes. They are recomputed later by RebuildSubActivity.
			subActivityPresentation.SubActivity.CorrectAnswerIndexes.Clear();

			return subActivityPresentation;
		}

		/// <summary>
		/// The presentation data must be the MixCollectionIndexes produced for this same index; any
		/// other type fails at the explicit cast in BuildSubActivityWithPresentationData. The
		/// instruction is refilled on each rebuild, in the same way GetSubActivityPresentation
		/// fills it.
		/// </summary>
		public override SubActivityQuestion RebuildSubActivity(int subActivityIndex, PresentationData presentationData)
		{
			SubActivityQuestion subActivity = GetSubActivityData(subActivityIndex);

			FillInstruction(subActivity);

			BuildSubActivityWithPresentationData(subActivity, presentationData);

			return subActivity;
		}

		/// <summary>
		/// Left empty because question instructions are filled per sub-activity by FillInstruction,
		/// not at activity level.
		/// </summary>
		protected override void ComputeActivityData()
		{
		}
	}
}
