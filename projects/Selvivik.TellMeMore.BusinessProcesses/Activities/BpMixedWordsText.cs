/*
 * Provides the text form of the mixed words exercise, obtained through Instance. Its
 * ConstructBoActivity override returns the BoActivityMixedWordsText for the ActivityMixedWordsText
 * and SubActivityMixedWordsText types.
 */
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Content.MixedWordsText;
using Selvivik.TellMeMore.BusinessObjects.Activities;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessProcesses.Activities
{
	public class BpMixedWordsText : BpActivityExercise<ActivityMixedWordsText, SubActivityMixedWordsText>
	{
		public static BpMixedWordsText Instance
		{
			get { return Singleton<BpMixedWordsText>.Instance; }
		}

		private BpMixedWordsText() { }

		/// <summary>
		/// No argument is checked or altered, so a null reader or parameter set reaches the
		/// BoActivityMixedWordsText constructor unchanged.
		/// </summary>
		protected override BoActivity<ActivityMixedWordsText, SubActivityMixedWordsText> ConstructBoActivity
			(SelvivikId activityId, ActivityParameters activityParameters, PresentationActivityBehaviorDictionary presentationActivityBehavior, BusinessActivityBehaviorDictionary businessActivityBehavior, Collection<string> translationLanguage, BusinessData.Content.ContentAccess.IActivityReader activityReader)
		{
			return new BoActivityMixedWordsText(activityId, activityParameters, presentationActivityBehavior, businessActivityBehavior, translationLanguage, activityReader);
		}
	}
}
