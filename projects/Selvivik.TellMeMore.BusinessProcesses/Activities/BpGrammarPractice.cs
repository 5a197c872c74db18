/*
 * Binds the grammar practice exercise to its business object. The class derives from the exercise
 * base rather than a consultation base, and its ConstructBoActivity override returns a
 * BoActivityGrammarPractice for the ActivityGrammarPractice and SubActivityGrammarPractice pair.
 */
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Content.GrammarPractice;
using Selvivik.TellMeMore.BusinessObjects.Activities;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.BusinessProcesses.Activities
{
	public class BpGrammarPractice : BpActivityExercise<ActivityGrammarPractice, SubActivityGrammarPractice>
	{
		public static BpGrammarPractice Instance
		{
			get { return Singleton<BpGrammarPractice>.Instance; }
		}

		/// <summary>
		/// Because the constructor is private, other classes cannot create the object with new,
		/// which leaves Instance, through Singleton&lt;BpGrammarPractice&gt;, as their way to get
		/// one.
		/// </summary>
		private BpGrammarPractice() { }

		protected override BoActivity<ActivityGrammarPractice, SubActivityGrammarPractice> ConstructBoActivity
			(SelvivikId activityId, ActivityParameters activityParameters, PresentationActivityBehaviorDictionary presentationActivityBehavior, BusinessActivityBehaviorDictionary businessActivityBehavior, Collection<string> translationLanguage, BusinessData.Content.ContentAccess.IActivityReader activityReader)
		{
			return new BoActivityGrammarPractice(activityId, activityParameters, presentationActivityBehavior, businessActivityBehavior, translationLanguage, activityReader);
		}
	}
}
