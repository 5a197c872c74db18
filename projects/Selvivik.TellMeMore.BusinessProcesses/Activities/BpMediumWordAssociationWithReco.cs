/*
 * Supplies the exercise base with business objects for the WithReco form of the medium word
 * association exercise. The WithoutReco form is a separate class,
 * BpMediumWordAssociationWithoutReco, with its own activity and sub-activity types.
 */
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Content.MediumWordAssociationWithReco;
using Selvivik.TellMeMore.BusinessObjects.Activities;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessProcesses.Activities
{
	public class BpMediumWordAssociationWithReco : BpActivityExercise<ActivityMediumWordAssociationWithReco, SubActivityMediumWordAssociationWithReco>
	{
		public static BpMediumWordAssociationWithReco Instance
		{
			get { return Singleton<BpMediumWordAssociationWithReco>.Instance; }
		}

		/// <summary>
		/// The constructor is private, so creation goes through Instance.
		/// </summary>
		private BpMediumWordAssociationWithReco() { }

		/// <summary>
		/// Returns a BoActivityMediumWordAssociationWithReco built from the arguments exactly as
		/// received.
		/// </summary>
		protected override BoActivity<ActivityMediumWordAssociationWithReco, SubActivityMediumWordAssociationWithReco> ConstructBoActivity(SelvivikId activityId, ActivityParameters activityParameters,
			PresentationActivityBehaviorDictionary presentationActivityBehavior, BusinessActivityBehaviorDictionary businessActivityBehavior, Collection<string> translationLanguage, BusinessData.Content.ContentAccess.IActivityReader activityReader)
		{
			return new BoActivityMediumWordAssociationWithReco(activityId, activityParameters, presentationActivityBehavior, businessActivityBehavior, translationLanguage, activityReader);
		}
	}
}
