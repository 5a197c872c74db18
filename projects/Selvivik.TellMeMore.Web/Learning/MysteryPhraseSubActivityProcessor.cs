namespace Selvivik.TellMeMore.Web.Learning
{
    using System;
    using Selvivik.Types;
    using Selvivik.TellMeMore.Web.Common;
    using Selvivik.TellMeMore.BusinessProcesses;
    using Selvivik.TellMeMore.BusinessData.Navigation;
    using Selvivik.TellMeMore.BusinessData.Content.Global;
    using Selvivik.TellMeMore.BusinessData.Content.MysteryPhrase;
    using Selvivik.TellMeMore.BusinessProcesses.Activities;
    using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
    using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Solution;
    using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes;
    using Selvivik.Web.WebControls;

    /// <summary>
    /// Mystery phrase subactivity callback processor.
    /// </summary>
    [Serializable]
    public class MysteryPhraseSubActivityProcessor : SubActivityCallbackProcessor
    {
        /// <summary>
        /// Name of the JSON solution is win property.
        /// </summary>
        private const string JsonSolutiongIsWinPropertyName = "isWin";

        /// <summary>
        /// Name of the JSON text property.
        /// </summary>
        private const string JsonTextPropertyName = "text";

        /// <summary>
        /// Name of the JSON computed score property.
        /// </summary>
        private const string JsonComputedScorePropertyName = "computedScore";


        /// <summary>
        /// Does the subactivity heartbeat.
        /// </summary>
        public override void Heartbeat()
        {
            this.Heartbeat<BpMysteryPhrase, ActivityMysteryPhrase, SubActivityMysteryPhrase>();
        }

        /// <summary>
        /// Corrects the user answer.
        /// Evaluates the user input and generate a reponse (contains solution). If is a win, registers the result in the evaluation engine.
        /// </summary>
        /// <param name="environment">The environment.</param>
        /// <param name="eventArguments">The event arguments.</param>
        public override void CorrectUserAnswer(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
            // The first event argument is the subactivity data index; it is parsed with the
            // current UI culture, and a non-numeric value throws a FormatException.
            int subActivityDataIndex = Convert.ToInt32(eventArguments[0], System.Globalization.CultureInfo.CurrentUICulture);

            Mistake mistake = this.GetMistake(eventArguments[1], subActivityDataIndex);

            MistakeMysteryPhrase mistakeMysteryPhrase = mistake as MistakeMysteryPhrase;

            // Only a mystery-phrase mistake carries a step and a text, so any other result leaves
            // the response untouched and records nothing.
            if (null == mistakeMysteryPhrase)
            {
                return;
            }

            bool isWin = mistake.TypeOfMistake == MistakeType.NoMistakeMade;

            JsonInstanceDictionary json = new JsonInstanceDictionary();

            json.AddProperty(JsonSolutiongIsWinPropertyName, isWin);
            // The mistake's step is sent to the client as the computed score.
            json.AddProperty(JsonComputedScorePropertyName, mistakeMysteryPhrase.Step);
            json.AddProperty(JsonTextPropertyName, mistakeMysteryPhrase.Text);

            this.Response.Result = json;

            // Only a win is written to the evaluation engine, so a wrong attempt is returned to
            // the client without being recorded.
            if (isWin)
            {
                this.SetSubActivityResult(subActivityDataIndex, isWin);
            }
        }

        /// <summary>
        /// Gets the solution.
        /// Evaluates the user input and generates a response that contains the solution,
        /// then registers a failed result in the evaluation engine.
        /// </summary>
        /// <param name="environment">The environment.</param>
        /// <param name="eventArguments">The event arguments.</param>
        public override void GetSolution(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
            string userInput = eventArguments[1];

            // The first event argument is the subactivity data index the client is on.
            int subActivityDataIndex = Convert.ToInt32(eventArguments[0], System.Globalization.CultureInfo.CurrentUICulture);

            Mistake mistake = this.GetMistake(userInput, subActivityDataIndex);

            bool isWin = mistake.TypeOfMistake == MistakeType.NoMistakeMade;

            CorrectAnswer correctAnswer =
                this.GetSolution<BpMysteryPhrase, ActivityMysteryPhrase, SubActivityMysteryPhrase>(
                this.GetUserAnswer(userInput),
                subActivityDataIndex);

            // The third event argument is passed to the sentence HTML builder as the sentence
            // format.
            string sentenceFormat = eventArguments[2];

            // This assumes the first correct answer holds sentences and has at least one sentence;
            // the cast throws for any other answer type.
            AnswerSentences answer = (AnswerSentences)correctAnswer.Answers[0];
            string sentences = LearningUtility.GetSentenceHtml(answer.Sentences[0], sentenceFormat, this.Response.SetLinks);

            JsonInstanceDictionary json = new JsonInstanceDictionary();

            json.AddProperty(JsonSolutiongIsWinPropertyName, isWin);
            json.AddProperty(JsonTextPropertyName, sentences);

            this.Response.Result = json;

            // Asking for the solution always records a failure for the current index, even when the user
            // input was already correct.
            this.SetSubActivityResult(subActivityDataIndex, false);
        }

        /// <summary>
        /// Gets the user answer.
        /// </summary>
        /// <param name="userInput">The user input.</param>
        /// <returns>The user answer object.</returns>
        private UserAnswer GetUserAnswer(string userInput)
        {
            UserAnswer userAnswer = new UserAnswer();
            userAnswer.Answers = new AnswerCollection();

            AnswerWrittenProduction answer = new AnswerWrittenProduction();
            // The answer type is set along with the concrete class so that the correction can tell
            // it is written production.
            answer.TypeOfAnswer = AnswerType.WrittenProduction;
            answer.WrittenProduction = userInput;

            userAnswer.Answers.Add(answer);

            userAnswer.Date = DateTime.Now;

            return userAnswer;
        }

        /// <summary>
        /// Gets the mistake result.
        /// </summary>
        /// <param name="userInput">The user input.</param>
        /// <param name="subActivityDataIndex">Index of the subactivity data.</param>
        /// <returns>The evaluation result.</returns>
        private Mistake GetMistake(string userInput, int subActivityDataIndex)
        {
            UserAnswer userAnswer = this.GetUserAnswer(userInput);

            return this.CorrectAnswer<BpMysteryPhrase, ActivityMysteryPhrase, SubActivityMysteryPhrase>(userAnswer, subActivityDataIndex);
        }

        /// <summary>
        /// Gets the help on word HTML.
        /// </summary>
        /// <param name="sentence">The sentence.</param>
        /// <param name="translationLanguage">The translation language.</param>
        /// <returns>Help on word HTML</returns>
        private string GetHelpOnWordHtml(Sentence sentence, string translationLanguage)
        {
            string zenPhonCont = string.Empty;

            // HTML is built only when the sentence has a ZenPhon transcription; otherwise an empty
            // string is returned.
            if(sentence.Transcriptions.TryGetValue(TranscriptionType.ZenPhon, out zenPhonCont))
            {
                return LearningUtility.GetSentenceHtml(sentence, translationLanguage, this.Response.SetLinks);
            }

            return string.Empty;
        }
    }
}
