/*
 * Handles the word-level pronunciation exercise with the same shape as the phoneme and sentence
 * classes: an Instance property, a private constructor and an override that creates a
 * BoActivityPronunciationWord.
 */
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Content.PronunciationWord;
using Selvivik.TellMeMore.BusinessObjects.Activities;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessProcesses.Activities
{
	public class BpPronunciationWord : BpActivityExercise<ActivityPronunciationWord, SubActivityPronunciationWord>
	{
		public static BpPronunciationWord Instance
		{
			get { return Singleton<BpPronunciationWord>.Instance; }
		}

		private BpPronunciationWord() { }

		/// <summary>
		/// Because the return type is BoActivity&lt;ActivityPronunciationWord,
		/// SubActivityPronunciationWord&gt;, BoActivityPronunciationWord has to derive from it; the
		/// six inputs are passed on as given.
		/// </summary>
		protected override BoActivity<ActivityPronunciationWord, SubActivityPronunciationWord> ConstructBoActivity
			(SelvivikId activityId, ActivityParameters activityParameters, PresentationActivityBehaviorDictionary presentationActivityBehavior, BusinessActivityBehaviorDictionary businessActivityBehavior, Collection<string> translationLanguage, BusinessData.Content.ContentAccess.IActivityReader activityReader)
		{
			return new BoActivityPronunciationWord(activityId, activityParameters, presentationActivityBehavior, businessActivityBehavior, translationLanguage, activityReader);
		}
	}
}
