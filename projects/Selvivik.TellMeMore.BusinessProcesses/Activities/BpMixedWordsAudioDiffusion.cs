/*
 * Connects the mixed words audio diffusion exercise to its business object. BpMixedWordsText
 * covers the text form with a separate set of types, while here ConstructBoActivity creates a
 * BoActivityMixedWordsAudioDiffusion.
 */
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Content.MixedWordsAudioDiffusion;
using Selvivik.TellMeMore.BusinessObjects.Activities;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessProcesses.Activities
{
	public class BpMixedWordsAudioDiffusion : BpActivityExercise<ActivityMixedWordsAudioDiffusion, SubActivityMixedWordsAudioDiffusion>
	{
		public static BpMixedWordsAudioDiffusion Instance
		{
			get { return Singleton<BpMixedWordsAudioDiffusion>.Instance; }
		}

		private BpMixedWordsAudioDiffusion() { }

		/// <summary>
		/// The generic return type pins this override to ActivityMixedWordsAudioDiffusion and
		/// SubActivityMixedWordsAudioDiffusion, so the object created must derive from BoActivity
		/// over those two types.
		/// </summary>
		protected override BoActivity<ActivityMixedWordsAudioDiffusion, SubActivityMixedWordsAudioDiffusion> ConstructBoActivity
			(SelvivikId activityId, ActivityParameters activityParameters, PresentationActivityBehaviorDictionary presentationActivityBehavior, BusinessActivityBehaviorDictionary businessActivityBehavior, Collection<string> translationLanguage, BusinessData.Content.ContentAccess.IActivityReader activityReader)
		{
			return new BoActivityMixedWordsAudioDiffusion(activityId, activityParameters, presentationActivityBehavior, businessActivityBehavior, translationLanguage, activityReader);
		}
	}
}
