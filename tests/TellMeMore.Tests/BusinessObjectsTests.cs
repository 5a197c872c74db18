/*
 * Tests the scoring rules of the activity business objects. Helpers build each object from a stub
 * reader and from behaviour dictionaries. A test then calls GetMistake or GetSolution with a
 * wrapped user answer and checks the mistake type, the marked positions and the ItemsDone and
 * ItemsCorrect counters that the call leaves behind. WithExpectedBehaviours uses reflection to
 * fill the behaviours from a type's static expected lists, so the pronunciation and dialogue types
 * run through the same test bodies. The static tracking-percent and remaining-time helpers are
 * checked against worked values.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes;
using Selvivik.TellMeMore.BusinessData.Activities.PresentationsData;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.CrosswordsTranslation;
using Selvivik.TellMeMore.BusinessData.Content.Dictation;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.WordOrderWithoutReco;
using Selvivik.TellMeMore.BusinessObjects;
using Selvivik.TellMeMore.BusinessObjects.Activities;
using Selvivik.TellMeMore.BusinessObjects.Types;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using Xunit;

namespace TellMeMore.Tests.BusinessObjects
{
    /// <summary>
    /// Scoring rules of the business objects: answers checked, mistakes counted, percentages and
    /// remaining times.
    /// </summary>
    public class BusinessObjectsTests
    {
        /// <summary>Content reader handing out one activity and fresh sub-activities, as the content layer does.</summary>
        private sealed class Reader : IActivityReader
        {
            private readonly Func<Activity> _activity;
            private readonly Func<SubActivity> _subActivity;

            public Reader(Func<Activity> activity, Func<SubActivity> subActivity)
            {
                _activity = activity;
                _subActivity = subActivity;
            }

            /// <summary>
            /// Every call runs the delegate again, so a lambda that builds a new object hands out a
            /// fresh one each time, while one that returns a captured instance hands out that same
            /// instance.
            /// </summary>
            public Activity GetActivity() { return _activity(); }

            /// <summary>
            /// The index is ignored, so every sub-activity index gets the same content; each test
            /// activity declares NumberOfSubActivities = 1 anyway.
            /// </summary>
            public SubActivity GetSubActivity(int subActivityIndex) { return _subActivity(); }
        }

        /// <summary>
        /// Each listed behaviour type is added with the value 1.
        /// </summary>
        private static PresentationActivityBehaviorDictionary Behaviors(params PresentationActivityBehaviorType[] types)
        {
            var behaviors = new PresentationActivityBehaviorDictionary();
            foreach (var type in types)
            {
                behaviors.Add(type, 1);
            }
            return behaviors;
        }

        /// <summary>
        /// Stores the text under the Default transcription, which the word order and dictation
        /// objects compare against.
        /// </summary>
        private static Sentence Word(string text)
        {
            var word = new Sentence();
            word.Transcriptions[TranscriptionType.Default] = text;
            return word;
        }

        /// <summary>
        /// Wraps one answer in a UserAnswer, the shape that GetMistake and GetSolution take.
        /// </summary>
        private static UserAnswer Answer(Answer answer)
        {
            var userAnswer = new UserAnswer();
            userAnswer.Answers.Add(answer);
            return userAnswer;
        }

        /// <summary>
        /// Builds an English word order object with one sub activity that holds one Sentence per
        /// given word, in the order given. Every listed presentation behaviour is set to 1 and the
        /// business behaviours are left empty.
        /// </summary>
        private static BoActivityWordOrderWithoutReco WordOrder(params string[] words)
        {
            var reader = new Reader(
                () => new ActivityWordOrderWithoutReco { CourseLanguage = "en", NumberOfSubActivities = 1 },
                () =>
                {
                    var subActivity = new SubActivityWordOrderWithoutReco();
                    foreach (string word in words)
                    {
                        subActivity.Words.Add(Word(word));
                    }
                    return subActivity;
                });
            return new BoActivityWordOrderWithoutReco(new SelvivikId("1"), null,
                Behaviors(PresentationActivityBehaviorType.Random, PresentationActivityBehaviorType.RandomUniform,
                          PresentationActivityBehaviorType.RandomPonderated, PresentationActivityBehaviorType.Sequential,
                          PresentationActivityBehaviorType.NRandom, PresentationActivityBehaviorType.NRandomUniform,
                          PresentationActivityBehaviorType.NRandomPonderated, PresentationActivityBehaviorType.OptimalSequence),
                new BusinessActivityBehaviorDictionary(), new Collection<string> { "fr" }, reader);
        }

        // "I go where you go." shown unshuffled; the learner's order lists the shown positions.
        // Two words count as the same when any of their forms match, the end-of-sentence form
        // coming from CultureRules ("go" ends as "go.").
        [Theory]
        [InlineData(new[] { 0, 1, 2, 3, 4 }, 1, new int[0])]
        [InlineData(new[] { 0, 4, 2, 3, 1 }, 1, new int[0])]
        [InlineData(new[] { 1, 0, 2, 3, 4 }, 0, new[] { 1, 0 })]
        [InlineData(new[] { 0, 1, 2 }, 0, new int[0])]
        public void WordOrderCountsOneCorrectItemOnlyForTheWholeSentenceInOrder(int[] order, int itemsCorrect, int[] badPositions)
        {
            var activity = WordOrder("I", "go", "where", "you", "go.");
            var answer = new AnswerReordering();
            foreach (int position in order)
            {
                answer.Order.Add(position);
            }

            // The identity MixCollectionIndexes means the words were shown in sentence order, so
            // each answer entry is a word's own index. Swapping "go" and "go." (row two) still
            // scores. Swapping "I" and "go" gives misplaced entries 1 and then 0. An answer of
            // only three words scores nothing, yet names no misplaced entry.
            Mistake mistake = activity.GetMistake(0, new MixCollectionIndexes(new Collection<int> { 0, 1, 2, 3, 4 }), Answer(answer));

            // ItemsDone becomes 1 whatever the outcome, because the whole sentence counts as one
            // item.
            Assert.Equal(1, activity.ItemsDone);
            Assert.Equal(itemsCorrect, activity.ItemsCorrect);
            if (itemsCorrect == 1)
            {
                // A correct order reports NoMistake, whereas the crossword reports Perfect for a
                // correct word.
                Assert.Equal(MistakeType.NoMistake, mistake.TypeOfMistake);
            }
            else
            {
                // The cast expects a wrong order to come back as a MistakeOrder; any other mistake
                // type would make it throw.
                Assert.Equal(badPositions, ((MistakeOrder)mistake).AreAtBadPosition.ToArray());
            }
        }

        [Fact]
        public void WordOrderRejectsAnAnswerLongerThanTheSentence()
        {
            var activity = WordOrder("I", "go");
            var answer = new AnswerReordering();
            answer.Order.Add(0);
            answer.Order.Add(1);
            answer.Order.Add(1);

            // Three entries for a two-word sentence, with entry 1 repeated, must raise
            // InvalidUserAnswerException instead of being scored.
            Assert.Throws<Selvivik.TellMeMore.BusinessExceptions.InvalidUserAnswerException>(
                () => activity.GetMistake(0, new MixCollectionIndexes(new Collection<int> { 0, 1 }), Answer(answer)));
        }

        // The crossword word is checked letter by letter, ignoring case; a short answer is padded
        // so every missing letter is a mistake.
        [Theory]
        [InlineData("Haus", "hAUS", new int[0])]
        [InlineData("Haus", "Hxus", new[] { 1 })]
        [InlineData("Haus", "Ha", new[] { 2, 3 })]
        [InlineData("Haus", "Hauses", new[] { 4, 5 })]
        public void CrosswordsMarkEachWrongLetter(string word, string written, int[] mistakePositions)
        {
            var reader = new Reader(
                () => new ActivityCrosswordsTranslation { CourseLanguage = "de", NumberOfSubActivities = 1 },
                () =>
                {
                    var subActivity = new SubActivityCrosswordsTranslation();
                    subActivity.Word.WordInformation = new Sentence();
                    // The word is stored under the ActivityLanguage transcription, not Default.
                    subActivity.Word.WordInformation.Transcriptions[TranscriptionType.ActivityLanguage] = word;
                    return subActivity;
                });
            var activity = new BoActivityCrosswordsTranslation(new SelvivikId("2"), null,
                Behaviors(PresentationActivityBehaviorType.NewActivity, PresentationActivityBehaviorType.NewSubActivity,
                          PresentationActivityBehaviorType.NewItem, PresentationActivityBehaviorType.NewPresentation,
                          PresentationActivityBehaviorType.NextToTheNext, PresentationActivityBehaviorType.NextToTheNextToTheNext,
                          PresentationActivityBehaviorType.NextToTheNextToTheNextToTheNext, PresentationActivityBehaviorType.Hint),
                new BusinessActivityBehaviorDictionary(), new Collection<string> { "en" }, reader);

            // Shaped as the crossword page sends it.
            var answer = new AnswerWrittenProduction { WrittenProduction = written };
            // The rows show both missing and extra letters are marked. "Ha" leaves positions 2 and
            // 3 unmatched, "Hauses" adds positions 4 and 5 past the four-letter word, and "hAUS"
            // is Perfect because case is ignored.
            Mistake mistake = activity.GetMistake(0, new MixCollectionIndexes(), Answer(answer));

            Assert.Equal(1, activity.ItemsDone);
            if (mistakePositions.Length == 0)
            {
                Assert.Equal(MistakeType.Perfect, mistake.TypeOfMistake);
                // Only an answer with no wrong letter raises ItemsCorrect; any mistake leaves it
                // at 0 while ItemsDone is still 1.
                Assert.Equal(1, activity.ItemsCorrect);
            }
            else
            {
                Assert.Equal(mistakePositions, ((MistakeWrittenProduction)mistake).MistakesPositions.ToArray());
                Assert.Equal(0, activity.ItemsCorrect);
            }
        }

        private static BoActivityDictation Dictation(int tolerantTypo, ActivityDictation content = null, Func<Sentence> solution = null)
        {
            var reader = new Reader(
                () => content ?? new ActivityDictation { CourseLanguage = "en", NumberOfSubActivities = 1 },
                () =>
                {
                    var subActivity = new SubActivityDictation();
                    subActivity.SolutionSentences.Add(solution != null ? solution() : Word("I am here."));
                    return subActivity;
                });
            var business = new BusinessActivityBehaviorDictionary();
            business.Add(BusinessActivityBehaviorType.TextCorrectionTolerance, tolerantTypo);
            return new BoActivityDictation(new SelvivikId("3"), null,
                Behaviors(PresentationActivityBehaviorType.ContentsMixed, PresentationActivityBehaviorType.ItemSelectable,
                          PresentationActivityBehaviorType.ReorderAllowed, PresentationActivityBehaviorType.SynthesisForbidden,
                          PresentationActivityBehaviorType.BetaAreaVisible, PresentationActivityBehaviorType.MouseOverVisible,
                          PresentationActivityBehaviorType.HoleVisible, PresentationActivityBehaviorType.TranslationVisible),
                business, new Collection<string> { "en" }, reader);
        }

        // A written answer is checked against the solution once both are normalized by
        // CultureRules; with TolerantTypo the case and the punctuation are forgiven. A wrong answer
        // marks only its first difference.
        [Theory]
        [InlineData(1, "i am here", -1)]
        [InlineData(0, "i am here", 0)]
        [InlineData(1, "I am hear", 7)]
        [InlineData(0, "I am here.", -1)]
        public void DictationMarksTheFirstDifferenceWithTheTypoTolerance(int tolerantTypo, string written, int mistakePosition)
        {
            var activity = Dictation(tolerantTypo);

            Mistake mistake = activity.GetMistake(0, new MixCollectionIndexes(), Answer(new AnswerWrittenProduction { WrittenProduction = written }));

            Assert.Equal(1, activity.ItemsDone);
            if (mistakePosition < 0)
            {
                Assert.Equal(1, activity.ItemsCorrect);
                // A correct answer may come back as any mistake type except
                // MistakeWrittenProduction.
                Assert.IsNotType<MistakeWrittenProduction>(mistake);
            }
            else
            {
                Assert.Equal(0, activity.ItemsCorrect);
                Assert.Equal(new[] { mistakePosition }, ((MistakeWrittenProduction)mistake).MistakesPositions.ToArray());
            }
        }

        // Strict mode: an answer that differs from the only solution where the tolerance forgives
        // (case, punctuation) is shown that solution.
        [Fact]
        public void DictationInStrictModeShowsTheSolutionOfAnAnswerWithATypo()
        {
            // In strict mode, "i am here" is wrong, so GetSolution is called on a failed answer.
            var solution = Dictation(0).GetSolution(0, new MixCollectionIndexes(), Answer(new AnswerWrittenProduction { WrittenProduction = "i am here" }));

            var shown = (Selvivik.TellMeMore.BusinessData.Activities.Presentation.Solution.AnswerSentences)solution.Answers[0];
            // The first answer of the solution holds the only solution sentence, with its capital
            // letter and full stop.
            Assert.Equal("I am here.", shown.Sentences[0].Transcriptions[TranscriptionType.Default]);
        }

        // The dictation's own grammar link becomes a primary link, so the same point in the solution
        // sentence is tagged as referenced and the link stays in the activity's list.
        [Fact]
        public void DictationKeepsItsGrammarLinkAndTagsTheSolutionWithIt()
        {
            var dictation = new ActivityDictation { CourseLanguage = "en", NumberOfSubActivities = 1 };
            dictation.Links.Add(new Link { ActivityType = ActivityType.Grammar, ActivityId = new SelvivikId("g1"), Title = "to be" });
            // The solution sentence links characters 2 to 3 to grammar activity g1, the same link
            // the activity lists.
            var activity = Dictation(1, dictation, () =>
            {
                var sentence = Word("I am here.");
                sentence.Links.Add(new LinkPosition { BeginIndex = 2, EndIndex = 3, Link = new Link { ActivityType = ActivityType.Grammar, ActivityId = new SelvivikId("g1"), Title = "to be" } });
                return sentence;
            });

            var solution = activity.GetSolution(0, new MixCollectionIndexes(), Answer(new AnswerWrittenProduction { WrittenProduction = "I am here." }));

            var shown = (Selvivik.TellMeMore.BusinessData.Activities.Presentation.Solution.AnswerSentences)solution.Answers[0];
            // The link in the returned solution must carry LevelOfLink ReferencedLink.
            Assert.Equal(LinkLevel.ReferencedLink, shown.Sentences[0].Links[0].Link.LevelOfLink);
            // Single throws if the activity's list holds no grammar link or several, so this also
            // checks that the link was neither dropped nor duplicated.
            Assert.Equal("g1", dictation.Links.Single(link => link.ActivityType == ActivityType.Grammar).ActivityId.ToString());
        }

        /// <summary>
        /// The behaviours a business object expects (its static lists), as the sample's cells and free mode hand them:
        /// each 1, but the reco threshold Normal, which the pupil may not change.
        /// </summary>
        private static object WithExpectedBehaviours(Type bo, out PresentationActivityBehaviorDictionary presentation, out BusinessActivityBehaviorDictionary business)
        {
            // Forces the concrete type's static initialisation before its static expected lists
            // are read through reflection.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(bo.TypeHandle);
            Type boActivity = bo;
            // Walks up the base types to the closed BoActivity<,>, which declares the static
            // ExpectedPresentationBehaviors and ExpectedBusinessBehaviors. A type with no such
            // base reaches a null BaseType and throws here.
            while (!boActivity.IsGenericType || boActivity.GetGenericTypeDefinition() != typeof(BoActivity<,>))
            {
                boActivity = boActivity.BaseType;
            }
            presentation = new PresentationActivityBehaviorDictionary();
            foreach (PresentationActivityBehaviorType type in (System.Collections.IEnumerable)boActivity.GetProperty("ExpectedPresentationBehaviors").GetValue(null, null))
            {
                // RecoThreshold gets the int value of Normal and UserCanChangeRecoThreshold gets
                // 0, so the pupil may not change the threshold; every other type gets 1.
                presentation.Add(type, type == PresentationActivityBehaviorType.RecoThreshold ? (int)RecoThreshold.Normal
                                       : type == PresentationActivityBehaviorType.UserCanChangeRecoThreshold ? 0 : 1);
            }
            business = new BusinessActivityBehaviorDictionary();
            foreach (BusinessActivityBehaviorType type in (System.Collections.IEnumerable)boActivity.GetProperty("ExpectedBusinessBehaviors").GetValue(null, null))
            {
                business.Add(type, 1);
            }
            // Calls the six-argument constructor with a null reader, so the tests call only
            // GetMistake with a null PresentationData on it, or read its behaviours.
            return Activator.CreateInstance(bo, new SelvivikId("7"), null, presentation, business, new Collection<string> { "en" }, null);
        }

        // A pronunciation is marked against the reco threshold of the behaviours its business object expects (a name
        // read but not expected fails here); the answer's own threshold counts only where the pupil may change it.
        [Theory]
        [InlineData(typeof(BoActivityPronunciationSentence))]
        [InlineData(typeof(BoActivityPronunciationWord))]
        [InlineData(typeof(BoActivityPronunciationPhoneme))]
        public void PronunciationIsMarkedAgainstTheRecoThresholdOfItsBehaviours(Type bo)
        {
            PresentationActivityBehaviorDictionary presentation;
            BusinessActivityBehaviorDictionary business;
            object pronunciation = WithExpectedBehaviours(bo, out presentation, out business);
            // Each mark builds an answer that holds a reco score with its own threshold set to
            // Easy, followed by an empty oral production. GetMistake is found by its exact (int,
            // PresentationData, UserAnswer) signature and invoked with a null PresentationData.
            Func<int, MistakeType> mark = score =>
            {
                var answer = new UserAnswer();
                answer.Answers.Add(new AnswerRecoScore { Score = score, Threshold = RecoThreshold.Easy });
                answer.Answers.Add(new AnswerOralProduction());
                return ((Mistake)bo.GetMethod("GetMistake", new[] { typeof(int), typeof(PresentationData), typeof(UserAnswer) }).Invoke(pronunciation, new object[] { 0, null, answer })).TypeOfMistake;
            };
            // A score equal to Normal is Correct. A score equal to Easy is a RecognitionError even
            // though the answer's own threshold is Easy, so the Normal level from the behaviours
            // is the one applied.
            Assert.Equal(MistakeType.Correct, mark((int)RecoThreshold.Normal));
            Assert.Equal(MistakeType.RecognitionError, mark((int)RecoThreshold.Easy));
        }

        // A dialogue's pages read the display behaviours (Selvivik.TellMeMore.Web.Common.PresentationActivityBehaviour)
        // from the behaviours its business object expects, and the comprehension reads its distracters there.
        [Theory]
        [InlineData(typeof(BoActivityDialogueExpressionWithoutReco))]
        [InlineData(typeof(BoActivityDialogueExpressionWithReco))]
        [InlineData(typeof(BoActivityDialogueComprehensionWithoutReco))]
        [InlineData(typeof(BoActivityDialogueComprehensionWithReco))]
        public void DialoguePagesReadTheBehavioursItsBusinessObjectExpects(Type bo)
        {
            PresentationActivityBehaviorDictionary presentation;
            BusinessActivityBehaviorDictionary business;
            WithExpectedBehaviours(bo, out presentation, out business);
            // PresentationActivityBehaviour reads both dictionaries; with every expected behaviour
            // at 1, the three display flags must all be true.
            var read = new Selvivik.TellMeMore.Web.Common.PresentationActivityBehaviour(presentation, business);
            Assert.True(read.DialogueDisplayLocutions && read.DialogueDisplayQuestionAndComputerMessage && read.EnableFormTranslation);
            // Only the WithReco variants are checked for the threshold, which must read back as
            // the int value of Normal set by WithExpectedBehaviours.
            if (bo.Name.Contains("WithReco"))
            {
                Assert.Equal((int)RecoThreshold.Normal, read.RecoThreshold);
            }
        }

        // Percent of a cell: whole percents, capped at 100 %, and a tiny or almost complete share
        // shown as 1 % or 99 % rather than 0 % or 100 %.
        [Theory]
        [InlineData(1, 3, 0.33)]
        [InlineData(5, 4, 1.0)]
        [InlineData(0, 3, 0.0)]
        [InlineData(3, 0, 0.0)]
        [InlineData(1, 1000, 0.01)]
        [InlineData(999, 1000, 0.99)]
        public void TrackingPercentIsRoundedToWholePercents(int done, int total, double expected)
        {
            // Rows traced: 1 of 3 gives 0.33, and 5 of 4 is capped at 1.0. A total of 0 gives 0
            // rather than dividing by zero. 1 of 1000 shows 0.01 and 999 of 1000 shows 0.99, not 0
            // or 1. Values are compared to six decimal places.
            Assert.Equal(expected, BoTrackingPercent.GetTrackingPercent(done, total, "en-US").Value, 6);
        }

        // Remaining time: elapsed time scaled by the items left, to the second up to five minutes,
        // then in five-minute steps, never more than one minute under the elapsed time.
        [Theory]
        [InlineData(10, 10, 600, 0, "0:00")]
        [InlineData(0, 0, 600, 0, "0:00")]
        [InlineData(10, 0, 600, 600, "0:10")]
        [InlineData(10, 5, 400, 200, "0:03")]
        [InlineData(100, 99, 10, 1, "0:00")]
        [InlineData(10, 4, 600, 300, "0:05")]
        [InlineData(10, 1, 500, 440, "0:07")]
        [InlineData(10, 1, 36000, 32400, "9:00")]
        public void RemainingTimeIsEstimatedFromTheItemsLeft(int items, int done, int elapsedSeconds, int expectedSeconds, string expectedText)
        {
            // Elapsed time goes in as ticks. Rows traced: all items done, or no items at all, give
            // zero. With none done, the whole 600 seconds is returned. 10 items with 5 done after
            // 400 seconds give 400 × 5 / 10 = 200 seconds. 36000 seconds with 9 of 10 items left
            // give 32400.
            TimeSpanView remaining = BoTimeSpanRules.GetRemainingTime(items, done, TimeSpan.FromSeconds(elapsedSeconds).Ticks);

            Assert.Equal(TimeSpan.FromSeconds(expectedSeconds), remaining.Value);
            // The text shows hours and minutes with seconds dropped, so 200 seconds reads "0:03"
            // and 32400 seconds reads "9:00".
            Assert.Equal(expectedText, remaining.Text);
        }
    }
}
