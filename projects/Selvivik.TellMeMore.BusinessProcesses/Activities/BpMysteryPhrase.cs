/*
 * Ties the mystery phrase exercise, built on BpActivityExercise, to BoActivityMysteryPhrase. The
 * class has no fields of its own, and its only override turns the lookup inputs into that business
 * object.
 */
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Content.MysteryPhrase;
using Selvivik.TellMeMore.BusinessObjects.Activities;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessProcesses.Activities
{
	public class BpMysteryPhrase : BpActivityExercise<ActivityMysteryPhrase, SubActivityMysteryPhrase>
	{
		public static BpMysteryPhrase Instance
		{
			get { return Singleton<BpMysteryPhrase>.Instance; }
		}

		private BpMysteryPhrase() { }

		/// <summary>
		/// Arguments pass through in declaration order to the BoActivityMysteryPhrase constructor.
		/// </summary>
		protected override BoActivity<ActivityMysteryPhrase, SubActivityMysteryPhrase> ConstructBoActivity
			(SelvivikId activityId, ActivityParameters activityParameters, PresentationActivityBehaviorDictionary presentationActivityBehavior, BusinessActivityBehaviorDictionary businessActivityBehavior, Collection<string> translationLanguage, BusinessData.Content.ContentAccess.IActivityReader activityReader)
		{
			return new BoActivityMysteryPhrase(activityId, activityParameters, presentationActivityBehavior, businessActivityBehavior, translationLanguage, activityReader);
		}
	}
}
