/*
 * Provides the business-process entry point for the maps consultation activity that is looked up
 * by id. Other code gets an object through Instance. Its ConstructBoActivity override turns the
 * six lookup inputs into a BoActivityMaps for the generic base class.
 */
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Content.Maps;
using Selvivik.TellMeMore.BusinessObjects.Activities;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessProcesses.Activities
{
	public class BpMaps : BpActivityConsultationById<ActivityMaps, SubActivityMaps>
	{
		public static BpMaps Instance
		{
			get { return Singleton<BpMaps>.Instance; }
		}

		private BpMaps() { }
        
		/// <summary>
		/// Passes every argument through unchanged and in order. The return compiles only because
		/// BoActivityMaps derives from BoActivity&lt;ActivityMaps, SubActivityMaps&gt;.
		/// </summary>
		protected override BoActivity<ActivityMaps, SubActivityMaps> ConstructBoActivity
			(SelvivikId activityId, ActivityParameters activityParameters, PresentationActivityBehaviorDictionary presentationActivityBehavior, BusinessActivityBehaviorDictionary businessActivityBehavior, Collection<string> translationLanguage, BusinessData.Content.ContentAccess.IActivityReader activityReader)
		{
			return new BoActivityMaps(activityId, activityParameters, presentationActivityBehavior, businessActivityBehavior, translationLanguage, activityReader);
		}
	}
}
