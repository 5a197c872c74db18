using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;


using Selvivik.LanguageRules;
using Selvivik.Types;


using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.BusinessData.Content;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.RightWord;
using Selvivik.TellMeMore.BusinessData.Content.RightWordWithReco;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation;
using Selvivik.TellMeMore.BusinessData.Activities.PresentationsData;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessExceptions;

namespace Selvivik.TellMeMore.BusinessObjects.Activities
{
	/// <summary>
	/// Business Object RightWordWithReco. It is a RightWord activity's type, calculating the activity's data and the presentation's data.
	///     This activity is an audio catch phrase that must be recognized by the voice recognizer engine. <br />
	/// In this activity, the user will be presented with a bunch of words.
	///     Some will be right word and some will be wrong.
	///     The goal is to listen each word and see if it is a right word or not.
	///     If yes, the user must repeat the word out loud. The vr will validate the pronunciation. <br />
	///     See the RightWord activity for an explanation on what is a right word.
	/// </summary>
	public class BoActivityRightWordWithReco : BoActivityRightWord<ActivityRightWordWithReco, SubActivityRightWordWithReco>
	{
		/// <summary>
		/// Initializes a new instance of the BoActivityRightWordWithReco class
		/// </summary>
		/// <param name="activityId">Identifier of the activity</param>
		/// <param name="activityParameters">Parameters used to generate the activity</param>
		/// <param name="presentationActivityBehavior">The behavior to use for the presentation</param>
		/// <param name="businessActivityBehavior">The behavior to use for the business</param>
		/// <param name="translationLanguages">List of the languages that can be used for
		///     the translation features</param>
		/// <param name="activityReader">An IActivityReader implementation object used to read the
		///     activity lessons from the content</param>
		public BoActivityRightWordWithReco(SelvivikId activityId, ActivityParameters activityParameters, PresentationActivityBehaviorDictionary presentationActivityBehavior, BusinessActivityBehaviorDictionary businessActivityBehavior, Collection<string> translationLanguages, IActivityReader activityReader)
			: base(activityId, activityParameters, presentationActivityBehavior, businessActivityBehavior, translationLanguages, activityReader) { }

		/// <summary>
		/// Runs once per type, before first use, and records which presentation behaviors and
		/// answer kinds this activity accepts.
		/// </summary>
		static BoActivityRightWordWithReco()
		{
			// Active the fact that is approval activity by setting the following fields:
			TypeOfActivity = ActivityType.RightWordWithReco;
			// True means an empty answer is a valid state for this activity and must not be
			// rejected as invalid input.
			HandlesNoAnswer = true;
			AddExpectedPresentationBehavior(PresentationActivityBehaviorType.NormalMistakeHandling);
			AddExpectedPresentationBehavior(PresentationActivityBehaviorType.SmartMistakeHandling);
			AddExpectedPresentationBehavior(PresentationActivityBehaviorType.DifficultyTrainer);
			AddExpectedPresentationBehavior(PresentationActivityBehaviorType.PhonemesTrainer);
			AddExpectedPresentationBehavior(PresentationActivityBehaviorType.SpotlightPhrase);
			AddExpectedPresentationBehavior(PresentationActivityBehaviorType.PronunciationTrainer);
			AddExpectedPresentationBehavior(PresentationActivityBehaviorType.RecoThreshold);
			AddExpectedPresentationBehavior(PresentationActivityBehaviorType.ListeningTrainer);
			AddExpectedPresentationBehavior(PresentationActivityBehaviorType.RepetitionTrainer);
			// The chosen index, its recognition score and the oral production, in that order.
			AddExpectedUserAnswerType(AnswerType.Index);
			AddExpectedUserAnswerType(AnswerType.RecoScore);
			AddExpectedUserAnswerType(AnswerType.OralProduction);
		}

		#region Implementation of IBoActivity<ActivityRightWordWithReco,SubActivityRightWordWithReco>

		/// <summary>
		/// Gets the specific presentation of the sub activity of type T
		/// </summary>
		/// <param name="subActivityIndex">The index of the sub activity</param>
		/// <returns>The calculated presentation</returns>
		/// <exception cref="InvalidArgumentsException">If the subActivityIndex is out of range.</exception>
		public override SubActivityPresentation<SubActivityRightWordWithReco> GetSubActivityPresentation(int subActivityIndex)
		{
			// The presentation data is created before the sub activity is computed so that the
			// shuffle below can write its permutation into it.
			SubActivityPresentation<SubActivityRightWordWithReco> commonStuff = new SubActivityPresentation<SubActivityRightWordWithReco>(CreatePresentationData());

			// Compute the Presentation Data
			commonStuff.SubActivity = GetSubActivityData(subActivityIndex);

			//Update the glossary internal links data
			UpdateGrammarLinksOfSubActivityData(commonStuff.SubActivity);

			// Randomization of the words in the subactivity
			MixCollectionIndexes mixCollectionIndexes = new MixCollectionIndexes(CollectionMixer<Collection<Sentence>>.Shuffle(commonStuff.SubActivity.Words, true));
			// The permutation is stored in the presentation data so that RebuildSubActivity can
			// later put the words back in the same order the user saw.
			commonStuff.UpdatePresentationData(mixCollectionIndexes);

			// Transcriptions are indexed in parallel with Words, so they must get the same
			// permutation. Otherwise word i would show another word's transcription.
			MixTranscriptionsWithPresentationData(commonStuff.SubActivity, mixCollectionIndexes);

			return commonStuff;
		}

		/// <summary>
		/// This method rebuilds a given subactivity from the activity's definition using the themePresentationData to order locutions, phrases, etc.
		/// </summary>
		/// <param name="subActivityIndex">Index of subactivity in the activity's definition to extract and order.</param>
		/// <param name="presentationData">Presentation data which contains the inverse permutations needed to modify the definition's locutions, phrases, etc, order to get back the user presentation.</param>
		/// <returns>Subactivity modified according to mix permutations passed.</returns>
		public override SubActivityRightWordWithReco RebuildSubActivity(int subActivityIndex, PresentationData presentationData)
		{
			// Compute the Presentation Data
			SubActivityRightWordWithReco currentSubActivity = GetSubActivityData(subActivityIndex);

			// Update the grammar links data
			UpdateGrammarLinksOfSubActivityData(currentSubActivity);

			// Reorder the words in the subactivity according to the given mix
			MixCollectionIndexes mixCollectionIndexes = (MixCollectionIndexes)presentationData;

			// The stored permutation is applied to the freshly read definition, so the rebuilt
			// word order matches the one shown to the user.
			CollectionMixer<Collection<Sentence>>.ReorderCollectionAccordingToMix(currentSubActivity.Words, mixCollectionIndexes.Items);

			// Mix the transcription with the data
			MixTranscriptionsWithPresentationData(currentSubActivity, mixCollectionIndexes);

			// The order here mirrors GetSubActivityPresentation. Words and transcriptions both
			// follow one permutation, so the rebuilt sub activity lines up with the stored
			// answers.
			return currentSubActivity;
		}

		/// <summary>
		/// Compute the activity data
		/// </summary>
		protected override void ComputeActivityData()
		{
			// Compute the sub activities, where the real content is
			base.ComputeActivityData();
			// base.ComputeActivityData runs first so the sub activities exist before the
			// instruction is filled.
			FillInstruction(Activity.Instruction, "STR_RIGHT_WORD_AUDIO_CATCHPHRASE", "STR_RIGHT_WORD_AUDIO_INSTRUCTION");
		}

		#endregion

		/// <summary>
		/// Reorders the transcriptions of the sub activity in the same order as its mixed words
		/// </summary>
		/// <param name="subActivity">The sub activity whose transcriptions are reordered</param>
		/// <param name="mixCollection">The mix applied to the words</param>
		private void MixTranscriptionsWithPresentationData(SubActivityRightWordWithReco subActivity, MixCollectionIndexes mixCollection)
		{
			// A new collection is built rather than permuting in place, because reading from the
			// source while overwriting it would lose entries.
			Collection<string> mixedTranscriptions = new Collection<string>();
			// Entry i of the result is source entry Items[i]. With Items = {2,0,1}, the result is
			// {t2,t0,t1}. Transcriptions must have at least as many entries as the highest index
			// in Items.
			for (int i = 0; i < mixCollection.Items.Count; i++)
			{
				mixedTranscriptions.Add(subActivity.Transcriptions[mixCollection.Items[i]]);
			}
			subActivity.Transcriptions = mixedTranscriptions;
		}
	}

}
