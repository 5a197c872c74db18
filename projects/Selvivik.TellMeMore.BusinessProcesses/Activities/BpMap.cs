/*
 * Provides the single map consultation activity. Unlike BpMaps it derives from
 * BpActivityConsultation rather than the by-id variant, though both use the SubActivityMaps
 * sub-activity type.
 */
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Content.Maps;
using Selvivik.TellMeMore.BusinessObjects.Activities;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessProcesses.Activities
{
	public class BpMap : BpActivityConsultation<ActivityMap, SubActivityMaps>
	{
		public static BpMap Instance
		{
			get { return Singleton<BpMap>.Instance; }
		}

		private BpMap() { }
        
		/// <summary>
		/// Creates a BoActivityMap, not a BoActivityMaps, from the six arguments without changing
		/// any of them.
		/// </summary>
		protected override BoActivity<ActivityMap, SubActivityMaps> ConstructBoActivity
			(SelvivikId activityId, ActivityParameters activityParameters, PresentationActivityBehaviorDictionary presentationActivityBehavior, BusinessActivityBehaviorDictionary businessActivityBehavior, Collection<string> translationLanguage, BusinessData.Content.ContentAccess.IActivityReader activityReader)
		{
			return new BoActivityMap(activityId, activityParameters, presentationActivityBehavior, businessActivityBehavior, translationLanguage, activityReader);
		}
	}
}
