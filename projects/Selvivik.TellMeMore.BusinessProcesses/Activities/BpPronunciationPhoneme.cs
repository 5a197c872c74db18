/*
 * Handles the phoneme-level pronunciation exercise alongside BpPronunciationSentence and
 * BpPronunciationWord, each of which has its own content and business types. ConstructBoActivity
 * builds the BoActivityPronunciationPhoneme.
 */
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Content.PronunciationPhoneme;
using Selvivik.TellMeMore.BusinessObjects.Activities;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessProcesses.Activities
{
	public class BpPronunciationPhoneme : BpActivityExercise<ActivityPronunciationPhoneme, SubActivityPronunciationPhoneme>
	{
		public static BpPronunciationPhoneme Instance
		{
			get { return Singleton<BpPronunciationPhoneme>.Instance; }
		}

		private BpPronunciationPhoneme() { }

		/// <summary>
		/// Returns a new BoActivityPronunciationPhoneme on each call, built from the six arguments
		/// with nothing changed.
		/// </summary>
		protected override BoActivity<ActivityPronunciationPhoneme, SubActivityPronunciationPhoneme> ConstructBoActivity
			(SelvivikId activityId, ActivityParameters activityParameters, PresentationActivityBehaviorDictionary presentationActivityBehavior, BusinessActivityBehaviorDictionary businessActivityBehavior, Collection<string> translationLanguage, BusinessData.Content.ContentAccess.IActivityReader activityReader)
		{
			return new BoActivityPronunciationPhoneme(activityId, activityParameters, presentationActivityBehavior, businessActivityBehavior, translationLanguage, activityReader);
		}
	}
}
