/*
 * Checks a learner's typed sentence during a callback and stores the outcome as a JSON dictionary
 * in Response.Result. Both CorrectUserAnswer and GetSolution read the data index from
 * eventArguments[0] and the typed text from eventArguments[1], then wrap the text in a UserAnswer.
 * They ask the base class, typed to BpSentencePractice, for a Mistake and, when needed, the
 * correct answer, rendered as linked HTML in the environment's translation language.
 * CorrectUserAnswer reports either where the first mistake lies or the correct sentence.
 * GetSolution always returns the correct sentence and records a failed result when the answer was
 * wrong.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Solution;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.SentencePractice;
using Selvivik.TellMeMore.BusinessProcesses.Activities;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.Web;
using Selvivik.Web.WebControls;
using LearningUtility=Selvivik.TellMeMore.Web.Common.LearningUtility;

namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// SentencePractice SubActivity Processor
    /// </summary>
    [Serializable]
    public class SentencePracticeSubActivityProcessor : SubActivityCallbackProcessor
    {
        // Regex to clean useless spaces in the mistake.
        const string USER_ANSWER_CLEAN_REGEX = @"[\s]+";

        //Json properties names for mistakes and solutions
        const string JsonMistackIndexPropertyName = "index";
        /// <summary>
        /// JSON keys used by both callbacks; CorrectUserAnswer adds index and length only for a
        /// wrong answer.
        /// </summary>
        const string JsonMistackLengthPropertyName = "length";
        const string JsonSolutiongIsRightPropertyName = "userAnswerIsRight";
        const string JsonSolutiongTextPropertyName = "text";
        const string JsonMistakenTextPropertyName = "mistakenText";

        //Mistake default length
        const int MistakeDefaultLength = 1;

        /// <summary>
        /// Wraps the raw input in a UserAnswer holding one written-production answer, stamped with
        /// local time from DateTime.Now; the input text is passed on unchanged, spacing included.
        /// </summary>
        private UserAnswer GetUserAnswer(string userInput)
        {
            //Get the user answer
            UserAnswer ua = new UserAnswer();
            ua.Answers = new AnswerCollection();

            AnswerWrittenProduction ap = new AnswerWrittenProduction();
            ap.TypeOfAnswer = AnswerType.WrittenProduction;
            ap.WrittenProduction = userInput;
            ua.Answers.Add(ap);
            ua.Date = DateTime.Now;

            return ua;
        }

        /// <summary>
        /// Builds a fresh UserAnswer from the input and asks the base CorrectAnswer for the Mistake
        /// at the given data index.
        /// </summary>
        private Mistake GetMistake(string userInput, int subActivityDataIndex)
        {
            //Get the user answer
            UserAnswer ua = GetUserAnswer(userInput);

            //Get the corrected answer
            return CorrectAnswer<BpSentencePractice, ActivitySentencePractice, SubActivitySentencePractice>(ua, subActivityDataIndex);

        }

        #region Overrides of CallbackProcessorBase

        public override void Heartbeat()
        {
            Heartbeat<BpSentencePractice,
                      ActivitySentencePractice,
                      SubActivitySentencePractice>();
        }


        /// <summary>
        /// Correct User Answer
        /// </summary>
        /// <param name="environment">sub activity environment</param>
        /// <param name="eventArguments">call back event argument</param>
        public override void CorrectUserAnswer(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
            //
            // Get corresponding subactivity data
            //
            int subActivityDataIndex = Convert.ToInt32(eventArguments[0], CultureInfo.CurrentUICulture);
            // eventArguments must hold at least two entries; the index is parsed with the current
            // UI culture, so a non-numeric value throws FormatException.
            string userInput = eventArguments[1];

            //STEP 1 Get the mistake
            Mistake m = GetMistake(eventArguments[1], Convert.ToInt32(eventArguments[0], CultureInfo.CurrentUICulture));

            string mistakenText = string.Empty;
            bool userAnswerIsRight = true;
            string solutionText = string.Empty;

            JsonInstanceDictionary json = new JsonInstanceDictionary();

            //STEP 2 Treat mistakes
            if (m.TypeOfMistake != MistakeType.None)
            {
                userAnswerIsRight = false;
                // Any mistake type other than None is cast to MistakeWrittenProduction, so a
                // different Mistake subclass would throw InvalidCastException here.
                MistakeWrittenProduction wp = (MistakeWrittenProduction)m;
                mistakenText = wp.Text;

                //
                // Step 3 Treat mistakes as follow
                //

                //3.1 Add mistake type, index and length to the json result
                json.AddProperty(JsonMistackIndexPropertyName, wp.MistakesPositions[0]);
                // The length is always MistakeDefaultLength, and the index just added is only the
                // first mistake position, so MistakesPositions must hold at least one entry. For
                // example, positions [4, 9] give index 4 and length 1.
                json.AddProperty(JsonMistackLengthPropertyName, MistakeDefaultLength);


            }
            else // Step 4 Treat correct Sentencce
            {
                //
                // Correct sentence 
                //
                CorrectAnswer solution = GetSolution<BpSentencePractice, ActivitySentencePractice, SubActivitySentencePractice>(GetUserAnswer(userInput), subActivityDataIndex);

                // The solution shown is the first sentence of the first answer, which must be an
                // AnswerSentences; its HTML goes into text while mistakenText stays empty.
                Sentence answer = ((AnswerSentences)solution.Answers[0]).Sentences[0];

                solutionText = LearningUtility.GetSentenceHtml(answer, environment.TranslationLanguage, this.Response.SetLinks);

            }

            // STEP 5 Add result
            json.AddProperty(JsonMistakenTextPropertyName, mistakenText);
            json.AddProperty(JsonSolutiongTextPropertyName, solutionText);
            // Result for a wrong answer: index, length, mistakenText set to the mistake text, text
            // "", userAnswerIsRight false. Result for a right answer: mistakenText "", text
            // holding the solution HTML, userAnswerIsRight true.
            json.AddProperty(JsonSolutiongIsRightPropertyName, userAnswerIsRight);

            this.Response.Result = json;
        }

        /// <summary>
        /// Get solution
        /// </summary>
        /// <param name="environment">sub activity environment</param>
        /// <param name="eventArguments">call back event argument</param>
        public override void GetSolution(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {

            //
            // Get corresponding subactivity data
            //
            int subActivityDataIndex = Convert.ToInt32(eventArguments[0], CultureInfo.CurrentUICulture);
            string userInput = eventArguments[1];

            //STEP 1 Get the mistake
            Mistake m = GetMistake(eventArguments[1], Convert.ToInt32(eventArguments[0], CultureInfo.CurrentUICulture));

            string mistakenText = string.Empty;
            bool userAnswerIsRight = true;
            string solutionText = string.Empty;

            JsonInstanceDictionary json = new JsonInstanceDictionary();

            //STEP 2 Treat mistakes
            if (m.TypeOfMistake != MistakeType.None)
            {
                userAnswerIsRight = false;

                //
                // Correct sentence 
                //
                CorrectAnswer solution = GetSolution<BpSentencePractice, ActivitySentencePractice, SubActivitySentencePractice>(GetUserAnswer(userInput), subActivityDataIndex);

                // Unlike CorrectUserAnswer, both branches fetch and render the correct sentence,
                // so text is always filled; mistakenText is set only when a mistake was found.
                Sentence answer = ((AnswerSentences)solution.Answers[0]).Sentences[0];

                // Only a wrong answer records a failed result for this data index; a right answer
                // records nothing here.
                SetSubActivityResult(subActivityDataIndex, false);
                //
                // Step 3 Treat mistakes as follow
                //
                MistakeWrittenProduction wp = (MistakeWrittenProduction)m;
                mistakenText = wp.Text;

                solutionText = LearningUtility.GetSentenceHtml(answer, environment.TranslationLanguage, this.Response.SetLinks);
            }
            else // Step 4 Treat correct Sentencce
            {
                //
                // Correct sentence 
                //
                CorrectAnswer solution = GetSolution<BpSentencePractice, ActivitySentencePractice, SubActivitySentencePractice>(GetUserAnswer(userInput), subActivityDataIndex);

                Sentence answer = ((AnswerSentences)solution.Answers[0]).Sentences[0];

                solutionText = LearningUtility.GetSentenceHtml(answer, environment.TranslationLanguage, this.Response.SetLinks);

            }

            // STEP 5 Add result
            json.AddProperty(JsonSolutiongIsRightPropertyName, userAnswerIsRight);
            // No index or length is sent here; the result holds only the right flag, the solution
            // HTML and the mistaken text.
            json.AddProperty(JsonSolutiongTextPropertyName, solutionText);
            json.AddProperty(JsonMistakenTextPropertyName, mistakenText);

            this.Response.Result = json;
        }

        #endregion
    }
}
