/*
 * Provides the question exercise. Its ConstructBoActivity override produces a BoActivityQuestion
 * for the ActivityQuestion and SubActivityQuestion types given to BpActivityExercise.
 */
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Content.Question;
using Selvivik.TellMeMore.BusinessObjects.Activities;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessProcesses.Activities
{
	public class BpQuestion : BpActivityExercise<ActivityQuestion, SubActivityQuestion>
	{
		public static BpQuestion Instance
		{
			get { return Singleton<BpQuestion>.Instance; }
		}

		private BpQuestion() { }

		/// <summary>
		/// Forwards all six arguments unchanged. Any exception from the BoActivityQuestion
		/// constructor propagates to the caller, since nothing is caught here.
		/// </summary>
		protected override BoActivity<ActivityQuestion, SubActivityQuestion> ConstructBoActivity
			(SelvivikId activityId, ActivityParameters activityParameters, PresentationActivityBehaviorDictionary presentationActivityBehavior, BusinessActivityBehaviorDictionary businessActivityBehavior, Collection<string> translationLanguage, BusinessData.Content.ContentAccess.IActivityReader activityReader)
		{
			return new BoActivityQuestion(activityId, activityParameters, presentationActivityBehavior, businessActivityBehavior, translationLanguage, activityReader);
		}
	}
}
