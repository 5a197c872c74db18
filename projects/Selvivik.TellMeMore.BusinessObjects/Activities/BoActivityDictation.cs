/*
 * Sets up a dictation exercise on top of the written-expression base class. The static constructor
 * registers the activity type, the accepted answer type and the allowed behaviors. The timer
 * allowance is derived from the length of each sub-activity's first solution sentence. Both
 * ComputeActivityData and the grammar-link update go through GetGrammarLinks, which takes the
 * GrammarExplanation links out of Activity.Links before FillPrimaryLinkList is run against what is
 * left.
 */
using System;
using System.Collections.ObjectModel;

using Selvivik.TellMeMore.BusinessData.Activities.PresentationsData;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.Dictation;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.WrittenExpression;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;


namespace Selvivik.TellMeMore.BusinessObjects.Activities
{
	public class BoActivityDictation : BoActivityWrittenExpression<ActivityDictation, SubActivityDictation>
	{
		/// <summary>
		/// Declares what this activity type accepts: written-production answers and the
		/// TextCorrectionTolerance business behavior that AnalyzeUserText reads.
		/// </summary>
		static BoActivityDictation()
		{
			TypeOfActivity = ActivityType.Dictation;
			HandlesNoAnswer = false;

			AddExpectedUserAnswerType(Selvivik.TellMeMore.BusinessData.Activities.UserAnswers.AnswerType.WrittenProduction);
			AddExpectedPresentationBehavior(PresentationActivityBehaviorType.ContentsMixed);
			AddExpectedPresentationBehavior(PresentationActivityBehaviorType.ItemSelectable);
			AddExpectedPresentationBehavior(PresentationActivityBehaviorType.ReorderAllowed);
			AddExpectedPresentationBehavior(PresentationActivityBehaviorType.SynthesisForbidden);
			AddExpectedPresentationBehavior(PresentationActivityBehaviorType.BetaAreaVisible);
			AddExpectedPresentationBehavior(PresentationActivityBehaviorType.MouseOverVisible);
			AddExpectedPresentationBehavior(PresentationActivityBehaviorType.HoleVisible);
			AddExpectedPresentationBehavior(PresentationActivityBehaviorType.TranslationVisible);
			AddExpectedBusinessBehavior(BusinessActivityBehaviorType.TextCorrectionTolerance);
		}

		public BoActivityDictation(SelvivikId activityId,
								   ActivityParameters activityParameters,
								   PresentationActivityBehaviorDictionary presentationActivityBehavior,
								   BusinessActivityBehaviorDictionary businessActivityBehavior,
								   Collection<String> translationLanguages,
								   IActivityReader activityReader)
			: base(activityId, activityParameters, presentationActivityBehavior, businessActivityBehavior, translationLanguages, activityReader)
		{
		}

		protected override int ComputeChronometerDuration()
		{
			// Compute based on numbers of letters
			int nbOfSubActivities = Activity.NumberOfSubActivities;
			int duration = 0;

			for (int i = 0; i < nbOfSubActivities; ++i)
			{
				// Only the first solution sentence of each sub-activity is counted, so every
				// sub-activity needs at least one solution sentence with a Default transcription.
				duration = duration + GetSubActivityData(i).SolutionSentences[0].Transcriptions[TranscriptionType.Default].Length;
			}

			// We can admit 2.0 characters per second
			return nbOfSubActivities + duration / 2;
		}

		protected override void ComputeActivityData()
		{
			GrammarDictionary grammarDictionary = GetGrammarLinks();
			grammarDictionary.FillPrimaryLinkList(this.Activity.Links, -1);

			// Compute instruction
			FillInstruction(this.Activity.Instruction,
									 "STR_DICTATION_CATCHPHRASE",
									 "STR_DICTATION_INSTRUCTION",
									 null,
									 null);
		}

		/// <summary>
		/// Moves every GrammarExplanation link of the activity into the returned dictionary; the loop
		/// goes backward so RemoveAt does not skip entries.
		/// </summary>
		protected GrammarDictionary GetGrammarLinks()
		{
			GrammarDictionary grammarDictionary = new GrammarDictionary();

			// Remove all links of type GrammarExplanation
			for (int i = this.Activity.Links.Count - 1; i >= 0; --i)
			{
				Link link = this.Activity.Links[i];

				if (link.ActivityType == Selvivik.TellMeMore.Types.ActivityType.GrammarExplanation)
				{
					grammarDictionary.AddLink(link, 0, true);
					// Removing at i only shifts later entries, which the backward loop has already
					// visited.
					this.Activity.Links.RemoveAt(i);
				}
			}

			return grammarDictionary;
		}

		/// <summary>
		/// The base class calls this before it clears SolutionSentences, so the solution sentences
		/// are still present to be tagged here.
		/// </summary>
		protected override void UpdateGrammarLinksOfSubActivityData(SubActivityWrittenExpression subActivityWrittenExpression)
		{
			GrammarDictionary grammarDictionary = GetGrammarLinks();

			grammarDictionary.FillPrimaryLinkList(this.Activity.Links, -1);

			// The cast throws if the base passes anything other than a SubActivityDictation.
			SubActivityDictation subActivityData = (SubActivityDictation)subActivityWrittenExpression;

			foreach (Sentence sentence in subActivityData.SolutionSentences)
			{
				grammarDictionary.TagLinksOfSentence(this.Activity.Links, sentence);
			}
		}
	}
}
