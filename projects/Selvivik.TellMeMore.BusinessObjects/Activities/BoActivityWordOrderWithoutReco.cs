/*
 * Runs a word-ordering exercise in which the learner rebuilds a sentence from shuffled words,
 * scoring the whole sentence as a single item. GetSubActivityData loads a sub-activity and derives
 * sentence-start and sentence-end forms of each word from its default transcription, and every
 * other method reads words through it. GetSubActivityPresentation shuffles the words and stores
 * the shuffle as MixCollectionIndexes. RebuildSubActivity reapplies that stored shuffle, while
 * GetSolution and GetMistake read the same indexes to judge a Reordering answer. Grammar links are
 * gathered from the first sub-activity's words both at initialization and each time a presentation
 * is built.
 */
using System;
using System.Globalization;
using Selvivik.LanguageRules;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Solution;
using Selvivik.TellMeMore.BusinessData.Activities.PresentationsData;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.WordOrder;
using Selvivik.TellMeMore.BusinessData.Content.WordOrderWithoutReco;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using System.Collections.ObjectModel;

namespace Selvivik.TellMeMore.BusinessObjects.Activities
{
    public class BoActivityWordOrderWithoutReco : BoActivityExercise<ActivityWordOrderWithoutReco, SubActivityWordOrderWithoutReco>
    {
        #region Constructor

        public BoActivityWordOrderWithoutReco(SelvivikId activityId, ActivityParameters activityParameters, PresentationActivityBehaviorDictionary presentationActivityBehavior,
                                    BusinessActivityBehaviorDictionary businessActivityBehavior,
                                    Collection<string> translationLanguages, IActivityReader activityReader)
            : base(activityId, activityParameters, presentationActivityBehavior, businessActivityBehavior, translationLanguages, activityReader)
        {
        }

        #endregion Constructor

        #region Static constructor

        static BoActivityWordOrderWithoutReco()
        {
            TypeOfActivity = ActivityType.WordOrderWithoutReco;
            // A missing answer is declared as handled here, and Reordering is the only answer type
            // registered below.
            HandlesNoAnswer = true;

            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.Random);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.RandomUniform);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.RandomPonderated);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.Sequential);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.NRandom);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.NRandomUniform);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.NRandomPonderated);
            AddExpectedPresentationBehavior(PresentationActivityBehaviorType.OptimalSequence);
            AddExpectedUserAnswerType(AnswerType.Reordering);
        }

        #endregion Static constructor

        #region Phrases

        /// <summary>
        /// The whole sentence counts as one item whatever its word count, which is why GetSolution
        /// and GetMistake set ItemsDone to 1 and ItemsCorrect to 0 or 1.
        /// </summary>
        protected sealed override int GetNumberOfItemsForSubActivity(int subActivityIndex)
        {
            return 1;
        }

        #endregion Phrases

        #region GetSubActivityData

        protected override SubActivityWordOrderWithoutReco GetSubActivityData(int subActivityIndex)
        {
            var subActivity = base.GetSubActivityData(subActivityIndex);
            // Begin and End are both derived from the same default text, and only Begin uses the
            // activity language's rules.
            foreach (Sentence sentence in subActivity.Words)
            {
                // A word without a default transcription makes the content invalid, and loading
                // stops with InvalidContentException.
                if (!sentence.Transcriptions.ContainsKey(TranscriptionType.Default))
                {
                    throw new InvalidContentException(TypeOfActivity, 
                        string.Format(CultureInfo.CurrentCulture, "Missing default transcription for a word."));
                }

                var transcriptionBegin = sentence.Transcriptions[TranscriptionType.Default];
                // These extra forms also take part in SentencesAreSameWord, so a word's
                // sentence-start or sentence-end form can match another word's transcription.
                sentence.Transcriptions.Add(TranscriptionType.Begin,
                    CultureRules.FormatTextForBeginningOfSentence(transcriptionBegin, ActivityLanguage));
                sentence.Transcriptions.Add(TranscriptionType.End,
                    CultureRules.FormatTextForEndOfSentence(transcriptionBegin));
            }

            return subActivity;
        }

        #endregion GetSubActivityData

        #region ComputeChronometerDuration

        /// <summary>
        /// Computes the chronometer duration of a sub-activities, in seconds.
        /// </summary>
        protected override int ComputeChronometerDuration()
        {
            // The timer allows three seconds per word of the first sub-activity. A 5-word sentence
            // gets 15 seconds, and an empty word list gives 0.
            return GetSubActivityData(0).Words.Count * 3;
        }

        #endregion ComputeChronometerDuration

        #region Correct answer computation

        public override CorrectAnswer GetSolution(int subActivityIndex, PresentationData presentationData, UserAnswer userAnswer)
        {
            // The answer is validated first, but the solution comes only from the stored shuffle
            // and not from what the learner entered.
            CheckUserAnswer(userAnswer);
            ItemsDone = 1;
            MixCollectionIndexes mixCollecIndex = (MixCollectionIndexes)presentationData;
            return ActivityReorderingUtils.GetSolutionReordering(mixCollecIndex.Items);
        }

        #endregion Correct answer computation

        #region Mistake computation

        public override Mistake GetMistake(int subActivityIndex, PresentationData presentationData, UserAnswer userAnswer)
        {
            CheckUserAnswer(userAnswer);

            // Only the first answer is read. Order lists, for each target position, the displayed
            // position the learner put there, and mixedList maps a displayed position back to the
            // word's original index.
            AnswerReordering answerReordering = (AnswerReordering)userAnswer.Answers[0];
            Collection<int> mixedList = ((MixCollectionIndexes)presentationData).Items;
            SubActivityWordOrderWithoutReco subActivityWordOrderWithReco = GetSubActivityData(subActivityIndex);

            // An answer may hold fewer entries than there are words, but never more. A shorter
            // answer cannot reach NoMistake, because too few positions end up counted as correct.
            if (answerReordering.Order.Count > mixedList.Count)
            {
                throw new InvalidUserAnswerException(TypeOfActivity, "Bad count of items in answer order. Expected " + mixedList.Count + " max, but received " + answerReordering.Order.Count);
            }
            MistakeOrder mistakeOrder = new MistakeOrder();
            for (int answerIndex = 0; answerIndex < answerReordering.Order.Count; ++answerIndex)
            {
                // Each entry must be a displayed position from 0 to mixedList.Count - 1. Anything
                // else raises InvalidUserAnswerException.
                if (answerReordering.Order[answerIndex] < 0)
                {
                    throw new InvalidUserAnswerException(TypeOfActivity, "Received an unexpected negative value in answer order (Order[" + answerIndex + "]=" + answerReordering.Order[answerIndex] + ").");
                }
                if (answerReordering.Order[answerIndex] >= mixedList.Count)
                {
                    throw new InvalidUserAnswerException(TypeOfActivity, "Received a value out of bounds in answer order (Order[" + answerIndex + "]=" + answerReordering.Order[answerIndex] + ").");
                }

                // For example, with mixedList = [2, 0, 1] the first displayed word is original
                // word 2. Order = [1, 2, 0] places word 0 at position 0, word 1 at position 1 and
                // word 2 at position 2, so all three count as correct.
                if (mixedList[answerReordering.Order[answerIndex]] != answerIndex)
                {
                    // A different word is still accepted when it shares a transcription with the
                    // expected word, so repeated words can be swapped without penalty. The
                    // displayed position is what gets recorded.
                    if (SentencesAreSameWord(subActivityWordOrderWithReco.Words[answerIndex],
                        subActivityWordOrderWithReco.Words[mixedList[answerReordering.Order[answerIndex]]]))
                    {
                        mistakeOrder.AreAtCorrectPosition.Add(answerReordering.Order[answerIndex]);
                    }
                    else
                    {
                        mistakeOrder.AreAtBadPosition.Add(answerReordering.Order[answerIndex]);
                    }
                }
                else
                {
                    mistakeOrder.AreAtCorrectPosition.Add(answerReordering.Order[answerIndex]);
                }
            }
            Mistake returnMistake = null;
            // NoMistake requires every word of the sentence to be counted correct. Otherwise the
            // MistakeOrder holding both position lists is returned.
            if (mistakeOrder.AreAtCorrectPosition.Count == mixedList.Count)
            {
                returnMistake = new Mistake();
                returnMistake.TypeOfMistake = MistakeType.NoMistake;
            }
            else
            {
                returnMistake = mistakeOrder;
            }
            ItemsDone = 1;
            ItemsCorrect = returnMistake.TypeOfMistake == MistakeType.NoMistake ? 1 : 0;

            return returnMistake;
        }

        /// <summary>
        /// Two sentences count as the same word when any transcription of one equals any
        /// transcription of the other. The comparison uses string ==, which is ordinal and
        /// case-sensitive, and the Begin and End forms also take part. A sentence with no
        /// transcriptions never matches.
        /// </summary>
        private static bool SentencesAreSameWord(Sentence sentence1, Sentence sentence2)
        {
            foreach (string transcription1 in sentence1.Transcriptions.Values)
            {
                foreach (string transcription2 in sentence2.Transcriptions.Values)
                {
                    if (transcription1 == transcription2)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        #endregion Mistake computation

        #region Presentation

        public override SubActivityPresentation<SubActivityWordOrderWithoutReco> GetSubActivityPresentation(int subActivityIndex)
        {
            // The data built by CreatePresentationData is then replaced by the shuffle indexes,
            // which GetSolution, GetMistake and RebuildSubActivity later cast back to
            // MixCollectionIndexes.
            SubActivityPresentation<SubActivityWordOrderWithoutReco> subActivityPresentation = new SubActivityPresentation<SubActivityWordOrderWithoutReco>(CreatePresentationData());

            subActivityPresentation.SubActivity = GetSubActivityData(subActivityIndex);
            MixCollectionIndexes mixCollecIndex = new MixCollectionIndexes(CollectionMixer<Collection<Sentence>>.Shuffle(subActivityPresentation.SubActivity.Words, true));
            subActivityPresentation.UpdatePresentationData(mixCollecIndex);

            // Grammar links are refreshed only after the sub-activity has been set, since it
            // supplies the words whose links get tagged.
            UpdateGrammarLinksOfSubActivityData(subActivityPresentation.SubActivity);

            return subActivityPresentation;
        }

        public override SubActivityWordOrderWithoutReco RebuildSubActivity(int subActivityIndex, PresentationData presentationData)
        {
            // A fresh sub-activity is loaded and the stored shuffle is applied to its word list,
            // so the words come back in the order they were first shown.
            var subActivity = GetSubActivityData(subActivityIndex);

            MixCollectionIndexes mixCollecIndex = (MixCollectionIndexes)presentationData;
            CollectionMixer<Collection<Sentence>>.ReorderCollectionAccordingToMix(subActivity.Words, mixCollecIndex.Items);

            return subActivity;
        }

        #endregion Presentation

        #region GrammarLinks
        /// <summary>
        /// Fill the primary grammar links and the Activity Instruction object.
        /// </summary>
        protected override void ComputeActivityData()
        {
            // The primary link list is filled before the instruction, and -1 is passed unchanged
            // to FillPrimaryLinkList.
            GrammarDictionary grammarLinks = GetGrammarLinks();
            grammarLinks.FillPrimaryLinkList(this.Activity.Links, -1);
            this.FillInstruction(Activity.Instruction, "STR_WORD_ORDER_CATCHPHRASE", "STR_WORD_ORDER_INSTRUCTION", "STR_ACTIVITIES_TIP_Title", null);
        }

        protected GrammarDictionary GetGrammarLinks()
        {
            GrammarDictionary grammarLinks = new GrammarDictionary();

            // Links always come from sub-activity 0, whichever sub-activity is being presented.
            // Each word's links are added under the Correction section with 0 as the second
            // argument.
            SubActivityWordOrderWithoutReco subActivity = GetSubActivityData(0);
            foreach (Sentence sentence in subActivity.Words)
            {
                grammarLinks.AddSentenceLinks(sentence, 0, GrammarSection.Correction);
            }

            // This runs only after every word's links are added and uses the same Correction
            // section, with Activity.Links passed in.
            grammarLinks.AddV5LinksAndRemoveFromList(this.Activity.Links, GrammarSection.Correction);

            return grammarLinks;
        }

        /// <summary>
        /// Takes the SubActivityWordOrder type, which the SubActivityWordOrderWithoutReco passed
        /// from GetSubActivityPresentation must derive from. Each call rebuilds the link dictionary
        /// from sub-activity 0, refills the primary list and then tags the links of each presented
        /// word in Activity.Links.
        /// </summary>
        protected void UpdateGrammarLinksOfSubActivityData(SubActivityWordOrder subActivityWordOrder)
        {
            GrammarDictionary grammarLinks = GetGrammarLinks();

            grammarLinks.FillPrimaryLinkList(this.Activity.Links, -1);
            foreach (Sentence sentence in subActivityWordOrder.Words)
            {
                grammarLinks.TagLinksOfSentence(this.Activity.Links, sentence);
            }
        }
        #endregion
    }
}
