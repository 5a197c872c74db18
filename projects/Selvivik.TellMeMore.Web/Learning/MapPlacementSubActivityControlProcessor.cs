/*
 * Handles the client callbacks of the map placement control: checking an answer, requesting the
 * solution and keeping the sub-activity alive. An answer arrives as a sub-activity index in
 * eventArguments[0] and a URL-encoded, '|'-separated list of integers in eventArguments[1]. Both
 * become a single reordering answer, which the shared CorrectAnswer helper checks. The reply in
 * Response.Result is "s" when there is no mistake; otherwise it is '|'-joined index lists
 * separated by '$'.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Text;
using System.Web;
using Selvivik.Web;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.BusinessProcesses.Activities;
using Selvivik.TellMeMore.BusinessData.Content.MapPlacement;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Solution;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;

namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// The Processor of the MapPlacementSubActivityControl.
    /// </summary>
    [Serializable]
	public class MapPlacementSubActivityControlProcessor : SubActivityCallbackProcessor
	{
        /// <summary>
        /// Checks the user's selection - Callback
        /// </summary>
        /// <param name="environment">The environment.</param>
        /// <param name="eventArguments">The event arguments.</param>
		public override void CorrectUserAnswer(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
            UserAnswer userAnswerIn = GetUserAnswer(eventArguments);

            // Int32.Parse throws on a non-numeric index.
            int subActivityIndex = Int32.Parse(eventArguments[0]);
            Mistake mistake = CorrectAnswer<BpMapPlacement, ActivityMapPlacement, SubActivityMapPlacement>(userAnswerIn, subActivityIndex);

            // Any mistake is cast to MistakeOrder. The reply is the correct indices, then '$',
            // then the misplaced indices, for example "0|2$1".
            if (mistake.TypeOfMistake != MistakeType.None)
            {
                MistakeOrder mistakeOrder = (MistakeOrder)mistake;
                StringBuilder outCome = new StringBuilder();
                outCome.Append(SerializeCollection(mistakeOrder.AreAtCorrectPosition));
                outCome.Append('$');
                outCome.Append(SerializeCollection(mistakeOrder.AreAtBadPosition));

                Response.Result = outCome.ToString();
            }
            else
            {
                // The single letter "s" is the reply for an answer with no mistake.
                Response.Result = "s";
            }
        }

        public override void GetSolution(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
            UserAnswer userAnswerIn = GetUserAnswer(eventArguments);

            int subActivityIndex = Int32.Parse(eventArguments[0]);
            Mistake mistake = CorrectAnswer<BpMapPlacement, ActivityMapPlacement, SubActivityMapPlacement>(userAnswerIn, subActivityIndex);

            // Runs the same check as CorrectUserAnswer, and fetches the solution only when there
            // is a mistake.
            if (mistake.TypeOfMistake != MistakeType.None)
            {
                MistakeOrder mistakeOrder = mistake as MistakeOrder;
                CorrectAnswer correctAnswer = GetSolution<BpMapPlacement, ActivityMapPlacement, SubActivityMapPlacement>(userAnswerIn, subActivityIndex);
                StringBuilder outCome = new StringBuilder();
                // Appending the bool writes "False", so this reply has four '$'-separated parts:
                // "False", the correct indices, the misplaced indices and the full order of the
                // solution's first answer.
                outCome.Append(false);
                //show answers
                outCome.Append('$');
                outCome.Append(SerializeCollection(mistakeOrder.AreAtCorrectPosition));
                outCome.Append('$');
                outCome.Append(SerializeCollection(mistakeOrder.AreAtBadPosition));
                outCome.Append('$');
                //add full solution
                outCome.Append(SerializeCollection(((AnswerReordering)correctAnswer.Answers[0]).Order));

                Response.Result = outCome.ToString();
            }
            else
            {
                Response.Result = "s";
            }
        }

        /// <summary>
        /// Keeps the SubActivity be alive...
        /// </summary>
	    public override void Heartbeat()
	    {
            Heartbeat<BpMapPlacement, ActivityMapPlacement, SubActivityMapPlacement>();
	    }

        /// <summary>
        /// Decodes and splits the answer list, turning each empty entry into -1, so "2||0" yields
        /// 2, -1, 0. A non-numeric entry makes Convert.ToInt32 throw.
        /// </summary>
        private UserAnswer GetUserAnswer(string[] eventArguments)
        {
            string[] inString = HttpUtility.UrlDecode(eventArguments[1]).Split('|');
            Collection<int> userAnswer = new Collection<int>();
            for (int i = 0; i < inString.Length; i++)
            {
                if (String.IsNullOrEmpty(inString[i]))
                {
                    userAnswer.Add(-1);
                }
                else
                {
                    userAnswer.Add(Convert.ToInt32(inString[i], CultureInfo.CurrentUICulture));
                }
            }
            return BuildUserAnswer(userAnswer);
        }

        /// <summary>
        /// Wraps the list as the single AnswerReordering of a new UserAnswer, stamped with local
        /// time.
        /// </summary>
        private UserAnswer BuildUserAnswer(Collection<int> answerList)
        {
            UserAnswer answer = new UserAnswer();
            answer.Answers = new AnswerCollection();
            AnswerReordering answerReordering = new AnswerReordering();
            answerReordering.TypeOfAnswer = AnswerType.Reordering;
            answerReordering.Order = answerList;
            answer.Answers.Add(answerReordering);

            answer.Date = DateTime.Now;
            return answer;
        }

        /// <summary>
        /// Joins the items with '|' and drops the trailing separator; an empty collection gives an
        /// empty string.
        /// </summary>
        private string SerializeCollection(Collection<int> collection)
        {
            StringBuilder outCome = new StringBuilder();
            foreach (int item in collection)
            {
                outCome.Append(item);
                outCome.Append('|');
            }
            if (collection.Count > 0)
            {
                outCome.Remove(outCome.Length - 1, 1);
            }

            return outCome.ToString();
        }
	}
}
