/*
 * Handles key grammar explanations looked up by id. It pairs ActivityKeyGrammarExplanations with
 * the same SubActivityGrammarExplanation type that BpGrammarExplanation uses, and its single
 * override creates a BoActivityKeyGrammarExplanations from the lookup inputs.
 */
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Content.GrammarExplanation;
using Selvivik.TellMeMore.BusinessObjects.Activities;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessProcesses.Activities
{
	public class BpKeyGrammarExplanations : BpActivityConsultationById<ActivityKeyGrammarExplanations, SubActivityGrammarExplanation>
	{
		public static BpKeyGrammarExplanations Instance
		{
			get { return Singleton<BpKeyGrammarExplanations>.Instance; }
		}

		private BpKeyGrammarExplanations() { }
		
		/// <summary>
		/// Returns the new object typed as BoActivity&lt;ActivityKeyGrammarExplanations,
		/// SubActivityGrammarExplanation&gt;. BoActivityKeyGrammarExplanations must derive from
		/// that type for this to compile, and the arguments go through as received.
		/// </summary>
		protected override BoActivity<ActivityKeyGrammarExplanations, SubActivityGrammarExplanation> ConstructBoActivity
			(SelvivikId activityId, ActivityParameters activityParameters, PresentationActivityBehaviorDictionary presentationActivityBehavior, BusinessActivityBehaviorDictionary businessActivityBehavior, Collection<string> translationLanguage, BusinessData.Content.ContentAccess.IActivityReader activityReader)
		{
			return new BoActivityKeyGrammarExplanations(activityId, activityParameters, presentationActivityBehavior, businessActivityBehavior, translationLanguage, activityReader);
		}
	}
}
