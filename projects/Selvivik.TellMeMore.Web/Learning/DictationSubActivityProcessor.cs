/*
 * Handles client callbacks for dictation sub-activities: checking a typed answer and revealing the
 * solution. Each reply is a JSON object with cmd, good, erridx and txt. Both handlers take the
 * text from eventArguments[0] and the sub-activity index from eventArguments[1]. They wrap the
 * text as one written-production answer and run the base class's generic correction for the
 * dictation types. Checking reports either success with the solution HTML or the first mistake
 * position with the mistake text. Revealing always returns the solution, but first marks the
 * sub-activity failed if the text was wrong.
 */
using System;
using System.Globalization;
using Selvivik.TellMeMore.BusinessData;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Solution;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Content.Dictation;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessProcesses.Activities;

using Selvivik.TellMeMore.Web.Common;

using Selvivik.Web;
using Selvivik.Web.WebControls;
using Selvivik.TellMeMore.Controls.WebComponents;

namespace Selvivik.TellMeMore.Web.Learning
{
    [Serializable]
    public class DictationSubActivityProcessor :
        SubActivityCallbackProcessor
    {
        /// <summary>
        /// Values sent as cmd: "c" for a correction reply, "s" when the solution was revealed over
        /// a wrong answer.
        /// </summary>
        private struct CommandType
        {
            public const String Correct = "c";
            public const String Solution = "s";
        }

        private const String INDEX = "erridx";
        private const String IS_GOOD = "good";
        private const string TEXT = "txt";
        private const String CMD = "cmd";
        /// <summary>
        /// erridx value sent when there is no mistake position to report.
        /// </summary>
        private const Int32 DEFAULT_INDEX = -1;

        /// <summary>
        /// Builds a UserAnswer holding exactly one AnswerWrittenProduction with the raw input,
        /// dated with local time.
        /// </summary>
        private UserAnswer GetUserAnswer(String userInput)
        {
            UserAnswer userAnswer = new UserAnswer();
            userAnswer.Answers = new AnswerCollection();
            AnswerWrittenProduction answerSentences = new AnswerWrittenProduction();
            answerSentences.TypeOfAnswer = AnswerType.WrittenProduction;
            answerSentences.WrittenProduction = userInput;
            userAnswer.Answers.Add(answerSentences);
            userAnswer.Date = DateTime.Now;

            return userAnswer;
        }
        private Mistake GetCorrectResult(
            String input,
            Int32 subActivityIndex)
        {
            Mistake mistake =
                CorrectAnswer<BpDictation, ActivityDictation, SubActivityDictation>(GetUserAnswer(input), subActivityIndex);
            return mistake;
        }
        /// <summary>
        /// Reads only the first answer of the solution, cast to AnswerSentences, and renders its
        /// first sentence as HTML using the response's translation language and link setting.
        /// Returns an empty string when that answer has no sentences.
        /// </summary>
        private String GetSolutionResult(
            String input,
            Int32 subActivityIndex)
        {
            CorrectAnswer answer =
                GetSolution<BpDictation, ActivityDictation, SubActivityDictation>(GetUserAnswer(input), subActivityIndex);
            if (((AnswerSentences)answer.Answers[0]).Sentences.Count == 0)
                return "";
            Sentence sentence = ((AnswerSentences)answer.Answers[0]).Sentences[0];
            return LearningUtility.GetSentenceHtml(
                sentence, TranslationLanguage, Response.SetLinks);
        }

        public override void CorrectUserAnswer(
            SubActivityEnvironmentArgument environment,
            String[] eventArguments)
        {
            String input = eventArguments[0];
            // The index text is parsed with the current UI culture; non-numeric text makes
            // Convert.ToInt32 throw FormatException.
            Int32 subActivityIndex = Convert.ToInt32(eventArguments[1], CultureInfo.CurrentUICulture);
            Mistake mistake = GetCorrectResult(
                input,
                subActivityIndex);
            JsonInstanceDictionary jsonDic = new JsonInstanceDictionary();
            jsonDic.AddProperty(CMD, CommandType.Correct);
            // A correct input yields {cmd:"c", good:true, erridx:-1, txt: solution HTML}.
            if (mistake.TypeOfMistake == MistakeType.NoMistake)
            {
                jsonDic.AddProperty(IS_GOOD, true);
                jsonDic.AddProperty(INDEX, DEFAULT_INDEX);
                jsonDic.AddProperty(TEXT, GetSolutionResult(input, subActivityIndex));
            }
            else
            {
                // Any result other than NoMistake is read as MistakeWrittenProduction, and only
                // its first mistake position is sent.
                MistakeWrittenProduction mistakeSentences =
                    mistake as MistakeWrittenProduction;
                jsonDic.AddProperty(IS_GOOD, false);
                jsonDic.AddProperty(INDEX, mistakeSentences.MistakesPositions[0]);
                jsonDic.AddProperty(TEXT, mistakeSentences.Text);
            }
            Response.Result = jsonDic;
        }

        public override void GetSolution(
            SubActivityEnvironmentArgument environment,
            String[] eventArguments)
        {
            String input = eventArguments[0];
            Int32 subActivityIndex = Convert.ToInt32(eventArguments[1], CultureInfo.CurrentUICulture);
            // The input is corrected first so that a wrong answer can be recorded as failed before
            // the solution is shown.
            Mistake mistake = GetCorrectResult(input, subActivityIndex);
            JsonInstanceDictionary jsonDic = new JsonInstanceDictionary();
            if (mistake.TypeOfMistake == MistakeType.NoMistake)
            {
                jsonDic.AddProperty(CMD, CommandType.Correct);
            }
            else
            {
                // Only a wrong answer is marked failed; a correct one keeps its result and gets
                // the correction command.
                SetSubActivityResult(subActivityIndex, false);
                jsonDic.AddProperty(CMD, CommandType.Solution);
            }
            // Both branches send good true, erridx -1 and the solution HTML, so only cmd tells the
            // two cases apart.
            jsonDic.AddProperty(IS_GOOD, true);
            jsonDic.AddProperty(INDEX, DEFAULT_INDEX);
            string text = GetSolutionResult(input, subActivityIndex);
            jsonDic.AddProperty(TEXT, text);
            Response.Result = jsonDic;
        }

        /// <summary>
        /// Forwards the heartbeat to the base generic version for the dictation types.
        /// </summary>
        public override void Heartbeat()
        {
            Heartbeat<BpDictation, ActivityDictation, SubActivityDictation>();
        }
    }
}
