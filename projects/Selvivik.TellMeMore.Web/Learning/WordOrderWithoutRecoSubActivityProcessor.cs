/*
 * Answers the client callbacks of the word-order exercise. The client sends an exercise index and
 * the user's arrangement as a comma-separated list of item indices, where negative values are
 * filler slots. The list is parsed, filtered into an AnswerReordering and checked through the base
 * class's generic CorrectAnswer and GetSolution for BpWordOrderWithoutReco. Results go back in
 * Response.Result as JSON arrays. A correction returns per-slot DragAndDropItemState codes. A
 * solution returns those codes paired with the correct-order HTML texts taken from the "TextsList"
 * state that the control's LoadData stored.
 */
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.BusinessProcesses.Activities;
using Selvivik.TellMeMore.BusinessData.Content.WordOrderWithoutReco;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Solution;
using System;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using System.Collections.ObjectModel;
using System.Text;
using System.Collections.Generic;
using System.Web.UI;
using System.Globalization;
using Selvivik.Web.WebControls;

namespace Selvivik.TellMeMore.Web.Learning
{
    [Serializable]
    public class WordOrderWithoutRecoSubActivityProcessor : SubActivityCallbackProcessor
    {
        /// <summary>
        /// Must equal the key the control passes to SetProcessorStateData, or DisplayCorrectAnswer
        /// finds no texts.
        /// </summary>
        public const string TextsListState = "TextsList";

        /// <summary>
        /// TryParse sets its out value to 0 on failure, so a non-integer or empty piece becomes 0;
        /// for example "3,x,-1" gives 3, 0, -1. One entry is kept per piece, so slot positions
        /// survive.
        /// </summary>
        private Collection<int> GetAnswerOrder(string[] userAnswerOrder)
        {
            Collection<int> answerOrder = new Collection<int>();
            int intAnswer;

            foreach (String answer in userAnswerOrder)
            {
                Int32.TryParse(answer, out intAnswer);
                answerOrder.Add(intAnswer);
            }

            return answerOrder;
        }

        /// <summary>
        /// Only the answer sent for checking is filtered; callers keep the full list because the
        /// JSON output needs one entry per slot. For example, 2, -1, 0 gives Order 2, 0.
        /// </summary>
        private UserAnswer GetUserAnswer(Collection<int> userAnswerOrder)
        {
            UserAnswer userAnswer = new UserAnswer();
            userAnswer.Answers = new AnswerCollection();
            Collection<int> filteredUserAnswerOrder = new Collection<int>();

            //Delete of fillers of the table userAnswerOrder.
            foreach (int answer in userAnswerOrder)
                if (answer >= 0) filteredUserAnswerOrder.Add(answer);

            AnswerReordering answerReordering = new AnswerReordering();
            answerReordering.TypeOfAnswer = AnswerType.Reordering;
            answerReordering.Order = filteredUserAnswerOrder;

            userAnswer.Answers.Add(answerReordering);
            userAnswer.Date = DateTime.Now;

            return userAnswer;
        }

        /// <summary>
        /// Each helper rebuilds the user answer, so GetSolution builds it twice, with two
        /// timestamps.
        /// </summary>
        private Mistake GetMistake(Collection<int> userAnswerOrder, int subActivityDataIndex)
        {
            return this.CorrectAnswer<BpWordOrderWithoutReco, ActivityWordOrderWithoutReco, SubActivityWordOrderWithoutReco>(GetUserAnswer(userAnswerOrder), subActivityDataIndex);
        }

        private CorrectAnswer GetCorrectAnswer(Collection<int> userAnswerOrder, int subActivityDataIndex)
        {
            return this.GetSolution<BpWordOrderWithoutReco, ActivityWordOrderWithoutReco, SubActivityWordOrderWithoutReco>(GetUserAnswer(userAnswerOrder), subActivityDataIndex);
        }

        /// <summary>
        /// Returns a JSON array of HTML strings in correct order, taking for position i the texts
        /// entry of word Order[i]. It uses First for the first position, Third for the last and
        /// Second otherwise. For example, three slots with Order 2, 0, 1 give texts[2].First,
        /// texts[0].Second, texts[1].Third; with one slot the first-position rule wins.
        /// </summary>
        private string DisplayCorrectAnswer(CorrectAnswer correctAnswer, Collection<int> userAnswerOrder)
        {
            StringBuilder jsonWordOrderSolution = new StringBuilder();
            int wordIndex;
            string sSentenceText;
            List<System.Web.UI.Triplet> texts = GetStateData<List<System.Web.UI.Triplet>>(TextsListState, null);

            AnswerReordering answerReordering = (AnswerReordering)correctAnswer.Answers[0];

            jsonWordOrderSolution.Append('[');
            // The count includes filler slots, and the same counter indexes the solution order, so
            // Order needs at least that many entries.
            for (int i = 0, count = userAnswerOrder.Count; i < count; i++)
            {
                wordIndex = answerReordering.Order[i];

                if (i == 0)
                    sSentenceText = texts[wordIndex].First.ToString();
                else if ((i + 1) == count)
                    sSentenceText = texts[wordIndex].Third.ToString();
                else
                    sSentenceText = texts[wordIndex].Second.ToString();

                jsonWordOrderSolution.Append("\"");
                // Only double quotes are escaped before the text is placed between quotes.
                jsonWordOrderSolution.Append(sSentenceText.Replace("\"", "\\\""));
                jsonWordOrderSolution.Append("\"");
                jsonWordOrderSolution.Append(',');
            }

            // Drops the trailing comma; if the loop added nothing the last character is '[' and
            // the result is "[]".
            if (jsonWordOrderSolution.Length > 0 && jsonWordOrderSolution[jsonWordOrderSolution.Length - 1] == ',')
                jsonWordOrderSolution.Remove(jsonWordOrderSolution.Length - 1, 1);

            jsonWordOrderSolution.Append(']');

            return jsonWordOrderSolution.ToString();
        }

        /// <summary>
        /// Emits one state code per slot, in slot order. With no mistake, filled slots are Good and
        /// fillers None. With WrongOrder, a filled slot is Good if listed in AreAtCorrectPosition
        /// and Bad if in AreAtBadPosition. Any other mistake type gives "[]". For example, 1, 0, -1
        /// with 1 correct and 0 misplaced yields the Good, Bad and None codes.
        /// </summary>
        private string DisplayMistake(Mistake mistake, Collection<int> userAnswerOrder)
        {
            StringBuilder mistakeJson = new StringBuilder();

            mistakeJson.Append('[');

            if (mistake.TypeOfMistake == MistakeType.None)
            {
                foreach (int userAnswer in userAnswerOrder)
                {
                    // With no mistake (all in order), every filled slot is marked Good.
                    mistakeJson.Append((int)(userAnswer > -1 ? DragAndDropItemState.Good : DragAndDropItemState.None));
                    mistakeJson.Append(',');
                }
            }
            else
            {
                if (mistake.TypeOfMistake == MistakeType.WrongOrder)
                {
                    MistakeOrder mistakeOrder = mistake as MistakeOrder;

                    foreach (int userAnswer in userAnswerOrder)
                    {
                        if (userAnswer > -1)
                        {
                            if (mistakeOrder.AreAtCorrectPosition.Contains(userAnswer))
                                mistakeJson.Append((int)DragAndDropItemState.Good);
                            else if (mistakeOrder.AreAtBadPosition.Contains(userAnswer))
                                mistakeJson.Append((int)DragAndDropItemState.Bad);
                        }
                        else
                            mistakeJson.Append((int)DragAndDropItemState.None);
                        
                        mistakeJson.Append(',');
                    }
                }
                
            }

            if (mistakeJson.Length > 0 && mistakeJson[mistakeJson.Length - 1] == ',')
                mistakeJson.Remove(mistakeJson.Length - 1, 1);

            mistakeJson.Append(']');

            return mistakeJson.ToString();
        }

        #region ISubActivityCallbackProcessor Membres

        public override void Heartbeat()
        {
            base.Heartbeat<BpWordOrderWithoutReco, ActivityWordOrderWithoutReco, SubActivityWordOrderWithoutReco>();
        }

        /// <summary>
        /// Corrects the answer from the user.
        /// </summary>
        /// <param name="environment">Param from JS.</param>
        /// <param name="eventArguments">eventArguments[0] = subActivityDataIndex => index of the exercice, 
        /// eventArguments[1] = UserAnswerOrder => WordOrder phrases of the answer of the user(already separated by commma),
        /// </param>
        public override void CorrectUserAnswer(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
            // Convert.ToInt32 throws a FormatException on a non-integer index, unlike the tolerant
            // parsing of the answer list.
            int subActivityDataIndex = Convert.ToInt32(eventArguments[0], CultureInfo.CurrentUICulture);
            string userAnswerOrder = eventArguments[1];

            Collection<int> aUserAnswerOrder = GetAnswerOrder(userAnswerOrder.Split(','));
            Mistake mistake = GetMistake(aUserAnswerOrder, subActivityDataIndex);

            Response.Result = DisplayMistake(mistake, aUserAnswerOrder);
        }

        /// <summary>
        /// The result has the shape [[state codes],[texts]], built for the same answer by
        /// DisplayMistake and DisplayCorrectAnswer.
        /// </summary>
        public override void GetSolution(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
            StringBuilder jsonResult = new StringBuilder();

            int subActivityDataIndex = Convert.ToInt32(eventArguments[0], CultureInfo.CurrentUICulture);
            string userAnswerOrder = eventArguments[1];

            Collection<int> aUserAnswerOrder = GetAnswerOrder(userAnswerOrder.Split(','));
            CorrectAnswer correctAnswer = GetCorrectAnswer(aUserAnswerOrder, subActivityDataIndex);
            Mistake mistake = GetMistake(aUserAnswerOrder, subActivityDataIndex);

            jsonResult.Append('[');
            jsonResult.Append(DisplayMistake(mistake, aUserAnswerOrder));
            jsonResult.Append(',');
            jsonResult.Append(DisplayCorrectAnswer(correctAnswer, aUserAnswerOrder));
            jsonResult.Append(']');

            Response.Result = jsonResult.ToString();
        }

        #endregion
    }
}
