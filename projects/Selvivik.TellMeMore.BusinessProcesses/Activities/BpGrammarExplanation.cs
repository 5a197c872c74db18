/*
 * Serves grammar explanation activities looked up by id and adds a filtered listing of grammar
 * points. GetGrammarPointsFiltered fetches the activity's business object by tracking id, then
 * lets that object filter by level, section and grammatical category. ConstructBoActivity builds
 * that object as a BoActivityGrammarExplanation.
 */
using System.Collections.ObjectModel;
using System.Security.Permissions;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.GrammarExplanation;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.BusinessObjects.Activities;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessProcesses.Activities
{
	public class BpGrammarExplanation : BpActivityConsultationById<ActivityGrammarExplanation, SubActivityGrammarExplanation>
	{
		public static BpGrammarExplanation Instance
		{
			get { return Singleton<BpGrammarExplanation>.Instance; }
		}

		private BpGrammarExplanation() { }

		protected override BoActivity<ActivityGrammarExplanation, SubActivityGrammarExplanation> ConstructBoActivity
			(SelvivikId activityId, ActivityParameters activityParameters, PresentationActivityBehaviorDictionary presentationActivityBehavior, BusinessActivityBehaviorDictionary businessActivityBehavior, Collection<string> translationLanguage, BusinessData.Content.ContentAccess.IActivityReader activityReader)
		{
			return new BoActivityGrammarExplanation(activityId, activityParameters, presentationActivityBehavior, businessActivityBehavior, translationLanguage, activityReader);
		}
		
		/// <summary>
		/// The demand is checked before the body runs, so a caller whose current principal is not
		/// in the Pupil role gets a SecurityException.
		/// </summary>
		[PrincipalPermission(SecurityAction.Demand, Role="Pupil")]
		public Collection<GrammarPointTitle> GetGrammarPointsFiltered (SelvivikId trackingActivityId, LibraryLevel level, GrammarSection section, SelvivikId grammaticalCategoryId, string translationLanguage)
		{
			try
			{
				// The cast throws InvalidCastException if the lookup returns an object of another
				// type, and that exception is not caught here.
				BoActivityGrammarExplanation boActivityConsultation = (BoActivityGrammarExplanation)GetBoActivityConsultationByTrackingId(trackingActivityId, translationLanguage);
				return boActivityConsultation.GetGrammarPointsFiltered(level,section,grammaticalCategoryId);
			}
			catch (DataNotFoundException exc)
			{
				throw new RightException("TMMUSR-013E", exc); //[TMMUSR-013E] : 'level' is out of range
			}
		}
	}
}
