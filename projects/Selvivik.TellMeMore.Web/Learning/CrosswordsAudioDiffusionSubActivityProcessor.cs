using System;
using System.Globalization;
using System.Text.RegularExpressions;

using Selvivik.TellMeMore.BusinessData.Activities.Presentation;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Solution;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Content.CrosswordsAudioDiffusion;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessProcesses.Activities;
using Selvivik.TellMeMore.WebControls.Learning;
using Selvivik.Web.WebControls;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.WebControls.Learning.Common;

namespace Selvivik.TellMeMore.Web.Learning
{
	/// <summary>
	/// Processor for the subactivity CrosswordsAudioDiffusion
	/// </summary>
	[Serializable]
	public class CrosswordsAudioDiffusionSubActivityProcessor: SubActivityCallbackProcessor
	{
        #region Constant Fields

        //these values must be set as they are in the output HTML
        private const string JsonMistackesPositionsPropertyName = "Positions";
        /// <summary>
        /// Names of JSON properties read by the client script; they must match the output exactly.
        /// </summary>
        private const string JsonSubActivityIndexPropertyName = "subActivityIndex";
        // Ajout de l'aide en ligne 
        private const string JsonHelpOnWordPropertyName = "HelpOnWords";
        #endregion

        #region Private Methods

        /// <summary>
        /// Blank grid cells reach the server as empty pieces between letter separators. Each empty
        /// piece becomes a space so that every letter keeps its index. For example "a", "", "c"
        /// becomes "a c", and the position 2 of the checker still points to 'c'.
        /// </summary>
        private UserAnswer GetUserAnswer(string userInput)
		{
                       
            //On doit enlever les serie de 3 lettres qui correspondent a la serie de lettres identifant
            //une lettre non rempli preceddent la lettre placer par l'utilisateur
			var letters = Regex.Split(userInput, "!--@@%%--!", RegexOptions.IgnoreCase);

			for (int i = 0; i < letters.Length; i++)
			{
				if (string.IsNullOrEmpty(letters[i]))
				{
					// A space, not an empty string, because an empty piece would shift every later
					// letter one place to the left.
					letters[i] = Convert.ToString(' ', CultureInfo.InvariantCulture);
				}
			}

			// The pieces are joined with no separator, so the answer is exactly one character per
			// grid cell.
			var writtenProduction = string.Join(string.Empty, letters);

            var answer = new AnswerWrittenProduction();
            answer.TypeOfAnswer = AnswerType.WrittenProduction;
            answer.WrittenProduction = writtenProduction;
            
			var userAnswer = new UserAnswer();
            userAnswer.Answers.Add(answer);
            userAnswer.Date = DateTime.Now;

			return userAnswer;
		}

        /// <summary>
        /// Only checks the word; unlike GetAnswer it does not record a result.
        /// </summary>
        private Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes.Mistake GetMistake(string userInput, int subActivityDataIndex)
        {
            var userAnswer = GetUserAnswer(userInput);

            return CorrectAnswer<BpCrosswordsAudioDiffusion, ActivityCrosswordsAudioDiffusion, SubActivityCrosswordsAudioDiffusion>(
                userAnswer, subActivityDataIndex);
        }

        private CorrectAnswer GetAnswer(string userInput, int subActivityDataIndex)
        {
            var userAnswer = this.GetUserAnswer(userInput);

            var mistake = this.CorrectAnswer<BpCrosswordsAudioDiffusion, ActivityCrosswordsAudioDiffusion,
                SubActivityCrosswordsAudioDiffusion>(userAnswer, subActivityDataIndex) as MistakeWrittenProduction;

            // A word counts as right when there is no written-production mistake or the position
            // list is empty or null.
            if ((mistake != null) && (mistake.MistakesPositions != null) && (mistake.MistakesPositions.Count > 0))
            {
                this.SetSubActivityResult(subActivityDataIndex, false);
            }
            else
            {
                this.SetSubActivityResult(subActivityDataIndex, true);
            }

            // Recording the result comes first, then the solution is returned to the caller.
            return this.GetSolution<BpCrosswordsAudioDiffusion, ActivityCrosswordsAudioDiffusion,
                SubActivityCrosswordsAudioDiffusion>(userAnswer, subActivityDataIndex);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Implement the Heartbeat method of callback and release the pending resources.
        /// </summary>
        public override void Heartbeat()
        {
            Heartbeat<BpCrosswordsAudioDiffusion, ActivityCrosswordsAudioDiffusion, SubActivityCrosswordsAudioDiffusion>();
        }       

        /// <summary>
        /// Checks the answer and sends back the JSON strings of positions of mistakes to the client
        /// </summary>
        /// <param name="environment">Communication environment with the client applcation</param>
        /// <param name="eventArguments">Callback arguments containing user input</param>
        public override void CorrectUserAnswer(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
            // Only makes sure the index is an integer; bad input throws a FormatException here.
            // The raw string is what gets echoed back.
            Int32.Parse(eventArguments[0], CultureInfo.CurrentUICulture);
            // Words are split by one separator, and letters inside each word by another; the reply
            // is built with the same two separators.
            var eventArguments1 = Regex.Split(eventArguments[1], "!%%-@@-%%!", RegexOptions.IgnoreCase);
              
            // Ajout de l'aide en ligne            
            string JSONmistakesPositions = null;
            string JSONHelpOnWords = null;

            /*Ajout de l'aide en ligne -> si l'utilisateur
            s'est trompé il faut lui afficher l'aide*/
            string[] helpOnWordArrayGlobal = new string[eventArguments1.Length];

            // The word's position in this split is also its sub-activity data index, so the client
            // must send the words in data order.
            for (int wordCounter = 0; wordCounter < eventArguments1.Length; wordCounter++)
            {
                /*Split : les mots sauf qu'il faut ajouter !--@@%%--! comme séparateur*/
                string[] orthographicalResult = Regex.Split(eventArguments1[wordCounter], "!--@@%%--!", RegexOptions.IgnoreCase);
                
                // Ajout de l'aide en ligne 
                string[] helpOnWordArray = new string[orthographicalResult.Length];
                
                // Each word is checked on its own, so one wrong word does not affect how the
                // others are marked.
                Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes.Mistake mistake = GetMistake(eventArguments1[wordCounter], wordCounter);

                if (mistake.TypeOfMistake == Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes.MistakeType.WrittenProduction)
                {
                    // Each wrong letter's slot is replaced by its own index, so the client can
                    // find the cells to underline by the numbers in the reply.
                    foreach (int wordPosition in ((MistakeWrittenProduction)mistake).MistakesPositions)
                    {
                        //On met la lettre souligné dans la chaîne qui sert a retourner la position des lettres souligné
                        orthographicalResult[wordPosition] = wordPosition.ToString();
                    }
                }
                else if (mistake.TypeOfMistake == Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes.MistakeType.NoMistake)
                {
                    // Ajout de l'aide en ligne ->bien
                    // Car l'utilsateur vient de valider -> il a juste 
                    // (car bonne réponse et tout va bien
                    // il faut afficher l'aide en ligne
			        SetSubActivityResult(wordCounter, true);

					// For a correct word the solution is fetched to build the help, and this
					// records the result a second time.
					CorrectAnswer correctedAnswer = GetAnswer(eventArguments1[wordCounter], wordCounter);

					// Only the first answer and its first sentence are used.
					Answer answer = correctedAnswer.Answers[0];
					if (answer.TypeOfAnswer == AnswerType.Sentence)
					{
						AnswerSentences answerSentences = (AnswerSentences)answer;

						//mot bon !
						string solution = answerSentences.Sentences[0].Transcriptions[TranscriptionType.Normal];

						// On récupère le mot avec ses napper.
						string helpOnWordCode = LearningUtility.GetSentenceHtml(answerSentences.Sentences[0], environment.TranslationLanguage, new SetLinksMethod(this.Response.SetLinks));

						// Sous chaine servant a l'avoir les ~ dans le tableau.
						string helpOnPrefix = helpOnWordCode.Substring(0, helpOnWordCode.Length - solution.Length - 7);

						char[] solutionArray = solution.ToCharArray();

						for (int i = 0; i < solutionArray.Length; i++)
						{
							orthographicalResult[i] = solutionArray[i].ToString();
							helpOnWordArray[i] = helpOnPrefix + solutionArray[i].ToString() + "</span>";
						}
					}
                }

                // On met le tableau avec le nouveaux mot dans le tableau contenant tous les mots.
                eventArguments1[wordCounter] = string.Join("!--@@%%--!", orthographicalResult);               
                
                // Ajout de l'aide en ligne ->
                // On applique le séparateur "~" entre chaque lettre.
                // On applique le séparateur "@" entre chaque mot.
                helpOnWordArrayGlobal[wordCounter] = string.Join("~", helpOnWordArray);
            }

            // Words with no help leave null entries, and Join writes those as empty strings, so
            // the "@" positions still match the word indexes.
            JSONHelpOnWords = string.Join("@", helpOnWordArrayGlobal);


            // The echoed word strings now carry letters, mistake indexes or solution letters, in
            // the same format the client sent.
            JSONmistakesPositions = string.Join("!%%-@@-%%!", eventArguments1);
            
            JsonInstanceDictionary result = new JsonInstanceDictionary();
            // The index is sent back as the client sent it, so the client can match the reply to
            // its request.
            result.AddProperty(JsonSubActivityIndexPropertyName, eventArguments[0]);
            result.AddProperty(JsonMistackesPositionsPropertyName, JSONmistakesPositions);
            // Ajout de l'aide en ligne 
            result.AddProperty(JsonHelpOnWordPropertyName, JSONHelpOnWords);
            Response.Result = result;
        }

        /// <summary>
        /// Gets the solution for a word.
        /// </summary>
        /// <param name="environment">Communication environment with the client applcation</param>
        /// <param name="eventArguments">Callback arguments containing the position of the word for which we need the solution.</param>
        public override void GetSolution(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {	
			// -1 asks for the whole crossword; any other value is the index of one word, whose
			// letters are in the first piece.
			int subActivityDataIndex = int.Parse(eventArguments[0], CultureInfo.CurrentUICulture);

            var eventArguments1 = Regex.Split(eventArguments[1], "!%%-@@-%%!", RegexOptions.IgnoreCase);

            // Ajout de l'aide en ligne            
            string[] helpOnWordArrayGlobal = new string[eventArguments1.Length];

            string JSONmistakesPositions = null;
            string JSONHelpOnWords = null;
			
            // The "@" separated help string for a single word has the help at slot 0, and the
            // other slots stay empty.
            if (subActivityDataIndex != -1)
			{
                string[] orthographicalResult = Regex.Split(eventArguments1[0], "!--@@%%--!", RegexOptions.IgnoreCase);
                    
                // Ajout de l'aide en ligne 
                string[] helpOnWordArray = new string[orthographicalResult.Length];

                // Asking for a solution also records the word as right or wrong, based on what was
                // entered before the reveal.
                CorrectAnswer correctedAnswer = GetAnswer(eventArguments1[0], subActivityDataIndex);

				Answer answer = correctedAnswer.Answers[0];
				if (answer.TypeOfAnswer == AnswerType.Sentence)
				{
					AnswerSentences answerSentences = (AnswerSentences)answer;

					//mot bon !
					string solution = answerSentences.Sentences[0].Transcriptions[TranscriptionType.Normal];

					// On récupère le mot.
					string helpOnWordCode = LearningUtility.GetSentenceHtml(answerSentences.Sentences[0], environment.TranslationLanguage, new SetLinksMethod(this.Response.SetLinks));

					// Sous chaine du mot pour pouvoir si on le veut mettre les ~.
					string helpOnPrefix = helpOnWordCode.Substring(0, helpOnWordCode.Length - solution.Length - 7);

					char[] solutionArray = solution.ToCharArray();

					for (int i = 0; i < solutionArray.Length; i++)
					{
						orthographicalResult[i] = solutionArray[i].ToString();
						
                        // Ajout de l'aide en ligne  
                        helpOnWordArray[i] = helpOnPrefix + solutionArray[i].ToString() + "</span>";
					}

                    // On remet le mot dans le tableau key/value.
					eventArguments1[0] = string.Join("!--@@%%--!", orthographicalResult);

                    // Ajout de l'aide en ligne ->
                    // On applique le séparateur "~" entre chaque lettre.
                    // On applique le séparateur "@" entre chaque mot.
                    helpOnWordArrayGlobal[0] = string.Join("~", helpOnWordArray);
				}
			}
			else
			{
				//Solution complete !

				for (int wordCounter = 0; wordCounter < eventArguments1.Length; wordCounter++)
				{
                    // Ajout de l'aide en ligne 
					string[] orthographicalResult = Regex.Split(eventArguments1[wordCounter], "!--@@%%--!", RegexOptions.IgnoreCase);
					// Sized from the entered cells. A solution longer than the cells sent throws
					// IndexOutOfRangeException in the loop below.
					string[] helpOnWordArray = new string[orthographicalResult.Length];

					CorrectAnswer correctedAnswer = GetAnswer(eventArguments1[wordCounter], wordCounter);

					Answer answer = correctedAnswer.Answers[0];
					if (answer.TypeOfAnswer == AnswerType.Sentence)
					{
						AnswerSentences answerSentences = (AnswerSentences)answer;

						//mot bon !
						string solution = answerSentences.Sentences[0].Transcriptions[TranscriptionType.Normal];

						// On récupère le mot.
						string helpOnWordCode = LearningUtility.GetSentenceHtml(answerSentences.Sentences[0], environment.TranslationLanguage, new SetLinksMethod(this.Response.SetLinks));

						// Sous chaine servant a l'avoir les ~ dans le tableau.
						string helpOnPrefix = helpOnWordCode.Substring(0, helpOnWordCode.Length - solution.Length - 7);

						char[] solutionArray = solution.ToCharArray();

						for (int i = 0; i < solutionArray.Length; i++)
						{
							orthographicalResult[i] = solutionArray[i].ToString();
                            
                            // Ajout de l'aide en ligne 
                            helpOnWordArray[i] = helpOnPrefix + solutionArray[i].ToString() + "</span>";
						}
                        
                        // On remet le mot dans le tableau key/value.
						eventArguments1[wordCounter] = string.Join("!--@@%%--!", orthographicalResult);

                        // Ajout de l'aide en ligne ->
                        // On applique le séparateur "~" entre chaque lettre.
                        // On applique le séparateur "@" entre chaque mot.
                        helpOnWordArrayGlobal[wordCounter] = string.Join("~", helpOnWordArray);
					}
				}
			}

            // Ajout de l'aide en ligne 
            JSONHelpOnWords = string.Join("@", helpOnWordArrayGlobal);

            // Even on a full reveal, the reply keeps the same Positions format as a check.
            JSONmistakesPositions = string.Join("!%%-@@-%%!", eventArguments1);
			
			JsonInstanceDictionary result = new JsonInstanceDictionary();
			result.AddProperty(JsonSubActivityIndexPropertyName, eventArguments[0]);
			result.AddProperty(JsonMistackesPositionsPropertyName, JSONmistakesPositions);
			// Ajout de l'aide en ligne 
			result.AddProperty(JsonHelpOnWordPropertyName, JSONHelpOnWords);
			Response.Result = result;
        }

        #endregion
	}
} 
