/*
 * Exposes the grammar link consultation activity through Instance. Its one override supplies the
 * generic consultation base with a BoActivityGrammarLink built from the activity id, parameters,
 * behavior dictionaries, translation languages and activity reader.
 */
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Content.GrammarLink;
using Selvivik.TellMeMore.BusinessObjects.Activities;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessProcesses.Activities
{
	public class BpGrammarLink : BpActivityConsultation<ActivityGrammarLink, SubActivityGrammarLink>
	{
		public static BpGrammarLink Instance
		{
			get { return Singleton<BpGrammarLink>.Instance; }
		}

		private BpGrammarLink() { }

		/// <summary>
		/// All six arguments reach the BoActivityGrammarLink constructor untouched and in the same
		/// order, and no validation happens here.
		/// </summary>
		protected override BoActivity<ActivityGrammarLink, SubActivityGrammarLink> ConstructBoActivity
			(SelvivikId activityId, ActivityParameters activityParameters, PresentationActivityBehaviorDictionary presentationActivityBehavior, BusinessActivityBehaviorDictionary businessActivityBehavior, Collection<string> translationLanguage, BusinessData.Content.ContentAccess.IActivityReader activityReader)
		{
			return new BoActivityGrammarLink(activityId, activityParameters, presentationActivityBehavior, businessActivityBehavior, translationLanguage, activityReader);
		}
	}
}
