using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Selvivik.LanguageRules;
using Selvivik.TellMeMore.BusinessData.Activities.PresentationsData;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Solution;
using Selvivik.TellMeMore.BusinessData.Content.TextTransformation;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Content.Global;

namespace Selvivik.TellMeMore.BusinessObjects.Activities
{
    /// <summary>
    /// Text-transformation exercise. The learner rewrites a text, and each sentence in the text is
    /// checked against that sentence's accepted solution sentences, in order.
    /// </summary>
    public class BoActivityTextTransformation : BoActivityExercise<ActivityTextTransformation, SubActivityTextTransformation>
    {
        static BoActivityTextTransformation()
        {
            TypeOfActivity = ActivityType.TextTransformation;
            HandlesNoAnswer = false;

            // Define the expected data
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.NavigationType);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.DisplayType);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.MistakeManagement);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.ModelChoice);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.TimeOut);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.SubActivityBehavior);
            AddExpectedUserAnswerType(AnswerType.WrittenProduction);
            AddExpectedBusinessBehavior(BusinessActivityBehaviorType.Target);
        }

        public BoActivityTextTransformation(SelvivikId activityId, ActivityParameters activityParameters, PresentationActivityBehaviorDictionary presentationActivityBehavior, BusinessActivityBehaviorDictionary businessActivityBehavior, Collection<string> translationLanguages, IActivityReader activityReader)
            : base(activityId, activityParameters, presentationActivityBehavior, businessActivityBehavior, translationLanguages, activityReader)
        {
        }

        #region BoActivityExercise Methods

        /// <summary>
        /// Returns the number of items in a given sub activity
        /// </summary>
        /// <param name="subActivityIndex">Index of the sub activity</param>
        /// <returns>The number of items</returns>
        protected sealed override int GetNumberOfItemsForSubActivity(int subActivityIndex)
        {
            // There is one item per content sentence. Extra or missing user sentences do not
            // change this count.
            return GetSubActivityData(subActivityIndex).TextTransformationSentences.Count;
        }

        /// <summary>
        /// Get the solution for a given sub activity
        /// </summary>
        /// <param name="subActivityIndex">Index of the sub activity</param>
        /// <param name="presentationData">The user presentation data</param>
        /// <param name="userAnswer">The user answers</param>
        /// <returns>The solution</returns>
        public override CorrectAnswer GetSolution(int subActivityIndex, PresentationData presentationData, UserAnswer userAnswer)
        {
            // Check the entry parameters
            CheckUserAnswer(userAnswer);

            // Create the return object
            CorrectAnswer result = new CorrectAnswer();

            // The solution keeps each content sentence's end-of-line flag, so the corrected text
            // keeps the original line layout.
            AnswerSentencesWithEndOfLine answer = new AnswerSentencesWithEndOfLine();

            // Cast the user answer for easier use
            AnswerWrittenProduction answerWrittenProduction = userAnswer.Answers[0] as AnswerWrittenProduction;
            // Split the text into sentences
            Collection<string> userSentences = CultureRules.SplitTextIntoSentences(answerWrittenProduction.WrittenProduction);

            // Get the data for the sub activity
            SubActivityTextTransformation subActivity = GetSubActivityData(subActivityIndex);

            // Fix the Text Links relevance for the Right Click Tutor
            UpdateGrammarLinksOfSubActivityData(subActivity);

            // Fill the answer
            for (int ttsIndex = 0; ttsIndex < subActivity.TextTransformationSentences.Count; ttsIndex++)
            {
                // A solution sentence is produced for every content sentence, even when the user
                // wrote fewer sentences. Those extra ones fall back to the first solution.
                answer.Sentences.Add(GetClosestAnswer(ttsIndex, userSentences, subActivity));
            }

            // Store the answer
            result.Answers.Add(answer);

            // Update the number of items done
            ItemsDone = subActivity.TextTransformationSentences.Count;

            return result;
        }

        /// <summary>
        /// Picks which accepted solution to show for content sentence ttsIndex. The user sentence
        /// at the same index is the basis, because sentences are matched by position and not by
        /// content.
        /// </summary>
        private SentenceWithEndOfLine GetClosestAnswer(int ttsIndex, Collection<string> userSentences, SubActivityTextTransformation subActivity)
        {
            int bestAnswerIndex = 0;

            // Compare user sentences with solution sentences to select the best sentence to display
            if (ttsIndex < userSentences.Count)
            {
                // The user sentence is normalised with CorrectMisTypedText first, because the
                // solutions are normalised the same way inside AnalyzeUserText. Without this,
                // exact matches could fail.
                bestAnswerIndex = GetBestMatchingSolutionText(subActivity.TextTransformationSentences[ttsIndex], CultureRules.CorrectMisTypedText(userSentences[ttsIndex], ActivityLanguage));
            }
            else
            {
                bestAnswerIndex = 0;//out of range, take the first solution sentence
            }

            SentenceWithEndOfLine swel = new SentenceWithEndOfLine();

            // The index chosen comes from AnalyzeUserText. That method only returns int.MaxValue
            // when a sentence has no solutions, so every content sentence needs at least one
            // solution.
            swel.Sentence = subActivity.TextTransformationSentences[ttsIndex].SolutionSentences[bestAnswerIndex];
            swel.FollowedByEndOfLine = subActivity.TextTransformationSentences[ttsIndex].FollowedByEndOfLine;
            return swel;
        }

        /// <summary>
        /// Computes the user mistake for a given sub activity
        /// </summary>
        /// <param name="subActivityIndex">Index of the sub activity</param>
        /// <param name="presentationData">The user presentation data</param>
        /// <param name="userAnswer">The user answer</param>
        /// <returns>The user's mistake</returns>
        public override Mistake GetMistake(int subActivityIndex, PresentationData presentationData, UserAnswer userAnswer)
        {
            // Check the entry parameters
            CheckUserAnswer(userAnswer);

            // Cast the user answer for easier use
            AnswerWrittenProduction answerWrittenProduction = userAnswer.Answers[0] as AnswerWrittenProduction;
            // Split the text into sentences
            Collection<string> userSentences = CultureRules.SplitTextIntoSentences(answerWrittenProduction.WrittenProduction);

            // Get the data for the sub activity
            SubActivityTextTransformation subActivity = GetSubActivityData(subActivityIndex);

            // Update the number of items done
            ItemsDone = Math.Min(userSentences.Count, subActivity.TextTransformationSentences.Count);

            // Create the return value
            MistakeWrittenProductionSentence mistake = new MistakeWrittenProductionSentence();

            // Checking stops at the first wrong sentence, so only the sentences before the first
            // mistake count as correct. Example: 3 user sentences against 4 expected, with the 2nd
            // one wrong, gives ItemsCorrect increased by 1 and an error reported on sentence 1.
            for (int sentenceIndex = 0; sentenceIndex < userSentences.Count; sentenceIndex++)
            {
                string userSentence = CultureRules.CorrectMisTypedText(userSentences[sentenceIndex], ActivityLanguage);

                // All text is consumed
                if (sentenceIndex >= subActivity.TextTransformationSentences.Count)
                {
                    // The user wrote more sentences than the content has. The surplus sentence is
                    // marked as an error at position 0.
                    return FillMistakeWrittenProductionSentence(0, userSentence, sentenceIndex, mistake);
                }

                // -1 means the sentence exactly or tolerantly matches one of the solutions.
                int errorPosition = GetErrorPosition(subActivity.TextTransformationSentences[sentenceIndex], userSentence);
                // If an error was found, report it
                if (errorPosition != -1)
                {
                    return FillMistakeWrittenProductionSentence(errorPosition, userSentence, sentenceIndex, mistake);
                }

                // Correct sentences are collected so the learner sees them up to the point of the
                // first mistake.
                mistake.ClosestAnswerSentences.Add(GetClosestAnswer(sentenceIndex, userSentences, subActivity));
                ItemsCorrect++;
            }

            // Update the number of items done
            ItemsDone = userSentences.Count;

            // Still some text to consume
            if (userSentences.Count < subActivity.TextTransformationSentences.Count)
            {
                // The user wrote too few sentences. An empty-text error is reported on the first
                // missing sentence index.
                return FillMistakeWrittenProductionSentence(0, string.Empty, userSentences.Count, mistake);
            }

            // No problem, all text has been found
            ItemsCorrect = subActivity.TextTransformationSentences.Count;
            // This is reached only when the user and content sentence counts are equal and every
            // sentence matched.
            mistake.TypeOfMistake = MistakeType.NoMistake;

            return mistake;
        }

        /// <summary>
        /// Returns the presentation associates with a sub activity
        /// </summary>
        /// <param name="subActivityIndex">Index of the sub activity</param>
        /// <returns>The presentation</returns>
        public override SubActivityPresentation<SubActivityTextTransformation> GetSubActivityPresentation(int subActivityIndex)
        {
            var subActivityPresentation = new SubActivityPresentation<SubActivityTextTransformation>(CreatePresentationData());

            // update the subactivity
            SubActivityTextTransformation subActivity = GetSubActivityData(subActivityIndex);
            subActivityPresentation.SubActivity = subActivity;

            // Update the Grammar and Text Links relevance
            UpdateGrammarLinksOfSubActivityData(subActivity);

            return subActivityPresentation;
        }

        protected override SubActivityTextTransformation GetSubActivityData(int subActivityIndex)
        {
            SubActivityTextTransformation subActivity = base.GetSubActivityData(subActivityIndex);

            // The instruction is filled in each time the sub-activity data is fetched, so every
            // caller gets it without doing anything extra.
            FillInstruction(subActivity);

            return subActivity;
        }

        protected void FillInstruction(SubActivityTextTransformation subActivity)
        {
            FillInstruction(subActivity.Instruction, null, "STR_TEXT_TRANSFORMATION_INSTRUCTION", null, null);
        }

        /// <summary>
        /// Recomputes the sub activity information based upon the user information
        /// </summary>
        /// <param name="subActivityIndex">Index of the sub activity</param>
        /// <param name="presentationData">The user presentation data</param>
        /// <returns>The reviewed sub activity</returns>
        public override SubActivityTextTransformation RebuildSubActivity(int subActivityIndex, PresentationData presentationData)
        {
            // Get the data for the sub activity
            SubActivityTextTransformation subActivity = GetSubActivityData(subActivityIndex);

            // Fix the Text Links relevance for the Right Click Tutor
            UpdateGrammarLinksOfSubActivityData(subActivity);

            // Return the sub activity
            return subActivity;
        }
        #endregion

        #region BoActivity Methods

        /// <summary>
        /// Compute the activity dependant data
        /// </summary>
        protected override void ComputeActivityData()
        {
            // Build the origin for all grammar and text links
            GrammarDictionary grammarLinks = GetGrammarLinks();
            // Uses the sentinel -1, as UpdateGrammarLinksOfSubActivityData also does.
            grammarLinks.FillPrimaryLinkList(Activity.Links, -1);
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Gets the error position of the given user text compared to the text of the sentence from the activity
        /// </summary>
        /// <param name="textFromContent">The text from the content to compare against</param>
        /// <param name="writtenProduction">The user text</param>
        /// <returns>The position of the error. -1 if no error</returns>
        private int GetErrorPosition(TextTransformationSentence textFromContent, string writtenProduction)
        {
            return AnalyzeUserText(textFromContent, writtenProduction).Value;
        }

        /// <summary>
        /// Gets the best matching solution sentence index
        /// </summary>
        /// <param name="textFromContent">The text from the content to compare against</param>
        /// <param name="writtenProduction">The user text</param>
        /// <returns>The index of the solution sentence that most closely matches the user text</returns>
        private int GetBestMatchingSolutionText(TextTransformationSentence textFromContent, string writtenProduction)
        {
            return AnalyzeUserText(textFromContent, writtenProduction).Key;
        }

        private KeyValuePair<int, int> AnalyzeUserText(TextTransformationSentence textFromContent, string writtenProduction)
        {
            // A non-zero Target business behaviour switches on tolerant comparison for the
            // activity language.
            bool isTolerant = (BusinessActivityBehavior[BusinessActivityBehaviorType.Target] != 0);

            //This part is common for the first and the second loop (solving PTU #26508)
            Collection<string> solutionSentenceWithoutAccent = new Collection<string>();
            int sentenceIndex;
            Sentence nSentence;
            string nString;

            for (sentenceIndex = 0; sentenceIndex < textFromContent.SolutionSentences.Count; sentenceIndex++)
            {
                nSentence = textFromContent.SolutionSentences[sentenceIndex];
                nString = CultureRules.CorrectMisTypedText(nSentence.Transcriptions[TranscriptionType.WrittenUp], ActivityLanguage);

                // This first pass tests for exact equality after normalisation. An exact hit
                // returns right away, before any tolerant or positional comparison is done.
                if (writtenProduction == nString)
                {
                    return new KeyValuePair<int, int>(sentenceIndex, -1);
                }
                // The normalised solutions are cached, so the second loop stays index-aligned with
                // SolutionSentences.
                solutionSentenceWithoutAccent.Add(nString);
            }

            //we will look for the position of the first different character
            int bestSentenceIndex = int.MaxValue;
            int maxPosition = -1;
            for (int sol = 0; sol < textFromContent.SolutionSentences.Count; sol++)
            {
                string solution = solutionSentenceWithoutAccent[sol];
                int position = isTolerant ? CultureRules.GetTolerantFirstDifferencePosition(writtenProduction, solution, ActivityLanguage) : CultureRules.GetFirstDifferencePosition(writtenProduction, solution);

                // The solution whose first difference comes latest is kept, meaning the longest
                // correct prefix. A negative position means no difference at all, so it wins at
                // once. When positions tie, the earlier solution stays.
                if ( (position > maxPosition) || (position < 0) )
                {
                    bestSentenceIndex = sol;
                    maxPosition = position;
                    if (position < 0) break; //this is the best solution sentence, we don't need to look after
                }
            }

            return new KeyValuePair<int, int>(bestSentenceIndex, maxPosition);
        }
        /// <summary>
        /// Initialize a new MistakeWrittenProductionSentence
        /// </summary>
        /// <param name="position"></param>
        /// <param name="text"></param>
        /// <param name="sentenceIndex"></param>
        /// <returns></returns>
        private MistakeWrittenProductionSentence FillMistakeWrittenProductionSentence(int position, string text, int sentenceIndex, MistakeWrittenProductionSentence result)
        {
            result.MistakesPositions.Add(position);
            // Every error is reported with length 1. Only the starting point of the mistake is
            // known.
            result.MistakesLengths.Add(1);
            result.Text = text;
            result.SentenceIndex = sentenceIndex;

            return result;
        }

        /// <summary>
        /// Builds the origin for all grammar and text links
        /// </summary>
        /// <returns></returns>
        private GrammarDictionary GetGrammarLinks()
        {
            GrammarDictionary grammarLinks = new GrammarDictionary();
            // let's gather all the links contained in the activity
            SubActivityTextTransformation subActivity = GetSubActivityData(0);
            foreach (TextTransformationSentence sentence in subActivity.TextTransformationSentences)
            {
                grammarLinks.AddSentenceLinks(sentence.SourceSentence, 0, GrammarSection.Nothing);
                foreach (Sentence nsentence in sentence.SolutionSentences)
                {
                    grammarLinks.AddSentenceLinks(nsentence, 0, GrammarSection.Nothing);
                }
            }
            // This runs after the sentence links have been added, so the activity's own link list
            // is merged in last.
            grammarLinks.AddV5LinksAndRemoveFromList(Activity.Links, GrammarSection.Nothing);

            return grammarLinks;
        }

        /// <summary>
        /// Tags Grammar and Text Links relevance from the movie information
        /// </summary>
        /// <param name="subActivityTextTransformation"></param>
        private void UpdateGrammarLinksOfSubActivityData(SubActivityTextTransformation subActivityTextTransformation)
        {
            // Build the origin for all grammar and text links
            GrammarDictionary grammarLinks = GetGrammarLinks();
            // The grammar dictionary is rebuilt on every call, so tagging never depends on state
            // left over from earlier sub-activities.
            grammarLinks.FillPrimaryLinkList(Activity.Links, -1);
            foreach (TextTransformationSentence sentence in subActivityTextTransformation.TextTransformationSentences)
            {
                grammarLinks.TagLinksOfSentence(Activity.Links, sentence.SourceSentence);
                foreach (Sentence nsentence in sentence.SolutionSentences)
                {
                    grammarLinks.TagLinksOfSentence(Activity.Links, nsentence);
                }
            }
        }
        #endregion
    }
}
