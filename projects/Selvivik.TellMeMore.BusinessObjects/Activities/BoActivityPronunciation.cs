using System;
using System.Collections.ObjectModel;
using System.Globalization;

using Selvivik.Types;
using static Selvivik.TellMeMore.Paths;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.Internationalization;
using Selvivik.TellMeMore.BusinessExceptions;

using Selvivik.TellMeMore.BusinessData.Content;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Activities.PresentationsData;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Solution;

namespace Selvivik.TellMeMore.BusinessObjects.Activities
{
    /// <summary>
    /// This is the shared scoring for pronunciation exercises. Each sub-activity is one item, and
    /// it is judged by a recognition score against a threshold.
    /// </summary>
    public abstract class BoActivityPronunciation<TActivityPronunciation, TSubActivityPronunciation> :
        BoActivityExercise<TActivityPronunciation, TSubActivityPronunciation>
        where TActivityPronunciation : Activity
        where TSubActivityPronunciation : SubActivity
    {
        protected BoActivityPronunciation(
            SelvivikId activityId,
            ActivityParameters activityParameters,
            PresentationActivityBehaviorDictionary presentationActivityBehavior,
            BusinessActivityBehaviorDictionary businessActivityBehavior,
            Collection<string> translationLanguages,
            IActivityReader activityReader)
            : base(activityId, activityParameters, presentationActivityBehavior, businessActivityBehavior, translationLanguages, activityReader)
        {

        }
                      

        /// <summary>
        /// With a single item, ItemsDone and ItemsCorrect are only ever 0 or 1.
        /// </summary>
        protected sealed override int GetNumberOfItemsForSubActivity(int subActivityIndex)
        {
            return 1;
        }


        #region GetMistake
        /// <summary>
        ///     Returns the mistake made by the user during exercices, within a given presentation.
        /// </summary>
        /// <param name="presentationData">Presentation Data</param>
        /// <param name="userAnswer">User answer</param>
        /// <exception cref="ArgumentException">Throws an ArgumentException if subActivityIndex is lower than zero 
        /// or greater or equal to the number of presentation data in collection (including missed ones).
        /// Also throws ArgumentException if no UserAnswer is given, or if answer is not from Reco</exception>
        public override Mistake GetMistake(
            int subActivityIndex, 
            PresentationData presentationData, 
            UserAnswer userAnswer)
        {
            CheckUserAnswer(userAnswer);

            // CheckUserAnswer must run first. The cast assumes the first answer is a recognition
            // score.
            AnswerRecoScore answer = (AnswerRecoScore)userAnswer.Answers[0];

            // Accepted scores run from 0 to GoodPhoneme inclusive. Anything outside that range is
            // rejected before scoring.
            if (answer.Score < 0 || answer.Score > (int)RecoThreshold.GoodPhoneme)
            {
                throw new InvalidArgumentsException(string.Format(
                    NumberFormatInfo.InvariantInfo,
                    "AnswerRecoScore.Score is out of range. Accepted value: {0} to {1}",
                RecoThreshold.NoRecognition,
                RecoThreshold.GoodPhoneme));
            }

            // The difficulty level is the default pass mark.
            int maxScore = PresentationActivityBehavior[PresentationActivityBehaviorType.RecoThreshold];

            // When the pronunciation-threshold behavior is positive, the threshold carried by the
            // answer replaces the difficulty level.
            if (PresentationActivityBehavior[PresentationActivityBehaviorType.UserCanChangeRecoThreshold] > 0)
            {
                maxScore = (int)answer.Threshold;
            }

            Mistake mistake = new Mistake();
            // A score equal to the pass mark counts as correct.
            mistake.TypeOfMistake = answer.Score >= maxScore ? MistakeType.Correct : MistakeType.RecognitionError;
            ItemsDone = 1;
            ItemsCorrect = (mistake.TypeOfMistake == MistakeType.Correct ? 1 : 0);

            return mistake;
        }
        #endregion


        #region GetSolution
        /// <summary>
        ///     Returns the solution of the exercise: a score at the expected threshold.
        /// </summary>
        /// <param name="presentationData">Presentation Data</param>
        /// <param name="userAnswer">User answer</param>
        /// <exception cref="ArgumentException">Throws an ArgumentException if subActivityIndex is not correct.
        /// Or throws ArgumentException if no User Audio are given.</exception>
        public override CorrectAnswer GetSolution(
            int subActivityIndex,
            PresentationData presentationData,
            UserAnswer userAnswer)
        {
            CheckUserAnswer(userAnswer);

            CorrectAnswer correctAnswer = new CorrectAnswer();

            AnswerRecoScore answer = new AnswerRecoScore();
            // The solution carries a score equal to the difficulty threshold, so it meets the >=
            // test used in GetMistake.
            answer.Threshold = (RecoThreshold)PresentationActivityBehavior[PresentationActivityBehaviorType.RecoThreshold];
            answer.Score = (int)answer.Threshold;         
            correctAnswer.Answers.Add(answer);

            // Showing the solution closes the item without counting it as correct.
            ItemsDone = 1;

            return correctAnswer;
        }
        #endregion


        #region RebuildSubActivity
        /// <summary>
        ///     Builds the sub activity which was missed or just fired.
        /// </summary>
        /// Subclasses might implement this method to swap sentences if required by their User Scenario.
        /// <param name="subActivityIndex">Index of the activity in the activity</param>
        /// <param name="presentationData">Presentation Data</param>
        /// <exception cref="ArgumentException">Throws an ArgumentException if subActivityIndex is lower than zero 
        /// or greater or equal to the number of sub activities</exception>
        public override TSubActivityPronunciation RebuildSubActivity(int subActivityIndex, PresentationData presentationData)
        {
            // The data is returned as read, with nothing hidden, because pronunciation has no
            // secret answer.
            return GetSubActivityData(subActivityIndex);
        }
        #endregion


        #region GetSubActivityPresentation
        /// <summary>
        /// Gets the sub activity presentation data with stuffs to be shown.
        /// </summary>
        /// <param name="subActivityIndex">Index of the sub activity in the activity</param>
        /// <exception cref="ArgumentException">Throws an ArgumentException if subActivityIndex is lower than zero or 
        /// greater or equal to the number of sub activities (including missed ones).</exception>
        /// <returns>Sub activity ready to present</returns>
        public override SubActivityPresentation<TSubActivityPronunciation> GetSubActivityPresentation(int subActivityIndex)
        {
            SubActivityPresentation<TSubActivityPronunciation> presentation = new SubActivityPresentation<TSubActivityPronunciation>(CreatePresentationData());
            presentation.SubActivity = GetSubActivityData(subActivityIndex);              

            return presentation;
        }
        #endregion
    }
}
