/*
 * Checks and reveals answers for a crosswords-translation sub activity on client callbacks.
 * eventArguments[0] carries the sub activity index. eventArguments[1] holds one entry per word
 * separated by "!%%-@@-%%!", and each entry is split into letter cells by "!--@@%%--!".
 * GetUserAnswer glues an entry's cells into one written-production answer. GetMistake or GetAnswer
 * then pass that answer to the base class's generic correction, and GetAnswer also records whether
 * the word was right. CorrectUserAnswer and GetSolution rebuild the entries and return them as
 * JSON, with per-letter sentence HTML under HelpOnWords.
 */
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Solution;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.CrosswordsTranslation;
using Selvivik.TellMeMore.BusinessProcesses.Activities;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.Web.Learning;
using System;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using Selvivik.Web;
using SelvivikWebControls = Selvivik.Web.WebControls;
using System.Globalization;

namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// CrosswordsTranslation sub activity processor.
    /// </summary>
    [Serializable]
    public class CrosswordsTranslationSubActivityProcessor : SubActivityCallbackProcessor
    {
        #region Private methods

        #region Common method

        /// <summary>
        /// Turns one entry into a UserAnswer. The entry is split into cells, empty cells become a
        /// space, and the cells are joined with no separator. For example, "a!--@@%%--!!--@@%%--!c"
        /// splits into "a", "" and "c" and becomes "a c", so a blank cell keeps its place in the
        /// string. An empty entry becomes a single space.
        /// </summary>
        private UserAnswer GetUserAnswer(string userInput)
        {
            //We need to replace the empty characters with a space.
            string[] words = System.Text.RegularExpressions.Regex.Split(userInput, "!--@@%%--!", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            for (int wordIndex = 0; wordIndex < words.Length; wordIndex++)
            {
                if (string.IsNullOrEmpty(words[wordIndex]))
                {
                    words[wordIndex] = Convert.ToString(' ', CultureInfo.InvariantCulture);
                }
            }
            string answerStr = string.Join(string.Empty, words);
            AnswerWrittenProduction answerWrittenProduction = new AnswerWrittenProduction();
            answerWrittenProduction.TypeOfAnswer = AnswerType.WrittenProduction;
            answerWrittenProduction.WrittenProduction = answerStr;
            UserAnswer userAnswer = new UserAnswer();
            userAnswer.Answers.Add(answerWrittenProduction);
            // The answer is stamped with the server's local time at the moment of the check.
            userAnswer.Date = DateTime.Now;
            return userAnswer;
        }

        /// <summary>
        /// Corrects an entry against the data at subActivityDataIndex and returns the mistake as
        /// is. Unlike GetAnswer, it does not call SetSubActivityResult.
        /// </summary>
        private Mistake GetMistake(string userInput, int subActivityDataIndex)
        {
            UserAnswer userAnswer = GetUserAnswer(userInput);
            return this.CorrectAnswer<BpCrosswordsTranslation, ActivityCrosswordsTranslation, SubActivityCrosswordsTranslation>(userAnswer, subActivityDataIndex);
        }
        /// <summary>
        /// Create a correct answer.
        /// the sub activity result is set.
        /// </summary>
        /// <param name="userInput">The user input answer.</param>
        /// <returns>The correct answer.</returns>
        private CorrectAnswer GetAnswer(string userInput, int subActivityDataIndex)
        {
            // The entry is corrected first only to decide the result. The word counts as wrong
            // when the mistake is a written-production mistake with at least one position. It
            // counts as right in every other case, including a null positions list or a mistake of
            // another type. The method returns the base class solution for the same answer, not
            // the mistake.
            UserAnswer userAnswer = GetUserAnswer(userInput);

            MistakeWrittenProduction mistake = this.CorrectAnswer<BpCrosswordsTranslation, ActivityCrosswordsTranslation, SubActivityCrosswordsTranslation>(userAnswer, subActivityDataIndex) as MistakeWrittenProduction;
            if (mistake != null && mistake.MistakesPositions != null && mistake.MistakesPositions.Count > 0)
            {
                this.SetSubActivityResult(subActivityDataIndex, false);
            }
            else
            {
                this.SetSubActivityResult(subActivityDataIndex, true);
            }
            
            return this.GetSolution<BpCrosswordsTranslation, ActivityCrosswordsTranslation, SubActivityCrosswordsTranslation>(userAnswer, subActivityDataIndex);
        }
       
        #endregion

        public override void Heartbeat()
        {
            // Delegates the keep-alive to the generic base method, using this activity's business
            // process and data types.
            this.Heartbeat<BpCrosswordsTranslation, ActivityCrosswordsTranslation, SubActivityCrosswordsTranslation>();
        }

        #endregion

        /// <summary>
        /// JSON property names of the callback result. Rebuilt entries go under "Positions", the
        /// echoed index under "subActivityIndex" and the letter HTML under "HelpOnWords".
        /// </summary>
        private const string JsonMistackesPositionsPropertyName = "Positions";
        private const string JsonSubActivityIndexPropertyName = "subActivityIndex";
        private const string JsonHelpOnWordPropertyName = "HelpOnWords";

        // METHODS: (Private / Protected / Public)

        public override void CorrectUserAnswer(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
            // Handles event arguments
            int currentSubActivityIndex = int.Parse(eventArguments[0], System.Globalization.CultureInfo.CurrentUICulture);

            // Each entry is checked against the data at its own position in args, so the entry
            // order must match the sub activity data order. The index sent in eventArguments[0] is
            // only echoed back.
            string[] args = System.Text.RegularExpressions.Regex.Split(eventArguments[1], "!%%-@@-%%!", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            string param1 = null;
            string param2 = null;
            string translation;
            // One slot per entry. A slot left null joins as an empty string further down.
            string[] helpedWords = new string[args.Length];
            for (int argsCounter = 0; argsCounter < args.Length; argsCounter++)
            {
                string[] words = System.Text.RegularExpressions.Regex.Split(args[argsCounter], "!--@@%%--!", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                Mistake mistakesList = this.GetMistake(args[argsCounter], argsCounter);
                string[] sentenceHtml = new string[words.Length];
                // For a wrong word, each mistaken cell is replaced by its own index as text. For
                // example, mistakes at 0 and 3 turn "c!--@@%%--!a!--@@%%--!t!--@@%%--!s" into
                // "0!--@@%%--!a!--@@%%--!t!--@@%%--!3". The word's HTML slot stays a run of empty
                // pieces joined by "~".
                if (mistakesList.TypeOfMistake == MistakeType.WrittenProduction)
                {
                    System.Collections.ObjectModel.Collection<int> word = ((MistakeWrittenProduction)mistakesList).MistakesPositions;
                    foreach (int position in word)
                    {
                        words[position] = position.ToString();
                    }
                }
                else if (mistakesList.TypeOfMistake == MistakeType.None)
                {
                    // For a correct word, the result is set here and set again inside GetAnswer,
                    // which then returns the solution used for the letters.
                    this.SetSubActivityResult(argsCounter, true);
                    CorrectAnswer answer = this.GetAnswer(args[argsCounter], argsCounter);
                    Selvivik.TellMeMore.BusinessData.Activities.UserAnswers.Answer result = answer.Answers[0];
                    // Only a Sentence solution is expanded. Any other answer type sends the cells
                    // back unchanged with empty HTML pieces.
                    if (result.TypeOfAnswer == AnswerType.Sentence)
                    {
                        translation = ((AnswerSentences)result).Sentences[0].Transcriptions[TranscriptionType.Normal];

                        string html = Selvivik.TellMeMore.Web.Common.LearningUtility.GetSentenceHtml(((AnswerSentences)result).Sentences[0], environment.TranslationLanguage, this.Response.SetLinks);

                        // The sentence HTML is taken to end with the translation followed by a
                        // seven-character closing tag. Cutting translation.Length + 7 characters
                        // leaves the opening markup. Each letter is appended to that markup
                        // followed by "</span>", so for "cat" each of c, a and t becomes htmlStart
                        // + letter + "</span>".
                        string htmlStart = html.Substring(0, html.Length - translation.Length - 7);
                        char[] wordParts = translation.ToCharArray();
                        for (int wordPtsCounter = 0; wordPtsCounter < wordParts.Length; wordPtsCounter++)
                        {
                            // Each letter of the translation overwrites the cell at the same
                            // index, so the entry needs at least as many cells as the translation
                            // has characters.
                            words[wordPtsCounter] = wordParts[wordPtsCounter].ToString();
                            sentenceHtml[wordPtsCounter] = htmlStart + wordParts[wordPtsCounter] + "</span>";
                        }
                    }
                }
                args[argsCounter] = string.Join("!--@@%%--!", words);
                // A word's letter HTML is joined with "~". All the words' HTML is then joined with
                // "@", and the entries with the entry separator, in the same order as they
                // arrived.
                helpedWords[argsCounter] = string.Join("~", sentenceHtml);
            }
            param2 = string.Join("@", helpedWords);
            param1 = string.Join("!%%-@@-%%!", args);

            SelvivikWebControls.JsonInstanceDictionary jsonResult = new SelvivikWebControls.JsonInstanceDictionary();
            // The index is echoed as the text received, not as the parsed number.
            jsonResult.AddProperty(JsonSubActivityIndexPropertyName, eventArguments[0]);
            jsonResult.AddProperty(JsonMistackesPositionsPropertyName, param1);
            jsonResult.AddProperty(JsonHelpOnWordPropertyName, param2);
            this.Response.Result = jsonResult;
        }
        #region Commands

        /// <summary>
        ///  See the ControlScript base class definition.
        /// </summary>
        public override void GetSolution(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
            // An index of -1 asks for the whole grid. Any other value reveals one word, which is
            // read from the first entry only and checked against the data at that index.
            int currentSubActivityIndex = int.Parse(eventArguments[0], System.Globalization.CultureInfo.CurrentUICulture);
            string[] args = System.Text.RegularExpressions.Regex.Split(eventArguments[1], "!%%-@@-%%!", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            string[] helpedWords = new string[args.Length];
       
            string param1 = null;
            string param2 = null;
            string translation;

            if (currentSubActivityIndex != -1)
            {
                string[] words = System.Text.RegularExpressions.Regex.Split(args[0], "!--@@%%--!", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                string[] sentenceHtml = new string[words.Length];
                // GetAnswer records the word's result before the solution is built, so revealing a
                // word also marks it right or wrong according to what the user has typed.
                CorrectAnswer answer = this.GetAnswer(args[0], currentSubActivityIndex);
                Selvivik.TellMeMore.BusinessData.Activities.UserAnswers.Answer result = answer.Answers[0];
                if (result.TypeOfAnswer == AnswerType.Sentence)
                {
                    translation = ((AnswerSentences)result).Sentences[0].Transcriptions[TranscriptionType.Normal];

                    string html = Selvivik.TellMeMore.Web.Common.LearningUtility.GetSentenceHtml(((AnswerSentences)result).Sentences[0], environment.TranslationLanguage, this.Response.SetLinks);

                    string htmlStart = html.Substring(0, html.Length - translation.Length - 7);
                    char[] wordParts = translation.ToCharArray();
                    for (int wordPtsCounter = 0; wordPtsCounter < wordParts.Length; wordPtsCounter++)
                    {
                        words[wordPtsCounter] = wordParts[wordPtsCounter].ToString();
                        sentenceHtml[wordPtsCounter] = htmlStart + wordParts[wordPtsCounter] + "</span>";
                    }
                }
                
                // Only the first entry is replaced. Other entries go back unchanged, and their
                // HTML slots stay empty.
                args[0] = string.Join("!--@@%%--!", words);
                helpedWords[0] = string.Join("~", sentenceHtml);

            }
            else // get all solutions
            {
                // For the whole grid, each entry is solved against the data at its own position,
                // as in CorrectUserAnswer.
                for (int argsCounter = 0; argsCounter < args.Length; argsCounter++)
                {
                    string[] words = System.Text.RegularExpressions.Regex.Split(args[argsCounter], "!--@@%%--!", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    string[] sentenceHtml = new string[words.Length];
                    CorrectAnswer answer = this.GetAnswer(args[argsCounter], argsCounter);
                    Selvivik.TellMeMore.BusinessData.Activities.UserAnswers.Answer result = answer.Answers[0];
                    if (result.TypeOfAnswer == AnswerType.Sentence)
                    {
                        translation = ((AnswerSentences)result).Sentences[0].Transcriptions[TranscriptionType.Normal];

                        string html = Selvivik.TellMeMore.Web.Common.LearningUtility.GetSentenceHtml(((AnswerSentences)result).Sentences[0], environment.TranslationLanguage, this.Response.SetLinks);

                        string htmlStart = html.Substring(0, html.Length - translation.Length - 7);
                        char[] wordParts = translation.ToCharArray();
                        for (int wordPtsCounter = 0; wordPtsCounter < wordParts.Length; wordPtsCounter++)
                        {
                            words[wordPtsCounter] = wordParts[wordPtsCounter].ToString();
                            sentenceHtml[wordPtsCounter] = htmlStart + wordParts[wordPtsCounter] + "</span>";
                        }
                        // In this branch an entry is rewritten only when its solution is a
                        // Sentence. Otherwise it stays as sent and its HTML slot stays null.
                        args[argsCounter] = string.Join("!--@@%%--!", words);
                        helpedWords[argsCounter] = string.Join("~", sentenceHtml);
                    }
                }
            }

            // The reply uses the same three JSON properties as CorrectUserAnswer.
            param1 = string.Join("!%%-@@-%%!", args);
            param2 = string.Join("@", helpedWords);

            SelvivikWebControls.JsonInstanceDictionary jsonResult = new SelvivikWebControls.JsonInstanceDictionary();
            jsonResult.AddProperty(JsonSubActivityIndexPropertyName, eventArguments[0]);
            jsonResult.AddProperty(JsonMistackesPositionsPropertyName, param1);
            jsonResult.AddProperty(JsonHelpOnWordPropertyName, param2);
            this.Response.Result = jsonResult;
            #endregion
        }
    }
}
