/*
 * Provides the riddle exercise through Instance, with ConstructBoActivity creating a
 * BoActivityRiddle for ActivityRiddle content and SubActivityRiddle sub-activities.
 */
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Content.Riddle;
using Selvivik.TellMeMore.BusinessObjects.Activities;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessProcesses.Activities
{
	public class BpRiddle : BpActivityExercise<ActivityRiddle, SubActivityRiddle>
	{
		public static BpRiddle Instance
		{
			get { return Singleton<BpRiddle>.Instance; }
		}

		/// <summary>
		/// The constructor is private, so other classes cannot create a BpRiddle with new.
		/// </summary>
		private BpRiddle() { }

		/// <summary>
		/// Builds a new BoActivityRiddle on each call from the arguments as received, and nothing
		/// is validated, cached or caught here.
		/// </summary>
		protected override BoActivity<ActivityRiddle, SubActivityRiddle> ConstructBoActivity
			(SelvivikId activityId, ActivityParameters activityParameters, PresentationActivityBehaviorDictionary presentationActivityBehavior, BusinessActivityBehaviorDictionary businessActivityBehavior, Collection<string> translationLanguage, BusinessData.Content.ContentAccess.IActivityReader activityReader)
		{
			return new BoActivityRiddle(activityId, activityParameters, presentationActivityBehavior, businessActivityBehavior, translationLanguage, activityReader);
		}
	}
}
