/*
 * Provides the key vocabulary activity, consulted by id, whose sub-activities are of the glossary
 * type SubActivityGlossary. ConstructBoActivity is where the matching BoActivityKeyVocabulary is
 * created.
 */
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Content.Glossary;
using Selvivik.TellMeMore.BusinessObjects.Activities;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessProcesses.Activities
{
	public class BpKeyVocabulary : BpActivityConsultationById<ActivityKeyVocabulary, SubActivityGlossary>
	{
		public static BpKeyVocabulary Instance
		{
			get { return Singleton<BpKeyVocabulary>.Instance; }
		}

		private BpKeyVocabulary() { }
		
		/// <summary>
		/// Forwards the id, the parameters, both behavior dictionaries, the translation language
		/// collection and the activity reader in the order the BoActivityKeyVocabulary constructor
		/// takes them.
		/// </summary>
		protected override BoActivity<ActivityKeyVocabulary, SubActivityGlossary> ConstructBoActivity
			(SelvivikId activityId, ActivityParameters activityParameters, PresentationActivityBehaviorDictionary presentationActivityBehavior, BusinessActivityBehaviorDictionary businessActivityBehavior, Collection<string> translationLanguage, BusinessData.Content.ContentAccess.IActivityReader activityReader)
		{
			return new BoActivityKeyVocabulary(activityId, activityParameters, presentationActivityBehavior, businessActivityBehavior, translationLanguage, activityReader);
		}
	}
}
