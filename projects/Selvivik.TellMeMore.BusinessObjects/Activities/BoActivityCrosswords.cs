#region Using Directives

using System.Collections.ObjectModel;
using System.Globalization;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Solution;
using Selvivik.TellMeMore.BusinessData.Activities.PresentationsData;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.Crosswords;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using System;

#endregion

namespace Selvivik.TellMeMore.BusinessObjects.Activities
{
    /// <summary>
    /// Base class for all crosswords activities
    /// </summary>
    public abstract class BoActivityCrosswords<TActivityCrosswords, TSubActivityCrosswords>
        : BoActivityExercise<TActivityCrosswords, TSubActivityCrosswords>
        where TActivityCrosswords : ActivityCrosswords
        where TSubActivityCrosswords : SubActivityCrosswords
    {
        protected BoActivityCrosswords(
                        SelvivikId activityId,
                        ActivityParameters activityParameters,
                        PresentationActivityBehaviorDictionary presentationActivityBehavior,
                        BusinessActivityBehaviorDictionary businessActivityBehavior,
                        Collection<string> translationLanguages,
                        IActivityReader activityReader)
            : base(activityId,
            activityParameters,
            presentationActivityBehavior,
            businessActivityBehavior,
            translationLanguages,
            activityReader)
        { }

        /// <summary>
        /// Return the number of items for a given SubActivity (0 based index).
        /// For a crosswords activity, a subactivity is only the word round. Hence it's 1.
        /// </summary>
        /// <param name="subActivityIndex"></param>
        /// <returns></returns>
        protected sealed override int GetNumberOfItemsForSubActivity(int subActivityIndex)
        {
            // Sealed, so every crosswords variant scores one word per sub-activity.
            return 1; //round is a single item (only computed as a whole by input part)
        }

        protected override int ComputeChronometerDuration()
        {
            // The duration is the number of squares of the grid.
            ActivityCrosswords crosswords = Activity;
            // The grid is square, so Dimension squared gives the duration: a 10 grid gives 100.
            return crosswords.Dimension * Activity.Dimension;
        }

        /// <summary>
        /// Gets the mistake.
        /// </summary>
        /// <returns></returns>
        public override Mistake GetMistake(System.Int32 subActivityIndex, PresentationData presentationData, UserAnswer userAnswer)
        {
            CheckUserAnswer(userAnswer);
            // The word counts as done whether or not it is right; ItemsCorrect is set only on a
            // perfect match.
            ItemsDone = 1;
            TSubActivityCrosswords subActivity = GetSubActivityData(subActivityIndex);

            // Only the first answer is read, as written text.
            string usrWord = ((AnswerWrittenProduction)userAnswer.Answers[0]).WrittenProduction;
            string dbWord = (subActivity.Word.WordInformation).Transcriptions[TranscriptionType.ActivityLanguage];
            MistakeWrittenProduction mistake = new MistakeWrittenProduction();

            // Pad the user word with spaces up to the length of the database word
            for (int j = usrWord.Length; j < dbWord.Length; j++)
            {
                usrWord += ' ';
            }

            // make curculture.
            CultureInfo cci = new CultureInfo(this.ActivityLanguage);

            for (int i = 0; i < usrWord.Length; i++)
            {
                // Characters beyond the end of the database word are mistakes.
                if (i >= dbWord.Length)
                {
                    mistake.MistakesPositions.Add(i);
                    mistake.MistakesLengths.Add(1);
                    continue;
                }
                char dbUpper = System.Char.ToUpper(dbWord[i], cci);
                char dbLower = System.Char.ToLower(dbWord[i], cci);
                // Comparison ignores case per character: each mismatch is recorded as a length-1
                // mistake at its position.
                if (usrWord[i] != dbUpper && usrWord[i] != dbLower)
                {
                    mistake.MistakesPositions.Add(i);
                    mistake.MistakesLengths.Add(1);
                }
            }

            // If no mistake was found
            if (mistake.MistakesPositions.Count == 0)
            {
                // A plain Mistake marked Perfect is returned instead of an empty
                // written-production mistake.
                Mistake perfect = new Mistake();
                {
                    perfect.TypeOfMistake = MistakeType.Perfect;
                    this.ItemsCorrect = 1;
                    return perfect;
                }
            }
            return mistake;
        }

        /// <summary>
        /// Gets the correct answer.
        /// </summary>
        /// <remarks>The answer is contained in the subactivity and is the full word (including spaces)</remarks>
        public override CorrectAnswer GetSolution(System.Int32 subActivityIndex, PresentationData presentationData, UserAnswer userAnswer)
        {
            CheckUserAnswer(userAnswer);
            CorrectAnswer answer = new CorrectAnswer();
            AnswerSentences qcmAnswer = new AnswerSentences();
            TSubActivityCrosswords subActivity = GetSubActivityData(subActivityIndex);

            // The whole word sentence is returned, including its spaces.
            qcmAnswer.Sentences.Add(subActivity.Word.WordInformation);
            answer.Answers.Add(qcmAnswer);

            // Showing the solution marks the single item as done.
            ItemsDone = GetNumberOfItemsForSubActivity(subActivityIndex);

            return answer;
        }

        /// <summary>
        /// Gets the SubActivity presentation.
        /// </summary>
        /// <param name="subActivityIndex">0 based index of the sub activity.</param>
        /// <returns>The presentation of the subActivity designated by subActivityIndex.</returns>
        public override SubActivityPresentation<TSubActivityCrosswords> GetSubActivityPresentation(int subActivityIndex)
        {
            SubActivityPresentation<TSubActivityCrosswords> subActivityPresentation =
                new SubActivityPresentation<TSubActivityCrosswords>(CreatePresentationData());
            subActivityPresentation.SubActivity = GetSubActivityData(subActivityIndex);
            // The sentence is cleaned before it is presented, so the answer text never reaches the
            // learner along with the exercise.
            CleanSentence(subActivityPresentation.SubActivity.Word.WordInformation);

            // Return
            return subActivityPresentation;
        }
        /// <summary>
        /// Each variant decides which parts of the word sentence to hide from the learner.
        /// </summary>
        protected abstract void CleanSentence(Sentence sentence);

        /// <summary>
        /// Compute local data of the activity.
        /// For the crosswords it is empty; each variant fills its own instruction after it.
        /// </summary>
        protected override void ComputeActivityData()
        {
        }

        /// <summary>
        /// Re-builds the SubActivity
        /// </summary>
        /// <param name="subActivityIndex">0 based index of the sub activity.</param>
        /// <param name="presentationData">the data that can help rebuilding it.</param>
        public override TSubActivityCrosswords RebuildSubActivity(int subActivityIndex, PresentationData presentationData)
        {
            TSubActivityCrosswords subActivity = GetSubActivityData(subActivityIndex);
            // Cleans again because the data is re-read and comes back with its transcriptions.
            CleanSentence(subActivity.Word.WordInformation);
            return subActivity;
        }
    }
}
