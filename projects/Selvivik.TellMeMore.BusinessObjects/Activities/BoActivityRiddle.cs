/*
 * Runs a riddle exercise in which the learner writes one answer whose letters are hidden.
 * GetSubActivityData loads a sub-activity and attaches the letters the learner may type plus one
 * uppercase flag per solution character. GetSubActivityPresentation and RebuildSubActivity then
 * blank the solution's letters with CleanSolutionSentence. GetMistake and GetSolution call
 * GetSubActivityData again and work from the phonemic transcription it returns, not from the
 * blanked form. Each sub-activity counts as one item, and ItemsDone and ItemsCorrect are only ever
 * set to 1 in this class.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using Selvivik.LanguageRules;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Solution;
using Selvivik.TellMeMore.BusinessData.Activities.PresentationsData;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.Riddle;
using Selvivik.TellMeMore.BusinessExceptions;
using static Selvivik.TellMeMore.Paths;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessObjects.Activities
{
	public class BoActivityRiddle :
		BoActivityExercise<ActivityRiddle, SubActivityRiddle>
	{
		/// <summary>
		/// Registers class-wide settings: written-production answers and behaviours Type1 to Type7.
		/// HandlesNoAnswer is false, and GetMistake has no branch for a missing answer.
		/// </summary>
		static BoActivityRiddle()
			
		{
			TypeOfActivity = ActivityType.Riddle;
			HandlesNoAnswer = false;
			AddExpectedUserAnswerType(AnswerType.WrittenProduction);
			AddExpectedPresentationBehavior(PresentationActivityBehaviorType.Type1);
			AddExpectedPresentationBehavior(PresentationActivityBehaviorType.Type2);
			AddExpectedPresentationBehavior(PresentationActivityBehaviorType.Type3);
			AddExpectedPresentationBehavior(PresentationActivityBehaviorType.Type4);
			AddExpectedPresentationBehavior(PresentationActivityBehaviorType.Type5);
			AddExpectedPresentationBehavior(PresentationActivityBehaviorType.Type6);
			AddExpectedPresentationBehavior(PresentationActivityBehaviorType.Type7);
		}
		public BoActivityRiddle( SelvivikId activityId, 
			ActivityParameters activityParameters, 
			PresentationActivityBehaviorDictionary presentationActivityBehavior, 
			BusinessActivityBehaviorDictionary businessActivityBehavior,
			Collection<string> translationLanguages,
			IActivityReader activityReader )
			:
			base( activityId, activityParameters, presentationActivityBehavior, businessActivityBehavior, translationLanguages, activityReader )
		{
		}

		protected sealed override int GetNumberOfItemsForSubActivity( int subActivityIndex )
		{
			return 1;
		}

		protected override SubActivityRiddle GetSubActivityData(int subActivityIndex)
		{
			SubActivityRiddle subActivityData = base.GetSubActivityData( subActivityIndex );
			// The allowed letters start from the language's standard alphabet. Each keyboard
			// character of the activity is then appended in lower and upper case, using the
			// activity culture.
			subActivityData.LowercaseLetters = CultureRules.GetStandardLowerCaseLetters(ActivityLanguage);
			subActivityData.UppercaseLetters = CultureRules.GetStandardUpperCaseLetters(ActivityLanguage);
			System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo(ActivityLanguage);
			foreach (char character in Activity.KeyboardCharacters.Chars)
			{
				subActivityData.LowercaseLetters += char.ToLower(character, culture);
				subActivityData.UppercaseLetters += char.ToUpper(character, culture);

			}
			// One flag is appended per character of the phonemic solution, in order, and it is
			// true when that character is among the uppercase letters. For example, "Ab c" gives
			// true, false, false, false, as long as the space is not a keyboard character.
			string solution = subActivityData.Solution.Transcriptions[TranscriptionType.phonemic];
			foreach (char solutionChar in solution)
			{
			    if (subActivityData.UppercaseLetters.Contains(solutionChar.ToString()))
			    {
			       subActivityData.IsLetterUppercase.Add(true);
                }
			    else
			    {
			        subActivityData.IsLetterUppercase.Add(false);
			    }
				
			}
			return subActivityData;
		}


		protected override int ComputeChronometerDuration()
		{
			// The duration is a fixed 30, whatever the length of the solution.
			return 30;

		}

		public override Mistake GetMistake(int subActivityIndex, PresentationData presentationData, UserAnswer userAnswer)
		{
			CheckUserAnswer(userAnswer);

			ItemsDone = 1;

			SubActivityRiddle subActivity = GetSubActivityData(subActivityIndex);
			
			// The first answer is cast straight to AnswerWrittenProduction. Because the comparison
			// is position by position, an answer whose length differs from the solution's raises
			// InvalidUserAnswerException.
			string producedAnswer = ((AnswerWrittenProduction)userAnswer.Answers[ 0 ]).WrittenProduction;
			string solutionSentence = subActivity.Solution.Transcriptions[TranscriptionType.phonemic];
			if (producedAnswer.Length != solutionSentence.Length)
			{
				throw new InvalidUserAnswerException(TypeOfActivity, "Invalid UserAnswer length ( found : " + producedAnswer.Length + ", expected : " + solutionSentence.Length + " ). ");
			}
			MistakeWrittenProduction mistakeWrittenProduction = new MistakeWrittenProduction();
			mistakeWrittenProduction.Text = producedAnswer;
			// A position is a one-character mistake only if the learner typed something other than
			// '_' and it differs from the solution. For the solution "cat", the answer "cot" gives
			// position 1 with length 1, while "c_t" gives no positions.
			for (int i = 0; i < solutionSentence.Length; i++)
			{
				if (producedAnswer[i] != '_' && producedAnswer[i] != solutionSentence[i])
				{
					mistakeWrittenProduction.MistakesPositions.Add(i); mistakeWrittenProduction.MistakesLengths.Add(1);
				}
			}
			// Only an exact match sets NoMistake and ItemsCorrect. A partly blank answer such as
			// "c_t" has no mistake positions but keeps the type that MistakeWrittenProduction
			// starts with.
			if (producedAnswer == solutionSentence)
			{
				mistakeWrittenProduction.TypeOfMistake = MistakeType.NoMistake;
				ItemsCorrect = 1;
			}
			return mistakeWrittenProduction;

		}
		/// <summary>
		/// The full solution sentence is returned without CleanSolutionSentence, so its letters are
		/// visible. ItemsCorrect is left unchanged.
		/// </summary>
		public override CorrectAnswer GetSolution(int subActivityIndex, PresentationData presentationData, UserAnswer userAnswer)
		{
			CheckUserAnswer(userAnswer);
			CorrectAnswer correctAnswer = new CorrectAnswer();
			AnswerSentences answer = new AnswerSentences();
			SubActivityRiddle subActivity = GetSubActivityData(subActivityIndex);	
			answer.Sentences.Add(subActivity.Solution);
			correctAnswer.Answers.Add(answer);
			ItemsDone = 1;
			return correctAnswer;
		}

		public override SubActivityPresentation<SubActivityRiddle> GetSubActivityPresentation(int subActivityIndex)
		{
			SubActivityPresentation<SubActivityRiddle> presentation = new SubActivityPresentation<SubActivityRiddle>( CreatePresentationData() );
			presentation.SubActivity = GetSubActivityData( subActivityIndex );
			CleanSolutionSentence( presentation.SubActivity.Solution );
			return presentation;
		}

		/// <summary>
		/// Applies the same blanking as the presentation and ignores presentationData.
		/// </summary>
		public override SubActivityRiddle RebuildSubActivity(int subActivityIndex, PresentationData presentationData)
		{
			SubActivityRiddle subActivity = GetSubActivityData(subActivityIndex);
			CleanSolutionSentence(subActivity.Solution);
			return subActivity;
		}

		protected override void ComputeActivityData()
		{
			FillInstruction(Activity.Instruction, "STR_RIDDLE_CATCHPHRASE", "STR_RIDDLE_INSTRUCTION", null, null);
		}

		/// <summary>
		/// Rewrites the sentence in place so that it hides the answer: the printed transcription,
		/// audio and translation are cleared, and the phonemic text is replaced with '_' for every
		/// letter. A character stays visible only if it is not in the standard alphabet and neither
		/// its upper- nor its lower-case form is a keyboard character. For example, "it's" becomes
		/// "__'_".
		/// </summary>
		protected void CleanSolutionSentence( Sentence sentence )
		{
			sentence.Transcriptions.Remove( TranscriptionType.printed );
			string phonemicTranscription = sentence.Transcriptions[ TranscriptionType.phonemic ];
			string solutionSentence = "";
			sentence.Transcriptions.Remove( TranscriptionType.phonemic );

			string alphabet = CultureRules.GetStandardLowerCaseLetters(ActivityLanguage) + CultureRules.GetStandardUpperCaseLetters(ActivityLanguage);
			System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo(ActivityLanguage);
			for (int letterIndex = 0; letterIndex < phonemicTranscription.Length; letterIndex++)
			{
				char upperLetter = char.ToUpper(phonemicTranscription[letterIndex], culture);
				char lowerLetter = char.ToLower(phonemicTranscription[letterIndex], culture);
				if ((alphabet.IndexOf(phonemicTranscription[letterIndex]) == -1) &&
					(Activity.KeyboardCharacters.Chars.IndexOf(upperLetter) == -1) &&
					(Activity.KeyboardCharacters.Chars.IndexOf(lowerLetter) == -1))
				{
					solutionSentence += phonemicTranscription[letterIndex];
				}
				else
				{
					solutionSentence += _blankChar;
				}
			}
			sentence.Transcriptions.Add( TranscriptionType.phonemic, solutionSentence );
			sentence.Audio = null;
			sentence.Translation = String.Empty;
		}

		const char _blankChar = '_';
	}
}
