// ReSharper disable CheckNamespace
namespace Selvivik.TellMeMore.BusinessObjects.Activities
{
    // ReSharper restore CheckNamespace
    using System;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using Selvivik.LanguageRules;
    using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
    using Selvivik.TellMeMore.BusinessData.Content.Writing;
    using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes;
    using Selvivik.TellMeMore.BusinessData.Activities.PresentationsData;
    using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
    using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Solution;
    using Selvivik.TellMeMore.BusinessExceptions;
    using Selvivik.TellMeMore.Types;
    using Selvivik.Types;

    /// <summary>
    /// Business object for writing activity.
    /// </summary>
    public class BoActivityWriting 
        : BoActivityExercise<ActivityWriting, SubActivityWriting>
    {
        #region Constructors

        /// <summary>
        /// Initializes the "static" part of the object (once time only for each type of activity).
        /// </summary>
        static BoActivityWriting()
        {
            // Static part of the object
            TypeOfActivity = ActivityType.Writing;
            // With no answer the user still gets OK, because GetMistake never looks at the answer.
            HandlesNoAnswer = true;

            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.WordOrder);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.ListenSentencesIterative);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.ListenPictureSentence);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.CheckList);

            // Only a written production answer is accepted.
            AddExpectedUserAnswerType(AnswerType.AnswerWrittenProduction);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BoActivityWriting" /> class.
        /// This constructor will also read all the data from the database.
        /// </summary>
        /// <param name="activityId">Id of the activity to read.</param>
        /// <param name="activityParameters">Parameters of the activity.</param>
        /// <param name="presentationActivityBehavior">Behaviors of the presentation associated to the activity.</param>
        /// <param name="businessActivityBehavior">Behaviors of the business object associated to the activity.</param>
        /// <param name="translationLanguages">Languages to use for translation.</param>
        /// <param name="activityReader">Activity reader to use</param>
        public BoActivityWriting(
            SelvivikId activityId,
            ActivityParameters activityParameters,
            PresentationActivityBehaviorDictionary presentationActivityBehavior,
            BusinessActivityBehaviorDictionary businessActivityBehavior,
            Collection<string> translationLanguages,
            IActivityReader activityReader)
            : base(activityId, activityParameters, presentationActivityBehavior, businessActivityBehavior, translationLanguages, activityReader)
        {
        }

        #endregion

        #region BoActivityExercise<ActivityWriting,SubActivityWriting> Members

        /// <summary>
        /// Count words in a text.
        /// </summary>
        /// <param name="text">Text to count.</param>
        /// <returns>Number of words in te text.</returns>
        public static int CountWordsInText(string text)
        {
            // Word boundaries follow CultureRules, and the result is used both for counting and to
            // derive the expected word count.
            return CultureRules.CountWordsInText(text);
        }

        /// <summary>
        /// Count Expected word in a Solution.
        /// </summary>
        /// <param name="textSolution">Text to count.</param>
        /// <returns>Number of word expected.</returns>
        private static int GetExpectedWordsFromSolution(string textSolution)
        {
            // Return 10 per 10
            return (CountWordsInText(textSolution) / 10) * 10;
        }

        /// <summary>
        /// Get the number of items for the required sub activity.
        /// </summary>
        /// <param name="subActivityIndex">Index of the subactivity to consider</param>
        /// <returns>Number of items for the sub activity</returns>
        protected sealed override int GetNumberOfItemsForSubActivity(int subActivityIndex)
        {
            return 1;
        }

        /// <summary>
        /// Reads from the activityReader and fills up the sub activity data.
        /// </summary>
        /// <param name="subActivityIndex">Index of the sub activity</param>
        /// <returns>Data of the sub activity</returns>
        protected override SubActivityWriting GetSubActivityData(int subActivityIndex)
        {
            // The instruction is filled in before the placeholders are replaced, so default texts
            // with "{0}" also get the word count.
            SubActivityWriting subActivityWriting = base.GetSubActivityData(subActivityIndex);

            this.FillInstruction(subActivityWriting);

            // Get solution words number
            int expectedWordNumber = GetExpectedWordsFromSolution(subActivityWriting.Solutions[0]);

            // Each text is formatted only if it contains "{0}", so texts without a placeholder are
            // never passed to string.Format.
            if (subActivityWriting.Instruction.SyntheticText.IndexOf("{0}", System.StringComparison.Ordinal) >= 0)
            {
                // InvariantCulture keeps the number's formatting the same whatever the current
                // culture is.
                subActivityWriting.Instruction.SyntheticText = string.Format(CultureInfo.InvariantCulture, subActivityWriting.Instruction.SyntheticText, expectedWordNumber);
            }

            if (subActivityWriting.Instruction.DetailedText.IndexOf("{0}", System.StringComparison.Ordinal) >= 0)
            {
                subActivityWriting.Instruction.DetailedText = string.Format(CultureInfo.InvariantCulture, subActivityWriting.Instruction.DetailedText, expectedWordNumber);
            }

            if (subActivityWriting.Instruction.TipTitle.IndexOf("{0}", System.StringComparison.Ordinal) >= 0)
            {
                subActivityWriting.Instruction.TipTitle = string.Format(CultureInfo.InvariantCulture, subActivityWriting.Instruction.TipTitle, expectedWordNumber);
            }

            if (subActivityWriting.Instruction.TipText.IndexOf("{0}", System.StringComparison.Ordinal) >= 0)
            {
                subActivityWriting.Instruction.TipText = string.Format(CultureInfo.InvariantCulture, subActivityWriting.Instruction.TipText, expectedWordNumber);
            }

            return subActivityWriting;
        }

        /// <summary>
        /// Computes the presentation of the activity.
        /// </summary>
        /// <param name="subActivityIndex">Index of the required sub activity.</param>
        /// <returns>Presentation of the activity.</returns>
        public override SubActivityPresentation<SubActivityWriting> GetSubActivityPresentation(int subActivityIndex)
        {
            SubActivityPresentation<SubActivityWriting> presentation =
                new SubActivityPresentation<SubActivityWriting>(this.CreatePresentationData()) { SubActivity = this.GetSubActivityData(subActivityIndex) };

            // No answer
            presentation.SubActivity.Solutions.Clear();

            return presentation;
        }

        #endregion

        #region BoActivityPresentation<ActivityWriting,SubActivityWriting> Members

        /// <summary>
        /// Computes the solution to display.
        /// </summary>
        /// <param name="subActivityIndex">Index of the sub activity.</param>
        /// <param name="presentationData">Specific data of the presentation (randomization for example).</param>
        /// <param name="userAnswer">User answer.</param>
        /// <returns>The solution to display.</returns>
        public override CorrectAnswer GetSolution(int subActivityIndex, PresentationData presentationData, UserAnswer userAnswer)
        {
            CorrectAnswer correctAnswer = new CorrectAnswer();

            AnswerWrittenProduction answer = new AnswerWrittenProduction();

            // Data is re-read here, so solutions cleared during presentation are still available.
            Collection<string> solutions = this.GetSubActivityData(subActivityIndex).Solutions;

            // With no model text there is nothing to show, so the content is rejected.
            if (solutions.Count == 0)
                throw new BusinessException("Bad data in content for writing.");

            answer.WrittenProduction = solutions[0];

            correctAnswer.Answers.Add(answer);

            this.ItemsDone = 1;

            return correctAnswer;
        }

        /// <summary>
        /// Computes the mistake of the user.
        /// </summary>
        /// <param name="subActivityIndex">Index of the sub activity.</param>
        /// <param name="presentationData">Specific data of the presentation (randomization for example).</param>
        /// <param name="userAnswer">User answer.</param>
        /// <returns>The mistake of the user.</returns>
        public override Mistake GetMistake(int subActivityIndex, PresentationData presentationData, UserAnswer userAnswer)
        {
            Mistake mistake = new Mistake();

            // No mistake possible, just return everything is okay
            mistake.TypeOfMistake = MistakeType.OK;

            this.ItemsDone = 1;
            this.ItemsCorrect = 1;

            return mistake;
        }

        /// <summary>
        /// Rebuilds one sub activity data using presentationData.
        /// </summary>
        /// <param name="subActivityIndex">Index of the required sub activity.</param>
        /// <param name="presentationData">Specific data of the presentation (randomization for example).</param>
        /// <returns>Data of the sub activity.</returns>
        public override SubActivityWriting RebuildSubActivity(int subActivityIndex, PresentationData presentationData)
        {
            SubActivityWriting subActivityData = this.GetSubActivityData(subActivityIndex);
            // This matches GetSubActivityPresentation, so a rebuilt sub activity also hides the
            // solution.
            subActivityData.Solutions.Clear();
            return subActivityData;
        }

        /// <summary>
        /// Correct use text and add final stop if not present.
        /// </summary>
        /// <param name="text">Text to correct.</param>
        /// <returns>The corrected text.</returns>
        public string CorrectUserText(string text)
        {
            string correctText = Selvivik.LanguageRules.CultureRules.CorrectMisTypedText(text, ActivityLanguage);

            // The null-or-empty check is made on the input, while the last character is read from
            // the corrected text.
            if (!string.IsNullOrEmpty(text))
            {
                char final = correctText[correctText.Length - 1];

                // Only '.', '!' and '?' count as a final stop. For example, "Hello" becomes
                // "Hello." and "Hi!" stays as it is.
                if (final != '.' && final != '!' && final != '?')
                {
                    correctText = correctText + '.';
                }
            }

            return correctText;
        }

        #endregion

        #region BoActivity<ActivityWriting,SubActivityWriting> Members

        /// <summary>
        /// Computes any addition data to the activity object.
        /// </summary>
        protected override void ComputeActivityData()
        {
        }

        #endregion

        /// <summary>
        /// Fill the instruction with default value if empty.
        /// </summary>
        /// <param name="subActivityWriting">Subactivity to complete.</param>
        protected void FillInstruction(SubActivityWriting subActivityWriting)
        {
            // Null keys are passed so only the detailed instruction gets a default, from
            // STR_WRITING_INSTRUCTION.
            this.FillInstruction(subActivityWriting.Instruction, null, "STR_WRITING_INSTRUCTION", null, null);
        }
    }
}
