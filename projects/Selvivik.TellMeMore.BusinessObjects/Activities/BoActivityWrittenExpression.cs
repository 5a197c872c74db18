using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;

using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Solution;
using Selvivik.TellMeMore.BusinessData.Activities.PresentationsData;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.WrittenExpression;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using Selvivik.LanguageRules;


namespace Selvivik.TellMeMore.BusinessObjects.Activities
{
	/// <summary>
	/// Base for activities graded on one typed answer per sub-activity, compared against the
	/// sub-activity's solution sentences.
	/// </summary>
	public abstract class BoActivityWrittenExpression<TActivityWrittenExpression, TSubActivityWrittenExpression> : BoActivityExercise<TActivityWrittenExpression, TSubActivityWrittenExpression>
		where TActivityWrittenExpression : ActivityWrittenExpression
		where TSubActivityWrittenExpression : SubActivityWrittenExpression
	{
		protected abstract void UpdateGrammarLinksOfSubActivityData(SubActivityWrittenExpression subActivityWrittenExpression);

		protected BoActivityWrittenExpression(SelvivikId activityId,
											  ActivityParameters activityParameters,
											  PresentationActivityBehaviorDictionary presentationActivityBehavior,
											  BusinessActivityBehaviorDictionary businessActivityBehavior,
											  Collection<String> translationLanguages,
											  IActivityReader activityReader)
			: base(activityId, activityParameters, presentationActivityBehavior, businessActivityBehavior, translationLanguages, activityReader)
		{
		}

		/// <summary>
		/// A written production counts as a single item whatever its length, so ItemsDone and
		/// ItemsCorrect are always 0 or 1 here.
		/// </summary>
		protected sealed override int GetNumberOfItemsForSubActivity(int subActivityIndex)
		{
			return 1;
		}

		public override Mistake GetMistake(int subActivityIndex, PresentationData presentationData, UserAnswer userAnswer)
		{
			CheckUserAnswer(userAnswer);

			AnswerWrittenProduction answerWrittenProduction = userAnswer.Answers[0] as AnswerWrittenProduction;
			// The typed text goes through the same CorrectMisTypedText pass as each solution in
			// AnalyzeUserText, so both sides are compared in one form.
			string writtenProduction = CultureRules.CorrectMisTypedText(answerWrittenProduction.WrittenProduction, ActivityLanguage);

			// ItemsDone is set before grading, so a wrong answer still counts as done while
			// ItemsCorrect is left as it was.
			this.ItemsDone = GetNumberOfItemsForSubActivity(subActivityIndex);
			int errorPosition = GetErrorPosition(subActivityIndex, writtenProduction);

			// User answer is correct
			if (errorPosition == -1)
			{
				this.ItemsCorrect = GetNumberOfItemsForSubActivity(subActivityIndex);
				return new Mistake();
			}

			// User answer is not correct
			MistakeWrittenProduction mistakeWrittenProduction = new MistakeWrittenProduction();

			// Add a mistake with a length of one which begins at the position of the first character different
			mistakeWrittenProduction.MistakesPositions.Add(errorPosition);
			// Only the first differing character is marked, always with a length of one, whatever
			// the extent of the error.
			mistakeWrittenProduction.MistakesLengths.Add(1);
			mistakeWrittenProduction.Text = writtenProduction;

			return mistakeWrittenProduction;
		}

		public override CorrectAnswer GetSolution(int subActivityIndex, PresentationData presentationData, UserAnswer userAnswer)
		{
			CheckUserAnswer(userAnswer);

			CorrectAnswer solution = new CorrectAnswer();
			AnswerSentences listSentences = new AnswerSentences();

			AnswerWrittenProduction answerWrittenProduction = userAnswer.Answers[0] as AnswerWrittenProduction;
			string writtenProduction = CultureRules.CorrectMisTypedText(answerWrittenProduction.WrittenProduction, ActivityLanguage);
			TSubActivityWrittenExpression subActivity = GetSubActivityData(subActivityIndex);

			// Grammar links are refreshed before the solution sentence leaves, so it carries its
			// tagged links.
			UpdateGrammarLinksOfSubActivityData(subActivity);

			// The index comes from the same analysis as GetMistake, so the solution shown is the
			// one whose errors were marked.
			Sentence solutionChosen = subActivity.SolutionSentences[GetBestMatchingSolutionText(subActivityIndex, writtenProduction)];
			listSentences.Sentences.Add(solutionChosen);
			solution.Answers.Add(listSentences);

			ItemsDone = GetNumberOfItemsForSubActivity(subActivityIndex);

			return solution;
		}

		public override SubActivityPresentation<TSubActivityWrittenExpression> GetSubActivityPresentation(int subActivityIndex)
		{
			SubActivityPresentation<TSubActivityWrittenExpression> presentation = new SubActivityPresentation<TSubActivityWrittenExpression>(CreatePresentationData());

			presentation.SubActivity = GetSubActivityData(subActivityIndex);
			UpdateGrammarLinksOfSubActivityData(presentation.SubActivity);

			// Solutions are cleared before the data goes to the presentation so the expected text
			// is not sent with the exercise; grading reads GetSubActivityData again instead.
			presentation.SubActivity.SolutionSentences.Clear();

			return presentation;
		}

		public override TSubActivityWrittenExpression RebuildSubActivity(int subActivityIndex, PresentationData presentationData)
		{
			TSubActivityWrittenExpression subActivity = GetSubActivityData(subActivityIndex);

			UpdateGrammarLinksOfSubActivityData(subActivity);

			subActivity.SolutionSentences.Clear();

			return subActivity;
		}

		protected int GetErrorPosition(int subActivityIndex, string writtenProduction)
		{
			return AnalyzeUserText(subActivityIndex, writtenProduction).Value;
		}

		protected int GetBestMatchingSolutionText(int subActivityIndex, string writtenProduction)
		{
			return AnalyzeUserText(subActivityIndex, writtenProduction).Key;
		}

		/// <summary>
		/// Returns (index of the best solution, first error position), with -1 as the position when
		/// the answer matches. With no solution sentences, the non-tolerant path returns index -1
		/// and the tolerant path throws on indexOfBestAnswers[0].
		/// </summary>
		private KeyValuePair<int, int> AnalyzeUserText(int subActivityIndex, string writtenProduction)
		{
			TSubActivityWrittenExpression subActivityWrittenExpression = GetSubActivityData(subActivityIndex);
			Collection<string> solutions = new Collection<string>();

			// Let's see if user answer actually matches any input text
			for (int i = 0; i < subActivityWrittenExpression.SolutionSentences.Count; ++i)
			{
				Sentence sentence = subActivityWrittenExpression.SolutionSentences[i];
				string solution = CultureRules.CorrectMisTypedText(sentence.Transcriptions[TranscriptionType.Default], ActivityLanguage);

				// If yes : no error positions to return
				if (writtenProduction == solution)
				{
					// An exact match after correction wins at once, even before a tolerant
					// comparison is considered.
					return new KeyValuePair<int, int>(i, -1);
				}

				// If no, store corrected text for later use
				solutions.Add(solution);
			}


			// If no, we need to find the input text that looks as the most similar as this one 
			// if there's a tie, use the one whose first error position is the farthest

			Collection<int> indexOfBestAnswers = new Collection<int>();
			int currentBestFirstDifferent = -1;
			// Tolerance defaults to on when the TextCorrectionTolerance behavior is absent; only an explicit
			// zero turns it off.
			bool isTolerantTypo = true;

			if (ExpectedBusinessBehaviors.Contains(BusinessActivityBehaviorType.TextCorrectionTolerance))
			{
				isTolerantTypo = BusinessActivityBehavior[BusinessActivityBehaviorType.TextCorrectionTolerance] != 0;
			}

			for (int i = 0; i < subActivityWrittenExpression.SolutionSentences.Count; ++i)
			{
				string solution = solutions[i];
				int firstDifferentPosition = isTolerantTypo ? CultureRules.GetTolerantFirstDifferencePosition(writtenProduction, solution, ActivityLanguage) : CultureRules.GetFirstDifferencePosition(writtenProduction, solution);

				// If one answer is exactly the same as the input text, we return -1
				if (firstDifferentPosition < 0)
				{
					// A negative position means the comparison found no difference, so this
					// solution is taken as a match.
					return new KeyValuePair<int, int>(i, firstDifferentPosition);
				}

				// If it remains progression, reset the list
				if (firstDifferentPosition > currentBestFirstDifferent)
				{
					// A strictly farther first error starts a new tie list; the check below then
					// adds this index to it.
					indexOfBestAnswers = new Collection<int>();
					currentBestFirstDifferent = firstDifferentPosition;
				}

				// If it is the same progression that the actual one, just complete the list
				if (firstDifferentPosition >= currentBestFirstDifferent)
				{
					indexOfBestAnswers.Add(i);
				}
			}

			// In tolerant mode just return the first solution that matches the most
			if (isTolerantTypo)
			{
				// In tolerant mode a tie goes to the lowest index among the equally good
				// solutions.
				return new KeyValuePair<int, int>(indexOfBestAnswers[0], currentBestFirstDifferent);
			}

			// In intolerant mode solve ties by choosing the solution that matches the furthest text with tolerance among the best solutions
			int bestIndexInCaseOfTies = -1;
			int furthestMatchLength = -1;
			foreach (int indexInSolutions in indexOfBestAnswers)
			{
				string solution = solutions[indexInSolutions];
				// The tie-break uses the tolerant position even in strict mode; on equal tolerant
				// positions the earliest index is kept. The reported error position stays the
				// strict one.
				int matchLength = CultureRules.GetTolerantFirstDifferencePosition(writtenProduction, solution, ActivityLanguage);

				// A negative tolerant position means no difference at all, which beats any match length
				if (matchLength < 0)
				{
					bestIndexInCaseOfTies = indexInSolutions;
					break;
				}

				if (matchLength > furthestMatchLength)
				{
					bestIndexInCaseOfTies = indexInSolutions;
					furthestMatchLength = matchLength;
				}
			}

			return new KeyValuePair<int, int>(bestIndexInCaseOfTies, currentBestFirstDifferent);
		}
	}
}
