/*
 * Provides the click-to-choose variant of the right-word exercise, which takes index answers and
 * allows a missing answer. GetSubActivityPresentation shuffles the words and stores the resulting
 * mapping as presentation data. RebuildSubActivity later applies a stored mapping to reorder the
 * reloaded words, and the base class grades against the same mapping. Grammar links are tagged on
 * the words before either step.
 */
using System;
using System.Collections.ObjectModel;
using Selvivik.Types;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.BusinessData.Activities.PresentationsData;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.BusinessData.Content.ContentAccess;
using Selvivik.TellMeMore.BusinessData.Content.RightWordWithoutReco;
using Selvivik.TellMeMore.BusinessData.Content.Global;
namespace Selvivik.TellMeMore.BusinessObjects.Activities
{
	/// <summary>
	/// BoActivity corresponding to activity RightWordWithoutReco : select (by click) one of the shuffled words
	/// </summary>
	public class BoActivityRightWordWithoutReco:
		BoActivityRightWord<ActivityRightWordWithoutReco, SubActivityRightWordWithoutReco>
	{
		static BoActivityRightWordWithoutReco()
		{
			TypeOfActivity = ActivityType.RightWordWithoutReco;
			// Accepting missing answers matches the NoAnswer branch of the base GetMistake.
			// Behaviours Type1 to Type8 and index answers are registered alongside it.
			HandlesNoAnswer = true;
			AddExpectedPresentationBehavior( PresentationActivityBehaviorType.Type1 );
			AddExpectedPresentationBehavior( PresentationActivityBehaviorType.Type2 );
			AddExpectedPresentationBehavior( PresentationActivityBehaviorType.Type3 );
			AddExpectedPresentationBehavior( PresentationActivityBehaviorType.Type4 );
			AddExpectedPresentationBehavior( PresentationActivityBehaviorType.Type5 );
			AddExpectedPresentationBehavior( PresentationActivityBehaviorType.Type6 );
			AddExpectedPresentationBehavior( PresentationActivityBehaviorType.Type7 );
			AddExpectedPresentationBehavior( PresentationActivityBehaviorType.Type8 );
			AddExpectedUserAnswerType( AnswerType.Index );
		}

		public BoActivityRightWordWithoutReco( SelvivikId activityId,
			ActivityParameters activityParameters,
			PresentationActivityBehaviorDictionary presentationActivityBehavior,
			BusinessActivityBehaviorDictionary businessActivityBehavior,
			Collection<string> translationLanguages,
			IActivityReader activityReader )
			:
			base( activityId, activityParameters, presentationActivityBehavior, businessActivityBehavior, translationLanguages, activityReader )
		{ 
		}
			
		public override SubActivityPresentation<SubActivityRightWordWithoutReco> GetSubActivityPresentation( int subActivityIndex )
		{
			SubActivityPresentation<SubActivityRightWordWithoutReco> presentation = new SubActivityPresentation<SubActivityRightWordWithoutReco>( CreatePresentationData() );
			presentation.SubActivity = GetSubActivityData( subActivityIndex );
			UpdateGrammarLinksOfSubActivityData( presentation.SubActivity );
			
			// The shuffle result becomes the presentation data, whose items map each displayed
			// position to the word's original index. Grading treats the position holding 0 as
			// correct.
			MixCollectionIndexes wordsIndexes = new MixCollectionIndexes( CollectionMixer<Collection<Sentence>>.Shuffle( presentation.SubActivity.Words, true ) );
			presentation.UpdatePresentationData( wordsIndexes );
			
			return presentation;
		}
			
		public override SubActivityRightWordWithoutReco RebuildSubActivity( int subActivityIndex, PresentationData presentationData )
		{
			SubActivityRightWordWithoutReco subActivity = GetSubActivityData( subActivityIndex );
			UpdateGrammarLinksOfSubActivityData( subActivity );
			MixCollectionIndexes wordsIndexes = (MixCollectionIndexes)presentationData;
			// The mapping passed in reorders the words, so the rebuilt sub-activity matches the
			// order it was presented in.
			CollectionMixer<Collection<Sentence>>.ReorderCollectionAccordingToMix( subActivity.Words, wordsIndexes.Items );
			return subActivity;
		}

		protected override void ComputeActivityData()
		{
			// The base call gathers the grammar links before the instruction is filled, in the
			// order its summary describes.
			base.ComputeActivityData();
			FillInstruction(Activity.Instruction, "STR_RIGHT_WORD_CATCHPHRASE", "STR_RIGHT_WORD_INSTRUCTION", null, null);
		}

	}
}
