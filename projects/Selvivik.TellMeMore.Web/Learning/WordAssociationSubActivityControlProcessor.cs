/*
 * Handles the client callbacks of the word association exercise. Each callback sends the
 * sub-activity index in eventArguments[0] and a URL-encoded, '|'-separated list of destination
 * positions in eventArguments[1]. GetAnswerList parses that list, GetUserAnswer wraps it as a
 * reordering answer, and GetMistake corrects it through the base class using the word association
 * types. CorrectUserAnswer and GetSolution reply "s" when the order has no mistake. Otherwise they
 * reply with a JSON dictionary of good and bad positions, and GetSolution also adds the correct
 * order.
 */
namespace Selvivik.TellMeMore.Web.Learning
{
    using System;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Web;
    using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes;
    using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
    using Selvivik.TellMeMore.BusinessData.Content.WordAssociation;
    using Selvivik.TellMeMore.BusinessProcesses.Activities;
    using Selvivik.TellMeMore.Web.Common;
    using Selvivik.Web.WebControls;
    
    /// <summary>
    /// The WordAssociationSubActivityControlProcessor class.
    /// </summary>
    [Serializable()]
    public class WordAssociationSubActivityControlProcessor : SubActivityCallbackProcessor
    {
        /// <summary>
        /// This is the identifier of the flag for Correct Answer
        /// </summary>
        private const string IsCorrect = "isCorrect";

        /// <summary>
        /// This is the identifier of the flag for Good position
        /// </summary>
        private const string GoodPosition = "goodPosition";

        /// <summary>
        /// This is the identifier of the flag for bad position
        /// </summary>
        private const string BadPosition = "badPosition";

        /// <summary>
        /// This is the identifier of the flag for the right position
        /// </summary>
        private const string CorrectPosition = "correctPosition";

        /// <summary>
        /// Wraps the whole order as a single AnswerReordering entry stamped with the local server
        /// time. The list is assigned to Order directly, not copied.
        /// </summary>
        private UserAnswer GetUserAnswer(Collection<int> answerList)
        {
            UserAnswer userAnswer = new UserAnswer();
            userAnswer.Answers = new AnswerCollection();

            AnswerReordering answerRorder = new AnswerReordering();
            answerRorder.TypeOfAnswer = AnswerType.Reordering;
            answerRorder.Order = answerList;
            
            userAnswer.Answers.Add(answerRorder);
            userAnswer.Date = DateTime.Now;
            return userAnswer;
        }

        /// <summary>
        /// Both callbacks go through this method, so the base CorrectAnswer always gets a fresh
        /// UserAnswer for the given sub-activity index.
        /// </summary>
        private Mistake GetMistake(Collection<int> answerList, int subActivityDataIndex)
        {
            UserAnswer userAnswer = GetUserAnswer(answerList);
            return CorrectAnswer<BpWordAssociation, BusinessData.Content.WordAssociation.ActivityWordAssociation, SubActivityWordAssociation>(userAnswer, subActivityDataIndex);
        }

        /// <summary>
        /// Adds a '|' after every item, so [2, 0, 1] becomes "2|0|1|" and an empty collection gives
        /// an empty string. The client receives the trailing separator as well.
        /// </summary>
        private string CollectionToString<TType>(Collection<TType> collection)
        {
            string result = string.Empty;
            for (int counter = 0; counter < collection.Count; counter++)
            {
                result = result + collection[counter].ToString() + "|";
            }
            return result;
        }
 
        #region Public Methods
        /// <summary>
        /// Correct the user answer.
        /// </summary>
        /// <param name="environment">Selvivik.TellMeMore.Web.Common.EnvironmentArgument object</param>
        /// <param name="eventArguments">Answer Data</param>
        public override void CorrectUserAnswer(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
            // The order is parsed before the index. Non-numeric input in either argument makes
            // Convert.ToInt32 throw FormatException.
            Collection<int> answerList = GetAnswerList(eventArguments);
            Mistake mistake = GetMistake(answerList, System.Convert.ToInt32(eventArguments[0], System.Globalization.CultureInfo.CurrentUICulture));
            string result = "s";

            JsonInstanceDictionary jsonResult = new JsonInstanceDictionary();
            // An answer with no mistake keeps the plain "s" reply. For any other result the
            // mistake is read as a MistakeOrder to get the two position lists.
            if (mistake.TypeOfMistake != MistakeType.None)
            {
                var mistakeOrder = mistake as MistakeOrder;
                jsonResult.AddProperty(GoodPosition, CollectionToString<int>(mistakeOrder.AreAtCorrectPosition));
                jsonResult.AddProperty(BadPosition, CollectionToString<int>(mistakeOrder.AreAtBadPosition));
                result = jsonResult.GetJson();

                // The dictionary object itself is set as the result, not the JSON string built
                // just above.
                Response.Result = jsonResult;
            }
            else
            {
                // Sends the plain "s" marker, meaning the order was correct.
                Response.Result = result;
            }
        }

        /// <summary>
        /// Checks the answer again like CorrectUserAnswer. When the order is wrong, it also fetches
        /// the solution for the same index and sends the correct order with the mistake positions.
        /// </summary>
        public override void GetSolution(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
            Collection<int> answerList = GetAnswerList(eventArguments);
            Mistake mistake = GetMistake(answerList, System.Convert.ToInt32(eventArguments[0], System.Globalization.CultureInfo.CurrentUICulture));
            JsonInstanceDictionary jsonResult = new JsonInstanceDictionary();
            string result = "s";

            // Set to false only inside the mistake branch, and only that branch adds the flag, so
            // the JSON always carries isCorrect = false.
            bool isCorrect = true;

            if (mistake.TypeOfMistake != MistakeType.None)
            {
                isCorrect = false;
                MistakeOrder mistakeOrder = mistake as MistakeOrder;
                Selvivik.TellMeMore.BusinessData.Activities.Presentation.Solution.CorrectAnswer correctResult = GetSolution<BpWordAssociation, BusinessData.Content.WordAssociation.ActivityWordAssociation, SubActivityWordAssociation>(GetUserAnswer(answerList), System.Convert.ToInt32(eventArguments[0], System.Globalization.CultureInfo.CurrentUICulture));
                // The solution's first answer must be an AnswerReordering; any other answer type
                // makes this cast throw InvalidCastException.
                Collection<int> correctAnswerOrder = ((AnswerReordering)correctResult.Answers[0]).Order;

                jsonResult.AddProperty(IsCorrect, isCorrect);
                jsonResult.AddProperty(GoodPosition, CollectionToString<int>(mistakeOrder.AreAtCorrectPosition));
                jsonResult.AddProperty(BadPosition, CollectionToString<int>(mistakeOrder.AreAtBadPosition));
                // Uses the same '|' format as the position lists, for example "1|2|0|" for a
                // three-word exercise.
                jsonResult.AddProperty(CorrectPosition, CollectionToString<int>(correctAnswerOrder));
                Response.Result = jsonResult;
            }
            else
            {
                // A correct answer gets only "s", with no isCorrect flag and no solution order.
                Response.Result = result; 
            }
        }

        /// <summary>
        /// The heartbeat method.
        /// </summary>
        public override void Heartbeat()
        {
            // Sends the heartbeat to the base class with the word association process, activity
            // and sub-activity types.
            base.Heartbeat<BpWordAssociation, BusinessData.Content.WordAssociation.ActivityWordAssociation, SubActivityWordAssociation>();
        }

        #endregion Callbacks

        #region Private methods
        /// <summary>
        /// Return all the order of destination cell.
        /// </summary>
        /// <param name="eventArguments">Events arguments.</param>
        /// <returns>Answer list.</returns>
        private Collection<int> GetAnswerList(string[] eventArguments)
        {
            // URL-decodes the order and splits it on '|'. Each empty piece becomes -1, so "2|0|"
            // gives 2, 0, -1, because the trailing separator adds one more entry.
            string[] answerListArray = HttpUtility.UrlDecode(eventArguments[1]).Split('|');
            Collection<int> answerList = new Collection<int>();

            for (int i = 0; i < answerListArray.Length; i++)
            {
                if (string.IsNullOrEmpty(answerListArray[i]))
                {
                    answerList.Add(-1);
                }
                else
                {
                    // Each non-empty piece is parsed with the current UI culture, and text that is
                    // not a number throws FormatException.
                    answerList.Add(System.Convert.ToInt32(answerListArray[i], CultureInfo.CurrentUICulture));
                }
            }

            return answerList;
        }
        #endregion private methods
    }
}
