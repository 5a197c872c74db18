/*
 * Handles the sentence-level pronunciation exercise on the exercise base. It exposes an object
 * through Instance and a ConstructBoActivity override that yields a
 * BoActivityPronunciationSentence for ActivityPronunciationSentence content.
 */
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Content.PronunciationSentence;
using Selvivik.TellMeMore.BusinessObjects.Activities;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessProcesses.Activities
{
	public class BpPronunciationSentence : BpActivityExercise<ActivityPronunciationSentence, SubActivityPronunciationSentence>
	{
		public static BpPronunciationSentence Instance
		{
			get { return Singleton<BpPronunciationSentence>.Instance; }
		}

		private BpPronunciationSentence() { }

		/// <summary>
		/// Every call allocates a new BoActivityPronunciationSentence. The arguments are forwarded
		/// unchanged, and the result is returned through its generic base type.
		/// </summary>
		protected override BoActivity<ActivityPronunciationSentence, SubActivityPronunciationSentence> ConstructBoActivity
			(SelvivikId activityId, ActivityParameters activityParameters, PresentationActivityBehaviorDictionary presentationActivityBehavior, BusinessActivityBehaviorDictionary businessActivityBehavior, Collection<string> translationLanguage, BusinessData.Content.ContentAccess.IActivityReader activityReader)
		{
			return new BoActivityPronunciationSentence(activityId, activityParameters, presentationActivityBehavior, businessActivityBehavior, translationLanguage, activityReader);
		}
	}
}
