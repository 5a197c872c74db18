/*
 * Runs a fill-in-the-blanks exercise as a reordering task over the words of a sub-activity.
 * GetSubActivityPresentation shuffles the words and keeps the mix in the presentation data.
 * RebuildSubActivity reapplies that stored mix, and GetMistake and GetSolution compare the user's
 * reordering against it while setting ItemsDone and ItemsCorrect. Every GetSubActivityData call
 * checks each word and adds beginning- and end-of-sentence formatted transcriptions. Grammar links
 * are built only from the words of sub-activity 0.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;

using Selvivik.TellMeMore.BusinessData.Activities.PresentationsData;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.FillInTheBlanks;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Solution;
using Selvivik.LanguageRules;


namespace Selvivik.TellMeMore.BusinessObjects.Activities
{
	public class BoActivityFillInTheBlanks : BoActivityExercise<ActivityFillInTheBlanks, SubActivityFillInTheBlanks>
	{
		static BoActivityFillInTheBlanks()
		{
			TypeOfActivity = Selvivik.TellMeMore.Types.ActivityType.FillInTheBlanks;
			HandlesNoAnswer = false;

			AddExpectedPresentationBehavior(PresentationActivityBehaviorType.ContentsMixed);
			AddExpectedPresentationBehavior(PresentationActivityBehaviorType.ItemSelectable);
			AddExpectedPresentationBehavior(PresentationActivityBehaviorType.ReorderAllowed);
			AddExpectedPresentationBehavior(PresentationActivityBehaviorType.SynthesisForbidden);
			AddExpectedPresentationBehavior(PresentationActivityBehaviorType.BetaAreaVisible);
			AddExpectedPresentationBehavior(PresentationActivityBehaviorType.MouseOverVisible);
			AddExpectedPresentationBehavior(PresentationActivityBehaviorType.HoleVisible);
			AddExpectedPresentationBehavior(PresentationActivityBehaviorType.TranslationVisible);

			AddExpectedUserAnswerType(Selvivik.TellMeMore.BusinessData.Activities.UserAnswers.AnswerType.Reordering);
		}

		public BoActivityFillInTheBlanks(SelvivikId activityId,
										 ActivityParameters activityParameters,
										 PresentationActivityBehaviorDictionary presentationActivityBehavior,
										 BusinessActivityBehaviorDictionary businessActivityBehavior,
										 Collection<String> translationLanguages,
										 IActivityReader activityReader)
			: base(activityId, activityParameters, presentationActivityBehavior, businessActivityBehavior, translationLanguages, activityReader)
		{
		}

		protected sealed override int GetNumberOfItemsForSubActivity(int subActivityIndex)
		{
			return GetSubActivityData(subActivityIndex).Words.Count;
		}

		protected override SubActivityFillInTheBlanks GetSubActivityData(int subActivityIndex)
		{
			SubActivityFillInTheBlanks subActivity = base.GetSubActivityData(subActivityIndex);

			foreach (Sentence word in subActivity.Words)
			{
				// Any word without a Default transcription makes the whole sub-activity invalid
				// content.
				if (!word.Transcriptions.ContainsKey(TranscriptionType.Default))
				{
					throw new InvalidContentException(TypeOfActivity,
													  string.Format(CultureInfo.CurrentCulture, "Missing default transcription for a word."));
				}
				// Consider default transcription is fully formatted
				string defaultTranscription = word.Transcriptions[TranscriptionType.Default];

				// Only the beginning form takes the activity language into account; the end form
				// is derived from the text alone.
				word.Transcriptions.Add(TranscriptionType.FormattedBeginning, CultureRules.FormatTextForBeginningOfSentence(defaultTranscription, ActivityLanguage));
				word.Transcriptions.Add(TranscriptionType.FormattedEnd, CultureRules.FormatTextForEndOfSentence(defaultTranscription));
			}

			return subActivity;
		}

		protected override int ComputeChronometerDuration()
		{
			// Only sub-activity 0 is counted, at two units per word: seven words give 14.
			return 2 * GetSubActivityData(0).Words.Count;
		}

		public override Mistake GetMistake(int subActivityIndex, PresentationData presentationData, UserAnswer userAnswer)
		{
			CheckUserAnswer(userAnswer);

			// The presentation data must be the MixCollectionIndexes created in
			// GetSubActivityPresentation, otherwise the cast throws.
			Collection<int> orderMixed = ((MixCollectionIndexes)presentationData).Items;

			// Only the first answer is read, and it must be an AnswerReordering.
			Mistake mistake = ActivityReorderingUtils.GetMistakeAllowingHoles(TypeOfActivity, orderMixed, (AnswerReordering)userAnswer.Answers[0]);

			if (mistake.TypeOfMistake == MistakeType.Valid)
			{
				// A valid answer counts every mixed word as both done and correct: five words give
				// 5 and 5.
				ItemsDone = orderMixed.Count;
				ItemsCorrect = ItemsDone;
			}
			else
			{
				// Any non-valid result is treated as a MistakeOrder.
				MistakeOrder orderMistake = (MistakeOrder)mistake;
				ItemsCorrect = orderMistake.AreAtCorrectPosition.Count;
				// Only words listed as at the correct or the bad position count as done, so 3
				// correct and 1 bad give 4 done and 3 correct. Words in neither list are left out
				// of both counts.
				ItemsDone = ItemsCorrect + orderMistake.AreAtBadPosition.Count;
			}

			return mistake;
		}

		public override CorrectAnswer GetSolution(int subActivityIndex, PresentationData presentationData, UserAnswer userAnswer)
		{
			CheckUserAnswer(userAnswer);

			Collection<int> orderMixed = ((MixCollectionIndexes)presentationData).Items;
			CorrectAnswer solution = ActivityReorderingUtils.GetSolutionReordering(orderMixed);

			// Showing the solution marks every word as done but leaves ItemsCorrect untouched.
			ItemsDone = orderMixed.Count;

			return solution;
		}

		public override SubActivityPresentation<SubActivityFillInTheBlanks> GetSubActivityPresentation(int subActivityIndex)
		{
			SubActivityPresentation<SubActivityFillInTheBlanks> presentation = new SubActivityPresentation<SubActivityFillInTheBlanks>(CreatePresentationData());

			presentation.SubActivity = GetSubActivityData(subActivityIndex);

			// The resulting index order is stored in the presentation data, which
			// RebuildSubActivity and GetMistake later read back.
			MixCollectionIndexes orderMixed = new MixCollectionIndexes(CollectionMixer<Collection<Sentence>>.Shuffle(presentation.SubActivity.Words, true));

			presentation.UpdatePresentationData(orderMixed);

			UpdateGrammarLinksOfSubActivityData(presentation.SubActivity);

			return presentation;
		}

		public override SubActivityFillInTheBlanks RebuildSubActivity(int subActivityIndex, PresentationData presentationData)
		{
			SubActivityFillInTheBlanks subActivity = GetSubActivityData(subActivityIndex);
			MixCollectionIndexes orderMixed = (MixCollectionIndexes)presentationData;

			// Words is reordered in place to match the mix recorded at presentation time.
			CollectionMixer<Collection<Sentence>>.ReorderCollectionAccordingToMix(subActivity.Words, orderMixed.Items);

			return subActivity;
		}

		protected override void ComputeActivityData()
		{
			// Called only for its effect on this.Activity.Links; the returned dictionary is
			// discarded.
			GetGrammarLinks();

			// Compute instruction
			FillInstruction(this.Activity.Instruction,
									 "STR_FILL_IN_THE_BLANKS_CATCHPHRASE",
									 "STR_FILL_IN_THE_BLANKS_INSTRUCTION",
									 null,
									 null);
		}

		protected GrammarDictionary GetGrammarLinks()
		{
			GrammarDictionary grammarDictionary = new GrammarDictionary();
			// Links come from sub-activity 0 alone, whatever index the caller is working on.
			SubActivityFillInTheBlanks subActivity = GetSubActivityData(0);

			bool addLinksSucceeded = true;

			// Add all the links in words
			for (int n = 0; n < subActivity.Words.Count; ++n)
			{
				Sentence word = subActivity.Words[n];

				// A failure clears the flag but the loop goes on, so every word is still
				// attempted.
				if (!grammarDictionary.AddSentenceLinks(word, n, GrammarSection.Question))
				{
					// Ignore grammar links of all the sentences, in the case where no link matches one of the sentences
					addLinksSucceeded = false;
				}
			}

			// Links are limited to 2 only when every word's links were added. Otherwise the word
			// links are cleared and -1 is passed instead.
			if (addLinksSucceeded)
			{
				// Add constant links
				// Do it here because V5 activity exists only in one instance and we don't want 
				// the link on text question to be duplicated N times where N is the number of sentences
				grammarDictionary.AddV5LinksAndRemoveFromList(this.Activity.Links, GrammarSection.Question);

				// Complete the list of links with other links not related to any sentences
				// Reduce the number of smileys to 2
				grammarDictionary.FillPrimaryLinkList(this.Activity.Links, 2);
			}
			else
			{
				// Clear all sentences
				grammarDictionary.Clear();

				// Add constant links
				// Do it here because V5 activity exists only in one instance and we don't want 
				// the link on text question to be duplicated N times where N is the number of sentences
				grammarDictionary.AddV5LinksAndRemoveFromList(this.Activity.Links, GrammarSection.Question);

				// Complete the list of links with other links not related to any sentences
				grammarDictionary.FillPrimaryLinkList(this.Activity.Links, -1);
			}

			return grammarDictionary;
		}

		protected void UpdateGrammarLinksOfSubActivityData(SubActivityFillInTheBlanks subActivityFillInTheBlanks)
		{
			// GetGrammarLinks has already run FillPrimaryLinkList once, with 2 or -1; this second
			// call always passes -1.
			GrammarDictionary grammarDictionary = GetGrammarLinks();

			grammarDictionary.FillPrimaryLinkList(this.Activity.Links, -1);

			// Each word is tagged against the links left in this.Activity.Links after the calls
			// above.
			foreach (Sentence sentence in subActivityFillInTheBlanks.Words)
			{
				grammarDictionary.TagLinksOfSentence(this.Activity.Links, sentence);
			}
		}
	}
}
