/*
 * Connects the map placement exercise to the exercise base class. An object is obtained through
 * Instance, and ConstructBoActivity produces a BoActivityMapPlacement for the ActivityMapPlacement
 * and SubActivityMapPlacement types.
 */
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Content.MapPlacement;
using Selvivik.TellMeMore.BusinessObjects.Activities;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessProcesses.Activities
{
	public class BpMapPlacement : BpActivityExercise<ActivityMapPlacement, SubActivityMapPlacement>
	{
		public static BpMapPlacement Instance
		{
			get { return Singleton<BpMapPlacement>.Instance; }
		}

		private BpMapPlacement() { }
        
		/// <summary>
		/// Nothing is checked or transformed here, so null or invalid arguments reach the
		/// BoActivityMapPlacement constructor as they are.
		/// </summary>
		protected override BoActivity<ActivityMapPlacement, SubActivityMapPlacement> ConstructBoActivity
			(SelvivikId activityId, ActivityParameters activityParameters, PresentationActivityBehaviorDictionary presentationActivityBehavior, BusinessActivityBehaviorDictionary businessActivityBehavior, Collection<string> translationLanguage, BusinessData.Content.ContentAccess.IActivityReader activityReader)
		{
			return new BoActivityMapPlacement(activityId, activityParameters, presentationActivityBehavior, businessActivityBehavior, translationLanguage, activityReader);
		}
	}
}
