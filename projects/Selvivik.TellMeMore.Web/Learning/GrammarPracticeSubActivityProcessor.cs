/*
 * Answers the two grammar practice callbacks. Each one reads a sub-activity index and the user's
 * input from the event arguments, wraps the input as a written-production UserAnswer, and asks the
 * base CorrectAnswer for a Mistake. The reply is a JSON dictionary with the mistake text, the
 * solution sentence as HTML and a right/wrong flag. CorrectUserAnswer also reports where the first
 * mistake is. GetSolution returns the solution whether the answer is right or wrong, and records a
 * failed result when it is wrong. Heartbeat forwards to the generic base update with the grammar
 * practice types.
 */
using System;
using System.Globalization;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes;
using Selvivik.TellMeMore.BusinessData.Content.Practice;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.BusinessData.Content.GrammarPractice;
using Selvivik.TellMeMore.BusinessProcesses.Activities;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Solution;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.Web;
using Selvivik.Web.WebControls;

namespace Selvivik.TellMeMore.Web.Learning
{
	/// <summary>
	/// Processor for GrammarPracticeSubActivityControl.
	/// </summary>
	[Serializable()]
	public class GrammarPracticeSubActivityProcessor : SubActivityCallbackProcessor
	{
		#region constants

		private const string USER_ANSWER_CLEAN_REGEX = @"[\s]+";
		
		/// <summary>
		/// These JSON property names must match what the client script reads from the callback
		/// result.
		/// </summary>
		private const string JsonMistackIndexPropertyName = "index";
		private const string JsonMistackLengthPropertyName = "length";
		private const string JsonSolutiongIsRightPropertyName = "userAnswerIsRight";
		private const string JsonSolutiongTextPropertyName = "text";
		private const string JsonMistakenTextPropertyName = "mistakenText";

		/// <summary>
		/// Every reported mistake is one character long, whatever the error is.
		/// </summary>
		private const int MistakeDefaultLength = 1;

		#endregion

		#region private methods

		/// <summary>
		/// GetUserAnswer
		/// </summary>
		/// <param name="userInput"></param>
		/// <returns></returns>
        private UserAnswer GetUserAnswer(string userInput)
        {
            // The answer holds a single WrittenProduction entry with the raw input, stamped with
            // the server's local time.
            UserAnswer userAnswer = new UserAnswer();
            userAnswer.Answers = new AnswerCollection();
            AnswerWrittenProduction answerWrittenProduction = new AnswerWrittenProduction();
            answerWrittenProduction.TypeOfAnswer = AnswerType.WrittenProduction;
            answerWrittenProduction.WrittenProduction = userInput;
            userAnswer.Answers.Add(answerWrittenProduction);
            userAnswer.Date = System.DateTime.Now;
            return userAnswer;
        }

		/// <summary>
		/// GetMistake
		/// </summary>
		/// <param name="userInput"></param>
		/// <param name="subActivityDataIndex"></param>
		/// <returns></returns>
		private Mistake GetMistake(string userInput, int subActivityDataIndex)
		{
            // A new UserAnswer is built on every call, so no state from an earlier attempt is
            // carried over.
            UserAnswer userAnswer = GetUserAnswer(userInput);
			// The type arguments choose the grammar practice process, activity and sub-activity.
			// The index chooses which sub-activity data item the answer is checked against.
			return base.CorrectAnswer<BpGrammarPractice, ActivityGrammarPractice, SubActivityGrammarPractice>(userAnswer, subActivityDataIndex);
		}

		#endregion

		#region Auxiliar methods

		/// <summary>
		/// This method is called after a callback and it takes care of updating the procedure data in the server.
		/// </summary>
		public override void Heartbeat()
		{
            base.Heartbeat<BpGrammarPractice, ActivityGrammarPractice, SubActivityGrammarPractice>();
		}

		#endregion

		#region Callback Manager

		/// <summary>
		/// Get and returns the user answer's mistakes,if has not mistake return the correct answer.
		/// </summary>
		/// <param name="environment"></param>
		/// <param name="eventArguments">input event argument and the index in subactivtcontrol</param>
		public override void CorrectUserAnswer(SubActivityEnvironmentArgument environment, string[] eventArguments)
		{
            // eventArguments[0] must be an integer index and eventArguments[1] the user's text. A
            // non-numeric index throws FormatException, and fewer than two arguments throws
            // IndexOutOfRangeException.
            int subActivityDataIndex = Convert.ToInt32(eventArguments[0], CultureInfo.CurrentUICulture);
            string userInput = eventArguments[1];
			Mistake mistake = GetMistake(eventArguments[1], Convert.ToInt32(eventArguments[0], CultureInfo.CurrentUICulture));
			
			string mistakeMessage =  string.Empty;
			bool correctIsRight = true;
			string solutionText =  string.Empty;
			
			JsonInstanceDictionary jsonInstanceDictionary = new JsonInstanceDictionary();
			// MistakeType.None means the answer was accepted. Any other type is treated as a wrong
			// answer.
			if (mistake.TypeOfMistake != MistakeType.None)
			{
				correctIsRight = false;
				// This cast throws InvalidCastException if the base returns a different Mistake
				// subtype.
				MistakeWrittenProduction mistakeWrittenProduction = (MistakeWrittenProduction)mistake;
				mistakeMessage = mistakeWrittenProduction.Text;
				
				// Only the first mistake position is sent. If MistakesPositions is {4, 9}, the
				// client gets index 4 and length 1.
				jsonInstanceDictionary.AddProperty(GrammarPracticeSubActivityProcessor.JsonMistackIndexPropertyName,mistakeWrittenProduction.MistakesPositions[0] );
				jsonInstanceDictionary.AddProperty(GrammarPracticeSubActivityProcessor.JsonMistackLengthPropertyName,MistakeDefaultLength);
			}
			else
			{	
                // For a right answer, the solution is fetched and the first sentence of the first
                // answer is cast to AnswerSentences and rendered as HTML with links.
                CorrectAnswer correctAnswer = base.GetSolution<BpGrammarPractice, ActivityGrammarPractice, SubActivityGrammarPractice>(GetUserAnswer(userInput), subActivityDataIndex);
                Sentence sentence = ((AnswerSentences)correctAnswer.Answers[0]).Sentences[0];
                solutionText = LearningUtility.GetSentenceHtml(sentence, environment.TranslationLanguage, 
                    new SetLinksMethod(base.Response.SetLinks));
			}
			
			// These three keys are always present, while index and length appear only when there
			// is a mistake, so the client must check userAnswerIsRight first.
			jsonInstanceDictionary.AddProperty(GrammarPracticeSubActivityProcessor.JsonMistakenTextPropertyName,mistakeMessage);
			jsonInstanceDictionary.AddProperty(GrammarPracticeSubActivityProcessor.JsonSolutiongTextPropertyName,solutionText);
			jsonInstanceDictionary.AddProperty(GrammarPracticeSubActivityProcessor.JsonSolutiongIsRightPropertyName,correctIsRight);
			
			this.Response.Result = jsonInstanceDictionary;
		}

		/// <summary>
		/// Get and returns the solution of the grammarPractice.
		/// </summary>
		/// <param name="environment"></param>
		/// <param name="eventArguments">input event argument and the index in subactivtcontrol</param>
		public override void GetSolution(SubActivityEnvironmentArgument environment, string[] eventArguments)
		{
            // Uses the same argument layout as CorrectUserAnswer: the index first, then the input.
            int subActivityDataIndex = Convert.ToInt32(eventArguments[0], CultureInfo.CurrentUICulture);
			
            string userInput = eventArguments[1];
			Mistake mistake = GetMistake(userInput, subActivityDataIndex);
			
			string mistakeMessage =  string.Empty;
			bool correctIsRight = true;
			string solutionText = string.Empty;

			JsonInstanceDictionary jsonInstanceDictionary = new JsonInstanceDictionary();
			if (mistake.TypeOfMistake != MistakeType.None)
			{
				correctIsRight = false;
                // A wrong answer still gets the solution sentence, so the client can show it next
                // to the mistake text.
                CorrectAnswer correctAnswer = base.GetSolution<BpGrammarPractice, ActivityGrammarPractice, SubActivityGrammarPractice>(GetUserAnswer(userInput), subActivityDataIndex);
                Sentence sentence = ((AnswerSentences)correctAnswer.Answers[0]).Sentences[0];

                // Only the wrong branch records a result, marking this index as failed. A right
                // answer records nothing here.
                base.SetSubActivityResult(subActivityDataIndex, false);
				MistakeWrittenProduction mistakeWrittenProduction = (MistakeWrittenProduction)mistake;
				mistakeMessage = mistakeWrittenProduction.Text;

                solutionText = LearningUtility.GetSentenceHtml(sentence, environment.TranslationLanguage,
                    new SetLinksMethod(base.Response.SetLinks));
			}
			else
			{
                // A right answer returns the solution HTML with an empty mistake message and the
                // flag left true.
                CorrectAnswer correctAnswer = base.GetSolution<BpGrammarPractice, ActivityGrammarPractice, SubActivityGrammarPractice>(GetUserAnswer(userInput), subActivityDataIndex);
                Sentence sentence = ((AnswerSentences)correctAnswer.Answers[0]).Sentences[0];
                solutionText = LearningUtility.GetSentenceHtml(sentence, environment.TranslationLanguage,
                    new SetLinksMethod(base.Response.SetLinks));
			}
			
			// Unlike CorrectUserAnswer, this reply never has index or length keys.
			jsonInstanceDictionary.AddProperty(GrammarPracticeSubActivityProcessor.JsonSolutiongIsRightPropertyName,correctIsRight);
			jsonInstanceDictionary.AddProperty(GrammarPracticeSubActivityProcessor.JsonSolutiongTextPropertyName,solutionText);
			jsonInstanceDictionary.AddProperty(GrammarPracticeSubActivityProcessor.JsonMistakenTextPropertyName,mistakeMessage);

			this.Response.Result = jsonInstanceDictionary;
		}
		#endregion
	}
}
