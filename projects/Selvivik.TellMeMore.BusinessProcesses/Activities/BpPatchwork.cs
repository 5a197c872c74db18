/*
 * Provides the patchwork exercise. It has no fields, and ConstructBoActivity is its one override,
 * creating a BoActivityPatchwork for the ActivityPatchwork and SubActivityPatchwork pair.
 */
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Content.Patchwork;
using Selvivik.TellMeMore.BusinessObjects.Activities;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessProcesses.Activities
{
	public class BpPatchwork : BpActivityExercise<ActivityPatchwork, SubActivityPatchwork>
	{
		public static BpPatchwork Instance
		{
			get { return Singleton<BpPatchwork>.Instance; }
		}

		/// <summary>
		/// The private constructor stops other classes from constructing this type directly.
		/// </summary>
		private BpPatchwork() { }

		/// <summary>
		/// The activity id, parameters, behavior dictionaries, translation languages and reader are
		/// forwarded as received.
		/// </summary>
		protected override BoActivity<ActivityPatchwork, SubActivityPatchwork> ConstructBoActivity
			(SelvivikId activityId, ActivityParameters activityParameters, PresentationActivityBehaviorDictionary presentationActivityBehavior, BusinessActivityBehaviorDictionary businessActivityBehavior, Collection<string> translationLanguage, BusinessData.Content.ContentAccess.IActivityReader activityReader)
		{
			return new BoActivityPatchwork(activityId, activityParameters, presentationActivityBehavior, businessActivityBehavior, translationLanguage, activityReader);
		}
	}
}
