/*
 * Handles client callbacks for a fill-in-the-blanks subactivity. Each call carries the subactivity
 * data index and a '|'-separated list of word indices in blank order. GetAnswerList parses that
 * list, GetUserAnswer wraps it as one reordering answer, and GetMistake corrects it through the
 * base class. The reply is "s" when there is no mistake. Otherwise it is a JSON object of good and
 * bad positions, plus, from GetSolution, the correct order.
 */
using System;
using System.Collections.ObjectModel; 
using System.Globalization;
using System.Web;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Solution;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.Web; 
using Selvivik.Web.WebControls;
using Selvivik.TellMeMore.BusinessProcesses.Activities;
using Selvivik.TellMeMore.BusinessProcesses;
using Selvivik.TellMeMore.BusinessData.Content.FillInTheBlanks;


namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// An instance of this class is in charge of collecting environment
    /// and events from the client, and manages the process triggered by the 
    /// client, the process includes answer -> session SubActivity, return results 
    /// etc.
    /// </summary>
    [Serializable]
    public class FillInTheBlanksSubActivityControlProcessor
        : SubActivityCallbackProcessor
    {
        #region Constant

        /// <summary>
        /// Property names of the JSON object returned to the client.
        /// </summary>
        private const string IsCorrect = "isCorrect";
        private const string GoodPosition = "goodPosition";
        private const string BadPosition = "badPosition";
        private const string CorrectPosition = "correctPosition";
        #endregion

        #region Create Answer

        /// <summary>
        /// The whole order becomes a single AnswerReordering, so correction sees one answer for all
        /// blanks.
        /// </summary>
        private UserAnswer GetUserAnswer(Collection<int> answerList)
        {
            UserAnswer userAnswer = new UserAnswer();
            userAnswer.Answers = new AnswerCollection();


            AnswerReordering answer = new AnswerReordering();
            answer.TypeOfAnswer = AnswerType.Reordering;
            answer.Order = answerList;
            userAnswer.Answers.Add(answer);
            // The answer is stamped with the server's local time.
            userAnswer.Date = DateTime.Now;

            return userAnswer;
        }

        #endregion Create Answer

        #region Compare User's Answer
        /// <summary>
        /// Runs the base correction for this activity type on the answer built from the order.
        /// </summary>
        private Mistake GetMistake(Collection<int> answerList, int subActivityDataIndex)
        {
            UserAnswer userAnswer = GetUserAnswer(answerList);
            return CorrectAnswer<BpFillInTheBlanks,
                                 ActivityFillInTheBlanks,
                                 SubActivityFillInTheBlanks>(
                                 userAnswer,
                                 subActivityDataIndex);
        }

        /// <summary>
        /// Each element is followed by "|", so [1, 3] becomes "1|3|" and an empty collection
        /// becomes "".
        /// </summary>
        private string CollectionToString<TType>(Collection<TType> collection)
        {
            string toReturn = string.Empty;
            for (int i = 0; i < collection.Count; i++)
            {
                toReturn += collection[i].ToString() + "|";
            }
            return toReturn;
        }
        #endregion Compare User's Answer

        #region Heartbeat

        /// <summary>
        /// Called when a heart beat must be sent.
        /// </summary>
        public override void Heartbeat()
        {
            base.Heartbeat<BpFillInTheBlanks,
                           ActivityFillInTheBlanks,
                           SubActivityFillInTheBlanks>();
        }

        #endregion Heartbeat
        #region CorrectUserAnswer

        /// <summary>
        /// Corrects user's answer.
        /// </summary>
        /// <param name="environment">Contains the Environment Variable Data.</param>
        /// <param name="eventArguments">eventArguments</param>
        public override void CorrectUserAnswer(
            SubActivityEnvironmentArgument environment,
            string[] eventArguments)
        {
            // eventArguments[0] is the subactivity data index, and eventArguments[1] is the
            // URL-encoded order.
            Collection<int> answerList = GetAnswerList(eventArguments);            
            Mistake mistake = GetMistake(answerList, Convert.ToInt32(eventArguments[0], CultureInfo.CurrentUICulture));
      
            // The plain "s" result means the answer had no mistake.
            string result = "s";

            JsonInstanceDictionary o = new JsonInstanceDictionary();

            // The mistake is assumed to be a MistakeOrder; any other type gives null and the next
            // line throws.
            if (mistake.TypeOfMistake != MistakeType.None)
            {
                MistakeOrder mistakeOrder = mistake as MistakeOrder;
                o.AddProperty(GoodPosition, CollectionToString(mistakeOrder.AreAtCorrectPosition));
                o.AddProperty(BadPosition, CollectionToString(mistakeOrder.AreAtBadPosition));

                Response.Result = o;
            }
            else
            {
                Response.Result = result;
            }
        }

        /// <summary>
        /// Gets the correct order of the answer.
        /// </summary>
        public override void GetSolution(
            SubActivityEnvironmentArgument environment,
            string[] eventArguments)
        {
            Collection<int> answerList = GetAnswerList(eventArguments);


            // The answer is corrected first, and the solution is only looked up when that
            // correction finds a mistake.
            Mistake mistake = GetMistake(answerList, Convert.ToInt32(eventArguments[0], CultureInfo.CurrentUICulture));
            string result = "s";
            // The flag is only written in the mistake branch, where it is always false.
            bool isCorrect = true;
            JsonInstanceDictionary o = new JsonInstanceDictionary();
            if (mistake.TypeOfMistake != MistakeType.None)
            {
                isCorrect = false;
                MistakeOrder mistakeOrder = mistake as MistakeOrder;

                // The solution is fetched for the same index with a freshly built answer.
                CorrectAnswer solution = GetSolution<
                        BpFillInTheBlanks,
                        ActivityFillInTheBlanks,
                        SubActivityFillInTheBlanks>(
                        GetUserAnswer(answerList),
                        Convert.ToInt32(eventArguments[0], CultureInfo.CurrentUICulture));


                // The correct order is read from the solution's first answer, which is expected to
                // be a reordering.
                Collection<int> correctOrder = (solution.Answers[0] as AnswerReordering).Order;

                o.AddProperty(IsCorrect, isCorrect);
                o.AddProperty(GoodPosition, CollectionToString(mistakeOrder.AreAtCorrectPosition));
                o.AddProperty(BadPosition, CollectionToString(mistakeOrder.AreAtBadPosition));
                o.AddProperty(CorrectPosition, CollectionToString(correctOrder));

                Response.Result = o;
            }
            else
            {
                Response.Result = result;
            }
        }

        #endregion CorrectUserAnswer


        /// <summary>
        /// For example "2|0||1" gives [2, 0, -1, 1].
        /// </summary>
        private Collection<int> GetAnswerList(string[] eventArguments)
        {
            // The order is URL-decoded before it is split on '|'.
            string[] order = HttpUtility.UrlDecode(eventArguments[1]).Split('|');

            Collection<int> answerList = new Collection<int>();
            for (int i = 0; i < order.Length; i++)
            {
                if (string.IsNullOrEmpty(order[i]))
                {
                    // An empty slot, such as an unfilled blank or the part after a trailing "|",
                    // is stored as -1.
                    answerList.Add(-1);
                }
                else
                { 
                    // Text that is not numeric makes Convert.ToInt32 throw a FormatException.
                    answerList.Add(Convert.ToInt32(order[i], CultureInfo.CurrentUICulture));
                }
            }
            return answerList;
        }
    }
}
