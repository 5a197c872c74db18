/*
 * Supplies the exercise base with BoActivityMediumWordAssociationWithoutReco objects for the
 * WithoutReco variant of medium word association. Apart from its types it mirrors
 * BpMediumWordAssociationWithReco, with the same Instance property, private constructor and single
 * override.
 */
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Content.MediumWordAssociationWithoutReco;
using Selvivik.TellMeMore.BusinessObjects.Activities;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessProcesses.Activities
{
	public class BpMediumWordAssociationWithoutReco : BpActivityExercise<ActivityMediumWordAssociationWithoutReco, SubActivityMediumWordAssociationWithoutReco>
	{
		public static BpMediumWordAssociationWithoutReco Instance
		{
			get { return Singleton<BpMediumWordAssociationWithoutReco>.Instance; }
		}

		private BpMediumWordAssociationWithoutReco() { }

		/// <summary>
		/// Each of the six arguments goes straight to the
		/// BoActivityMediumWordAssociationWithoutReco constructor, and the result is returned as
		/// its generic BoActivity base type.
		/// </summary>
		protected override BoActivity<ActivityMediumWordAssociationWithoutReco, SubActivityMediumWordAssociationWithoutReco> ConstructBoActivity
			(SelvivikId activityId, ActivityParameters activityParameters, PresentationActivityBehaviorDictionary presentationActivityBehavior, BusinessActivityBehaviorDictionary businessActivityBehavior, Collection<string> translationLanguage, BusinessData.Content.ContentAccess.IActivityReader activityReader)
		{
			return new BoActivityMediumWordAssociationWithoutReco(activityId, activityParameters, presentationActivityBehavior, businessActivityBehavior, translationLanguage, activityReader);
		}
	}
}
