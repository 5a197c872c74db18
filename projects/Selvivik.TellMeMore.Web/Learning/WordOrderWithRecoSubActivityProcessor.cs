using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Text;

using Selvivik.Web.WebControls;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Solution;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.WordOrderWithReco;
using Selvivik.TellMeMore.BusinessProcesses.Activities;
using Selvivik.TellMeMore.WebControls.Learning;
using Selvivik.TellMeMore.Web.Common;

namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// Processeur de callback WordOrderWithRecoSubActivity.
    /// </summary>
    [Serializable]
    public class WordOrderWithRecoSubActivityProcessor : SubActivityCallbackProcessor {
        #region Fields

        /// <summary>
        /// Langue de traduction.
        /// </summary>
        private string _translationLanguage;

        #endregion

        #region Traitement des mauvaises réponses

        /// <summary>
        /// Retourne la réponse utilisateur à analyser.
        /// </summary>
        /// <param name="userAnswerIndex">Index dans la réponse utilisateur.</param>
        /// <param name="userAnswerScore">Score de l'utilisateur.</param>
        /// <returns>Réponse utilisateur.</returns>
        private UserAnswer GetUserAnswer(int userAnswerIndex, int userAnswerScore)
        {
            // A fresh answer is built on each callback and stamped with server local time.
            UserAnswer userAnswer = new UserAnswer();
            userAnswer.Answers = new AnswerCollection();

            userAnswer.Date = DateTime.Now;

            // On crée la réponse en fonction des données passées
            if (userAnswerIndex > -1 && userAnswerScore > -1)
            {
                // Indice de l'élément dont l'utilisateur a cliqué sur le pouce.
                AnswerIndex answerIndex = new AnswerIndex();
                answerIndex.TypeOfAnswer = AnswerType.Index;
                answerIndex.Index = userAnswerIndex;
                userAnswer.Answers.Add(answerIndex);

                // Score de reconnaissance de l'élément dont l'utilisateur a cliqué sur le pouce.
                AnswerRecoScore answerScore = new AnswerRecoScore();
                answerScore.TypeOfAnswer = AnswerType.RecoScore;
                answerScore.Score = userAnswerScore;
                userAnswer.Answers.Add(answerScore);

                // Transcriptions de l'élément dont l'utilisateur a cliqué sur le pouce.
                AnswerOralProduction answerOralProduction = new AnswerOralProduction();
                answerOralProduction.TypeOfAnswer = AnswerType.OralProduction;
                // Added with type only; no transcription content is set here.
                userAnswer.Answers.Add(answerOralProduction);
            }
            else // Dans le cas de la correction d'une idée, les paramètres ne sont pas renseignés.
            {
                // The NoAnswer entry keeps Answers from being empty when the idea is corrected as
                // a whole.
                Answer answer = new Answer();
                answer.TypeOfAnswer = AnswerType.NoAnswer;
                userAnswer.Answers.Add(answer);
            }

            return userAnswer;
        }

        /// <summary>
        /// Retourne la correction de la réponse utilisateur.
        /// </summary>
        /// <param name="userAnswer">Réponse utilisateur à analyser.</param>
        /// <param name="subActivityDataIndex">Index de la sous-activité pour laquelle corriger.</param>
        /// <returns>Données de correction.</returns>
        private Mistake GetMistake(UserAnswer userAnswer, int subActivityDataIndex)
        {
            return CorrectAnswer<BpWordOrderWithReco, ActivityWordOrderWithReco, SubActivityWordOrderWithReco>(userAnswer, subActivityDataIndex);
        }

        /// <summary>
        /// Retourne la bonne réponse.
        /// </summary>
        /// <param name="userAnswer">Réponse utilisateur à analyser.</param>
        /// <param name="subActivityDataIndex">Index de la sous-activité pour laquelle corriger.</param>
        /// <returns>La correction de la bonne réponse.</returns>
        private CorrectAnswer GetCorrectAnswer(UserAnswer userAnswer, int subActivityDataIndex)
        {
            return GetSolution<BpWordOrderWithReco, ActivityWordOrderWithReco, SubActivityWordOrderWithReco>(userAnswer, subActivityDataIndex);
        }

        /// <summary>
        /// Adapte l'erreur en HTML pour que le control WordOrder l'affiche sur le client.
        /// </summary>
        /// <param name="mistake">Correction de la réponse.</param>
        /// <returns>Correction de la réponse adaptée pour le control WordOrder.</returns>
        private string DisplayMistake(Mistake mistake)
        {
            // Both casts assume the mistake object is a MistakeOrder and also a
            // WordOrderCorrection; any other type throws InvalidCastException.
            MistakeOrder mistakeOrder = (MistakeOrder)mistake;
            WordOrderCorrection wordOrderCorrection = (WordOrderCorrection)mistake;

            return DisplayUserAnswer(mistake.TypeOfMistake, mistakeOrder, wordOrderCorrection);
        }

        #endregion

        #region Traitement de la solution

        /// <summary>
        /// Affichage de la réponse utilisateur.
        /// </summary>
        /// <param name="mistakeType">Type d'erreur.</param>
        /// <param name="mistakeOrder">Mauvais ordre.</param>
        /// <param name="wordOrderCorrection">Erreur sur la réponse</param>
        /// <returns>Réponse utilisateur affiché.</returns>
        private string DisplayUserAnswer(
                MistakeType mistakeType, MistakeOrder mistakeOrder,
                WordOrderCorrection wordOrderCorrection)
        {
            StringBuilder userAnswer = new StringBuilder();

            // Only BadOrder produces output; any other mistake type returns an empty string, not
            // an empty array.
            if (mistakeType.Equals(MistakeType.BadOrder))
            {
                userAnswer.Append("[");
                for (int i = 0; i < wordOrderCorrection.Sentences.Count; i++)
                {
                    // Each entry is a JavaScript object literal; single quotes are escaped because
                    // the text is wrapped in single quotes, though backslashes are not. For
                    // example: {text:'A', state:1},{text:'B', state:0}
                    userAnswer.AppendFormat(

                        CultureInfo.CurrentUICulture,

                        @"{{text:'{0}', state:{1}}},",

                        LearningUtility.GetSentenceHtml(wordOrderCorrection.Sentences[i], _translationLanguage, Response.SetLinks).Replace("'", @"\'"),
                        (int)GetWordOrderState(mistakeType, mistakeOrder, i)
                        );
                }

                // Removes the trailing comma so the array literal stays valid; with no sentences
                // the result is "[]".
                if (userAnswer.Length > 0 && userAnswer[userAnswer.Length - 1] == ',')
                    userAnswer.Remove(userAnswer.Length - 1, 1);

                userAnswer.Append("]");
            }

            return userAnswer.ToString();
        }

        /// <summary>
        /// Retourne la réponse solution.
        /// </summary>
        /// <param name="correctAnswer">Solution à afficher.</param>
        /// <returns>Représentation de la réponse solution en chaine de caractères.</returns>
        private string DisplayCorrectAnswer(CorrectAnswer correctAnswer)
        {
            StringBuilder correct = new StringBuilder();

            // Only the first answer is read, and it must be AnswerSentences, otherwise answer is
            // null and the loop throws.
            AnswerSentences answer = correctAnswer.Answers[0] as AnswerSentences;

            correct.Append("[");

            foreach (Sentence sentence in answer.Sentences)
            {
                // Produces an array of single-quoted HTML strings, for example ['A','B'], escaped
                // the same way as in DisplayUserAnswer.
                correct.Append(@"'");
                correct.Append(LearningUtility.GetSentenceHtml(sentence, _translationLanguage, Response.SetLinks).Replace("'",@"\'"));
                correct.Append(@"'");
                correct.Append(",");
            }
            if (correct.Length > 0 && correct[correct.Length - 1] == ',')
                correct.Remove(correct.Length - 1, 1);

            correct.Append("]");

            return correct.ToString();
        }

        /// <summary>
        /// Etat de l'élément à la position correspondante.
        /// </summary>
        /// <param name="mistakeType">Type d'erreur.</param>
        /// <param name="mistakeOrder">Mauvais ordre.</param>
        /// <param name="position">Position dans la réponse utilisateur.</param>
        /// <returns>Etat de l'élément dans la zone réponse.</returns>
        private WordOrderItemState GetWordOrderState(MistakeType mistakeType, MistakeOrder mistakeOrder, int position)
        {
            WordOrderItemState state = WordOrderItemState.Correct;

            if (mistakeType.Equals(MistakeType.BadOrder))
            {
                // An item is Wrong only if its position is listed in AreAtBadPosition; positions not
                // listed, or a null list, stay Correct.
                Collection<int> positions = mistakeOrder.AreAtBadPosition;

                if (positions != null)
                {
                    for (int i = 0; i < positions.Count; ++i)
                    {
                        if (positions[i].Equals(position))
                        {
                            state = WordOrderItemState.Wrong;
                            break;
                        }
                    }
                }
            }

            return state;
        }

        #endregion

        #region Méthodes publiques

        /// <summary>
        /// Appel depuis le Heartbeat de la Web Page de l'activité.
        /// </summary>
        public override void Heartbeat()
        {
            base.Heartbeat<BpWordOrderWithReco, ActivityWordOrderWithReco, SubActivityWordOrderWithReco>();
        }

        /// <summary>
        /// Correction de la réponse de l'utilisateur.
        /// </summary>
        /// <param name="environment">Environnement d'exécution de la sous-activité.</param>
        /// <param name="eventArguments">The event arguments.</param>
        public override void CorrectUserAnswer(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
            // Stored in a field because the Display methods use it to render sentences.
            _translationLanguage = environment.TranslationLanguage;

            // Arguments: [0] sub-activity index, [1] item index, [2] recognition score. Fewer than
            // three throws IndexOutOfRangeException, and non-numeric text throws FormatException.
            int subActivityDataIndex = Convert.ToInt32(eventArguments[0], CultureInfo.CurrentUICulture);
            int userAnswerIndex = Convert.ToInt32(eventArguments[1]);
            int userAnswerScore = Convert.ToInt32(eventArguments[2]);

            UserAnswer userAnswer = GetUserAnswer(userAnswerIndex, userAnswerScore);

            Mistake mistake = GetMistake(userAnswer, subActivityDataIndex);

            JsonInstanceDictionary jsonObject = new JsonInstanceDictionary();
            // A correct answer returns the solution under "correctAnswers"; otherwise the marked
            // user order is returned under "correctedResults".
            if (mistake.TypeOfMistake == MistakeType.None)
            {
                CorrectAnswer correctAnswer = GetCorrectAnswer(userAnswer, subActivityDataIndex);

                jsonObject.AddProperty("correctAnswers", DisplayCorrectAnswer(correctAnswer));
            }
            else
            {
                jsonObject.AddProperty("correctedResults", DisplayMistake(mistake));
            }

            Response.Result = jsonObject.GetJson();
        }

        /// <summary>
        /// Affichage de la solution.
        /// </summary>
        /// <param name="environment">Environnement d'exécution de la sous-activité.</param>
        /// <param name="eventArguments">The event arguments.</param>
        public override void GetSolution(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
            _translationLanguage = environment.TranslationLanguage;

            int subActivityDataIndex = Convert.ToInt32(eventArguments[0], CultureInfo.CurrentUICulture);
            int userAnswerIndex = Convert.ToInt32(eventArguments[1]);
            int userAnswerScore = Convert.ToInt32(eventArguments[2]);

            UserAnswer userAnswer = GetUserAnswer(userAnswerIndex, userAnswerScore);

            // The result is discarded; the call is kept only for whatever the correction records
            // before the solution is fetched.
            GetMistake(userAnswer, subActivityDataIndex);
            JsonInstanceDictionary jsonObject = new JsonInstanceDictionary();

            // Recherche de la bonne solution
            CorrectAnswer correctAnswer = GetCorrectAnswer(userAnswer, subActivityDataIndex);

            jsonObject.AddProperty("correctAnswers", DisplayCorrectAnswer(correctAnswer));

            Response.Result = jsonObject.GetJson();

        }

        #endregion
    }
}
