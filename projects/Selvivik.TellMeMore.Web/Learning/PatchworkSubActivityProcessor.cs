namespace Selvivik.TellMeMore.Web.Learning
{
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Text;
    using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes;
    using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Solution;
    using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
    using Selvivik.TellMeMore.BusinessData.Content.Patchwork;
    using Selvivik.TellMeMore.BusinessProcesses.Activities;
    using Selvivik.TellMeMore.Web.Common;
    using Selvivik.Web;

    /// <summary>
    /// Callbackprocessor Patchwork
    /// </summary>
    [System.Serializable]
    public class PatchworkSubActivityProcessor : SubActivityCallbackProcessor
    {
        /// <summary>
        /// Must match the key that PatchworkSubActivityControl.LoadData uses when it stores the
        /// sentence texts.
        /// </summary>
        public const string TextsListState = "TextsList";

        #region Private Methods

        /// <summary>
        /// Get the user answer order by string[]
        /// </summary>
        /// <param name="userAnswerOrder">The user answer order</param>
        /// <returns>A collection of ints</returns>
        private Collection<int> GetAnswerOrder(string[] userAnswerOrder)
        {
            Collection<int> answerOrder = new Collection<int>();
            foreach (string id in userAnswerOrder)
            {
                // Each comma-separated ID must parse as an int; "-1" stands for an empty slot. A
                // blank or non-numeric entry throws FormatException.
                answerOrder.Add(System.Convert.ToInt32(id));
            }

            return answerOrder;
        }

        /// <summary>
        /// Get the user answer by order
        /// </summary>
        /// <param name="userAnswerOrder">The user answer order</param>
        /// <returns>A user answer made by the user answer order</returns>
        private UserAnswer GetUserAnswer(Collection<int> userAnswerOrder)
        {
            UserAnswer userAnswer = new UserAnswer();
            userAnswer.Answers = new AnswerCollection();
            AnswerReordering answerOrder = new AnswerReordering();
            answerOrder.TypeOfAnswer = AnswerType.Reordering;
            answerOrder.Order = userAnswerOrder;
            userAnswer.Answers.Add(answerOrder);
            // The answer is stamped with the server's local time.
            userAnswer.Date = System.DateTime.Now;
            return userAnswer;
        }

        /// <summary>
        /// Get the mistake
        /// </summary>
        /// <param name="userAnswerOrder">The user answer order</param>
        /// <param name="subActivityDataIndex">Index of the sub activity data</param>
        /// <returns>The mistake</returns>
        private Mistake GetMistake(Collection<int> userAnswerOrder, int subActivityDataIndex)
        {
            return this.CorrectAnswer<BpPatchwork, ActivityPatchwork, SubActivityPatchwork>(
                this.GetUserAnswer(userAnswerOrder),
                subActivityDataIndex);
        }

        /// <summary>
        /// Get the correct answer
        /// </summary>
        /// <param name="userAnswerOrder">The user answer order</param>
        /// <param name="subActivityDataIndex">Index of the sub activity data</param>
        /// <returns>The correct answer</returns>
        private CorrectAnswer GetCorrectAnswer(Collection<int> userAnswerOrder, int subActivityDataIndex)
        {
            return this.GetSolution<BpPatchwork, ActivityPatchwork, SubActivityPatchwork>(
                this.GetUserAnswer(userAnswerOrder),
                subActivityDataIndex);
        }

        /// <summary>
        /// Displays the correct answer
        /// </summary>
        /// <param name="correctAnswer">The correct answer</param>
        /// <param name="userAnswerOrder">The user answer order</param>
        /// <returns>A string list used by the client to display the correct answer</returns>
        private string DisplayCorrectAnswer(CorrectAnswer correctAnswer, System.Collections.ObjectModel.Collection<int> userAnswerOrder)
        {
            StringBuilder result = new StringBuilder();

            var texts = this.GetStateData<System.Collections.Generic.List<string>>(TextsListState, null);
            AnswerReordering reorderingAnswer = (AnswerReordering)correctAnswer.Answers[0];
            result.Append('[');
            int index;
            for (int i = 0; i < userAnswerOrder.Count; i++)
            {
                // The correct order is read by slot position, so it must hold at least as many
                // entries as the client sent.
                index = reorderingAnswer.Order[i];
                // If the correct indice is different from userAnswerOrder[i]
                if (userAnswerOrder[i] == -1 || userAnswerOrder[i] != index)
                {
                    result.Append("\"");
                    // Only double quotes are escaped; backslashes and control characters in the
                    // sentence HTML pass through into the JSON-like text unchanged.
                    result.Append(texts[index].Replace(@"""", @"\"""));
                    result.Append("\"");
                }

                result.Append(',');
            }

            // Removes only the trailing comma. With an empty order the result is "[]".
            if (result.Length > 0 && result[result.Length - 1] == ',')
            {
                result.Remove(result.Length - 1, 1);
            }

            result.Append(']');

            return result.ToString();
        }

        /// <summary>
        /// Displays the mistake.
        /// The callback result is encoded into an int array to let the client know
        /// about on wich item the mdoal dialog must display the right/wrong picture.
        /// </summary>
        /// <param name="mistake">The mistake.</param>
        /// <param name="userAnswerOrder">The user answer order</param>
        /// <returns>An int array encoded in a string</returns>
        private string DisplayMistake(Mistake mistake, System.Collections.ObjectModel.Collection<int> userAnswerOrder)
        {
            StringBuilder result = new StringBuilder();
            result.Append('[');
            // The codes are 1 for correct, 2 for wrong place and 3 for an empty slot. With no
            // mistake (all in order) every filled slot counts as 1.
            if (mistake.TypeOfMistake == MistakeType.None)
            {
                foreach (var position in userAnswerOrder)
                {
                    if (position > -1)
                    {
                        result.Append(1);
                    }
                    else
                    {
                        result.Append(3);
                    }

                    result.Append(',');
                }
            }
            else if (mistake.TypeOfMistake == MistakeType.OrderWithPositions)
            {
                MistakeOrder mistakeOrder = mistake as MistakeOrder;

                foreach (var position in userAnswerOrder)
                {
                    if (position > -1)
                    {
                        // A position found in neither list adds nothing, so that entry is empty,
                        // as in "[1,,3]".
                        if (mistakeOrder.AreAtCorrectPosition.Contains(position))
                        {
                            result.Append(1);
                        }
                        else if (mistakeOrder.AreAtBadPosition.Contains(position))
                        {
                            result.Append(2);
                        }
                    }
                    else
                    {
                        result.Append(3);
                    }
                    result.Append(',');
                }
            }

            // Remove last comma
            if (result.Length > 0 && result[result.Length - 1] == ',')
            {
                result.Remove(result.Length - 1, 1);
            }

            result.Append(']');

            return result.ToString();
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// <see cref="Selvivik.Web.CallbackProcessor.HeartBeat"/>
        /// </summary>
        public override void Heartbeat()
        {
            this.Heartbeat<BpPatchwork, ActivityPatchwork, SubActivityPatchwork>();
        }

        /// <summary>
        /// <see cref="Selvivik.TellMeMore.Web.Common.SubActivityCallbackProcessor.CorrectUserAnswer"/>
        /// </summary>
        /// <param name="environment"> <see cref="Selvivik.TellMeMore.Web.Common.SubActivityEnvironmentArgument"/></param>
        /// <param name="eventArguments">sub activity data index | user answer order string</param>
        public override void CorrectUserAnswer(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
            int subActivityDataIndex = System.Convert.ToInt32(eventArguments[0], CultureInfo.CurrentUICulture);
            // The second argument is the whole comma-joined order; it must be present, or this
            // index access throws.
            System.Collections.ObjectModel.Collection<int> userAnswerOrder = GetAnswerOrder(eventArguments[1].Split(','));
            Mistake mistake = GetMistake(userAnswerOrder, subActivityDataIndex);
            this.Response.Result = DisplayMistake(mistake, userAnswerOrder);
        }

        /// <summary>
        /// <see cref="Selvivik.TellMeMore.Web.Common.SubActivityCallbackProcessor.GetSolution"/>
        /// </summary>
        /// <param name="environment"> <see cref="Selvivik.TellMeMore.Web.Common.SubActivityEnvironmentArgument"/></param>
        /// <param name="eventArguments">sub activity data index | user answer order string</param>
        public override void GetSolution(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
            StringBuilder result = new StringBuilder();

            int subActivityDataIndex = System.Convert.ToInt32(eventArguments[0], CultureInfo.CurrentUICulture);
            System.Collections.ObjectModel.Collection<int> userAnswerOrder = GetAnswerOrder(eventArguments[1].Split(','));
            CorrectAnswer correctAnswer = GetCorrectAnswer(userAnswerOrder, subActivityDataIndex);
            // The order is checked twice, once for the solution and once for the marks, and each
            // call builds its own UserAnswer.
            Mistake mistake = GetMistake(userAnswerOrder, subActivityDataIndex);

            // The result is a two-part array, [marks, sentences], for example [[1,2],[,"b"]].
            result.Append('[');
            result.Append(DisplayMistake(mistake, userAnswerOrder));
            result.Append(',');
            result.Append(DisplayCorrectAnswer(correctAnswer, userAnswerOrder));
            result.Append(']');
            this.Response.Result = result.ToString();
        }
        #endregion
    }
}
