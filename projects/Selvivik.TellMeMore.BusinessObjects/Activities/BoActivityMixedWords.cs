using System.Collections.ObjectModel;
using System.Globalization;

using Selvivik.TellMeMore.BusinessData.Activities.PresentationsData;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.MixedWords;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;


using Mistake = Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes.Mistake;
using MistakeType = Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes.MistakeType;
using CorrectAnswer = Selvivik.TellMeMore.BusinessData.Activities.Presentation.Solution.CorrectAnswer;


namespace Selvivik.TellMeMore.BusinessObjects.Activities
{
    /// <summary>
    /// Base class to create different types of BoActivityMixedWords
    /// </summary>
    public abstract class BoActivityMixedWords<TActivityMixedWords, TSubActivityMixedWords> : BoActivityExercise<TActivityMixedWords, TSubActivityMixedWords>
        where TActivityMixedWords : ActivityMixedWords
        where TSubActivityMixedWords : SubActivityMixedWords
    {
        /// <summary>
        /// Initializes a new instance of the BoActivityMixedWordsText class.
        /// </summary>
        /// <param name="activityId">
        /// The activity identifier.
        /// </param>
        /// <param name="activityParameters">
        /// The exercise parameters.
        /// </param>
        /// <param name="presentationActivityBehavior">
        /// Allow to know which type of behavior corresponds to the activity.
        /// </param>
        /// <param name="businessActivityBehavior">
        /// Allow to know which type of behavior corresponds to the business object.
        /// </param>
        /// <param name="translationLanguages">
        /// The languages to use for translations.
        /// </param>
        /// <param name="activityReader">
        /// Reader of an activity from the activity file.
        /// </param>
        protected BoActivityMixedWords(
            SelvivikId activityId,
            ActivityParameters activityParameters,
            PresentationActivityBehaviorDictionary presentationActivityBehavior,
            BusinessActivityBehaviorDictionary businessActivityBehavior,
            Collection<string> translationLanguages,
            IActivityReader activityReader)
            : base(
                activityId,
                activityParameters,
                presentationActivityBehavior,
                businessActivityBehavior,
                translationLanguages,
                activityReader)
        {
        }


        /// <summary>
        /// Used to get the number of items present in a subactivity.
        /// </summary>
        /// <param name="subActivityIndex">
        /// Index of the subactivity needed.
        /// </param>
        /// <returns>
        /// The number of items present in the subactivity asked.
        /// </returns>
        protected sealed override int GetNumberOfItemsForSubActivity(int subActivityIndex)
        {
            // The item count is the number of words in the subactivity, which is also the value
            // that scoring uses as the expected answer length.
            return GetSubActivityData(subActivityIndex).Words.Count;
        }



        /// <summary>
        /// Compute the chronometer duration.
        /// </summary>
        ///<returns>The chronometer duration.</returns>
        protected override int ComputeChronometerDuration()
        {
            // Duration is 3 plus 4 per word of the first subactivity, so 5 words give 3 + 20 = 23;
            // other subactivities do not affect it.
            return 3 + (GetSubActivityData(0).Words.Count * 4);
        }

        /// <summary>
        /// Find the limits of acceptance for user answers.
        ///  This calculus updates ItemsCorrect and ItemsDone.
        /// </summary>
        /// <param name="subActivityIndex">
        /// The subactivity index which contains the data.
        /// </param>
        /// <param name="presentationData">
        /// Presentation data that will be used to apply some behaviors.
        /// </param>
        /// <param name="userAnswer">
        /// The user answer, to check if a mistake has been made.
        /// </param>
        /// <returns>
        ///  The mistake that was made.
        /// </returns>
        public override Mistake GetMistake(int subActivityIndex, PresentationData presentationData, UserAnswer userAnswer)
        {
            // The answer is validated before the casts below, which expect an AnswerIndexes answer
            // and MixCollectionIndexes presentation data.
            CheckUserAnswer(userAnswer);

            // Only the first answer is read; any further answers are ignored.
            AnswerIndexes answer = (AnswerIndexes)userAnswer.Answers[0];
            MixCollectionIndexes mix = (MixCollectionIndexes)presentationData;
            // The word count is taken from the presentation data built in
            // GetSubActivityPresentation, where Items[0] holds the number of words, not from the
            // subactivity data.
            int wordsCount = mix.Items[0];

            // Update items done
            ItemsDone = wordsCount;

            // Check index answers number is lower or equal to the wordsCount
            if (answer.Indexes.Count > wordsCount)
            {
                // An answer with more indexes than there are words cannot be a valid ordering, so
                // it is rejected before the individual indexes are checked.
                throw new InvalidUserAnswerException(
                    TypeOfActivity,
                    string.Format(CultureInfo.InvariantCulture, "AnswerIndex.Count is out of range. Received: {0}, expected: {1}", answer.Indexes.Count, wordsCount));
            }

            // Check indexes are uniques and inferior to wordsCount
            foreach (int i in answer.Indexes)
            {
                // Each index must name an existing word, in the range 0 to wordsCount - 1.
                if (i < 0 || i >= wordsCount)
                {
                    throw new InvalidUserAnswerException(
                        TypeOfActivity,
                        string.Format(CultureInfo.InvariantCulture, "AnswerIndex.Index is out of range. Received: {0}, expected:0..{1}", i, (wordsCount - 1)));
                }
            }

            // A linear Contains check is used here, so duplicate detection is quadratic in the
            // answer length; this stays small at word-list sizes.
            Collection<int> verifList = new Collection<int>();
            foreach (int i in answer.Indexes)
            {
                if (verifList.Contains(i))
                {
                    throw new InvalidUserAnswerException(
                        TypeOfActivity,
                        string.Format(CultureInfo.InvariantCulture, "AnswerIndex.Index contains a duplicate. Received: {0}, expected:0..{1}", i, (wordsCount - 1)));
                }
                else
                {
                    verifList.Add(i);
                }
            }

            // Every index in a valid answer counts as correct; the order of the words is not
            // compared here.
            ItemsCorrect = answer.Indexes.Count;

            // Compare number of indexes from user with wordsCount
            if (answer.Indexes.Count < wordsCount)
            {
                // Fewer indexes than words means the learner stopped early. For example, 3 of 5
                // words gives TooShortAnswer with ItemsCorrect 3.
                Mistake mistake = new Mistake();
                mistake.TypeOfMistake = MistakeType.TooShortAnswer;
                return mistake;
            }
            else
            {
                // Every word found: no mistake.
                Mistake mistake = new Mistake();
                mistake.TypeOfMistake = MistakeType.NoMistake;
                return mistake;
            }
        }

        /// <summary>
        /// Allows to find the correct answer with the user answer and the presentation data.
        /// </summary>
        /// <param name="subActivityIndex">
        /// The subactivity index which contains the data.
        /// </param>
        /// <param name="presentationData">
        /// Presentation data that will be used to applied some behaviors.
        /// </param>
        /// <param name="userAnswer">
        /// The user answer.
        /// </param>
        /// <returns>
        ///  The correct answer.
        /// </returns>
        public override CorrectAnswer GetSolution(int subActivityIndex, PresentationData presentationData, UserAnswer userAnswer)
        {
            // The answer is checked but not otherwise used: the solution depends only on the word
            // count.
            CheckUserAnswer(userAnswer);

            CorrectAnswer correctAnswer = new CorrectAnswer();
            AnswerIndexes indexes = new AnswerIndexes();
            MixCollectionIndexes mix = (MixCollectionIndexes)presentationData;
            int wordsCount = mix.Items[0];


            // The correct order is the identity sequence. For example, 4 words give the indexes 0,
            // 1, 2, 3.
            for (int i = 0; i < wordsCount; i++)
            {
                indexes.Indexes.Add(i);
            }
            correctAnswer.Answers.Add(indexes);

            // Update items done
            ItemsDone = wordsCount;
            return correctAnswer;
        }

        /// <summary>
        /// Used to get a subactivity with some presentation behaviors applied and
        /// with its presentation data needed to build it, needs to find the mistake for example.
        /// this method in charge of constructing <c>PresentationData</c> and for each subactivity
        /// instantiating it based on the behaviors expected by the business object.
        /// </summary>
        /// <param name="subActivityIndex">
        /// The subactivity index to be presented.
        /// </param>
        /// <returns>
        /// The subactivity with its presentation data needed to build it.
        /// </returns>
        public override SubActivityPresentation<TSubActivityMixedWords> GetSubActivityPresentation(int subActivityIndex)
        {
            // Presentation data is created first and then replaced below with the word-count mix.
            SubActivityPresentation<TSubActivityMixedWords> subActivityPresentation =
            new SubActivityPresentation<TSubActivityMixedWords>(CreatePresentationData());

            // The subactivity must be set before the mix, because the mix needs its word count.
            subActivityPresentation.SubActivity = GetSubActivityData(subActivityIndex);

            // The mix holds only the word count, not a permutation; GetMistake and GetSolution
            // read it back from Items[0].
            MixCollectionIndexes mix = new MixCollectionIndexes();
            mix.Items.Add(subActivityPresentation.SubActivity.Words.Count);
            // This must happen after the subactivity is set, because the word count comes from
            // that subactivity.
            subActivityPresentation.UpdatePresentationData(mix);

            return subActivityPresentation;
        }

        /// <summary>
        /// Based on PresentationData (which is provided either by the GUI or
        ///  the first form of GetSubActivityPresentation()),
        ///  build the Pedagogical Structure for this activity.
        /// </summary>
        /// <param name="subActivityIndex">
        /// Index of selected subactivity.
        /// </param>
        /// <param name="presentationData">
        /// Presentation data that will be used to apply some behaviors.
        /// </param>
        /// <returns>
        /// Returns the rebuilt subactivity.
        /// </returns>
        public override TSubActivityMixedWords RebuildSubActivity(int subActivityIndex, PresentationData presentationData)
        {
            // The presentation data is ignored, because the stored order of the subactivity is
            // already the order the solution uses.
            return GetSubActivityData(subActivityIndex);
        }

        /// <summary>
        /// Compute local data of the activity.
        /// in this case, <c>ComputeActivityData</c> is empty.
        /// </summary>
        protected override void ComputeActivityData()
        {
        }
    }
}
